// The trailer's scenes that are not scenarios: the studio logo, the kingdom shot, the title and the
// closing summary. TrailerSequence moves the chain on; Space skips ahead in each of them.
using UnityEngine;

namespace Player
{
    public class TrailerScenes : SceneBuilder
    {
        public override bool Builds(string scene)
        {
            return scene == "A0 Brasatro" || scene == "A1 Kingdom" || scene == "A5 Title" || scene == "TrailerSummary";
        }

        public override void Build(string scene)
        {
            Make.Object("LoadNextTrailerScene").AddComponent<LoadNextTrailerScene>();
            switch (scene)
            {
                case "A0 Brasatro": StudioLogo(); break;
                case "A1 Kingdom": Kingdom(); break;
                case "A5 Title": Title(); break;
                default: Summary(); break;
            }
        }

        /// <summary>The studio's logo, then a fade to white.</summary>
        private static void StudioLogo()
        {
            GameObject fadeWhite = Make.Visual(Make.Prefab("FadeWhite"));
            fadeWhite.transform.position = new Vector3(400, 300, -50);
            fadeWhite.AddComponent<UnlitFader>();
            Make.Object("TransitionObjects").AddComponent<TransitionObjects>().FadeWhite = fadeWhite;
            var intro = Make.Object("BrasatroIntro").AddComponent<BrasatroIntro>();
            intro.watchLogoDuration = 3;
            intro.fadeDuration = 1;
        }

        /// <summary>The King walks across his kingdom.</summary>
        private static void Kingdom()
        {
            GameObject king = Movie.Actor("King Walks", Movie.Piece("King"), new Vector3(-4, 0, 0), new Vector3(4, 0, 0), 5, "King_Moving");
            Movie.Sequence<A1Kingdom>("A1Kingdom", 0, 6, king);
        }

        /// <summary>The game's logo shrinks and moves down, then the first scenario shot.</summary>
        private static void Title()
        {
            GameObject logo = Make.Visual(Make.Object("Game Logo", 400, 330, -10));
            logo.transform.localScale = new Vector3(512, 256, 1);
            var title = logo.AddComponent<TrailerTitleLogo>();
            title.timeToScale = 2;
            title.targetScalePercentage = 0.6f;
            title.translateScreenPctY = -0.1f;
            title.loadNextSceneDelay = 1.5f;
        }

        /// <summary>Clouds wipe the logo away, the list of features slides in, then a fade to black,
        /// the game's details and its address.</summary>
        private static void Summary()
        {
            Make.MenuCamera();
            Make.Visual(Make.Object("Game Logo", 400, 420, -10)).transform.localScale = new Vector3(512, 256, 1);
            Make.Visual(Make.Object("Tactical Puzzle Ribbon", 400, 260, -12)).transform.localScale = new Vector3(400, 64, 1);
            var summary = Make.Object("TrailerSummary").AddComponent<TrailerSummary>();
            summary.CloudWipes = new CloudWipe[2];
            for (int i = 0; i < 2; i++)
            {
                GameObject cloud = Make.Visual(Make.Object("Cloud Wipe", 400, 150 + 300 * i, -20));
                cloud.transform.localScale = new Vector3(1000, 400, 1);
                summary.CloudWipes[i] = cloud.AddComponent<CloudWipe>();
            }
            summary.ListItems = new GameObject[4];
            for (int i = 0; i < 4; i++)
            {
                UnlitFader item = Movie.Fader("List Item " + (i + 1), Color.white, 400, 420 - 80 * i, -10);
                item.gameObject.AddComponent<TrailerListItem>();
                summary.ListItems[i] = item.gameObject;
            }
            Movie.Fader("BlackFade", Color.black, 400, 300, -30);
            summary.GameDetails = Movie.Fader("Game Details", Color.white, 400, 300, -40);
            summary.GameURL = Movie.Fader("Game URL", Color.white, 400, 300, -40);
            summary.waitUntilCloudWipe = 1;
            summary.cloudWipeHalfTime = 1.5f;
            summary.listItemFadeTime = 1;
            summary.showListTime = 5;
            summary.fadeToBlackTime = 1;
            summary.showDetailsDuration = 3;
            summary.detailsFadeoutTime = 1;
        }
    }
}
