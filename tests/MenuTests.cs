/*
 * Walks the menus as a user would, through the harness's Start and Run steps, and checks the
 * loaded levels in Run's output, the text and positions of shown objects, the profile and
 * PlayerPrefs. Some tests seed the profile first with ResetData, UnlockAll, CompletedScenario or
 * UnlockScene, because the title options, act buttons and stage buttons depend on it. Profile
 * state carries over from one Start to the next within a test, and several tests rely on that. The
 * later tests call Profile's routing directly: GetNextLevelName, GetNextLevelNameDemo and
 * GetMenuForCurrentLevel.
 */
using System.Collections.Generic;
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The start, title, profile, stage menus, About pages and quitting, as a user goes through them.</summary>
    public class MenuTests : Play
    {
        /// <summary>From the title with a profile, Continue to the act menu.</summary>
        private string ContinueToMenu()
        {
            // Space shows the title options, and when a profile exists ButtonGeneric(Clone)#1 is
            // Continue while #0 is New Game.
            return Run("key Space", "wait 1", "tap ButtonGeneric(Clone)#1", "wait 2");
        }

        /// <summary>
        /// Collects every object with exactly this name through Engine.AllObjects, in the order
        /// that it returns them.
        /// </summary>
        private static List<GameObject> Named(string name)
        {
            return Engine.AllObjects().Where(go => go.name == name).ToList();
        }

        [Fact]
        public void SplashLeadsToTheTitleWhoseOptionsShowOnEnterSpaceOrATap()
        {
            Start(Session.FirstScene);
            // The splash scene moves to DemoMenu on its own within 17 seconds, and the title
            // options stay hidden until a press.
            Assert.Contains("Loaded level DemoMenu", Run("wait 17"));
            Assert.DoesNotContain("New Game", Run("show"));
            foreach (string press in new[] { "key Return", "key Space", "tap TitleStart(Clone)" })
            {
                // Return is tried on the DemoMenu that the splash loaded. Space and the tap each
                // get a fresh DemoMenu, because the options are already up after the previous
                // press.
                if (press != "key Return") Start("DemoMenu");
                string options = Run("wait 0.1", press, "wait 1", "show");
                Assert.Contains("New Game", options);
                Assert.Contains("Unlock All", options);
                Assert.DoesNotContain("Continue", options);
            }
        }

        [Fact]
        public void ASecondReturnBeforeTheOptionsAppearMakesNoSecondSetOfButtons()
        {
            Start("DemoMenu");
            Profile.Instance.UnlockAll();
            // The second Return comes 0.1 s after the first, before the options appear, and there
            // must still be only one Continue button.
            Run("wait 1", "key Return", "wait 0.1", "key Return", "wait 2");
            Assert.Single(Named("ButtonGeneric(Clone)"), b => b.GetComponent<ButtonGeneric>().parameterString == "Continue");
            Run("tap ButtonGeneric(Clone)#1", "wait 2");
            // After Continue, none of the title buttons remain.
            Assert.DoesNotContain(Named("ButtonGeneric(Clone)"), b => b.GetComponent<ButtonGeneric>().parameterString == "New Game");
        }

        [Fact]
        public void NewGameAsksFirstThenEditProfileSavesTheChoicesAndPlaysTheIntro()
        {
            Start("DemoMenu");
            Profile.Instance.UnlockAll();
            // UnlockAll opened Granary 4, and answering the New Game question with option #1
            // leaves it open.
            Run("key Space", "wait 1", "tap ButtonGeneric(Clone)#0", "wait 1", "tap OptionItem(Clone)#1", "wait 1");
            Assert.False(Profile.Instance.IsScenarioLocked(SceneName.Granary, 4));

            // Answering with option #0 clears the unlocks, so Granary 4 locks again, and then
            // EditProfile loads.
            Assert.Contains("Loaded level EditProfile", Run("tap ButtonGeneric(Clone)#0", "wait 1", "tap OptionItem(Clone)#0", "wait 1"));
            Assert.True(Profile.Instance.IsScenarioLocked(SceneName.Granary, 4));
            // Dark side, Back, Dark again; Empress; Ring, Next; Duke.
            Run("tap King(Clone)#1", "wait 1", "tap ButtonSmall(Clone)", "wait 1", "tap King(Clone)#1", "wait 1",
                "tap ButtonGeneric(Clone)#1", "wait 1", "tap ButtonGeneric(Clone)#1", "wait 1", "tap ButtonSmall(Clone)#1", "wait 1",
                "tap ButtonGeneric(Clone)#1", "wait 1");
            // The last screen names both chosen titles, and its button saves the choices and loads
            // the intro.
            Assert.Contains("Your Empress & Duke", Run("show"));
            Assert.Contains("Loaded level IntroCinematic", Run("tap ButtonGeneric(Clone)", "wait 3.5"));
            Assert.Equal(ChessSetMaterial.Dark, Profile.Instance.GetChessSetMaterial());
            Assert.Equal("Empress", Profile.Instance.GetKingName());
            Assert.Equal(CrownType.Ring, Profile.Instance.GetCrownType());
            Assert.Equal("Duke", Profile.Instance.GetQueenName());
        }

        [Fact]
        public void UnlockAllOpensEveryActAndTheNextRunContinuesThere()
        {
            Start("DemoMenu");
            // When the title offers New Game and Unlock All, #1 is Unlock All, which goes straight
            // to the act menu with Act 3 listed.
            string menu = Run("key Space", "wait 1", "tap ButtonGeneric(Clone)#1", "wait 2", "show");
            Assert.Contains("Act 3#0", menu);

            Start("DemoMenu");
            // The unlock persists, so a new run offers Continue, and #1 leads to the same menu.
            Assert.Contains("Continue", Run("key Space", "wait 1", "show"));
            menu = Run("tap ButtonGeneric(Clone)#1", "wait 2", "show");
            // Each entry is followed by its screen position. Act 2 and Act 3 share the row at y
            // 100, 264 apart (664 - 400), and Load Spells sits 180 below Act 3.
            Assert.Contains("Act 2#0 (400.0, 100.0", menu);
            Assert.Contains("Act 3#0 (664.0, 100.0", menu);
            Assert.Contains("Load Spells#0 (664.0, 280.0", menu);
        }

        [Fact]
        public void Act1OpensItsStageMenuWhoseScenariosStartThroughTheTransition()
        {
            Start("DemoMenu");
            Profile.Instance.ResetData();
            Profile.Instance.CompletedScenario(SceneName.Castle, 1);
            Profile.Instance.UnlockScene(SceneName.Castle, 2);
            // With only Castle 1 completed and Castle 2 unlocked, the act menu shows no Act 2.
            Assert.DoesNotContain("Act 2", Run("key Space", "wait 1", "tap ButtonGeneric(Clone)#1", "wait 2", "show"));
            Assert.Contains("Loaded level CastleMenu", Run("tap Act 1", "wait 1.5"));

            Run("wait 2");
            List<GameObject> buttons = Named("ScenarioButton(Clone)");
            // Of the four stage buttons in order, only the second shows its New badge, matching
            // Castle 2 being unlocked but not completed. The third and fourth have no collider, so
            // a tap cannot reach them.
            Assert.Equal(new[] { false, true, false, false }, buttons.Select(b => b.transform.Find("ButtonNew").gameObject.activeSelf));
            Assert.Equal(new[] { false, false, true, true }, buttons.Select(b => b.GetComponent<Collider>() == null));
            // Tapping a stage button first shows its details, and SceneMenuStart then loads the
            // scenario.
            Assert.Contains("Against The Wall", Run("tap ScenarioButton(Clone)#1", "wait 1", "show"));
            Assert.Contains("Loaded level Castle2", Run("tap SceneMenuStart(Clone)", "wait 3"));

            Start("CastleMenu");
            // The first stage button loads the castle intro scene rather than Castle1.
            Assert.Contains("Loaded level Castle 1 Intro", Run("wait 2", "tap ScenarioButton(Clone)#0", "wait 0.1"));
            Start("CastleMenu");
            // SceneMenuBack goes back to the act menu.
            Assert.Contains("Load into menu", Run("wait 2", "tap SceneMenuBack(Clone)", "wait 0.1"));

            // Back while the title music still fades out: the menu starts it again.
            Start("DemoMenu");
            Run("key Space", "wait 1", "tap ButtonGeneric(Clone)#1", "wait 2", "tap Act 1", "wait 1.5", "tap SceneMenuBack(Clone)", "wait 3");
            Assert.NotNull(GameObject.Find("Music_TitleTrack"));
        }

        [Fact]
        public void AboutPagesPageWithOkRecordTheirCompletionAndLoadTheNextLevel()
        {
            Start("AboutAct2");
            Assert.Contains("Act One focuses", Run("wait 1", "show"));
            // Return pages forward, and the last page's button reads Start.
            string last = Run("key Return", "wait 1", "show");
            Assert.Contains("In this demo stage", last);
            Assert.Contains(">Start<", last);
            // Return on the last page records AboutAct2 under the key About2, not the level name,
            // and loads the Act 2 stage menu.
            Assert.Contains("Loaded level HarborMenu", Run("key Return", "wait 2"));
            Assert.True(Profile.Instance.HasCompletedAboutLevel("AboutAct2"));
            Assert.Equal(1, PlayerPrefs.GetInt("About2"));
        }

        [Fact]
        public void QuitIsCaughtOnceThenDemoCompleteQuitsForReal()
        {
            Start("CastleMenu");
            // On the first Quit, option #1 cancels and CastleMenu stays loaded.
            Run("wait 2", "tap QuitButton(Clone)", "wait 1", "tap OptionItem(Clone)#1", "wait 1");
            Assert.Equal("CastleMenu", Application.loadedLevelName);
            // On the second Quit, option #0 loads DemoComplete instead of quitting, and HasQuit
            // stays false.
            Assert.Contains("Loaded level DemoComplete", Run("tap QuitButton(Clone)", "wait 1", "tap OptionItem(Clone)#0", "wait 0.1"));
            Assert.False(session.HasQuit);
            string thanks = Run("wait 3", "show");
            // DemoComplete reached this way has no back-to-title button, and its one generic
            // button quits.
            Assert.DoesNotContain("BackToTitleButton", thanks);
            Run("tap ButtonGeneric(Clone)");
            Assert.True(session.HasQuit);
        }

        [Fact]
        public void DemoCompleteOpensTheBuyAddressAndGoesBackToTheTitle()
        {
            Start("DemoComplete");
            Assert.Contains("Opened URL http://", Run("wait 4.5", "tap BuyNowButton", "wait 0.1"));
            // BackToTitleButton loads DemoMenu, where the title prompt is shown.
            Assert.Contains("Loaded level DemoMenu", Run("tap BackToTitleButton", "wait 0.1"));
            Assert.Contains("TitleStart(Clone)", Run("show"));
        }

        [Fact]
        public void IdleTimersTakeTheMenuToTheTitleAndTheTitleToTheIntro()
        {
            Start("DemoMenu");
            Profile.Instance.ResetData();
            ContinueToMenu();
            // From the act menu the idle timer fires between 27 and 28.5 seconds and brings up the
            // title. The title's own timer then loads IntroCinematic between 29 and 30.5 seconds
            // after that.
            Assert.DoesNotContain("TitleStart(Clone)", Run("wait 27", "show"));
            Assert.Contains("TitleStart(Clone)", Run("wait 1.5", "show"));
            Assert.DoesNotContain("Loaded level", Run("wait 29"));
            Assert.Contains("Loaded level IntroCinematic", Run("wait 1.5"));
        }

        // ---- The routing rules ----

        [Theory]
        [InlineData("AboutAbilities", "TutorialRook")]
        [InlineData("AboutMagic", "TutorialEnrage")]
        [InlineData("AboutAct1", "CastleMenu")]
        [InlineData("AboutAct2", "HarborMenu")]
        [InlineData("AboutAct3", "GranaryMenu")]
        [InlineData("Castle3", "CastleMenu")]
        [InlineData("Castle4", "Act1Summary")]
        [InlineData("Harbor1", "HarborMenu")]
        [InlineData("Harbor4", "Act2Summary")]
        [InlineData("Granary2", "GranaryMenu")]
        [InlineData("Granary4", "Act3Summary")]
        [InlineData("Act2Summary", "DemoMenu")]
        [InlineData("Act3Summary", "DemoComplete")]
        [InlineData("DemoComplete", "DemoMenu")]
        [InlineData("EditProfile", "IntroCinematic")]
        [InlineData("IntroCinematic", "DemoMenu")]
        [InlineData("TutorialKing", "HarborMenu")]
        [InlineData("TutorialUpgrade", "Granary4")]
        public void NextLevelTable(string level, string next)
        {
            Start("Title");
            // Each lookup is checked from the Title scene with no steps run. The fourth scenario
            // of a stage leads to its act summary, an earlier one leads back to the stage menu,
            // and each About page leads to its tutorial or stage menu.
            Assert.Equal(next, Profile.Instance.GetNextLevelName(level));
        }

        [Fact]
        public void NextLevelBranchesOnTheProfile()
        {
            Start("Title");
            Profile profile = Profile.Instance;
            profile.ResetData();
            // With a reset profile the intro is unseen, so the next level is IntroCinematic. Once
            // its key is 1 the next level is DemoMenu, and titleLoadsMenu is set.
            Assert.Equal("IntroCinematic", profile.GetNextLevelNameDemo());
            PlayerPrefs.SetInt("IntroCinematic", 1);
            Assert.Equal("DemoMenu", profile.GetNextLevelNameDemo());
            Assert.True(profile.titleLoadsMenu);

            foreach (var (tutorial, menu, about) in new[] { ("TutorialRook", "HarborMenu", "AboutAct2"), ("TutorialEnrage", "GranaryMenu", "AboutAct3") })
            {
                // The flag is set again on every pass, because after the first call the same
                // tutorial no longer leads to its stage menu.
                profile.tutorialReturnsToSceneMenu = true;
                Assert.Equal(menu, profile.GetNextLevelNameDemo(tutorial));
                // The second call leads to the act's About page, and once that page is completed
                // it leads to DemoMenu.
                Assert.Equal(about, profile.GetNextLevelNameDemo(tutorial));
                profile.CompletedAboutLevel(about);
                Assert.Equal("DemoMenu", profile.GetNextLevelNameDemo(tutorial));
            }

            // An unknown level falls back to DemoMenu and sets GotoMenu to 1.
            Assert.Equal("DemoMenu", profile.GetNextLevelNameDemo("Nowhere"));
            Assert.Equal(1, PlayerPrefs.GetInt("GotoMenu"));
        }

        [Theory]
        [InlineData("Castle4", "CastleMenu")]
        [InlineData("Harbor1", "HarborMenu")]
        [InlineData("Granary3", "GranaryMenu")]
        [InlineData("AboutAct2", "DemoMenu")]
        public void MenuTable(string level, string menu)
        {
            Start(level);
            // The lookup reads the loaded scene: a scenario gives its stage menu, and an About
            // page gives DemoMenu.
            Assert.Equal(menu, Profile.Instance.GetMenuForCurrentLevel());
        }

        [Fact]
        public void Acts2And3GoThroughTheirTutorialPagesUntilThoseAreCompleted()
        {
            var expected = new[] { ("Act 2", "AboutAbilities", "HarborMenu"), ("Act 3", "AboutMagic", "GranaryMenu") };
            foreach (var (act, about, menu) in expected)
            {
                Start("DemoMenu");
                // Only the first pass resets the profile, and its unlocks carry into the Act 3
                // pass as well.
                if (act == "Act 2")
                {
                    Profile.Instance.ResetData();
                    Profile.Instance.UnlockScene(SceneName.COUNTRY);
                    Profile.Instance.UnlockScene(SceneName.INVASION);
                }
                ContinueToMenu();
                // While its About page is not completed, an act button loads that page instead of
                // the stage menu.
                Assert.Contains("Loaded level " + about, Run("tap " + act, "wait 0.1"));
            }
            foreach (var (act, about, menu) in expected)
            {
                // Marking the About page completed makes the act button load the stage menu
                // directly.
                Profile.Instance.CompletedAboutLevel(about);
                Start("DemoMenu");
                ContinueToMenu();
                Assert.Contains("Loaded level " + menu, Run("tap " + act, "wait 0.1"));
            }

            // The stage menu's own tutorial button returns to it after the tutorial.
            Run("wait 1.5");
            Assert.Contains("Loaded level AboutMagic", Run("tap Load Spells", "wait 0.1"));
            // A tutorial entered from the stage menu's own button is routed back to that stage
            // menu.
            Assert.Equal("GranaryMenu", Profile.Instance.GetNextLevelNameDemo("TutorialEnrage"));
        }
    }
}
