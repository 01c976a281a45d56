using UnityEngine;

public class PotentialMove {

	public ChessPiece piece;

	public int x;
	public int y;

	public bool canCapturePiece;
	public bool canBeCapturedHere;

	public bool canTrapOpponent;
	public bool putsKingInCheck;

	// If this is true, we are going to have the boss use an ability!  Use given CHESSPIECE to do so
	public bool isBossAbility;

	// If this is true... this is a mistake
	public bool isMistake;

	public ChessPiece pieceToCapture;
	public PieceType pieceTypeToCapture;

	public float score;

	// Grade a particular move, store it in a var score

	public PotentialMove( ChessPiece piece, int x, int y )
	{
		this.piece = piece;
		this.x = x;
		this.y = y;

		// Plain moves start at 6, below any capture (10 or more), so captures win unless analysis
		// halves or doubles them.
		score = 6;
	}

	public PotentialMove( ChessPiece piece, int x, int y, ChessPiece pieceToCapture )
	{
		this.piece = piece;
		this.x = x;
		this.y = y;

		this.pieceToCapture = pieceToCapture;
		this.pieceTypeToCapture = pieceToCapture.pieceType;

		// A piece type not listed here leaves score at 0, so such a capture only wins when nothing
		// else scores.
		switch( pieceTypeToCapture )
		{
		case PieceType.Pawn:
                score = 10;
			break;
		case PieceType.Knight:
                score = 20;
			break;
		case PieceType.Bishop:
                score = 20;
			break;
		case PieceType.Rook:
                score = 40;
			break;
		case PieceType.Queen:
                score = 80;
			break;
		case PieceType.Boss:
                score = 5000;
			break;
		case PieceType.King:
                score = 10000;
			break;
		}
	}

    public void SetBossAbility( bool newValue )
    {
       isBossAbility = newValue;

        //Force boss ability to happen
        if( isBossAbility )
        {
            // 90000 outranks every other score, including a King capture at 10000 doubled by a
            // trap.
            score = 90000;
        }
    }

    public bool IsBossAbility()
    {
        return isBossAbility;
    }

	public bool CanCapturePiece()
	{
		// Moves built with the non-capture constructor keep the enum default; this assumes
		// PieceType.None is that default.
		if( pieceTypeToCapture != PieceType.None )
			return true;
		return false;
	}

	// We will use this for both adjusting score and making bosses use abilities
	public void Analyze( ref Scenario scenario, ref ChessPiece enemyKing, bool allowMistake, bool lookForTraps )
	{
		// First: Consider if a piece can conceivably be moved into here and taken
		if ( scenario.GetPiecesOwnedByPlayerThatCanCaptureXY( enemyKing.playerID, x, y).Count > 0 )
		{
			canBeCapturedHere = true; 

			// Is this piece being arranged here to trap an enemy?  
			int activeChessPieceCount = 0;
            
			// Protection counts our own pieces reaching the square, excluding the mover since it
			// leaves its origin.
			foreach ( ChessPiece piece in scenario.GetPiecesOwnedByPlayerThatCanCaptureXY( piece.playerID, x, y) )
			{
				if( !piece.Equals( this.piece ) )
				{
					// Count the other pieces of ours that can also reach this square
					activeChessPieceCount++;
				}
			}

			if( activeChessPieceCount > 0 )
			{
				// The square is protected, so a capture here can be answered
				if( lookForTraps )
				{
					// Reward setting a trap for the opponent
					canTrapOpponent = true;
					// A Pawn capture on a protected square scores 10 becomes 20, and a plain move
					// 6 becomes 12.
					score *= 2;
				}
			}
			else
			{
				// The piece can be captured here without protection
				
				if( !allowMistake )
				{
					// When a mistake is allowed the score stays unhalved yet isMistake is still
					// set, so the budget is charged if chosen.
					score *= 0.5f;
				}

				isMistake = true;
			}

		}

        // Under the home row fail condition, favour moving sick pieces toward the enemy home row
        if( scenario.GetSpecialFailCondition( ) == SpecialFailCondition.HomeRow )
        {
            // The far row for player 1 is the last index; for example a height of 8 gives row 7.
            UpgradeIfMovesCloserToEnemyHomeRow( scenario.GetSizeY( ) - 1 );
        }
            
			
	}

	public bool CanCapturePiece( ChessPiece piece )
	{
            return (piece.GetX() == x && piece.GetY() == y);
	}

	// Debug print type to string
	public string DebugPrint()
	{
        if( isBossAbility )
        {
            return piece + " Boss Ability";
        }
        else
        return piece + " to " + x + "," + y;
	}

    // Let's up the score of this if it moves a sick pawn closer to the enemy home row
    public void UpgradeIfMovesCloserToEnemyHomeRow(int finalRowY)
    {
        // Sick Pawns Take Priority:
        if( piece.GetPieceEffect( ) == PieceEffect.Sick )
        {
            if( piece.playerID == 1 )
            {
                // Player 1 advances toward finalRowY

                if( y > piece.GetY( ) ) // Moves forward
                {
                    score *= 2;
                }

                if( y == finalRowY ) // Reaches the far row
                {
                    // Reaching the far row overrides everything with 10000, discarding earlier
                    // halving or doubling.
                    score = 10000;
                }
            } else
            {
                if( y < piece.GetY( ) ) // Moves forward
                {
                    score *= 2;
                }

                if( y == 0 ) // Reaches the far row
                {
                    score = 10000;
                }
            }

        }
    }

}
