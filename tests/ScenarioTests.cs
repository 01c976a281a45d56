/*
 * Plays whole scenarios through tap and wait commands. Castle1 is played from its first prompt to
 * the victory card, and the test then checks the progress saved for it and for the next scenario.
 * A debug scene is played to defeat, and its retry button is shown to reload it. Prompt and Count
 * read the stage between steps.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ScenarioTests : Play
    {
        /// <summary>The text of the prompt on stage, if one is.</summary>
        private new static string Prompt()
        {
            // Only an instruction whose text sits within one unit of y = 540 counts.
            // SingleOrDefault returns null when no prompt is shown and throws if two match.
            return GameObject.FindGameObjectsWithTag("Instructions")
                .Select(go => go.transform.Find("InstructionalMessage Text"))
                .Where(t => t != null && Mathf.Abs(t.position.y - 540) < 1)
                .Select(t => t.GetComponent<TextMesh>().text).SingleOrDefault();
        }

        private static int Count(string name)
        {
            // Counts live objects by exact name, so clones must be asked for with their "(Clone)"
            // suffix.
            return Engine.AllObjects().Count(go => go.name == name);
        }

        [Fact]
        public void Castle1IsPlayedFromItsFirstPromptToTheNextLevel()
        {
            Start("Castle1");
            Profile.Instance.ResetData();
            // The seed is fixed so that the scene's random choices repeat from run to run, and the
            // board positions asserted below depend on this.
            Random.seed = 4;
            Run("wait 2");
            Assert.Contains("Select your King", Prompt());
            Run("tap ChessPiece P1 King 2-0", "wait 1");
            Assert.Contains("Capture the enemy Pawn", Prompt());
            // Selecting the King shows two move icons and one capture icon, the capture icon being
            // on the enemy Pawn.
            Assert.Equal(2, Count("TouchHereIcon(Clone)"));
            Assert.NotNull(GameObject.Find("CaptureHereIcon(Clone)"));
            Run("tap ChessPiece P2 Pawn 2-1", "wait 8");
            Assert.Null(GameObject.Find("ChessPiece P2 Pawn 2-1"));
            Assert.Contains("Pawns capture forward diagonally", Prompt());
            // Three OK taps page through the explanation that follows the first capture.
            Run("tap ButtonOK(Clone)", "wait 1", "tap ButtonOK(Clone)", "wait 1", "tap ButtonOK(Clone)", "wait 1");
            Assert.Contains("Move here and he'll be blocked!", Prompt());
            Run("tap ChessPiece P1 King 2-0", "wait 1", "tap TouchHereIcon(Clone)", "wait 8");
            Assert.Contains("Now capture them both to win!", Prompt());
            Run("tap ButtonOK(Clone)", "wait 1", "tap ChessPiece P1 King 2-0", "wait 1", "tap ChessPiece P2 Pawn 1-4", "wait 8",
                "tap ChessPiece P1 King 2-0", "wait 1", "tap ChessPiece P2 Pawn 2-3", "wait 8");

            string card = GameObject.Find("VictoryCard(Clone)").transform.Find("TextCard Text").GetComponent<TextMesh>().text;
            // The King made four moves: three captures (Pawns 2-1, 1-4 and 2-3) and the one move
            // to the blocking square. With no ally lost, the card shows three full stars.
            Assert.Contains("Moves to complete: 4\nEnemies Captured: 3\nAllies Lost: 0", card);
            Assert.Equal(3, Count("VictoryStarFull(Clone)"));
            Assert.Contains("Loaded level CastleMenu", Run("tap ButtonOK(Clone)", "wait 2"));
            // Progress is stored under the scene's name as the int value of SceneStatus: Castle1
            // is completed and Castle2 is opened by the win.
            Assert.Equal((int)SceneStatus.Completed, PlayerPrefs.GetInt("Castle1"));
            Assert.Equal((int)SceneStatus.Unlocked, PlayerPrefs.GetInt("Castle2"));
        }

        [Fact]
        public void ALostScenarioShowsDefeatAndRetryLoadsItAgain()
        {
            // Castle2 cannot be lost: its three pawns can never mate a king that may not move into
            // attack. The debug scenario is lost in one move: the queen leaves, the enemy queen mates.
            Start("DebugCheckmate");
            Run("wait 2", "tap ChessPiece P1 Queen 4-1", "wait 0.5", "tap ChessPiece P1 Queen 4-1", "wait 0.5", "tap ChessPiece P1 Queen 4-1", "wait 0.5");
            // The text returned by "show" is searched for the defeat message.
            string shown = Run("tap TouchHereIcon(Clone)", "wait 12", "show");
            Assert.Contains("Defeat!", shown);
            Assert.NotNull(GameObject.Find("ButtonQuit"));
            // Retry reloads the same scene that was lost.
            Assert.Contains("Loaded level DebugCheckmate", Run("tap ButtonRetry", "wait 0.1"));
        }
    }
}
