/*
 * Plays the trailer scenes, which run with the game's icons hidden. Space loads the next shot of a
 * fixed chain, and the half-speed shot fades to black before it moves on. The B shots keep the
 * enemy's reply, and in B3 the side camera is moved away from the board for the capture. The C
 * shots skip that reply, and the D shots orbit the board camera around a boss or a king.
 * Scenario() is looked up on every call, so after a Start it always refers to the newly loaded
 * scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The trailer's scenario shots: Space moves the chain on, and each shot's trailer flags.</summary>
    public class TrailerTests : Play
    {
        /// <summary>
        /// Matches by exact object name.
        /// </summary>
        private static bool Exists(string name) { return Engine.AllObjects().Any(go => go.name == name); }

        private static Scenario Scenario() { return GameObject.Find("Scenario").GetComponent<Scenario>(); }

        [Fact]
        public void SpaceMovesTheChainThroughEveryShotWithTheGameUiHidden()
        {
            // Each entry's successor in the chain is the entry after it; the last entry has none
            // in this array.
            string[] chain = { "B2 King Cap Pawn", "B3 Pawn Cap Bishop", "C1 Rook Special", "C2 King", "C3 Queen Enrage",
                "C5 HarborKnight", "D1 Pawn King", "D2 Harbor King", "D3 Scarecrow King" };
            Start(chain[0]);
            foreach (string scene in chain)
            {
                Run("wait 1");
                Assert.Equal(scene, Application.loadedLevelName);
                // None of the options, restart or skip icons exist in any shot.
                Assert.False(Exists("OptionsMenuIcon(Clone)") || Exists("RestartIcon(Clone)") || Exists("SkipScenarioIcon(Clone)"));
                // Only C5 runs at half time scale; all other shots run at 1.
                Assert.Equal(scene == "C5 HarborKnight" ? 0.5f : 1f, Time.timeScale);
                if (scene == "C3 Queen Enrage")
                {
                    // The spell button and the bar exist in C3, but neither is drawn.
                    Assert.True(Exists("SpellButton(Clone)"));
                    Assert.False(GameObject.Find("SpellButton(Clone)").renderer.enabled);
                    Assert.False(GameObject.Find("Spells(Clone)").renderer.enabled);
                }
                if (scene == "C5 HarborKnight")
                {
                    // The trailer fades to black and waits a second of the slowed time first.
                    Assert.DoesNotContain("Loaded level", Run("key Space", "wait 1.5"));
                    Assert.NotNull(GameObject.Find("FadeBlack(Clone)"));
                    Assert.Contains("Loaded level D1 Pawn King", Run("wait 0.6"));
                }
                else if (scene == "D3 Scarecrow King")
                    Assert.Contains("The player has no scene named D4 Castle Antler", Run("key Space"));
                else
                    Assert.Contains("Loaded level " + chain[System.Array.IndexOf(chain, scene) + 1], Run("key Space"));
            }
        }

        [Fact]
        public void TheEnemyRepliesInTheBShotsAndB3FilmsItFromTheCaptureCamera()
        {
            Start("B2 King Cap Pawn");
            Run("wait 2", "tap ChessPiece P1 King 2-1", "wait 0.5", "tap ChessPiece P2 Pawn 2-2", "wait 8");
            // Piece names keep their starting square: the enemy Pawn that began on 1-4 now stands
            // on 1,2 after its reply.
            Assert.Equal("ChessPiece P2 Pawn 1-4", Scenario().GetPieceAtXY(1, 2).name);
            // With the UI hidden the capture gives no energy: the bar stays on its empty row.
            Assert.Equal(0.8f, GameObject.Find("Spells(Clone)").GetComponent<MeshFilter>().mesh.uv[0].y, 3);
            // In B2 the side camera stays a child of BoardCamera.
            Assert.Equal("BoardCamera", GameObject.Find("Side Camera").transform.parent.name);

            Start("B3 Pawn Cap Bishop");
            Random.seed = 1;
            // With seed 1, the third move icon is the move that this shot films.
            Run("wait 2", "tap ChessPiece P1 King 6-0", "wait 0.5", "tap TouchHereIcon(Clone)#2", "wait 3");
            Transform camera = GameObject.Find("Side Camera").transform;
            Assert.Null(camera.parent);
            // Three seconds after the move, the camera has been detached and placed at a fixed
            // position, pitch and field of view.
            Assert.Equal(new Vector3(0, 3, -5), camera.position);
            Assert.Equal(45f, camera.rotation.eulerAngles.x, 2);
            Assert.Equal(30f, camera.GetComponent<Camera>().fieldOfView);
            Run("wait 6");
            // The enemy Pawn has taken the Bishop on 3,1, and the camera has not moved from its
            // fixed position.
            Assert.Equal("ChessPiece P2 Pawn 2-2", Scenario().GetPieceAtXY(3, 1).name);
            Assert.Null(GameObject.Find("ChessPiece P1 Bishop 3-1"));
            Assert.Equal(new Vector3(0, 3, -5), camera.position);
        }

        [Fact]
        public void TheCShotsCancelTheEnemysReply()
        {
            Start("C2 King");
            Run("wait 3", "tap ButtonOK", "wait 1", "tap ChessPiece P1 Pawn 0-0", "wait 0.5", "tap TouchHereIcon(Clone)", "wait 6");
            Assert.Equal("ChessPiece P1 Pawn 0-0", Scenario().GetPieceAtXY(0, 1).name);
            // Player 2 is active, yet every enemy piece still stands on the square its name gives,
            // so no reply move was made.
            Assert.Equal(2, Scenario().GetActivePlayerID());
            foreach (ChessPiece piece in Scenario().GetAllChessPiecesForPlayer(2))
                Assert.EndsWith(piece.GetX() + "-" + piece.GetY(), piece.name);
        }

        [Fact]
        public void TheDShotsOrbitTheBossOrTheKingInItsSquareAsPlayBegins()
        {
            Start("D2 Harbor King");
            Run("wait 3");
            Transform pivot = GameObject.Find("BoardCamera").transform;
            ChessPiece boss = Scenario().GetPieceAtXY(2, 6);
            Assert.Equal(PieceType.Boss, boss.pieceType);
            // In D2 the pivot sits on the boss.
            Assert.Equal(boss.transform.position, pivot.position);
            float angle = pivot.rotation.eulerAngles.y;
            Run("wait 1");
            // Example: a yaw that goes from 355 to 4 gives (4 − 355 + 360) % 360 = 9, so the
            // modulo keeps the wrap-around from breaking the check.
            Assert.Equal(9f, (pivot.rotation.eulerAngles.y - angle + 360) % 360, 1);
            Assert.Equal(1, Scenario().GetActivePlayerID());

            Start("D1 Pawn King");
            Run("wait 3");
            ChessPiece king = Scenario().GetPieceAtXY(2, 4);
            Assert.Equal(PieceType.King, king.pieceType);
            Assert.Equal(2, king.playerID);
            // In D1 the pivot sits on the enemy King at 2,4.
            Assert.Equal(king.transform.position, GameObject.Find("BoardCamera").transform.position);
            // Without the game's icons, a shot won from the debug menu still ends the game.
            Assert.DoesNotContain("Exception", Run("key U I O", "key W", "wait 1"));
            // An active player of 0 shows that the game has ended.
            Assert.Equal(0, Scenario().GetActivePlayerID());
        }
    }
}
