/*
 * Checks timed scenes by advancing time with Run's wait steps and sampling transforms, material
 * alpha, found objects and Run's output at chosen moments. The scenes are the intro cinematic, the
 * castle intro, the sepia teasers, the trailer chain and its summary, the select screens and two
 * small message scenes. The waits add up, so each check holds at the sum of all waits since Start,
 * and changing one wait shifts every later check. Fades are checked by a range while they are in
 * progress and exactly at their ends.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class MovieTests : Play
    {
        /// <summary>
        /// If no object has the name, Find returns null and the property access throws rather than
        /// yielding a value.
        /// </summary>
        private static float Alpha(string name) { return GameObject.Find(name).renderer.material.color.a; }

        [Fact]
        public void IntroCinematicPlaysItsSequencesOnTheirTimersThenLoadsTheMenu()
        {
            Start("IntroCinematic");
            Run("wait 3.9");
            // At 3.9 s the curtains are open, turned near 270 and 90 degrees about y.
            Assert.InRange(GameObject.Find("Curtain Left").transform.rotation.eulerAngles.y, 268f, 271f);
            Assert.InRange(GameObject.Find("Curtain Right").transform.rotation.eulerAngles.y, 89f, 92f);
            Assert.Null(GameObject.Find("King(Clone)"));
            Run("wait 4");
            // The king appears by 7.9 s at z 4 and has walked to z 1 by 11.9 s.
            Assert.Equal(4f, GameObject.Find("King(Clone)").transform.position.z, 1);
            Run("wait 4");
            Assert.Equal(1f, GameObject.Find("King(Clone)").transform.position.z, 1);
            Assert.Null(GameObject.Find("Pawn(Clone)"));
            Run("wait 4");
            // The pawn is at z -2 at 15.9 s, and the gate is down to y 0 at 20.4 s.
            Assert.Equal(-2f, GameObject.Find("Pawn(Clone)").transform.position.z, 1);
            Run("wait 4.5");
            Assert.Equal(0f, GameObject.Find("Gate(Clone)").transform.position.y, 1);
            Run("wait 6.1");
            // At 26.5 s the white fade is under way and the level has not changed. By 27.1 s
            // DemoMenu is loaded and the intro music is still playing across the load.
            Assert.InRange(Alpha("FadeWhite"), 0.1f, 0.9f);
            Assert.DoesNotContain("Loaded level DemoMenu", Output);
            Assert.Contains("Loaded level DemoMenu", Run("wait 0.6"));
            Assert.True(GameObject.Find("Intro Music").GetComponent<AudioSource>().isPlaying);
        }

        [Fact]
        public void EscapeBringsUpTheSkipButtonWhichLeavesForTheMenu()
        {
            Start("IntroCinematic");
            Run("wait 1", "key Escape");
            Assert.NotNull(GameObject.Find("ButtonSkip(Clone)"));
            // Escape shows the skip button and the cursor, and a right click (Mouse1) hides both
            // again.
            Assert.True(Screen.showCursor);
            Run("wait 0.1", "key Mouse1", "wait 0.1");
            Assert.Null(GameObject.Find("ButtonSkip(Clone)"));
            Assert.False(Screen.showCursor);
            Run("key Escape", "wait 0.1");
            // A second Escape while the button shows skips to DemoMenu. The intro music is not
            // carried over, and the title will not play its slow reveal.
            Assert.Contains("Loaded level DemoMenu", Run("key Escape"));
            Assert.Null(GameObject.Find("Intro Music"));
            Assert.False(Profile.Instance.titleSlowReveal);

            Start("IntroCinematic");
            Run("wait 1", "key Escape", "wait 0.1");
            // Tapping the skip button skips in the same way.
            Assert.Contains("Loaded level DemoMenu", Run("tap ButtonSkip(Clone)"));
        }

        [Fact]
        public void CastleIntroSweepsTheCameraInWhileThePawnJumpsThenLoadsTheScenario()
        {
            Start("Castle 1 Intro");
            Run("wait 0.1");
            Assert.Equal("The Vanishing Court", GameObject.Find("DialogText").GetComponent<TextMesh>().text);
            // The camera starts above y 10, and by 2.1 s it has landed at (0, 8, -10) with its
            // SceneIntroCam removed.
            Assert.True(GameObject.Find("Main Camera").transform.position.y > 10);
            Run("wait 2");
            Assert.Equal(new Vector3(0, 8, -10), GameObject.Find("Main Camera").transform.position);
            Assert.Null(GameObject.Find("Main Camera").GetComponent<SceneIntroCam>());
            GameObject pawn = GameObject.Find("Pawn(Clone)");
            float highest = 0;
            // Samples the pawn's height every 0.02 s for 3 s and keeps the highest, so the jump's
            // peak of 0.25 to 0.3 is caught whichever frame it falls on.
            for (int i = 0; i < 150; i++)
            {
                Run("wait 0.02");
                highest = Mathf.Max(highest, pawn.transform.position.y);
            }
            Assert.InRange(highest, 0.25f, 0.3f);
            Run("wait 1.2");
            // The Jumper is gone by 6.3 s, and Castle1 loads by 7.1 s.
            Assert.Null(pawn.GetComponent<Jumper>());
            Assert.Contains("Loaded level Castle1", Run("wait 0.8"));
        }

        [Fact]
        public void SepiaTeasersFadeOutAndLoadEachOther()
        {
            Start("Sepia Teaser 1");
            Run("wait 8.7");
            // Teaser 1's outro is half faded at 8.7 s and Teaser 4 loads by 9.6 s. Nine seconds
            // later Teaser 4's black fade is half done, and it loads Teaser 1 0.9 s after that.
            Assert.InRange(Alpha("Sepia Teaser Outro"), 0.3f, 0.7f);
            Assert.Contains("Loaded level Sepia Teaser 4", Run("wait 0.9"));
            Run("wait 9");
            Assert.InRange(Alpha("BlackFade"), 0.3f, 0.7f);
            Assert.Contains("Loaded level Sepia Teaser 1", Run("wait 0.9"));
        }

        [Fact]
        public void TrailerSequenceMovesTheChainOnAndSpaceSkipsAhead()
        {
            Start("A0 Brasatro");
            Run("wait 3.5");
            // A0 adds a white fade by 3.5 s and loads A1 Kingdom by 4.2 s.
            Assert.NotNull(GameObject.Find("FadeWhite(Clone)"));
            Assert.Contains("Loaded level A1 Kingdom", Run("wait 0.7"));
            // TrailerSequence has no case for this scene, so the shot ends and the chain stops here.
            Assert.DoesNotContain("Loaded level", Run("wait 7", "key Space", "wait 0.1"));
            // The king has reached x 4, and the sequence object is still in the scene.
            Assert.Equal(4f, GameObject.Find("King(Clone)").transform.position.x, 1);
            Assert.NotNull(GameObject.Find("TrailerSequence"));

            Start("A0 Brasatro");
            // Space skips at once to the next scene.
            Assert.Contains("Loaded level A1 Kingdom", Run("key Space"));

            Start("A5 Title");
            Run("wait 1");
            // The logo's scale is sampled mid-change at 1 s, its position at 2.5 s, and A5 moves
            // on by 3.7 s.
            Assert.InRange(GameObject.Find("Game Logo").transform.localScale.x, 400f, 420f);
            Run("wait 1.5");
            Assert.Equal(new Vector3(400, 270, -10), GameObject.Find("Game Logo").transform.position);
            Assert.Contains("Loaded level B1 Pawn Then King", Run("wait 1.2"));
            Start("A5 Title");
            Assert.Contains("Loaded level B1 Pawn Then King", Run("key Space"));
        }

        [Fact]
        public void TrailerSummaryWipesToTheListThenFadesToTheDetailsAndTheAddress()
        {
            Start("TrailerSummary");
            Run("wait 2.6");
            // At 2.6 s the logo and ribbon are gone and the cloud wipe is up. At 5 s the wipe is
            // gone, the first list item is at x 400 and the fourth is still to its right.
            Assert.Null(GameObject.Find("Game Logo"));
            Assert.Null(GameObject.Find("Tactical Puzzle Ribbon"));
            Assert.NotNull(GameObject.Find("Cloud Wipe"));
            Run("wait 2.4");
            Assert.Null(GameObject.Find("Cloud Wipe"));
            Assert.Equal(400f, GameObject.Find("List Item 1").transform.position.x, 1);
            Assert.True(GameObject.Find("List Item 4").transform.position.x > 400);
            Run("wait 3.6");
            // The screen is black at 8.6 s, the details are fully shown at 10.1 s with the address
            // hidden, and by 13.1 s the two have swapped.
            Assert.Equal(1f, Alpha("BlackFade"), 2);
            Run("wait 1.5");
            Assert.Equal(1f, Alpha("Game Details"), 2);
            Assert.Equal(0f, Alpha("Game URL"), 2);
            Run("wait 3");
            Assert.Equal(0f, Alpha("Game Details"), 2);
            Assert.Equal(1f, Alpha("Game URL"), 2);
        }

        [Fact]
        public void SelectScreensLayOutTheirCardsAndOpenOnlyUnlockedOnes()
        {
            Start("StageSelect");
            Run("wait 0.1");
            string shown = Run("show");
            foreach (string stage in new[] { "Castle", "Gate", "Stables", "Temple", "Throne", "Catacombs" })
                Assert.Contains("\"" + stage + "\"", shown);
            // Splitting on "Locked!" gives one more piece than there are matches, so six matches
            // leave seven pieces.
            Assert.Equal(6, shown.Split("\"Locked!\"").Length - 1);
            // Tapping card #4 reports Tapped! in Run's output.
            Assert.Contains("Tapped!", Run("tap StageCard(Clone)#4"));

            Start("ScenarioSelect");
            Run("wait 0.1", "tap ScenarioCard(Clone)#1", "wait 0.1");
            shown = Run("show");
            // Opening card #1 leaves a single ScenarioCard showing its text, and Back restores all
            // six cards.
            Assert.Equal(1, shown.Split("ScenarioCard(Clone)").Length - 1);
            Assert.Contains("Shoowop doo", shown);
            Run("tap ButtonBack(Clone)", "wait 0.1");
            Assert.Equal(6, Run("show").Split("ScenarioCard(Clone)").Length - 1);
            Run("tap ScenarioCard(Clone)#5", "wait 0.1");
            Assert.NotNull(GameObject.Find("ScenarioCard(Clone)"));
        }

        [Fact]
        public void PieceFallMessageKnocksThePieceOverOnOkThenReturnsToTheMenu()
        {
            Start("DemoMessagePieceFall");
            // The OK button is absent at 0.9 s and present by 1.1 s.
            Assert.DoesNotContain("ButtonOK(Clone)", Run("wait 0.9", "show"));
            Run("wait 0.2");
            Run("tap ButtonOK(Clone)", "wait 0.5");
            Assert.Null(GameObject.Find("ButtonOK(Clone)"));
            // OK knocks the pawn back past z -0.5 and removes the button.
            Assert.True(GameObject.Find("Pawn").transform.position.z < -0.5f);
            Run("wait 2.6");
            // The closing line shows 3.1 s after OK, and DemoMenu loads 3.1 s after that.
            Assert.Equal("Yep. Totally going to fix that.", GameObject.Find("DialogText").GetComponent<TextMesh>().text);
            Assert.Contains("Loaded level DemoMenu", Run("wait 3.1"));
        }

        [Fact]
        public void WebLinkButtonOpensItsAddress()
        {
            Start("LoadURLButton");
            // Tapping the Web Link object reports the opened address in Run's output.
            Assert.Contains("Opened URL http://www.game-site.example", Run("tap Web Link"));
        }
    }
}
