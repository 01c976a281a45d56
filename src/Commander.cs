/*
 * Lets the computer player pick and carry out one turn for the pieces of player 2. Initialize must
 * run first, because it stores the scenario and sets the mistake and trap budgets used in later
 * turns. Each MovePiece call runs BuildMoveList, which fills finalMoveSelection from one of three
 * sources, checked in order: a queued scheduled move, a forced boss move or boss ability, or
 * scored ordinary moves. MovePiece then picks one entry at random, updates the budgets from that
 * move's flags, and performs it. The forceBossMoveNextTurn flag carries over between turns.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Holds only the board coordinates of a queued move: the square of the piece to move and the
/// square it moves to.
/// </summary>
public class ScheduledMove
{
    public int pieceAtX;
    public int pieceAtY;
    public int movesToX;
    public int movesToY;

    public ScheduledMove( int x, int y, int x1, int y1 )
    {
        pieceAtX = x;
        pieceAtY = y;
        movesToX = x1;
        movesToY = y1;
    }
}

public class Commander : MonoBehaviour
{
    public bool ShowDebugData;
    /// <summary>
    /// Only 0, 1 and 2 change behaviour; for any other level, Initialize leaves both budgets at
    /// their current values.
    /// </summary>
    public int intelligenceLevel;
    public int mistakesRemaining;
    public int trapsRemaining;

    float chanceForApprenticeToAllowMistake = 0.75f;
    float chanceForJourneymanToAllowMistake = 0.4f;

    // These piece movements will be loaded from CHESSPIECES
    ArrayList commanderMoves = null; // all pieces, all moves
    ArrayList playerMoves = null;
    /// <summary>
    /// Holds every move that shares the best score; MovePiece chooses one of them at random.
    /// </summary>
    ArrayList finalMoveSelection = null; // may hold more than one PotentialMove - upon equal evaluation, select randomly.
    /// <summary>
    /// A first-in, first-out queue, created in Awake so moves can be queued before Initialize runs.
    /// </summary>
    ArrayList scheduledMoves;
    /// <summary>
    /// Set on a turn where a boss uses an ability that allows a move afterwards. It is cleared only
    /// once that forced move is actually taken.
    /// </summary>
    bool forceBossMoveNextTurn;
    bool usingBossAbility;

    float startTime;
    float endTime;

    PotentialMove bossAbilityMove;
    Scenario scenario;

    void Awake()
    {
        scheduledMoves = new ArrayList();
    }

    // Queue a move of the piece at pieceAtX, pieceAtY to moveToX, moveToY; it is used instead of a calculated move
    public void AddScheduledMove( int pieceAtX, int pieceAtY, int moveToX, int moveToY )
    {
        ScheduledMove newMove = new ScheduledMove( pieceAtX, pieceAtY, moveToX, moveToY );
        scheduledMoves.Add( newMove );
    }

    // Set the mistake and trap budgets for the given intelligence level
    public void Initialize( Scenario scenario, int intelligenceLevel )
    {
        this.scenario = scenario;
        this.intelligenceLevel = intelligenceLevel;

        switch (this.intelligenceLevel)
        {
            case 0:
                // The apprentice may make mistakes until only one piece is left; for example, 5
                // pieces give 4 mistakes.
                mistakesRemaining = scenario.GetAllChessPiecesForPlayer( 2 ).Count - 1;
                trapsRemaining = 0;
                break;
            case 1:
                mistakesRemaining = 2;
                trapsRemaining = 2;
                break;
            case 2:
                mistakesRemaining = 0;
                // Level 2 looks for traps whatever this value is, so it only keeps falling each
                // time a trap move is chosen.
                trapsRemaining = -1; // always a trap
                break;
        }
    }

    void BuildMoveList()
    {
        // If there are scheduled moves, we're going to use those instead of the ones we calculate
        if (scheduledMoves.Count > 0)
        {
            // Takes the oldest queued move. It skips the boss handling and scoring, so it carries
            // the constructor score of 6 and no mistake or trap flag.
            ScheduledMove newMove = (ScheduledMove)scheduledMoves[0];
            scheduledMoves.RemoveAt( 0 );

            PotentialMove scheduledMoveAsPotentialMove = new PotentialMove( scenario.GetPieceAtXY( newMove.pieceAtX, newMove.pieceAtY ), newMove.movesToX, newMove.movesToY );
            finalMoveSelection = new ArrayList();
            finalMoveSelection.Add( scheduledMoveAsPotentialMove );
        }
        else

        {
            // Create a Move Sequence for EnemyPieces
            // Piece counts for debug output
            int playerPieceCount = 0;
            int commanderPieceCount = 0;
            commanderMoves = new ArrayList();
            playerMoves = new ArrayList();
            startTime = Time.timeSinceLevelLoad;
            usingBossAbility = false;

            // Create Temporary Player Move List for Comparison
            foreach (ChessPiece piece in scenario.GetAllPiecesForPlayer( 1 ))
            {
                // Keep count of player's pieces for debug purposes
                playerPieceCount++;

                ArrayList moves = piece.GetMoveList();

                foreach (PotentialMove move in moves)
                {
                    playerMoves.Add( move );
                }
            }

            bool usedForcedBossMove = false;
            bool evaluateChessPieceMovesNormally = true;

            // Priority action: If boss and free to move normally, force it to move next turn
            if( forceBossMoveNextTurn )
            {
                // The boss's moves are used only if it has at least one. Otherwise
                // evaluateChessPieceMovesNormally stays true, and the flag waits for a later turn.
                foreach( ChessPiece piece in scenario.GetAllPiecesForPlayer( 2 ) )
                {
                    if( piece.pieceType.Equals( PieceType.Boss ) && piece.GetMoveList( ).Count > 0 )
                    {
                        evaluateChessPieceMovesNormally = false;
                        usedForcedBossMove = true;
                        
                        commanderPieceCount++;

                        foreach( PotentialMove move in piece.GetMoveList( ) ) 
                        {
                            commanderMoves.Add( move );
                        }
                    }
                }
            }

            if( evaluateChessPieceMovesNormally )
            {
                foreach( ChessPiece piece in scenario.GetAllPiecesForPlayer( 2 ) )
                {
                    commanderPieceCount++;

                    // If the boss is ready, use its special ability instead
                    if( piece.pieceType.Equals( PieceType.Boss ) )
                    {
                        // When several bosses are ready, each one overwrites bossAbilityMove, so
                        // the last one in the list wins.
                        if( piece.IsReadyToUseSpecialAbility( ) )
                        {
                            usingBossAbility = true;
                            bossAbilityMove = piece.GetSpecialAbilityMove( );

                            if(piece.GetComponent<BossAbility>( ) != null && piece.GetComponent<BossAbility>( ).CanMoveAfterComplete( )) {
                                forceBossMoveNextTurn = true;
                            }
                        }
                    }

                    // usingBossAbility is never reset inside this loop. Once a boss is ready, no
                    // later piece adds moves, and moves added earlier are ignored by the ability
                    // branch below.
                    if( !usingBossAbility )
                    {
                        foreach( PotentialMove move in piece.GetMoveList( ) )
                        {
                            commanderMoves.Add( move );
                        }
                    }
                }
            }

            if ( usedForcedBossMove )
            {
                forceBossMoveNextTurn = false;
            }

            if( usingBossAbility )
            {
                if( ShowDebugData )
                {
                    Debug.Log( "AI Commander: Using boss ability" );
                }

                finalMoveSelection = new ArrayList();
                finalMoveSelection.Add( bossAbilityMove );

                // Every boss's timer is reset, not only the boss whose ability was chosen.
                foreach( ChessPiece piece in scenario.GetAllPiecesForPlayer( 2 ) )
                {
                    if( piece.pieceType.Equals( PieceType.Boss ) )
                    {
                        piece.ResetSpecialAbilityTimer();
                    }
                }
            } else
            {

                // Debug data showing commander piece and move counts
                if( ShowDebugData )
                {
                    Debug.Log( "AI Commander: " + commanderPieceCount + " pieces and " + commanderMoves.Count + " moves." );
                }

                // The capture count is used only for the debug log.
                int preCalculatedCaptureCount = 0;
                
                foreach( PotentialMove move in commanderMoves )
                {
                    if( move.CanCapturePiece() )
                        preCalculatedCaptureCount++;
                }

                if( ShowDebugData )
                {
                    Debug.Log( "AI Commander has " + preCalculatedCaptureCount + " possible captures.");
                }

                //Allow a mistake or not?
                bool allowMistake = false;

                if( mistakesRemaining > 0 )
                {
                    // A single roll covers the whole turn. For example, a roll of 0.5 allows a
                    // mistake for level 0 (below 0.75) but not for level 1 (not below 0.4). Level
                    // 2 never reaches this point because its budget is 0.
                    float randomNumber = UnityEngine.Random.Range( 0f, 1f );

                    if( intelligenceLevel == 0 && randomNumber < chanceForApprenticeToAllowMistake )
                    {
                        allowMistake = true;
                    }

                    if( intelligenceLevel == 1 && randomNumber < chanceForJourneymanToAllowMistake )
                    {
                        allowMistake = true;
                    }
                }

                //Check for traps
                bool lookForTraps = false;

                if( intelligenceLevel == 1 && trapsRemaining > 0 )
                {
                    lookForTraps = true;
                }

                if( intelligenceLevel == 2 )
                {
                    lookForTraps = true;
                }

                // For each of these moves, we need to do the analysis
                finalMoveSelection = new ArrayList();
                // Every shown score is positive: 6 for a plain move or 10 to 10000 for a capture,
                // then doubled or halved by Analyze. So the first analyzed move always replaces
                // this -1.
                float bestScore = -1;
                ChessPiece enemyKing = scenario.GetKingForPlayer( 1 );

                foreach( PotentialMove move in commanderMoves )
                {

                    // Analyze looks at player 1's pieces, taken from enemyKing.playerID, that can
                    // capture the target square. If none of our other pieces guard it, the score
                    // is halved unless a mistake is allowed; if they do guard it, the score is
                    // doubled when traps are sought.
                    move.Analyze( ref scenario, ref enemyKing, allowMistake, lookForTraps );

                    // Tally final score and current score
                    if( move.score == bestScore )
                    {
                        finalMoveSelection.Add( move );
                    } else if( move.score > bestScore )
                    {
                        finalMoveSelection.Clear( );
                        finalMoveSelection.Add( move );
                        bestScore = move.score;
                    }
                }

                if( ShowDebugData )
                {
                    Debug.Log( "There are " + finalMoveSelection.Count + " final moves selected with a score of " + bestScore );
                }

                endTime = Time.timeSinceLevelLoad;

                if( ShowDebugData )
                {
                    Debug.Log( "BuildMoveList took " + (endTime - startTime) + " ms." );
                }
            }
        }
    }

    public void MovePiece()
    {

        BuildMoveList();

        
        // The list is empty when no piece has any move.
        if(finalMoveSelection.Count == 0)
        {

            if (ShowDebugData)
            {
                Debug.Log("NO MOVES AVAILABLE");
            }

            // Default behaviors when no moves are available
            scenario.ShowNoMovesLeft();
        }
        else
        {

            // The integer overload of Random.Range excludes its upper bound, so the index lies
            // between 0 and Count - 1.
            int randomMoveIndex = UnityEngine.Random.Range( 0, finalMoveSelection.Count );
            PotentialMove  finalMove = (PotentialMove)finalMoveSelection[randomMoveIndex];
            ChessPiece pieceToMove = finalMove.piece;
            scenario.SetActiveChessPiece( pieceToMove );

            // Any chosen move flagged as a mistake uses up the budget, even on a turn where the
            // mistake was not allowed and its score was halved.
            if (finalMove.isMistake)
            {
                mistakesRemaining--;
            }

            if (finalMove.canTrapOpponent)
            {
                trapsRemaining--;
            }

            // A boss ability is checked before a capture, so an ability move is never handled as a
            // capture or a plain step.
            if (finalMove.IsBossAbility())
            {
                scenario.ActivateBossAbility(pieceToMove.GetComponent<BossAbility>());
            }
            else if (finalMove.CanCapturePiece())
            {
                pieceToMove.CaptureChessPiece(finalMove.pieceToCapture);
            }
            else
            {
                pieceToMove.MoveToXY(finalMove.x, finalMove.y);
            }
        }
    }
}
