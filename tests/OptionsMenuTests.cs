/*
 * Plays a scenario's options menu, which is opened by tapping its icon or pressing Escape, and
 * checks what each item does. Every item's tap is judged by the text the run returns, which names
 * the level that loads. Begin loads a scene and then resets the profile, so each test starts from
 * the same unlock state. Items reads the text of every live "OptionItem(Clone)". Because of that
 * it returns an empty array once the menu has closed, and the tests use this as their check that
 * the menu is shut.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The options menu a scenario offers through its icon or Escape.</summary>
    public class OptionsMenuTests : Play
    {
        /// <summary>
        /// Start runs first, then the profile is reset; a second Begin in the same test reloads the
        /// scenario with a fresh profile.
        /// </summary>
        private void Begin(string scene)
        {
            Start(scene);
            Profile.Instance.ResetData();
        }

        private static string[] Items()
        {
            // The array follows the order of Engine.AllObjects, and the "#k" suffix in the tap
            // commands is read against that same order, so items[k] is the item that "tap
            // OptionItem(Clone)#k" hits.
            return Engine.AllObjects().Where(go => go.name == "OptionItem(Clone)")
                .Select(go => go.transform.Find("TextCard Text").GetComponent<TextMesh>().text).ToArray();
        }

        [Fact]
        public void ReturnClosesTheMenuRestartReloadsTheScenarioExitGoesToItsStageMenuAndQuitIsAsked()
        {
            Begin("Castle2");
            // Here the menu is opened through its icon; the later steps open it with Escape.
            Run("wait 2", "key Return", "wait 1", "tap OptionsMenuIcon(Clone)", "wait 1");
            string[] items = Items();
            // The fourth item is not checked by its text; its behaviour is checked by the Quit
            // step at the end of the test.
            Assert.Equal(4, items.Length);
            Assert.Contains("Restart Scenario", items[0]);
            Assert.Contains("Exit Scenario", items[1]);
            Assert.Contains("Return to Game", items[2]);

            // Item 2 is "Return to Game": the menu closes and the restart icon, which is hidden
            // while the menu is open, is back.
            Run("tap OptionItem(Clone)#2", "wait 1");
            Assert.Empty(Items());
            Assert.NotNull(GameObject.Find("RestartIcon(Clone)"));

            Assert.Contains("Loaded level Castle2", Run("key Escape", "wait 1", "tap OptionItem(Clone)#0", "wait 1"));
            Assert.Contains("Loaded level CastleMenu", Run("wait 2", "key Escape", "wait 1", "tap OptionItem(Clone)#1", "wait 1"));

            // Exit left the scenario, so it is loaded again before the fourth item is tried.
            Begin("Castle2");
            Assert.Contains("Loaded level DemoComplete", Run("wait 2", "key Escape", "wait 1", "tap OptionItem(Clone)#3", "wait 1"));
            // Quit from a scenario is answered by loading DemoComplete, and the session is not
            // marked as having quit.
            Assert.False(session.HasQuit);
        }

        [Fact]
        public void WhileOpenTheBoardIsOutOfReachAndTheGameUiHiddenUntilEscapeClosesIt()
        {
            Begin("Castle2");
            Run("wait 2", "key Escape", "wait 1");
            Assert.Equal(4, Items().Length);
            Assert.Null(GameObject.Find("RestartIcon(Clone)"));
            Assert.Null(GameObject.Find("InstructionalMessage(Clone)"));
            Assert.NotNull(GameObject.Find("DialogText(Clone)"));
            // With the menu open, tapping the King brings up no move icon.
            Run("tap ChessPiece P1 King 2-0", "wait 0.5");
            Assert.Null(GameObject.Find("TouchHereIcon(Clone)"));

            Run("key Escape", "wait 1");
            Assert.Empty(Items());
            Assert.Null(GameObject.Find("DialogText(Clone)"));
            Assert.NotNull(GameObject.Find("RestartIcon(Clone)"));
            Assert.NotNull(GameObject.Find("InstructionalMessage(Clone)"));
            // The same tap after the menu closes does bring up an icon, so the earlier absence
            // came from the menu and not from the board.
            Run("tap ChessPiece P1 King 2-0", "wait 0.5");
            Assert.NotNull(GameObject.Find("TouchHereIcon(Clone)"));
        }

        [Fact]
        public void ExitFromALevelOutsideTheStagesGoesToTheDemoMenu()
        {
            Begin("TutorialRook");
            // Item 1 is Exit; from a tutorial level it leads to DemoMenu instead of a stage menu.
            Assert.Contains("Loaded level DemoMenu", Run("wait 5", "key Return", "wait 6", "key Escape", "wait 1", "tap OptionItem(Clone)#1", "wait 1"));
        }
    }
}
