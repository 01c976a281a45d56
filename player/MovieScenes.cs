// The movies: the intro cinematic (six timed sequences behind curtains, with a skip button), the
// story intro before the first castle scenario, and the sepia teasers. Also the parts that the
// trailer and the other scenes share with them: faders, actors and the buttons of the menu layout.
using UnityEngine;

namespace Player
{
    public class MovieScenes : SceneBuilder
    {
        public override bool Builds(string scene)
        {
            return scene == "IntroCinematic" || scene == "Castle 1 Intro" || scene == "Sepia Teaser 1" || scene == "Sepia Teaser 4";
        }

        public override void Build(string scene)
        {
            switch (scene)
            {
                case "IntroCinematic": IntroCinematic(); break;
                case "Castle 1 Intro": CastleIntro(); break;
                case "Sepia Teaser 1": Teaser1(); break;
                default: Teaser4(); break;
            }
        }

        /// <summary>Curtains open on the castle; the King comes out to an empty courtyard, enemy
        /// Pawns come through the gate and it shuts behind them; then a fade to white and the menu.</summary>
        private static void IntroCinematic()
        {
            Make.MenuCamera();
            Make.CursorControl();
            Movie.Fader("FadeWhite", Color.white, 400, 300, -50);
            var curtains = Movie.Sequence<IntroCastle1>("IntroCastle1", 0, 4);
            curtains.curtainLeft = Make.Visual(Make.Object("Curtain Left", -2, 0, -4));
            curtains.curtainRight = Make.Visual(Make.Object("Curtain Right", 2, 0, -4));
            curtains.delayUntilCurtainOpen = 0.5f;
            curtains.timeToCurtainOpen = 2.5f;
            curtains.angleToRotate = 90;

            GameObject king = Movie.Actor("King Enters", Movie.Piece("King"), new Vector3(0, 0, 10), new Vector3(0, 0, 4), 3, "King_Moving");
            Movie.Sequence<IntroCastle2>("IntroCastle2", 4, 4, king);
            GameObject looks = Movie.Actor("King Looks Around", null, new Vector3(0, 0, 4), new Vector3(0, 0, 1), 2, "King_Moving");
            looks.GetComponent<ActorScript>().UseActorFromActorScript = king;
            Movie.Sequence<IntroCastle3>("IntroCastle3", 8, 4, looks);
            GameObject pawnLeft = Movie.Actor("Pawn Left", Movie.Piece("Pawn"), new Vector3(-1, 0, -8), new Vector3(-1, 0, -2), 2, "Pawn_Moving");
            GameObject pawnRight = Movie.Actor("Pawn Right", Movie.Piece("Pawn"), new Vector3(1, 0, -8), new Vector3(1, 0, -2), 2, "Pawn_Moving");
            pawnLeft.GetComponent<ActorScript>().OwnedByPlayer2 = pawnRight.GetComponent<ActorScript>().OwnedByPlayer2 = true;
            pawnRight.GetComponent<ActorScript>().delay = 0.5f;
            Movie.Sequence<IntroCastle4>("IntroCastle4", 12, 4, pawnLeft, pawnRight);
            GameObject gate = Make.Prefab("Gate");
            Make.Visual(gate);
            GameObject shut = Movie.Actor("Gate Shuts", gate, new Vector3(0, 3, -9), new Vector3(0, 0, -9), 1, "");
            shut.GetComponent<ActorScript>().AltMaterial = Make.Material("Gate Wood");
            Movie.Sequence<IntroCastle5>("IntroCastle5", 16, 4, shut);
            Movie.Sequence<IntroCastle6>("IntroCastle6", 20, 9).nextLevelName = "DemoMenu";

            var escape = Make.Object("EscapeToTitle").AddComponent<EscapeToTitle>();
            escape.ButtonSkip = Movie.Button("ButtonSkip", "Skip", 720, 50);
            GameObject music = Make.Object("Intro Music");
            music.AddComponent<AudioSource>().clip = new AudioClip { name = "Intro Theme", length = 40 };
            music.AddComponent<IntroMusic>();
        }

        /// <summary>The camera sweeps in on the courtyard, the scenario's title card shows, the first
        /// enemy Pawn jumps in place while two more come through the gate; then the scenario.</summary>
        private static void CastleIntro()
        {
            GameObject camera = Make.Camera("Main Camera", "MainCamera", false).gameObject;
            camera.transform.position = new Vector3(0, 8, -10);
            var sweep = camera.AddComponent<SceneIntroCam>();
            sweep.startPosition = new Vector3(0, 20, -30);
            sweep.startRotation = new Vector3(30, 0, 0);

            GameObject card = Make.Object("IntroCard", 0, 4, 0);
            Make.Text(Make.Child(card, "DialogText"));
            Make.Text(Make.Child(card, "DialogShadow", 0.05f, -0.05f, 0.05f));
            card.AddComponent<IntroCardText>().displayText = "The Vanishing Court";

            GameObject first = Movie.Actor("Enemy Pawn", Movie.Piece("Pawn"), new Vector3(0, 0, 2), new Vector3(0, 0, 2), 1, "");
            GameObject left = Movie.Actor("Enemy Pawn Left", Movie.Piece("Pawn"), new Vector3(-1, 0, 8), new Vector3(-1, 0, 3), 2, "Pawn_Moving");
            GameObject right = Movie.Actor("Enemy Pawn Right", Movie.Piece("Pawn"), new Vector3(1, 0, 8), new Vector3(1, 0, 3), 2, "Pawn_Moving");
            first.GetComponent<ActorScript>().ShowAtStart = true;
            foreach (GameObject a in new[] { first, left, right }) a.GetComponent<ActorScript>().OwnedByPlayer2 = true;
            right.GetComponent<ActorScript>().delay = 0.4f;
            Movie.Sequence<Castle1_Intro_Enemies>("Castle1_Intro_Enemies", 2, 4, first, left, right);

            Movie.Fader("FadeWhite", Color.white, 0, 8, -9);
            Movie.Sequence<IntroCastle6>("IntroCastle6", 0, 8).nextLevelName = "Castle1";
        }

        /// <summary>The first teaser fades itself out and moves on to the last one.</summary>
        private static void Teaser1()
        {
            GameObject outro = Movie.Fader("Sepia Teaser Outro", Color.black, 0, 0, 0).gameObject;
            var teaser = outro.AddComponent<SepiaTeaserOutro>();
            teaser.waitUntilFadeOut = 8;
            teaser.fadeOutTime = 1.5f;
            teaser.nextLevelName = "Sepia Teaser 4";
        }

        /// <summary>The last teaser fades to black and starts the teasers over.</summary>
        private static void Teaser4()
        {
            Movie.Fader("BlackFade", Color.black, 0, 0, 0);
            var teaser = Make.Object("SepiaTeaser").AddComponent<SepiaTeaser>();
            teaser.waitUntilFadeOut = 8;
            teaser.loadNextLevel = true;
        }
    }

    /// <summary>Parts of movie scenes: timed sequences, scripted actors, overlays, buttons.</summary>
    public static class Movie
    {
        public static T Sequence<T>(string name, float startDelay, float duration, params GameObject[] actors) where T : MovieSequence
        {
            T sequence = Make.Object(name).AddComponent<T>();
            sequence.startDelay = startDelay;
            sequence.duration = duration;
            sequence.Actors = actors;
            return sequence;
        }

        /// <summary>A piece model with its rig's clips and both sets' materials, as actors spawn it.</summary>
        public static GameObject Piece(string prefix)
        {
            GameObject model = Make.Prefab(prefix);
            model.tag = "Actor";
            Make.Visual(model);
            model.AddComponent<Animation>();
            var actor = model.AddComponent<GameActor>();
            actor.Prefix = prefix;
            actor.DarkMaterial = Make.Material(prefix + " Dark");
            actor.LightMaterial = Make.Material(prefix + " Light");
            return model;
        }

        /// <summary>An actor that moves its model from one marker to the other once begun.</summary>
        public static GameObject Actor(string name, GameObject model, Vector3 from, Vector3 to, float moveTime, string animationName)
        {
            GameObject go = Make.Object(name);
            var actor = go.AddComponent<ActorScript>();
            actor.ActorModel = model;
            actor.StartPositionMarker = Make.Child(go, name + " Start", from.x, from.y, from.z);
            actor.EndPositionMarker = Make.Child(go, name + " End", to.x, to.y, to.z);
            actor.moveTime = moveTime;
            actor.AnimationName = animationName;
            return go;
        }

        /// <summary>A full-screen overlay or caption in that colour, clear until it fades in.</summary>
        public static UnlitFader Fader(string name, Color color, float x, float y, float z)
        {
            GameObject go = Make.Visual(Make.Object(name, x, y, z));
            go.renderer.material.color = new Color(color.r, color.g, color.b, 0);
            return go.AddComponent<UnlitFader>();
        }

        /// <summary>A prefab of a tappable menu button that sends its parameter, with its two texts.</summary>
        public static GameObject Button(string name, string parameter, float x, float y)
        {
            GameObject button = Make.Prefab(name);
            button.transform.position = new Vector3(x, y, -10);
            button.transform.localScale = new Vector3(128, 64, 1);
            Make.Tappable(button);
            Make.Text(Make.Child(button, "Button Text"));
            Make.Text(Make.Child(button, "Button Shadow"));
            button.AddComponent<ButtonGeneric>().parameterString = parameter;
            return button;
        }
    }
}
