using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The spells of the Granary scenarios: the energy bar, Enrage and Upgrade.</summary>
    public class SpellTests : Play
    {
        private Scenario scenario;

        private void StartScenario(string scene)
        {
            Start(scene);
            Profile.Instance.ResetData();
            Random.seed = 1;
            Run("wait 8", "key Return", "wait 1");
            scenario = GameObject.Find("Scenario").GetComponent<Scenario>();
        }

        /// <summary>The energy the bar shows: the sprite row its UVs start at (58 of 290 pixels a level).</summary>
        private static int Energy()
        {
            Vector2 top = GameObject.Find("Spells(Clone)").GetComponent<MeshFilter>().mesh.uv[1];
            return (int)System.Math.Round((1 - top.y) * 5);
        }

        /// <summary>Whether the k-th spell button shows its lit column (the right half of its sheet).</summary>
        private static bool Lit(int k)
        {
            GameObject button = Engine.AllObjects().Where(go => go.name == "SpellButton(Clone)").ElementAt(k);
            return button.GetComponent<MeshFilter>().mesh.uv[1].x > 0.25f;
        }

        private static string Prompt()
        {
            return GameObject.FindGameObjectsWithTag("Instructions")
                .Select(go => go.transform.Find("InstructionalMessage Text"))
                .Where(t => t != null && Mathf.Abs(t.position.y - 540) < 1)
                .Select(t => t.GetComponent<TextMesh>().text).LastOrDefault();
        }

        private string At(int x, int y)
        {
            ChessPiece piece = scenario.GetPieceAtXY(x, y);
            return piece == null ? null : "P" + piece.playerID + " " + piece.pieceType;
        }

        [Fact]
        public void CapturesOnBothSidesFillTheEnergyThatEnrageSpendsOnAPieceThatMovesTwice()
        {
            StartScenario("Granary1");
            Assert.Equal(0, Energy());
            Assert.False(Lit(0));
            Run("tap ChessPiece P1 Rook 2-0", "wait 0.5", "tap ChessPiece P2 Knight 2-4", "wait 8");
            Assert.Equal("P2 Pawn", At(2, 4));
            Assert.Equal(2, Energy());
            Assert.Contains("Remember: Enrage can even the odds!", Prompt());
            Run("tap ButtonOK(Clone)", "wait 1", "tap ChessPiece P1 Rook 4-0", "wait 0.5", "tap ChessPiece P2 Knight 4-4", "wait 8");
            Assert.Equal(4, Energy());
            Assert.True(Lit(0));

            Assert.Contains("Cast spell: enrage", Run("tap SpellButton(Clone)", "wait 1"));
            Assert.Equal(0, Energy());
            Assert.Contains("Select one of your pieces", Prompt());
            Run("tap ChessPiece P1 Rook 3-1", "wait 0.5");
            Assert.NotNull(GameObject.Find("CINE_Enrage(Clone)"));
            Run("wait 2", "tap ChessPiece P2 Knight 3-4", "wait 4");
            Assert.Null(GameObject.Find("CINE_Enrage(Clone)"));
            Assert.Equal("P1 Rook", At(3, 4));
            Assert.Equal(1, scenario.GetActivePlayerID());
            Run("tap ChessPiece P2 Queen 3-5", "wait 8");
            Assert.EndsWith("Player 1: Rook 3,4 moves to 3,5\nPlayer 2: Rook captures Queen at 3,5\nPlayer 2: Pawn 2,4 moves to 2,3\n", scenario.moveLog);
            Assert.Equal(2, Energy());
        }
    }
}
