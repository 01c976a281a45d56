/*
 * Drives the Harbor4 and Granary4 scenarios through a Play session and checks that each boss's
 * countdown, the target it picks and the effect of its cast show up on the board and in the move
 * log. StartScenario must run first: it restarts the game at the scene, reseeds Random and stores
 * the Scenario that Move, Row and the asserts read. Move and Row turn board squares into taps and
 * text, so each test is written as commands plus row strings.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The Harbor's and the Granary's bosses and the abilities they cast on their countdown.</summary>
    public class BossTests : Play
    {
        /// <summary>
        /// Set only by StartScenario; each new StartScenario replaces it with the freshly loaded
        /// scene's Scenario.
        /// </summary>
        private Scenario scenario;

        private void StartScenario(string scene)
        {
            Start(scene);
            Profile.Instance.ResetData();
            // Seeding after the restart and profile reset gives the same Random sequence on every
            // run, so the asserted rows and move log can stay fixed.
            Random.seed = 1;
            Run("wait 8", "key Return", "wait 1", "key Return", "wait 1");
            scenario = GameObject.Find("Scenario").GetComponent<Scenario>();
        }

        /// <summary>Moves the piece to the empty square (x, y) by tapping it and the square's move icon.</summary>
        private void Move(string piece, int x, int y)
        {
            Run("tap " + piece, "wait 0.5");
            Vector3 origin = scenario.GetOrigin();
            // Keeps the icons whose position, less the board origin, is within 0.1 of x on the
            // world x axis and of y on the world z axis; the tap below names the icon by its index
            // k among the objects with that name.
            int k = Engine.AllObjects().Where(go => go.name == "TouchHereIcon(Clone)").ToList()
                .FindIndex(go => Mathf.Abs(go.transform.position.x - origin.x - x) < 0.1f && Mathf.Abs(go.transform.position.z - origin.z - y) < 0.1f);
            Assert.True(k >= 0, "no move icon on " + x + "," + y);
            Run("tap TouchHereIcon(Clone)#" + k);
        }

        private string Row(int y)
        {
            // Prints squares x = 0 to GetSizeX() - 1, joined by spaces: ".." for an empty square,
            // otherwise the player ID and the first two letters of the type, so player 1's Rook
            // becomes "1Ro".
            return string.Join(" ", Enumerable.Range(0, scenario.GetSizeX()).Select(x => scenario.GetPieceAtXY(x, y))
                .Select(p => p == null ? ".." : p.playerID + p.pieceType.ToString().Substring(0, 2)));
        }

        [Fact]
        public void TheHarborAndGranaryBossesCastRiptideAndWitherOnTheirThirdTurnThenMove()
        {
            StartScenario("Harbor4");
            Move("ChessPiece P1 Pawn 0-1", 0, 2);
            Run("wait 8");
            Move("ChessPiece P1 Pawn 1-1", 1, 2);
            Run("wait 8");
            Move("ChessPiece P1 Pawn 3-1", 3, 2);
            Run("wait 3");
            Assert.NotNull(GameObject.Find("CINE_RiptideCast(Clone)"));
            Assert.Equal("1Ro 1Bi 1Ki 1Bi 2Ro", Row(0));
            Run("wait 5");
            // Row 0 is the fullest row of the King's side (ties go to the lower row); every unbroken
            // run of pieces from it moves one row up, whoever owns them.
            Assert.Equal(".. .. .. .. ..", Row(0));
            Assert.Equal("1Ro 1Bi 1Ki 1Bi 2Ro", Row(1));
            Assert.Equal("1Pa 1Pa 1Pa 1Pa ..", Row(2));
            // The log ends with Player 1's forced Rook move and then the boss's own step, and the
            // turn has come back to player 1.
            Assert.EndsWith("Player 1: Rook 0,0 is forced to move to 0,1\nPlayer 2: Boss 2,6 moves to 2,5\n", scenario.moveLog);
            Assert.Equal(1, scenario.GetActivePlayerID());

            StartScenario("Granary4");
            Move("ChessPiece P1 Pawn 0-0", 0, 1);
            Run("wait 8", "tap ChessPiece P1 Bishop 2-0", "wait 0.5", "tap ChessPiece P2 Rook 3-4", "wait 8");
            Move("ChessPiece P1 Pawn 1-0", 1, 1);
            Run("wait 3");
            Assert.NotNull(GameObject.Find("CINE_WitherCast(Clone)"));
            Run("wait 5");
            ChessPiece queen = scenario.GetPieceAtXY(4, 0);
            Assert.True(queen.IsWithered());
            // Compared to two decimal places.
            Assert.Equal(0.6f, queen.transform.localScale.x, 2);
            Assert.EndsWith("Player 1: Pawn 1,0 moves to 1,1\nPlayer 2: Boss 3,5 moves to 2,4\n", scenario.moveLog);
        }

        private static string Ready(ChessPiece boss, int turns)
        {
            // Calls IsReadyToUseSpecialAbility turns times and joins the answers; the asserts
            // treat each call as one turn of the countdown.
            return string.Join(" ", Enumerable.Range(0, turns).Select(i => boss.IsReadyToUseSpecialAbility()));
        }

        [Fact]
        public void TheCountdownWaitsForATargetAndRestartsAtTheCooldownWhileWitherTakesTheStrongestUnwitheredPiece()
        {
            StartScenario("Granary4");
            ChessPiece boss = scenario.GetBossPiece(), bishop = scenario.GetPieceAtXY(2, 0), queen = scenario.GetPieceAtXY(4, 0);
            bishop.SetWithered(true);
            queen.SetWithered(true);
            // Two turns count down; with only Knights, Pawns and the King left unwithered there is
            // nothing to wither, so the ability keeps waiting.
            Assert.Equal("False False False False", Ready(boss, 4));
            bishop.SetWithered(false);
            // Once a target is unwithered again, the waiting countdown reports ready at once and
            // that Bishop becomes the target.
            Assert.True(boss.IsReadyToUseSpecialAbility());
            Assert.Same(bishop, boss.GetSpecialAbilityMove().pieceToCapture);
            Assert.True(boss.GetSpecialAbilityMove().IsBossAbility());

            // Once cast, the countdown starts again from the cooldown, 3 turns.
            boss.ResetSpecialAbilityTimer();
            queen.SetWithered(false);
            Assert.Equal("False False False True", Ready(boss, 4));
            Assert.Same(queen, boss.GetSpecialAbilityMove().pieceToCapture);
        }

        [Fact]
        public void RiptidePushesTheRunsOfPiecesFromTheFullestLowerRowButNotAColumnFilledUpToTheBossOrTheEdge()
        {
            StartScenario("Harbor4");
            ChessPiece boss = scenario.GetBossPiece();
            foreach (ChessPiece piece in scenario.GetAllChessPieces())
            {
                if (piece == boss) continue;
                // The square is cleared before the piece is destroyed, so the board holds no entry
                // for a destroyed piece.
                scenario.ClearSpaceAtXY(piece.GetX(), piece.GetY());
                Object.Destroy(piece.gameObject);
            }
            var objects = GameObject.Find("ScenarioObjects").GetComponent<ScenarioObjects>();
            Vector3 origin = scenario.GetOrigin();
            // Rows 1 and 3 hold four of the King's side each; the boss's column is full from row 1 to
            // it, and the first column from row 1 to the board's top edge.
            foreach (var (type, x, y, player) in new[] {
                (PieceType.King, 4, 0, 1), (PieceType.Pawn, 0, 1, 1), (PieceType.Pawn, 0, 2, 2), (PieceType.Pawn, 1, 1, 1),
                (PieceType.Pawn, 0, 3, 2), (PieceType.Pawn, 0, 4, 2), (PieceType.Pawn, 0, 5, 2), (PieceType.Pawn, 0, 6, 2),
                (PieceType.Pawn, 1, 3, 1), (PieceType.Pawn, 2, 1, 1), (PieceType.Pawn, 2, 2, 2), (PieceType.Pawn, 2, 3, 1),
                (PieceType.Pawn, 2, 4, 2), (PieceType.Pawn, 2, 5, 2), (PieceType.Pawn, 3, 1, 1), (PieceType.Pawn, 3, 3, 1),
                (PieceType.Pawn, 4, 3, 1) })
            {
                ScenarioPiece sp = ScriptableObject.CreateInstance<ScenarioPiece>();
                sp.Set(player, type, x, y, PieceEffect.None);
                scenario.SetPieceAtXY(sp.Spawn(objects, origin.x, origin.z, false), x, y);
            }
            ((BossCaptain)boss).__specialAbilityCountdown = 0;
            Run("wait 0.1");
            scenario.EnterScenarioState(ScenarioState.TurnStart);
            Move("ChessPiece P1 King 4-0", 3, 0);
            Run("wait 3");
            Assert.NotNull(GameObject.Find("CINE_RiptideCast(Clone)"));
            Run("wait 3");
            // Rows 1 and 3 each hold four of player 1's pieces, and the tie goes to row 1. Columns
            // 0 and 2 are filled to the edge and up to the boss, so they stay put. The single
            // pawns at 1,1 and 3,1 move up to row 2, and row 3 keeps its pieces.
            Assert.Equal("1Pa .. 1Pa .. ..", Row(1));
            Assert.Equal("2Pa 1Pa 2Pa 1Pa ..", Row(2));
            Assert.Equal("2Pa 1Pa 1Pa 1Pa 1Pa", Row(3));
        }
    }
}
