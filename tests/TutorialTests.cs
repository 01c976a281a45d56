/*
 * Plays the ability and spell tutorials through data-driven scripts, then checks each tutorial's
 * title, last card, saved completion and next level. It also checks the card that offers a
 * tutorial after Harbor3 and Granary3, and that a tutorial accepts only the pieces its prompts
 * allow. StartWithProfile resets the profile on the Title scene, names the King and Queen, and
 * only then loads the scene. Follow turns each script line into either a run command or an
 * assertion on the prompt or on a board square.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The ability and spell tutorials, and the card that offers them after Harbor3 and Granary3.</summary>
    public class TutorialTests : Play
    {
        /// <summary>A fresh profile whose King and Queen have names, then the scene.</summary>
        private void StartWithProfile(string scene)
        {
            Start("Title");
            Profile.Instance.ResetData();
            // The prompts "Select your Empress" and "Choose the Duke" in the scripts depend on
            // these names.
            Profile.Instance.SetKingName("Empress");
            Profile.Instance.SetQueenName("Duke");
            Start(scene);
        }

        private static string Text(string name, string child)
        {
            // Throws if the object or its child text is missing, so a missing card fails the test.
            return GameObject.Find(name).transform.Find(child).GetComponent<TextMesh>().text;
        }

        private static string At(int x, int y)
        {
            ChessPiece piece = GameObject.Find("Scenario").GetComponent<Scenario>().GetPieceAtXY(x, y);
            return piece == null ? null : "P" + piece.playerID + " " + piece.pieceType;
        }

        /// <summary>Runs a tutorial's script: commands, "?TEXT" for the prompt shown, "@X,Y=PIECE" for a square.</summary>
        private void Follow(string[] script)
        {
            foreach (string line in script)
            {
                if (line.StartsWith("?")) Assert.Contains(line.Substring(1), Prompt());
                else if (line.StartsWith("@")) Assert.Equal(line.Substring(5), At(line[1] - '0', line[3] - '0'));
                else Run(line);
            }
        }

        /// <summary>
        /// Each row holds the scene, text from its title page, text from its last card, the level
        /// that should load next, and the script. The "@" checks confirm that the enemy's scripted
        /// replies, such as the Rook landing on 0,4, and the Pawn turning into a Queen on 4,1,
        /// really happened.
        /// </summary>
        public static TheoryData<string, string, string, string, string[]> Tutorials = new TheoryData<string, string, string, string, string[]>
        {
            { "TutorialRook", "The Rook's Ability", "Now you're ready to rush", "AboutAct2", new[] {
                "?Select your Rook", "tap ChessPiece P1 Rook 1-1", "wait 1",
                "?Take one of your nearby Pawns", "tap ChessPiece P1 Pawn 0-2", "wait 3",
                "?Select their King and fire away!", "tap ChessPiece P2 King 1-5", "wait 8" } },
            { "TutorialEnrage", "Spell: Enrage", "Time to visit Act Three!", "AboutAct3", new[] {
                "?Select your Pawn", "tap ChessPiece P1 Pawn 1-1", "wait 1",
                "?Capture their Rook", "tap ChessPiece P2 Rook 0-2", "wait 6",
                "?Magic energy goes up by one", "tap ButtonOK(Clone)", "wait 6",
                "?Their captures also add energy", "@0,4=P2 Rook", "tap ButtonOK(Clone)", "wait 2",
                "?Select the Enrage spell, below", "tap SpellButton(Clone)", "wait 1",
                "?Select your Bishop", "tap ChessPiece P1 Bishop 3-1", "wait 3",
                "?Capture their Rook", "tap ChessPiece P2 Rook 0-7", "wait 6", "@0,4=P1 Bishop",
                "?Capture their King", "tap ChessPiece P2 King 3-7", "wait 8", "@1,6=P2 Knight" } },
            { "TutorialKing", "The King's Ability", "Now you're ready to take", "HarborMenu", new[] {
                "?Select your Empress", "tap ChessPiece P1 King 3-3", "wait 1",
                "?Click a nearby Pawn to Sacrifice it", "tap ChessPiece P1 Pawn 3-4", "wait 3",
                "?Capture their Pawn", "tap ChessPiece P2 Pawn 3-6", "wait 6", "@3,6=P1 King",
                "?Use this ability to clear the board", "tap ButtonOK(Clone)", "wait 2",
                "tap ChessPiece P1 King 3-3", "wait 1", "tap ChessPiece P1 Pawn 2-5", "wait 3", "tap ChessPiece P2 Pawn 5-4", "wait 6",
                "tap ChessPiece P1 King 3-3", "wait 1", "tap ChessPiece P1 Pawn 5-3", "wait 3", "tap ChessPiece P2 Rook 1-0", "wait 8" } },
            { "TutorialUpgrade", "Spell: Upgrade", "Now you're ready to", "Granary4", new[] {
                "?Select your Rook", "tap ChessPiece P1 Rook 5-0", "wait 1",
                "?Capture their Rook", "tap ChessPiece P2 Rook 5-4", "wait 6",
                "?More Magic needed to Upgrade!", "tap ButtonOK(Clone)", "wait 2",
                "?Select your Rook", "tap ChessPiece P1 Rook 5-0", "wait 1",
                "?Take your Pawn", "tap ChessPiece P1 Pawn 4-4", "wait 3",
                "?Sacrifices increase Energy, too!", "tap ButtonOK(Clone)", "wait 1",
                "?Capture their Knight", "tap ChessPiece P2 Knight 1-4", "wait 6",
                "?Select the Upgrade spell", "tap SpellButton(Clone)", "wait 1",
                "?Select one of your Pawns", "tap ChessPiece P1 Pawn 4-1", "wait 2",
                "?Choose the Duke", "tap QueenDisplay(Clone)", "wait 3", "@4,1=P1 Queen",
                "?Select your new Duke", "tap ChessPiece P1 Queen 4-1", "wait 1",
                "?Capture their King", "tap ChessPiece P2 King 0-5", "wait 8" } },
        };

        [Theory]
        [MemberData(nameof(Tutorials))]
        public void ATutorialIsFollowedToItsEndThenSavedAndTheNextLevelLoads(string scene, string title, string lastPage, string next, string[] script)
        {
            StartWithProfile(scene);
            Run("wait 6");
            // The title page is checked before its OK is tapped and the script starts.
            Assert.Contains(title, Text("TextTitle", "TextTitle Text"));
            Run("tap ButtonOK(Clone)", "wait 8");
            Follow(script);
            Assert.Contains(lastPage, Text("TextCard(Clone)", "TextCard Text"));
            // Completion is saved before the last card's OK is tapped.
            Assert.Equal((int)SceneStatus.Completed, PlayerPrefs.GetInt(scene));
            string exit = Run("tap ButtonOK(Clone)", "wait 3");
            Assert.Contains("Loaded level " + next, exit);
            // The exit must load the named level without any exception in the run's output.
            Assert.DoesNotContain("Exception", exit);
        }

        [Fact]
        public void AfterHarbor3AndGranary3TheCardOffersTheirTutorialAndEachAnswerLoadsTheLevelItNames()
        {
            // The answer is the index of the ButtonOK clone to tap: 0 is the "Yes" button checked
            // below, so Harbor3 goes on to TutorialKing, and 1 on Granary3 goes to GranaryMenu.
            foreach (var (scene, offer, answer, next) in new[] {
                ("Harbor3", "King's Ability unlocked!", 0, "TutorialKing"), ("Granary3", "Upgrade: Transform Pawns", 1, "GranaryMenu") })
            {
                StartWithProfile(scene);
                // Past the intro and the tip, then won from the debug menu (U I O, W).
                Run("wait 10", "key Return", "wait 2", "key Return", "wait 2", "key U I O", "key W", "wait 3", "key Slash", "key Return", "wait 3");
                Assert.Contains(offer, Text("TextCard(Clone)", "TextCard Text"));
                // The first ButtonOK clone in AllObjects order carries the "Yes" text.
                Assert.Contains("Yes", Engine.AllObjects().Where(go => go.name == "ButtonOK(Clone)").First().transform.Find("Button Text").GetComponent<TextMesh>().text);
                Assert.Contains("Loaded level " + next, Run("tap ButtonOK(Clone)#" + answer, "wait 1"));
            }
        }

        [Fact]
        public void ATutorialTakesOnlyThePieceItsPromptNamesAndOnlyItsOwnPieceTypeOnceThePromptsEnd()
        {
            StartWithProfile("TutorialRook");
            Run("wait 6", "tap ButtonOK(Clone)", "wait 8");
            Assert.NotNull(GameObject.Find("IndicatorArrow(Clone)"));
            Run("tap ChessPiece P1 Pawn 0-2", "wait 1");
            // A Pawn tapped while the prompt asks for the Rook shows no moves, and the prompt
            // stays the same.
            Assert.Null(GameObject.Find("TouchHereIcon(Clone)"));
            Assert.Contains("Select your Rook", Prompt());
            // The Rook could take the King up its file, but the prompt asks for a Pawn.
            Run("tap ChessPiece P1 Rook 1-1", "wait 1", "tap ChessPiece P2 King 1-5", "wait 3");
            // The King is still on 1,5, yet the prompt has moved on: the Rook was accepted but its
            // capture was refused.
            Assert.Equal("P2 King", At(1, 5));
            Assert.Contains("Take one of your nearby Pawns", Prompt());

            StartWithProfile("TutorialKing");
            Run("wait 6", "tap ButtonOK(Clone)", "wait 8", "tap ChessPiece P1 King 3-3", "wait 1", "tap ChessPiece P1 Pawn 3-4", "wait 3",
                "tap ChessPiece P2 Pawn 3-6", "wait 6");
            Assert.Contains("Use this ability to clear the board", Prompt());
            Run("tap ChessPiece P1 King 3-3", "wait 1");
            // While the last prompt is still showing, even the King brings up no moves.
            Assert.Null(GameObject.Find("TouchHereIcon(Clone)"));
            Run("tap ButtonOK(Clone)", "wait 2", "tap ChessPiece P1 Pawn 2-5", "wait 1");
            // Once the prompt is dismissed, a Pawn still gets no moves, because only the King's
            // type is allowed.
            Assert.Null(GameObject.Find("TouchHereIcon(Clone)"));
            Run("tap ChessPiece P1 King 3-3", "wait 1");
            Assert.NotNull(GameObject.Find("TouchHereIcon(Clone)"));
        }
    }
}
