/*
 * Builds positions on real scenes and checks the rules through the Scenario component. Board
 * starts a scene, waits, and replaces its pieces with Arrange. Moves turns a piece's move list
 * into sorted "x,y" labels. Board leaves the game state alone, so each test enters StartGame or
 * TurnStart itself before reading moves, while Ends asks the scenario directly whether the game is
 * over and reads the winner from the end screen that appears. The scenario field is found again
 * after every Start, so it always refers to the scene just started.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The rules on a board the scenario built: move lists, check and pins, and the end of a game.</summary>
    public class ChessRulesTests : Play
    {
        private Scenario scenario;

        /// <summary>Starts the scene and replaces its pieces with these ("P1 Rook 3,3" as (Rook, 3, 3, 1)).</summary>
        private void Board(string scene, params (PieceType type, int x, int y, int player)[] pieces)
        {
            Start(scene);
            Run("wait 0.5");
            scenario = GameObject.Find("Scenario").GetComponent<Scenario>();
            Arrange(scenario, pieces);
            Run("wait 0.1");
        }

        /// <summary>The squares the piece may move to, sorted; "x" marks a capture.</summary>
        private string Moves(int x, int y)
        {
            // A piece must stand on that square. "6,3x" means a move to 6,3 that captures, and
            // labels are sorted as text, so "4,2x" comes before "4,4".
            return string.Join(" ", scenario.GetPieceAtXY(x, y).GetMoveList().Cast<PotentialMove>()
                .Select(m => m.x + "," + m.y + (m.pieceToCapture != null ? "x" : "")).OrderBy(s => s));
        }

        [Fact]
        public void EachPieceTypeMovesUntilBlockedAndCapturesOnlyEnemies()
        {
            Board("TraditionalTest", (PieceType.Rook, 3, 3, 1), (PieceType.Pawn, 3, 5, 1), (PieceType.Bishop, 1, 1, 1),
                (PieceType.Pawn, 4, 2, 1), (PieceType.Knight, 6, 3, 2), (PieceType.Queen, 5, 5, 2));
            scenario.EnterScenarioState(ScenarioState.StartGame);
            // The rook stops below its own pawn at 3,5 and captures the knight at 6,3. The
            // bishop's diagonal toward 3,3 ends at 2,2 because its own rook stands on 3,3.
            Assert.Equal("0,3 1,3 2,3 3,0 3,1 3,2 3,4 4,3 5,3 6,3x", Moves(3, 3));
            Assert.Equal("0,0 0,2 2,0 2,2", Moves(1, 1));
            // The knight's jumps leave out its own queen's square 5,5 and squares off the board,
            // and they capture the pawn at 4,2. The queen can take both the rook and the pawn on
            // file 3.
            Assert.Equal("4,2x 4,4 5,1 7,1 7,5", Moves(6, 3));
            Assert.Equal("3,3x 3,5x 3,7 4,4 4,5 4,6 5,0 5,1 5,2 5,3 5,4 5,6 5,7 6,4 6,5 6,6 7,3 7,5 7,7", Moves(5, 5));
            // Both player 1 pawns reach one or two squares up: 3,6 and 3,7 from 3,5, and 4,3 and
            // 4,4 from 4,2.
            Assert.Equal("3,6 3,7", Moves(3, 5));
            Assert.Equal("4,3 4,4", Moves(4, 2));

            // Pawns: blocked ahead, capturing diagonally forward, player 2 going down the board;
            // the king keeps off the squares enemy pawns attack.
            Board("TraditionalTest", (PieceType.Pawn, 2, 1, 1), (PieceType.Pawn, 2, 2, 2), (PieceType.Pawn, 1, 2, 2),
                (PieceType.King, 5, 0, 1), (PieceType.Pawn, 5, 2, 2));
            scenario.EnterScenarioState(ScenarioState.StartGame);
            // Player 1's pawn at 2,1 is blocked by 2,2 and can only take 1,2. Player 2's pawn at
            // 1,2 moves down to 1,1 and 1,0 and takes 2,1.
            Assert.Equal("1,2x", Moves(2, 1));
            Assert.Equal("1,0 1,1 2,1x", Moves(1, 2));
            Assert.Equal("", Moves(2, 2));
            // The enemy pawn at 5,2 attacks 4,1 and 6,1 downward, so the king keeps only 4,0, 5,1
            // and 6,0.
            Assert.Equal("4,0 5,1 6,0", Moves(5, 0));
        }

        [Fact]
        public void InCheckOnlyMovesThatAnswerItRemainAndPinnedPiecesStayOnTheirLine()
        {
            Board("TraditionalTest", (PieceType.King, 4, 0, 1), (PieceType.Rook, 4, 7, 2),
                (PieceType.Rook, 0, 3, 1), (PieceType.Knight, 2, 0, 1));
            scenario.EnterScenarioState(ScenarioState.StartGame);
            Assert.True(scenario.IsKingInCheck(1));
            // With the enemy rook checking down file 4, the rook can only block at 4,3 and the
            // knight at 4,1, while the king steps off the file.
            Assert.Equal("4,3", Moves(0, 3));
            Assert.Equal("4,1", Moves(2, 0));
            Assert.Equal("3,0 3,1 5,0 5,1", Moves(4, 0));

            Board("TraditionalTest", (PieceType.King, 4, 0, 1), (PieceType.Bishop, 4, 2, 1), (PieceType.Rook, 4, 7, 2),
                (PieceType.Rook, 2, 0, 1), (PieceType.Rook, 0, 0, 2), (PieceType.Knight, 6, 0, 1));
            scenario.EnterScenarioState(ScenarioState.StartGame);
            Assert.False(scenario.IsKingInCheck(1));
            // The bishop is pinned on file 4 and has no move. The rook at 2,0 is pinned on rank 0
            // by the enemy rook at 0,0 and keeps only squares on that rank. The knight is not
            // pinned.
            Assert.Equal("", Moves(4, 2));
            Assert.Contains("1,0", Moves(2, 0));
            Assert.Contains("3,0", Moves(2, 0));
            Assert.DoesNotContain(",1", Moves(2, 0));
            Assert.Equal("4,1 5,2 7,2", Moves(6, 0));
        }

        /// <summary>Whether the game ends on this board, and who is shown as the winner.</summary>
        private string Ends(string scene, params (PieceType type, int x, int y, int player)[] pieces)
        {
            Board(scene, pieces);
            // Called without entering StartGame. The screen is read a second later: a victory card
            // means won, a retry button means lost, and anything else gives "?".
            bool over = scenario.CheckForGameEndingEvent();
            Run("wait 1");
            return !over ? "goes on" : GameObject.Find("VictoryCard(Clone)") ? "won" : GameObject.Find("ButtonRetry") ? "lost" : "?";
        }

        [Fact]
        public void TheGameEndsWhenEnemiesAreGoneTheKingIsLostOrTheHomeRowIsReached()
        {
            // No enemies left wins, and player 1 without a king loses. The same king and pawn give
            // "goes on" in Castle2 but "won" in Castle3 with the king on row 4, not row 3. In
            // Harbor3, an enemy pawn on row 0 loses.
            Assert.Equal("won", Ends("Castle2", (PieceType.King, 2, 0, 1)));
            Assert.Equal("lost", Ends("Castle2", (PieceType.Pawn, 4, 0, 1), (PieceType.Pawn, 4, 3, 2)));
            Assert.Equal("goes on", Ends("Castle2", (PieceType.King, 2, 4, 1), (PieceType.Pawn, 4, 3, 2)));
            Assert.Equal("won", Ends("Castle3", (PieceType.King, 2, 4, 1), (PieceType.Pawn, 4, 3, 2)));
            Assert.Equal("goes on", Ends("Castle3", (PieceType.King, 2, 3, 1), (PieceType.Pawn, 4, 2, 2)));
            Assert.Equal("lost", Ends("Harbor3", (PieceType.King, 2, 3, 1), (PieceType.Pawn, 4, 0, 2)));
        }

        [Fact]
        public void AKingTakenFromAHighSquareIsCapturedOnce()
        {
            // Granary2 raises row 2: the Rook drops from it onto the King.
            Start("Granary2");
            Run("wait 8", "key Return", "wait 1");
            scenario = GameObject.Find("Scenario").GetComponent<Scenario>();
            Arrange(scenario, (PieceType.King, 0, 0, 1), (PieceType.Rook, 3, 2, 1), (PieceType.King, 3, 3, 2), (PieceType.Pawn, 6, 5, 2));
            Run("wait 0.1");
            scenario.EnterScenarioState(ScenarioState.TurnStart);
            Run("tap ChessPiece P1 Rook 3-2", "wait 0.5", "tap ChessPiece P2 King 3-3", "wait 4");
            // Exactly one move-log line may report the king's capture.
            Assert.Single(scenario.moveLog.Split('\n'), l => l.Contains("captures King"));
        }

        [Fact]
        public void CheckmateEndsTheGameWithItsRibbon()
        {
            // The rook on row 7 checks the king at 7,7 and the rook on row 6 covers its escape
            // squares. Ending player 1's turn with MoveCompleted therefore gives mate.
            Board("TraditionalTest", (PieceType.King, 0, 0, 1), (PieceType.Rook, 0, 7, 1), (PieceType.Rook, 0, 6, 1),
                (PieceType.King, 7, 7, 2));
            scenario.EnterScenarioState(ScenarioState.StartGame);
            scenario.MoveCompleted();
            Run("wait 1");
            Assert.True(scenario.IsKingInCheck(2));
            Assert.NotNull(GameObject.Find("CheckmateRibbon(Clone)"));
            Assert.NotNull(GameObject.Find("VictoryCard(Clone)"));
        }

        [Fact]
        public void TappingAnEnemyPieceOrASquareOutOfReachMovesNothing()
        {
            Start("Castle2");
            // Tapping an enemy pawn with nothing selected shows no icons. Later, tapping the
            // protected pawn and the far square must leave the board, the active player and the
            // icon count unchanged.
            Run("wait 2", "tap ButtonOK(Clone)", "wait 1", "tap ChessPiece P2 Pawn 3-1", "wait 1");
            Assert.Null(GameObject.Find("TouchHereIcon(Clone)"));
            Run("tap ChessPiece P1 King 2-0", "wait 1");
            int icons = Engine.AllObjects().Count(go => go.name == "TouchHereIcon(Clone)");
            Assert.True(icons > 0);
            // The pawn at 3,1 is protected, so the king may not take it; 4,4 is out of reach.
            Run("tap ChessPiece P2 Pawn 3-1", "wait 1", "tap BoardSpace(Clone)#24", "wait 3");
            scenario = GameObject.Find("Scenario").GetComponent<Scenario>();
            Assert.Equal("ChessPiece P1 King 2-0", scenario.GetPieceAtXY(2, 0).gameObject.name);
            Assert.Equal("ChessPiece P2 Pawn 3-1", scenario.GetPieceAtXY(3, 1).gameObject.name);
            Assert.Equal(1, scenario.GetActivePlayerID());
            Assert.Equal(icons, Engine.AllObjects().Count(go => go.name == "TouchHereIcon(Clone)"));
        }
    }
}
