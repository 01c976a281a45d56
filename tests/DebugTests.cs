using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Profile's debug menu in a scenario, the survey after one, and the scenarios nothing loads by name.</summary>
    public class DebugTests : Play
    {
        /// <summary>The row of the energy bar's sheet that the bar shows (five rows, one per level).</summary>
        private static float Energy()
        {
            // Reads the second UV of the Spells(Clone) mesh and computes the level as (1 - v) * 5,
            // rounded: v = 1 gives 0 and v = 0.6 gives 2, with the rounding absorbing float error
            // in the UV.
            return (float)System.Math.Round((1 - GameObject.Find("Spells(Clone)").GetComponent<MeshFilter>().mesh.uv[1].y) * 5);
        }

        /// <summary>
        /// Joins GUI.Drawn into one string so that Contains can match a fragment of any drawn line;
        /// Assert.Contains on the list itself needs a whole entry.
        /// </summary>
        private static string Gui() { return string.Join("\n", GUI.Drawn); }

        [Fact]
        public void UioOpensTheMenuWithTheBoardLabelsAndEachKeyDoesItsJob()
        {
            Start("DebugCheck");
            Run("wait 3", "key U I", "wait 0.1");
            Assert.Empty(GUI.Drawn);
            // The board space is tapped before the menu draws, so the labels include a square,
            // asserted below as "2, 1".
            Run("key U I O", "tap BoardSpace(Clone)#7", "wait 0.1");
            Assert.StartsWith("(W) Win Scenario\n(D) Delete Profile", GUI.Drawn.Last());
            Assert.EndsWith("Analytics: Offline", GUI.Drawn.Last());
            // Eleven labels end in ": 1" or ": 2". This matches the eleven pieces that the theory
            // below expects DebugCheck to have, and the Queen is one of them with 2.
            Assert.Equal(11, GUI.Drawn.Count(t => t.EndsWith(": 1") || t.EndsWith(": 2")));
            Assert.Contains("Queen: 2", GUI.Drawn);
            Assert.Contains("Gameplay", GUI.Drawn);
            Assert.Contains("2, 1", GUI.Drawn);

            // The energy bar starts at level 0, and each A press raises it one level, so two
            // presses read 2.
            Assert.Equal(0, Energy());
            Run("key A", "key A");
            Assert.Equal(2, Energy());
            // C closes the menu and turns on the cursor target.
            Run("key C", "wait 0.1");
            Assert.True(Profile.Instance.__cursorTargetVisible);
            Assert.Empty(GUI.Drawn);
            // T and Slash each close the menu as well, and after Slash the profile also reports
            // its debug options hidden.
            Run("key U I O", "key T", "wait 0.1");
            Assert.Empty(GUI.Drawn);
            Run("key U I O", "key Slash", "wait 0.1");
            Assert.Empty(GUI.Drawn);
            Assert.False(Profile.Instance.AreDebugOptionsVisible());
        }

        [Fact]
        public void ProfileKeysSetTheSetAndTheNamesAndDSetsBothDarkAndDuke()
        {
            Start("DebugCheck");
            Profile.Instance.ResetData();
            // P opens the profile submenu, and the D pressed there sets both the dark material and
            // the Duke name, because one letter serves two rows.
            Run("wait 3", "key U I O", "key P", "key D", "wait 0.1");
            // The submenu draws three groups separated by blank lines: set material, king name and
            // queen name.
            Assert.Equal("(D)ark\n(L)ight\n\n(K)ing\n(E)mpress\n\n(Q)ueen\n(D)uke", GUI.Drawn.Last());
            Assert.Equal((int)ChessSetMaterial.Dark, PlayerPrefs.GetInt("ChessSetMaterial"));
            Assert.Equal("Duke", PlayerPrefs.GetString("QueenName"));
            // Choosing from the submenu is enough to make the profile exist again after ResetData.
            Assert.True(Profile.Instance.ProfileExists());
            Run("key E");
            Assert.Equal("Empress", PlayerPrefs.GetString("KingName"));
            // L, K and Q set each of the three rows back to its other option.
            Run("key L", "key K", "key Q");
            Assert.Equal((int)ChessSetMaterial.Light, PlayerPrefs.GetInt("ChessSetMaterial"));
            Assert.Equal("King", PlayerPrefs.GetString("KingName"));
            Assert.Equal("Queen", PlayerPrefs.GetString("QueenName"));
            // T closes only the main menu; P goes back to it.
            Run("key T", "wait 0.1");
            Assert.Contains("(D)ark", Gui());
            Run("key P", "wait 0.1");
            Assert.Contains("(W) Win Scenario", Gui());
            Run("key T", "wait 0.1");
            Assert.Empty(GUI.Drawn);
        }

        [Fact]
        public void ECastsEnrageAtNoCostAndThePickedPieceGetsItsCinematic()
        {
            Start("DebugCheck");
            // E casts enrage straight from the menu and closes it, and the bar still reads 0, so
            // the cast used no energy.
            Run("wait 3", "key U I O", "key E", "wait 0.5");
            Assert.False(Profile.Instance.AreDebugOptionsVisible());
            Assert.Contains("Cast spell: enrage", Output);
            Assert.Contains("Select one of your pieces", Run("show"));
            Assert.Equal(0, Energy());
            // Tapping one of player 1's pieces plays the enrage cinematic, which is gone two
            // seconds later, and leaves that piece as the one that must move.
            Run("tap ChessPiece P1 Queen 4-2", "wait 0.5");
            Assert.NotNull(GameObject.Find("CINE_Enrage(Clone)"));
            Run("wait 2");
            Assert.Null(GameObject.Find("CINE_Enrage(Clone)"));
            Assert.True(GameObject.Find("ChessPiece P1 Queen 4-2").GetComponent<ChessPiece>().MustMoveThisPiece());
        }

        [Fact]
        public void WWinsOnlyInPlayAndOkSkipsTheSurveyEveryQuestionCountsAsAnswered()
        {
            Start("Castle1");
            Profile.Instance.ResetData();
            // W wins at once: the victory card appears without a full star, and the scene is saved
            // as Completed under its own name.
            Run("wait 2", "key U I O", "key W", "wait 1");
            Assert.NotNull(GameObject.Find("VictoryCard(Clone)"));
            Assert.Null(GameObject.Find("VictoryStarFull(Clone)"));
            Assert.Equal((int)SceneStatus.Completed, PlayerPrefs.GetInt("Castle1"));
            // The menu stays open, and out of play W does nothing.
            Run("key W", "wait 1");
            Assert.Contains("PostGame", GUI.Drawn);
            // There is still exactly one victory card after the second W.
            Assert.Equal(1, Engine.AllObjects().Count(go => go.name == "VictoryCard(Clone)"));

            // Castle1 asks question 1, which the profile reports answered: OK leads straight on to the
            // next level, with no question and no Thanks! button between.
            Assert.Contains("Loaded level CastleMenu", Run("tap ButtonOK(Clone)", "wait 0.1"));
            // Skipping the survey stores no answer key for question 1.
            Assert.False(PlayerPrefs.HasKey("SurveyQuestion1"));
        }

        [Fact]
        public void DDeletesTheProfileAndReturnsToTheTitle()
        {
            Start("Castle1");
            Profile.Instance.ResetData();
            // D deletes the profile, removes per-scene keys such as Castle1, closes the menu and
            // loads DemoMenu. Three seconds later the title prompt is shown.
            Assert.Contains("Loaded level DemoMenu", Run("wait 2", "key U I O", "key D"));
            Assert.False(Profile.Instance.ProfileExists());
            Assert.False(PlayerPrefs.HasKey("Castle1"));
            Assert.False(Profile.Instance.AreDebugOptionsVisible());
            Assert.Contains("TitleStart(Clone)", Run("wait 3", "show"));
        }

        [Theory]
        [InlineData("DebugCheck", "Gameplay", 11, 0)]
        [InlineData("DebugCheckDiagonal", "Gameplay", 2, 0)]
        [InlineData("DebugCheckOrthogonalX", "Gameplay", 10, 0)]
        [InlineData("DebugCheckOrthogonalYNeg", "Gameplay", 9, 0)]
        [InlineData("DebugCheckmate", "Gameplay", 11, 0)]
        [InlineData("DebugCheckmateWin", "Gameplay", 11, 0)]
        [InlineData("DebugDowngrade", "Gameplay", 8, 0)]
        [InlineData("DebugExecute", "Gameplay", 3, 0)]
        [InlineData("DebugExposeToCheck", "Gameplay", 3, 0)]
        [InlineData("TraditionalTest", "Gameplay", 32, 0)]
        [InlineData("DevHighSpaceGap", "IntroWinCondition", 4, 25)]
        [InlineData("DevHighSpaces", "IntroWinCondition", 12, 5)]
        [InlineData("DevMove", "IntroWinCondition", 11, 7)]
        [InlineData("HighlightTest", "IntroWinCondition", 10, 0)]
        [InlineData("DebugRook", "ShowPageOne", 0, 0)]
        [InlineData("Scenario2P", "AddPieces", 32, 0)]
        public void ScenesNothingLoadsStartAsTheirCodeSetsThemUp(string scene, string state, int pieces, int high)
        {
            // Each row gives the state name that the menu shows, the scenario's piece count and
            // the number of HighSpace(Clone) objects in the scene.
            Start(scene);
            // Ten seconds lets any opening text or setup finish before the menu reports the state.
            Run("wait 10", "key U I O", "wait 0.1");
            Assert.Contains(state, GUI.Drawn);
            Scenario scenario = GameObject.Find("Scenario").GetComponent<Scenario>();
            Assert.Equal(pieces, scenario.GetAllChessPieces().Count);
            Assert.Equal(high, Engine.AllObjects().Count(go => go.name == "HighSpace(Clone)"));
            if (scene == "DebugRook")
            {
                // One page is written; the OK under it lays out the pieces and play begins.
                Assert.Contains("\"<color=white>Debug Scene</color>\"", Run("show"));
                // DebugRook starts with no pieces, and after OK and six seconds it has seven.
                Run("tap ButtonOK(Clone)", "wait 6");
                Assert.Contains("Gameplay", GUI.Drawn);
                Assert.Equal(7, scenario.GetAllChessPieces().Count);
            }
            if (scene == "Scenario2P") // neither a tutorial nor a mission: the code stops there
                Assert.Contains("Yo! I have no idea what to do here!", Run("wait 0.1"));
            if (scene == "HighlightTest")
                Assert.Equal(PieceType.Boss, scenario.GetPieceAtXY(2, 6).pieceType);
        }
    }
}
