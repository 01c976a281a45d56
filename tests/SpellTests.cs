/*
 * Drives the spells of the Granary scenarios and reads their state from the meshes. The energy
 * level comes from the bar's UV row, a spell button's lit state comes from its UV column, and
 * pieces are looked up by square through Scenario. StartScenario fixes the random seed, gets past
 * the opening with Return and caches the Scenario component; At and TapSquare use that cached
 * component, so it must run first. Energy is gained through captures on both sides or through the
 * debug keys "U I O", "A" and "Slash". The tests check both when energy is spent and when it is
 * refunded.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The spells of the Granary scenarios: the energy bar, Enrage and Upgrade.</summary>
    public class SpellTests : Play
    {
        /// <summary>
        /// Set only by StartScenario, and refers to the scene loaded there.
        /// </summary>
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
            // Example: a top v of 0.6 gives (1 − 0.6) × 5 = 2, v of 1 gives 0, and v of 0.2 gives
            // 4. Rounding absorbs float error in the UVs.
            return (int)System.Math.Round((1 - top.y) * 5);
        }

        /// <summary>Whether the k-th spell button shows its lit column (the right half of its sheet).</summary>
        private static bool Lit(int k)
        {
            // The index k follows Engine.AllObjects order. The upgrade test checks Lit(1) and then
            // taps "SpellButton(Clone)#1", which relies on the two orders being the same.
            GameObject button = Engine.AllObjects().Where(go => go.name == "SpellButton(Clone)").ElementAt(k);
            // A u value past a quarter of the sheet's width counts as the lit column.
            return button.GetComponent<MeshFilter>().mesh.uv[1].x > 0.25f;
        }

        private string At(int x, int y)
        {
            ChessPiece piece = scenario.GetPieceAtXY(x, y);
            // Returns a string such as "P1 Rook", or null for an empty square.
            return piece == null ? null : "P" + piece.playerID + " " + piece.pieceType;
        }

        /// <summary>Taps the move icon on board square (x, y).</summary>
        private string TapSquare(int x, int y)
        {
            Vector3 origin = scenario.GetOrigin();
            // Squares lie one unit apart from the board origin, with x along world X and y along
            // world Z; an icon matches if it is within 0.1 on both axes. The index is then tapped
            // as "#k", again in AllObjects order.
            int k = Engine.AllObjects().Where(go => go.name == "TouchHereIcon(Clone)").ToList()
                .FindIndex(go => Mathf.Abs(go.transform.position.x - origin.x - x) < 0.1f && Mathf.Abs(go.transform.position.z - origin.z - y) < 0.1f);
            Assert.True(k >= 0, "no move icon on " + x + "," + y);
            return Run("tap TouchHereIcon(Clone)#" + k);
        }

        [Fact]
        public void CapturesOnBothSidesFillTheEnergyThatEnrageSpendsOnAPieceThatMovesTwice()
        {
            StartScenario("Granary1");
            Assert.Equal(0, Energy());
            Assert.False(Lit(0));
            // The Rook takes the Knight and the enemy Pawn takes back on 2,4. One capture on each
            // side gives energy 2.
            Run("tap ChessPiece P1 Rook 2-0", "wait 0.5", "tap ChessPiece P2 Knight 2-4", "wait 8");
            Assert.Equal("P2 Pawn", At(2, 4));
            Assert.Equal(2, Energy());
            Assert.Contains("Remember: Enrage can even the odds!", Prompt());
            // A second exchange of the same kind brings the energy to 4, which lights the first
            // button.
            Run("tap ButtonOK(Clone)", "wait 1", "tap ChessPiece P1 Rook 4-0", "wait 0.5", "tap ChessPiece P2 Knight 4-4", "wait 8");
            Assert.Equal(4, Energy());
            Assert.True(Lit(0));

            // Casting empties the bar at once, before any piece has been chosen.
            Assert.Contains("Cast spell: enrage", Run("tap SpellButton(Clone)", "wait 1"));
            Assert.Equal(0, Energy());
            Assert.Contains("Select one of your pieces", Prompt());
            Run("tap ChessPiece P1 Rook 3-1", "wait 0.5");
            Assert.NotNull(GameObject.Find("CINE_Enrage(Clone)"));
            Run("wait 2", "tap ChessPiece P2 Knight 3-4", "wait 4");
            Assert.Null(GameObject.Find("CINE_Enrage(Clone)"));
            // The Rook has taken the Knight on 3,4, and player 1 is still active, so Enrage has
            // given the same piece a second move.
            Assert.Equal("P1 Rook", At(3, 4));
            Assert.Equal(1, scenario.GetActivePlayerID());
            Run("tap ChessPiece P2 Queen 3-5", "wait 8");
            Assert.EndsWith("Player 1: Rook 3,4 moves to 3,5\nPlayer 1: Rook captures Queen at 3,5\nPlayer 2: Pawn 2,4 moves to 2,3\n", scenario.moveLog);
            // The Rook's two captures after the cast (Knight, then Queen) give 0 + 2 = 2; the
            // enemy Pawn's reply only moves.
            Assert.Equal(2, Energy());
        }

        [Fact]
        public void UpgradeTurnsTheChosenPawnIntoThePiecePickedInTheMenuAndTheTurnGoesOn()
        {
            StartScenario("Granary4");
            // The debug menu adds energy so that Upgrade can be lit without playing captures
            // first.
            Run("key Return", "wait 1", "key U I O", "key A", "key A", "key A", "key A", "key Slash");
            Assert.True(Lit(1));
            Run("tap SpellButton(Clone)#1", "wait 1");
            Assert.Equal(0, Energy());
            Assert.Contains("Select one of your Pawns", Prompt());
            Run("tap ChessPiece P1 Pawn 5-0", "wait 1");
            // The menu offers five pieces to change into.
            Assert.Equal(5, GameObject.Find("ChangePiece(Clone)").GetComponentsInChildren<ChangePieceSelectModel>().Length);
            // The menu shows the profile's set, Light after a reset.
            Assert.Equal("Light", GameObject.Find("KnightDisplay(Clone)").renderer.sharedMaterial.name);
            Run("tap KnightDisplay(Clone)", "wait 0.5");
            Assert.Null(GameObject.Find("ChangePiece(Clone)"));
            Assert.NotNull(GameObject.Find("CINE_Upgrade(Clone)"));
            // The Pawn is replaced on its own square, 5,0, by a Knight.
            Assert.Equal("P1 Knight", At(5, 0));
            Run("wait 2", "tap ChessPiece P1 Knight 5-0", "wait 0.5");
            // Knight move from 5,0 to 6,2, found by the icon's position rather than by its index.
            TapSquare(6, 2);
            Run("wait 8");
            Assert.Contains("Player 1: Knight 5,0 moves to 6,2\nPlayer 2: ", scenario.moveLog);
            // After the enemy's reply, play has returned to player 1; the upgrade did not cost the
            // player the turn.
            Assert.Equal(1, scenario.GetActivePlayerID());
        }

        [Fact]
        public void ASpellIsRefusedWithoutEnergyAndRefundedOnAPieceThatCannotMoveOrAMenuClosedWithoutAChoice()
        {
            StartScenario("Granary4");
            Run("key Return", "wait 1");
            // With no energy, the tap logs no cast and shows no prompt.
            Assert.DoesNotContain("Cast spell", Run("tap SpellButton(Clone)", "wait 1"));
            Assert.Null(Prompt());

            // Five energy from the debug menu fill the bar to its top, 4. Enrage on the walled-in
            // King, chosen before the cast and after it.
            Run("key U I O", "key A", "key A", "key A", "key A", "key A", "key Slash");
            Assert.Equal(4, Energy());
            // The refusal is checked in both orders: King selected before the cast here, and the
            // cast tapped first below. In both cases the energy stays at 4.
            Run("tap ChessPiece P1 King 3-0", "wait 0.5", "tap SpellButton(Clone)", "wait 1");
            Assert.Contains("That King can't move!", Prompt());
            Assert.Equal(4, Energy());
            Run("tap ButtonOK(Clone)", "wait 1", "tap SpellButton(Clone)", "wait 1");
            Assert.Contains("Select one of your pieces", Prompt());
            Run("tap ChessPiece P1 King 3-0", "wait 1");
            Assert.Contains("That King can't move!", Prompt());
            Assert.Equal(4, Energy());
            // No Enrage cinematic starts for a refused piece.
            Assert.Null(GameObject.Find("CINE_Enrage(Clone)"));

            // Upgrade with a Bishop chosen asks for a Pawn; closing the menu gives the energy back.
            Run("tap ButtonOK(Clone)", "wait 1", "tap ChessPiece P1 Bishop 2-0", "wait 0.5", "tap SpellButton(Clone)#1", "wait 1");
            Assert.Contains("Select one of your Pawns", Prompt());
            Run("tap ChessPiece P1 Pawn 0-0", "wait 1");
            // Choosing the Pawn spends the energy while the menu is still open.
            Assert.Equal(0, Energy());
            Run("tap ButtonCancel", "wait 1");
            Assert.Null(GameObject.Find("ChangePiece(Clone)"));
            // Cancelling brings back all 4, and the Pawn is left unchanged and can still move.
            Assert.Equal(4, Energy());
            Assert.Equal("P1 Pawn", At(0, 0));
            Run("tap ChessPiece P1 Pawn 0-0", "wait 0.5");
            Assert.NotNull(GameObject.Find("TouchHereIcon(Clone)"));
        }
    }
}
