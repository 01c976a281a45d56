// The studio splash (IntroScene): a camera pan over timed caption fades, then the next level.
using UnityEngine;

namespace Player
{
    /// <summary>
    /// Builds the IntroScene splash, the only scene name this builder accepts: a perspective main
    /// camera, three fading caption objects, and an IntroScene script given its pan's start and end
    /// points and the level to load next.
    /// </summary>
    public class SplashScene : SceneBuilder
    {
        public override bool Builds(string scene) { return scene == "IntroScene"; }

        public override void Build(string scene)
        {
            Make.Camera("Main Camera", "MainCamera", false);
            // Visual comes before UnlitFader because the fader sets its alpha through the object's
            // renderer material.
            foreach (string caption in new[] { "BlackFade", "Brasatro Title Logo", "Brasatro Presents" })
                Make.Visual(Make.Object(caption)).AddComponent<UnlitFader>();
            var intro = Make.Object("IntroScene").AddComponent<IntroScene>();
            intro.CameraStart = Make.Object("CameraStart", 0, 2, -12);
            intro.CameraEnd = Make.Object("CameraEnd", 0, 2, 12);
            intro.nextLevelName = "DemoMenu";
        }
    }
}
