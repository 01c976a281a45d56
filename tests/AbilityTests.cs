/*
 * Plays scenes through the Play base class's Start and Run command scripts (taps, key presses and
 * waits) and reads the outcome back from the Scenario component and from scene objects found by
 * name. Begin starts a scene with a reset profile and a fixed random seed. Board then replaces the
 * pieces with Arrange, upgrades player 1's rook and king where the scenario allows it, and starts
 * the game. Squares and Go convert between world positions and board squares measured from
 * Scenario.GetOrigin, so assertions and taps can name squares as "x,y". Move and Take wrap the
 * select-then-target taps, and Until polls a condition in short waits.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Piece abilities, the Execute button, and check and checkmate, as a scenario plays them.</summary>
    public class AbilityTests : Play
    {
        /// <summary>
        /// Found again on every use, so it always gives the Scenario of the scene that Begin or
        /// Board started last.
        /// </summary>
        private static Scenario Scenario { get { return GameObject.Find("Scenario").GetComponent<Scenario>(); } }

        private void Begin(string scene)
        {
            Start(scene);
            Profile.Instance.ResetData();
            // Set after the scene has started and the profile is reset, so every random draw the
            // test triggers comes from the same sequence on each run.
            UnityEngine.Random.seed = 4;
        }

        /// <summary>The board squares where objects of that name stand, sorted ("x,y").</summary>
        private static string Squares(string name)
        {
            // Each position is taken relative to the board origin and rounded to whole squares: an
            // object at x 5.02, z 3.97 with the origin at (2, 0, 1) gives "3,3". The labels are
            // sorted as text, and when no object has that name the result is an empty string.
            Vector3 o = Scenario.GetOrigin();
            return string.Join(" ", Engine.AllObjects().Where(go => go.name == name)
                .Select(go => (int)Math.Round(go.transform.position.x - o.x) + "," + (int)Math.Round(go.transform.position.z - o.z))
                .OrderBy(s => s));
        }

        /// <summary>Taps the touch icon on that square.</summary>
        private void Go(int x, int y)
        {
            // Icons are matched to the square within 0.1 on x and z. k is the icon's index in
            // Engine.AllObjects order and is sent as the "#k" suffix that picks one of several
            // objects with the same name.
            var icons = Engine.AllObjects().Where(go => go.name == "TouchHereIcon(Clone)").ToList();
            Vector3 o = Scenario.GetOrigin();
            int k = icons.FindIndex(go => Mathf.Abs(go.transform.position.x - o.x - x) < 0.1f && Mathf.Abs(go.transform.position.z - o.z - y) < 0.1f);
            // A square with no icon fails here and names its coordinates, rather than letting the
            // script tap nothing.
            Assert.True(k >= 0, "no move offered to " + x + "," + y);
            Run("tap TouchHereIcon(Clone)#" + k);
        }

        /// <summary>Selects one of player 1's pieces (by the name of its first square) and captures that enemy.</summary>
        private void Take(string piece, string enemy, float wait = 6)
        {
            // Pieces are tapped by object name, which holds the square they started on, not where
            // they stand now. The wait lets the capture play out before the next command; callers
            // shorten or lengthen it.
            Run("tap ChessPiece P1 " + piece, "wait 0.5", "tap ChessPiece P2 " + enemy, "wait " + wait);
        }

        /// <summary>Selects one of player 1's pieces and moves it to that square.</summary>
        private void Move(string piece, int x, int y, float wait = 6)
        {
            // The half-second pause lets the move icons appear before Go looks for them.
            Run("tap ChessPiece P1 " + piece, "wait 0.5");
            Go(x, y);
            Run("wait " + wait);
        }

        /// <summary>Starts the scene and replaces its pieces with these, with the abilities the scenario
        /// enables, then starts player 1's turn.</summary>
        private void Board(string scene, params (PieceType type, int x, int y, int player)[] pieces)
        {
            Begin(scene);
            Run("wait 2", "key Return", "wait 1", "key Return", "wait 1", "key Return", "wait 1");
            Scenario s = Scenario;
            Arrange(s, pieces);
            Run("wait 0.1");
            // Only player 1 is upgraded, and only for these two types. A type the scenario does
            // not enable stays plain, which the Harbor1 king case relies on.
            foreach (PieceType type in new[] { PieceType.Rook, PieceType.King })
                if (s.IsSpecialAbilityAvailable(1, type)) s.UpgradePieceTypeForPlayer(type, 1);
            // StartGame is entered only after the board is arranged and upgraded, so player 1's
            // turn begins on the new pieces. The short wait lets that take effect before the
            // caller taps.
            s.EnterScenarioState(ScenarioState.StartGame);
            Run("wait 0.1");
        }

        private void Until(Func<bool> done, float seconds)
        {
            // Polls every 0.02 seconds of game time until done holds or the limit passes; a
            // 3-second limit allows about 150 waits. The final assertion turns a timeout into a
            // failure.
            for (float t = 0; t < seconds && !done(); t += 0.02f) Run("wait 0.02");
            Assert.True(done());
        }

        private static bool Captured(GameObject piece)
        {
            // A piece counts as captured once its object is gone or its material name starts with
            // "Captured". The sacrificed pawn and the shot target below get that mark before the
            // target's object is removed.
            return piece == null || piece.renderer.material.name.StartsWith("Captured");
        }

        private static string Label(ChessPiece piece)
        {
            // Null when the piece has no "ButtonSilver(Clone)" child, which the tests read as no
            // CHECK mark.
            Transform label = piece.transform.Find("ButtonSilver(Clone)");
            return label == null ? null : label.Find("Button Text").GetComponent<TextMesh>().text;
        }

        [Fact]
        public void TheRookLaunchesASacrificedPawnThatCapturesOnImpactAndTheKingSacrificesOneToMoveAsAQueen()
        {
            Begin("Harbor1");
            Run("wait 2", "key Return", "wait 1", "tap ChessPiece P1 Rook 0-0", "wait 0.5");
            // Selecting the rook offers its own pawn at 1,1 as the sacrifice. Tapping that pawn
            // marks it captured and leaves the rook no plain moves, only the shot at 0,5.
            Assert.Equal("1,1", Squares("SpecialHereIcon(Clone)"));
            Run("tap ChessPiece P1 Pawn 1-1", "wait 0.5");
            Assert.True(Captured(GameObject.Find("ChessPiece P1 Pawn 1-1")));
            Assert.Equal("", Squares("TouchHereIcon(Clone)"));
            Assert.Equal("0,5", Squares("CaptureHereIcon(Clone)"));

            GameObject target = GameObject.Find("ChessPiece P2 Pawn 0-5");
            Run("tap ChessPiece P2 Pawn 0-5");
            // The projectile exists before the target is marked, and the target is marked only
            // once the projectile is within one square of it (x and z gaps summed), so the capture
            // happens on impact.
            Until(() => GameObject.Find("PawnProjectile(Clone)") != null, 3);
            Assert.False(Captured(target));
            GameObject projectile = GameObject.Find("PawnProjectile(Clone)");
            Until(() => Captured(target), 3);
            Vector3 gap = projectile.transform.position - target.transform.position;
            Assert.True(Mathf.Abs(gap.x) + Mathf.Abs(gap.z) < 1, gap.ToString());
            // The rook never leaves 0,0, and a second later the target's object is removed.
            Until(() => Scenario.GetActivePlayerID() == 2, 3);
            Assert.Equal("ChessPiece P1 Rook 0-0", Scenario.GetPieceAtXY(0, 0).name);
            Run("wait 1");
            Assert.Null(GameObject.Find("ChessPiece P2 Pawn 0-5"));

            // Across the own pawn beside the rook, the shot arcs over that pawn onto its target.
            Begin("Harbor4");
            Run("wait 2", "key Return", "wait 1", "key Return", "wait 1", "tap ChessPiece P1 Rook 0-0", "wait 0.5",
                "tap ChessPiece P1 Pawn 1-1", "wait 0.5", "tap ChessPiece P2 Rook 0-5");
            Until(() => Scenario.GetActivePlayerID() == 2, 4);
            Run("wait 1");
            Assert.Null(GameObject.Find("ChessPiece P2 Rook 0-5"));
            Assert.Equal("ChessPiece P1 Pawn 0-1", Scenario.GetPieceAtXY(0, 1).name);

            Begin("Harbor4");
            Run("wait 2", "key Return", "wait 1", "key Return", "wait 1", "tap ChessPiece P1 King 2-0", "wait 0.5");
            // The king may sacrifice any of the three pawns in front of it. After taking the
            // middle one it gets 2,1 and 2,2 ahead and the capture at 2,3, farther than a king's
            // step, and it ends the turn on 2,3.
            Assert.Equal("1,1 2,1 3,1", Squares("SpecialHereIcon(Clone)"));
            Run("tap ChessPiece P1 Pawn 2-1", "wait 0.5");
            Assert.Equal("2,1 2,2", Squares("TouchHereIcon(Clone)"));
            Assert.Equal("2,3", Squares("CaptureHereIcon(Clone)"));
            Run("tap ChessPiece P2 Pawn 2-3", "wait 4");
            Assert.Equal("ChessPiece P1 King 2-0", Scenario.GetPieceAtXY(2, 3).name);
            Assert.Null(GameObject.Find("ChessPiece P2 Pawn 2-3"));
        }

        [Fact]
        public void WithOneEnemyLeftExecuteIsOfferedOnTheThirdTurnAndItsCinematicEndsInTheKingsCapture()
        {
            Begin("Harbor2");
            Run("wait 2", "tap ButtonOK", "wait 1", "key Return", "wait 1", "key Return", "wait 1");
            // These six moves bring player 2 down to one piece. The names keep their starting
            // squares, so "Rook 0-0" is the same rook wherever it has moved.
            Move("King 4-1", 4, 2);
            Take("Bishop 3-1", "Knight 1-3");
            Move("Rook 0-0", 0, 3);
            Take("Rook 0-0", "Bishop 4-6");
            Move("King 4-1", 4, 1);
            Take("King 4-1", "Pawn 3-2");
            Assert.Single(Scenario.GetAllChessPiecesForPlayer(2));
            // The longer waits cover player 2's replies. No Execute button appears after this
            // move, and it appears after the next one.
            Move("Rook 0-0", 2, 3, 11);
            Assert.Null(GameObject.Find("ButtonGeneric(Clone)"));
            Move("Rook 0-0", 2, 4, 10);
            Assert.Contains("Execute", GameObject.Find("ButtonGeneric(Clone)").transform.Find("Button Text").GetComponent<TextMesh>().text);

            // Tapping Execute removes the button and takes the board camera out of its default
            // state.
            Run("tap ButtonGeneric(Clone)", "wait 1");
            Assert.Null(GameObject.Find("ButtonGeneric(Clone)"));
            Assert.False(GameObject.Find("BoardCamera").GetComponent<BoardCamera>().IsInDefaultState());
            // Assert.Equal compares with Vector3.Equals, which is exact, so the camera must land
            // on exactly (2, -0.5, -2.5). The output of the next Run names the executed piece.
            Assert.Equal(new Vector3(2, -0.5f, -2.5f), GameObject.Find("BoardCamera").transform.position);
            Assert.Contains("Executing ChessPiece P2 Rook 3-6", Run("wait 2.5"));
            Run("wait 4");
            // After the cinematic the king stands on 4,1, player 2 has no pieces left, and the
            // victory card shows.
            Assert.Equal("ChessPiece P1 King 4-1", Scenario.GetPieceAtXY(4, 1).name);
            Assert.Empty(Scenario.GetAllChessPiecesForPlayer(2));
            Assert.NotNull(GameObject.Find("VictoryCard(Clone)"));
        }

        [Fact]
        public void Castle4IsWonByCheckmateWhichEndsTheGameWithItsRibbon()
        {
            Begin("Castle4");
            Run("wait 2", "key Return", "wait 1");
            // The knight's capture at 3,2 puts player 2's king in check: it is marked CHECK and
            // has 2,3 as its only move.
            Run("tap ChessPiece P1 Knight 4-0", "wait 0.5", "tap ChessPiece P2 Pawn 3-2");
            Until(() => Scenario.GetActivePlayerID() == 2, 3);
            ChessPiece king = Scenario.GetKingForPlayer(2);
            Assert.Contains("CHECK", Label(king));
            Assert.Equal("2,3", string.Join(" ", king.GetMoveList().Cast<PotentialMove>().Select(m => m.x + "," + m.y)));
            Run("wait 5");
            // After player 2's turn the mark is gone, and by player 1's next move the king stands
            // on 2,4.
            Assert.Null(Label(king));
            Move("Knight 4-0", 4, 4);
            Assert.Same(king, Scenario.GetPieceAtXY(2, 4));
            // Taking the pawn at 1,2 gives mate: the king is in check, the ribbon and victory card
            // show, and the scene is saved as Completed in PlayerPrefs under its own name.
            Take("Knight 0-0", "Pawn 1-2", 3);
            Assert.True(Scenario.IsKingInCheck(2));
            Assert.NotNull(GameObject.Find("CheckmateRibbon(Clone)"));
            Assert.NotNull(GameObject.Find("VictoryCard(Clone)"));
            Assert.Equal((int)SceneStatus.Completed, PlayerPrefs.GetInt("Castle4"));
        }

        [Fact]
        public void AnAbilityTakesOnlyAnOwnPawnBesideThePieceAndOnlyWhereTheScenarioEnablesIt()
        {
            // The king takes an own pawn on any of the eight squares around it; the rook only when
            // it then has an enemy to fire at (here a pawn further up its file blocks the shot).
            Board("Harbor4", (PieceType.King, 2, 2, 1), (PieceType.Pawn, 1, 3, 1), (PieceType.Pawn, 3, 2, 1),
                (PieceType.Pawn, 4, 4, 1), (PieceType.Bishop, 1, 1, 1), (PieceType.Pawn, 2, 3, 2),
                (PieceType.Rook, 0, 0, 1), (PieceType.Pawn, 1, 0, 1), (PieceType.Pawn, 0, 2, 1), (PieceType.Rook, 0, 5, 2));
            // The pawn at 4,4 is not beside the king and the bishop is not a pawn, so neither is
            // offered. The enemy pawn at 2,3 stays an ordinary capture.
            Run("tap ChessPiece P1 King 2-2", "wait 0.5");
            Assert.Equal("1,3 3,2", Squares("SpecialHereIcon(Clone)"));
            Assert.Equal("2,3", Squares("CaptureHereIcon(Clone)"));
            Run("tap ChessPiece P1 Rook 0-0", "wait 0.5");
            Assert.Equal("", Squares("SpecialHereIcon(Clone)"));

            // Harbor1 enables only the rook's ability; the rook fires along its rank past the pawn beside it.
            Board("Harbor1", (PieceType.King, 2, 2, 1), (PieceType.Pawn, 1, 3, 1),
                (PieceType.Rook, 0, 0, 1), (PieceType.Pawn, 1, 0, 1), (PieceType.Rook, 4, 0, 2));
            Run("tap ChessPiece P1 King 2-2", "wait 0.5");
            Assert.Equal("", Squares("SpecialHereIcon(Clone)"));
            Run("tap ChessPiece P1 Rook 0-0", "wait 0.5");
            Assert.Equal("1,0", Squares("SpecialHereIcon(Clone)"));
            Run("tap ChessPiece P1 Pawn 1-0", "wait 0.5");
            Assert.Equal("4,0", Squares("CaptureHereIcon(Clone)"));
        }

        [Fact]
        public void AfterASacrificeOnlyThatPieceMovesAndAKingInCheckMayOnlyTakeItsAttacker()
        {
            // The enemy rook on 2,6 checks the king up file 2.
            Board("Harbor4", (PieceType.King, 2, 1, 1), (PieceType.Pawn, 3, 1, 1), (PieceType.Rook, 4, 4, 1),
                (PieceType.Rook, 2, 6, 2), (PieceType.Pawn, 0, 6, 2));
            Assert.True(Scenario.IsKingInCheck(1));
            // Sacrificing the pawn at 3,1 leaves the king no plain step, only the capture of its
            // attacker.
            Run("tap ChessPiece P1 King 2-1", "wait 0.5", "tap ChessPiece P1 Pawn 3-1", "wait 0.5");
            Assert.Equal("", Squares("TouchHereIcon(Clone)"));
            Assert.Equal("2,6", Squares("CaptureHereIcon(Clone)"));
            // Tapping the rook does not hand the move to it. Reselecting the king still shows only
            // that capture, and taking it moves the king all the way to 2,6.
            Run("tap ChessPiece P1 Rook 4-4", "wait 0.5", "tap ChessPiece P1 King 2-1", "wait 0.5");
            Assert.Equal("2,6", Squares("CaptureHereIcon(Clone)"));
            Run("tap ChessPiece P2 Rook 2-6", "wait 4");
            Assert.Equal("ChessPiece P1 King 2-1", Scenario.GetPieceAtXY(2, 6).name);
        }

        /// <summary>Ends player 1's turn and then player 2's, n times.</summary>
        private void Turns(int n)
        {
            // Each MoveCompleted call ends the active player's turn, so n rounds make 2n calls,
            // starting on player 1's turn.
            for (int i = 0; i < n; i++)
            {
                Scenario.MoveCompleted();
                Scenario.MoveCompleted();
            }
        }

        [Fact]
        public void ExecuteWaitsForThreeOfThePlayersTurnsWithOneEnemyLeftWhereTheScenarioOffersIt()
        {
            // With two enemies left, two full rounds bring no Execute button.
            Board("Harbor2", (PieceType.King, 0, 0, 1), (PieceType.Pawn, 4, 6, 2), (PieceType.Pawn, 3, 6, 2));
            Turns(2);
            Assert.Null(GameObject.Find("ButtonGeneric(Clone)"));

            // With one enemy left, the button is still absent after the third call and appears
            // after the fourth, as player 1's third turn begins.
            Board("Harbor2", (PieceType.King, 0, 0, 1), (PieceType.Pawn, 4, 6, 2));
            Turns(1);
            Scenario.MoveCompleted();
            Assert.Null(GameObject.Find("ButtonGeneric(Clone)"));
            Scenario.MoveCompleted();
            Assert.NotNull(GameObject.Find("ButtonGeneric(Clone)"));

            // Castle2 never offers Execute, so one enemy and two rounds still give no button.
            Board("Castle2", (PieceType.King, 0, 0, 1), (PieceType.Pawn, 4, 4, 2));
            Turns(2);
            Assert.Null(GameObject.Find("ButtonGeneric(Clone)"));
        }

        [Fact]
        public void InCheckTheKingIsMarkedAndOnlyAnswersAreOfferedUnlessTheKingMayStepIntoCheck()
        {
            Begin("Castle2");
            Run("wait 2", "key Return", "wait 1");
            ChessPiece king = Scenario.GetKingForPlayer(1);
            Assert.Contains("CHECK", Label(king));
            // The pawn at 4,0 can only answer the check by taking at 3,1, with no plain move, and
            // that capture clears the king's label.
            Run("tap ChessPiece P1 Pawn 4-0", "wait 0.5");
            Assert.Equal("", Squares("TouchHereIcon(Clone)"));
            Assert.Equal("3,1", Squares("CaptureHereIcon(Clone)"));
            Run("tap ChessPiece P2 Pawn 3-1", "wait 0.5");
            Assert.Null(Label(king));

            // Harbor2 lets the king step into check, so it may take the pawn that its knight guards.
            Begin("Harbor2");
            Run("wait 2", "key Return", "wait 1", "key Return", "wait 1", "key Return", "wait 1");
            Assert.Contains("CHECK", Label(Scenario.GetKingForPlayer(1)));
            Run("tap ChessPiece P1 King 4-1", "wait 0.5");
            Assert.Equal("3,2", Squares("CaptureHereIcon(Clone)"));
        }
    }
}
