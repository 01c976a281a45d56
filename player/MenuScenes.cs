// The menu scenes: the hub (DemoMenu), "Title", EditProfile, the stage menus, the About pages and
// act summaries, and DemoComplete. Each holds what its scripts look up and the prefabs their
// fields hold, laid out in the 800x600 menu space.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
    /// <summary>A button of the hub or a stage menu that loads a stage menu, a tutorial or the intro.</summary>
    internal static class MenuButtons
    {
        /// <summary>
        /// Makes a tappable scene object at (x, y, 0), scales it to w by h pixels and gives it a
        /// slide with a move time of 1 that does not enter on its own. Its exit edge is the same as
        /// its entrance. Returns the button script so that callers can set its target.
        /// </summary>
        public static DemoMenuButton Make(string name, float x, float y, float w, float h, EntranceStyle from)
        {
            // Inside this class the method named Make hides the Make class, so the class is
            // reached as Player.Make.
            GameObject go = MenuParts.Scaled(Player.Make.Tappable(Player.Make.Object(name, x, y, 0)), w, h);
            MenuParts.Animated(go, from, 1);
            return go.AddComponent<DemoMenuButton>();
        }

        public static DemoMenuButton Act(string name, float x, SceneName stage)
        {
            // Act buttons sit on the row at y 100, are 240 by 160 and rise from the bottom, so
            // only their x differs.
            DemoMenuButton button = Make(name, x, 100, 240, 160, EntranceStyle.FromBottom);
            // Stays active off stage: the tapped act counts down its cloud transition after leaving.
            button.GetComponent<AnimatedMenuItem>().enabledAfterExit = true;
            button.sceneName = stage;
            return button;
        }

        /// <summary>
        /// A small 200 by 50 button that slides from the right. It carries a DemoMenuOption instead
        /// of a scene, and useAltOption tells the button to use that option.
        /// </summary>
        public static DemoMenuButton Alt(string name, float x, float y, DemoMenuOption option)
        {
            DemoMenuButton button = Make(name, x, y, 200, 50, EntranceStyle.FromRight);
            button.useAltOption = true;
            button.altOption = option;
            return button;
        }
    }

    /// <summary>The hub: the title with its options, then the act menu.</summary>
    public class DemoMenuScene : SceneBuilder
    {
        /// <summary>
        /// Only the scene named exactly "DemoMenu" is built here.
        /// </summary>
        public override bool Builds(string scene) { return scene == "DemoMenu"; }

        public override void Build(string scene)
        {
            // The shared singletons come first: the pointer, music, sound effects and the
            // transition objects. A separate full-screen white fader is then made as a scene
            // object named "FadeWhite".
            MenuParts.Pointer();
            MenuParts.MusicManager();
            MenuParts.AudioUI(Make.Object("AudioUI"));
            MenuParts.TransitionObjects();
            MenuParts.Fader(Make.Object("FadeWhite"));
            // Before DemoMenu, so that the logo knows its places when DemoMenu first moves it.
            MenuParts.Scaled(Make.Visual(Make.Object("Game Logo", 400, 373, -3)), 800, 512).AddComponent<TitleSkyRibbon>();
            GameObject clouds = Make.Object("MenuClouds");
            clouds.AddComponent<MenuClouds>();
            // One cloud is made per speed, and each later cloud is slower, further right, lower
            // and at a larger z. For example, i = 1 places a cloud at (450, 330, 11) with a speed
            // of 10, and i = 2 places one at (700, 240, 12) with a speed of 8.
            float[] speeds = { 14, 10, 8 };
            for (int i = 0; i < speeds.Length; i++)
            {
                GameObject cloud = MenuParts.Scaled(Make.Visual(Make.Child(clouds, "MenuCloud", 200 + 250 * i, 420 - 90 * i, 10 + i)), 300, 150);
                cloud.AddComponent<MenuCloud>().velocityX = speeds[i];
            }
            MenuButtons.Act("Act 1", 400, SceneName.Castle);
            MenuButtons.Act("Act 2", 400, SceneName.Harbor);
            MenuButtons.Act("Act 3", 664, SceneName.Granary);
            MenuButtons.Alt("Load Intro", 136, 280, DemoMenuOption.Intro);
            MenuButtons.Alt("Load Abilities", 400, 280, DemoMenuOption.Abilities);
            MenuButtons.Alt("Load Spells", 664, 280, DemoMenuOption.Magic);

            var menu = Make.Object("DemoMenu").AddComponent<DemoMenu>();
            // The generic button has no parameter and no text, so its copies get these where they
            // are made; they slide up from the bottom on creation.
            menu.ButtonGeneric = MenuParts.ButtonGeneric("ButtonGeneric", 200, 70);
            // The Back button sends "Back" and slides from the left. It is placed at (80, 40),
            // near the bottom-left corner.
            menu.ButtonBack = MenuParts.ButtonGeneric("ButtonBack", 120, 50, "Back", "Back", true, EntranceStyle.FromLeft);
            menu.ButtonBack.transform.position = new Vector3(80, 40, -5);
            menu.TitleCopyright = MenuParts.Scaled(Make.Visual(Make.Prefab("TitleCopyright")), 400, 20);
            menu.TitleCopyright.transform.position = new Vector3(400, 20, -1);
            menu.TitleCopyright.AddComponent<TitleCopyright>();
            menu.TitleStart = MenuParts.Scaled(Make.Tappable(Make.Prefab("TitleStart")), 300, 60);
            menu.TitleStart.AddComponent<TitleStart>();
            // The start button enters the stage as soon as it wakes.
            MenuParts.Animated(menu.TitleStart, EntranceStyle.FromBottom, 0.5f, true);
            menu.SubtitleObject = MenuParts.Scaled(Make.Visual(Make.Prefab("Subtitle")), 300, 40);
            menu.DialogNewGame = MenuParts.DialogNewGame();
        }
    }

    /// <summary>"Title": the title's start button alone, which goes on to the level Profile names.</summary>
    public class TitleScene : SceneBuilder
    {
        /// <summary>
        /// Only the scene named exactly "Title" is built here.
        /// </summary>
        public override bool Builds(string scene) { return scene == "Title"; }

        public override void Build(string scene)
        {
            MenuParts.Pointer();
            // Unlike the hub's prefab, this start button is a scene object, placed at (400, 150)
            // with no slide.
            MenuParts.Scaled(Make.Tappable(Make.Object("TitleStart", 400, 150, -2)), 300, 60).AddComponent<TitleStart>();
        }
    }

    /// <summary>Choosing side, title, crown and consort in front of the kings.</summary>
    public class EditProfileScene : SceneBuilder
    {
        public override bool Builds(string scene) { return scene == "EditProfile"; }

        public override void Build(string scene)
        {
            // Before the pointer, so that a stage left by Back is updated no more in that frame.
            var profile = Make.Object("EditProfile").AddComponent<EditProfile>();
            // The title prefab is placed near the top of the screen at (400, 550).
            profile.TextTitleObject = MenuParts.TextTitle(Make.Prefab("TextTitle"));
            profile.TextTitleObject.transform.position = new Vector3(400, 550, -5);
            profile.ButtonGeneric = MenuParts.ButtonGeneric("ButtonGeneric", 200, 70);
            profile.ButtonGeneric.transform.position = new Vector3(400, 80, -10);
            // The small button's copies do not enter the stage when made, so the profile script
            // must bring them on itself.
            profile.ButtonSmall = MenuParts.ButtonGeneric("ButtonSmall", 120, 50, "", "", false);
            profile.KingObject = Piece("King");
            // The crowns hang under the King: one CrownBase holds the three crown prefabs it can
            // show.
            GameObject crowns = Make.Child(profile.KingObject, "CrownBase");
            var crownBase = crowns.AddComponent<CrownBase>();
            crownBase.CrownBar = Crown("CrownBar");
            crownBase.CrownIronCross = Crown("CrownIronCross");
            crownBase.CrownRing = Crown("CrownRing");
            profile.QueenObject = Piece("Queen");
            profile.DialogText = MenuParts.DialogText();
            MenuParts.Pointer();
            MenuParts.AudioUI(Make.Object("AudioUI"));
            MenuParts.TransitionObjects();
            // The profile's 3D view has its own main camera at (0, 1.2, -8) with a Mover on it.
            Camera camera = Make.Camera("Main Camera", "MainCamera", false);
            camera.transform.position = new Vector3(0, 1.2f, -8);
            camera.gameObject.AddComponent<Mover>();
        }

        /// <summary>A piece to look at and tap: both sets' materials and a collision mesh.</summary>
        private static GameObject Piece(string prefix)
        {
            // Each piece gets a GameActor with its prefix and the light and dark materials named
            // after that prefix. It also gets an empty collision mesh named the same way, and a
            // sphere collider so that taps can hit it.
            GameObject go = Make.Visual(Make.Prefab(prefix));
            var actor = go.AddComponent<GameActor>();
            actor.Prefix = prefix;
            actor.LightMaterial = Make.Material(prefix + " Light");
            actor.DarkMaterial = Make.Material(prefix + " Dark");
            actor.CollisionMesh = new Mesh { name = prefix + " Collision" };
            go.AddComponent<SphereCollider>();
            return go;
        }

        private static GameObject Crown(string name)
        {
            // Each crown holds four materials: light, dark and an outline for each, all named
            // after the crown.
            GameObject go = Make.Visual(Make.Prefab(name));
            var crown = go.AddComponent<Crown>();
            crown.LightMaterial = Make.Material(name + " Light");
            crown.LightOutlineMaterial = Make.Material(name + " Light Outline");
            crown.DarkMaterial = Make.Material(name + " Dark");
            crown.DarkOutlineMaterial = Make.Material(name + " Dark Outline");
            return go;
        }
    }

    /// <summary>CastleMenu, HarborMenu, GranaryMenu: SceneMenu's list of four scenarios of a stage.</summary>
    public class StageMenuScene : SceneBuilder
    {
        public override bool Builds(string scene)
        {
            // A stage menu name is a DemoMenuName value followed by "Menu". For "HarborMenu" (10
            // letters), Substring(0, 6) gives "Harbor". EndsWith guarantees at least four letters,
            // so the Substring cannot fail, and "Menu" alone gives "", which is not an enum name.
            return scene.EndsWith("Menu") && Enum.IsDefined(typeof(DemoMenuName), scene.Substring(0, scene.Length - 4));
        }

        public override void Build(string scene)
        {
            // The same four letters are cut off to recover the stage that Builds matched.
            var stage = Enum.Parse<DemoMenuName>(scene.Substring(0, scene.Length - 4));
            MenuParts.Pointer();
            MenuParts.MusicManager();
            // The ScenarioObjects here is left without prefabs, unlike in the scenario scenes.
            Make.Object("ScenarioObjects").AddComponent<ScenarioObjects>();
            GameObject title = MenuParts.Scaled(Make.Visual(Make.Object("SceneTitle", 400, 550, -2)), 500, 70);
            title.AddComponent<SceneTitle>();
            MenuParts.Animated(title, EntranceStyle.FromTop, 0.5f, true);
            Make.Text(Make.Child(title, "Scene Title Text", 0, 0, -0.2f));
            Make.Text(Make.Child(title, "Scene Title Shadow", 0, 0, -0.1f));
            // The Harbor and Granary menus each add one shortcut, to the abilities or the spells
            // tutorial, in the bottom-right corner at (680, 60).
            if (stage == DemoMenuName.Harbor) MenuButtons.Alt("Load Abilities", 680, 60, DemoMenuOption.Abilities);
            if (stage == DemoMenuName.Granary) MenuButtons.Alt("Load Spells", 680, 60, DemoMenuOption.Magic);

            var menu = Make.Object("SceneMenu").AddComponent<SceneMenu>();
            menu.demoMenu = stage;
            // Here AudioUI is a prefab handed to SceneMenu, not a named scene object as in the
            // hub.
            menu.AudioUIObject = MenuParts.AudioUI(Make.Prefab("AudioUI"));
            menu.ScenarioButtonObject = ScenarioButton();
            // SceneMenuBack is passed as the placer, so it is added before ButtonGeneric and the
            // slide. The MissionUI tag puts it among the items the quit dialog hides.
            menu.SceneMenuBackObject = MenuParts.ButtonGeneric("SceneMenuBack", 120, 50, "Back", "Back", true, EntranceStyle.FromLeft, typeof(SceneMenuBack));
            menu.SceneMenuBackObject.tag = "MissionUI";
            GameObject start = MenuParts.Scaled(Make.Tappable(Make.Prefab("SceneMenuStart")), 160, 60);
            start.transform.position = new Vector3(400, 70, -5);
            // The start button begins inactive, and its single label is set on the object itself,
            // not on a text and shadow pair.
            start.SetActive(false);
            start.AddComponent<SceneMenuStart>();
            MenuParts.Animated(start, EntranceStyle.FromBottom, 0.5f);
            Make.Text(start, "Start");
            menu.SceneMenuStartObject = start;
            // The text card begins inactive at (400, 250).
            menu.TextCardObject = MenuParts.TextCard(400, 250, -2, false);
            menu.ToBattle = MenuParts.ToBattle();
            menu.QuitChessHeroes = MenuParts.QuitButton();
        }

        /// <summary>A scenario's button: its title, a lock icon and a "new" badge; mission UI, so the
        /// quit dialog hides it and the battle transition takes its collider.</summary>
        private static GameObject ScenarioButton()
        {
            GameObject go = MenuParts.Scaled(Make.Visual(Make.Prefab("ScenarioButton")), 500, 80);
            go.tag = "MissionUI";
            // The button is hit through a MeshCollider rather than through Make.Tappable.
            go.AddComponent<MeshCollider>();
            go.AddComponent<ScenarioButton>();
            MenuParts.Animated(go, EntranceStyle.FromRight, 0.5f);
            Make.Text(Make.Child(go, "ScenarioText", 0, 0, -0.2f));
            Make.Text(Make.Child(go, "ScenarioTextShadow", 0, 0, -0.1f));
            Make.Visual(Make.Child(go, "IconLocked", 0, 0, -0.2f));
            // The "new" badge is tagged MissionUI too, so it is hidden along with its button.
            Make.Visual(Make.Child(go, "ButtonNew", 0.4f, 0.3f, -0.3f)).tag = "MissionUI";
            return go;
        }
    }

    /// <summary>The About pages and act summaries: AboutGeneral, whose text the scene's name picks.</summary>
    public class AboutScene : SceneBuilder
    {
        /// <summary>
        /// Maps the act pages and summaries to their texts by scene name.
        /// </summary>
        private static readonly Dictionary<string, DemoAboutText> pages = new Dictionary<string, DemoAboutText>
        {
            { "AboutAct1", DemoAboutText.About1 }, { "AboutAct2", DemoAboutText.About2 }, { "AboutAct3", DemoAboutText.About3 },
            { "Act1Summary", DemoAboutText.Summary1 }, { "Act2Summary", DemoAboutText.Summary2 }, { "Act3Summary", DemoAboutText.Summary3 },
        };

        /// <summary>The tutorials' pages and the game's own About page are scenes named after their text.</summary>
        private static DemoAboutText? Text(string scene)
        {
            // Dictionary names come first, so "AboutAct2" gives About2. A scene named after a text
            // the dictionary maps, such as "About2", gives null, so those texts load only under
            // their dictionary names. Any other enum name gives its own value, and anything else
            // gives null.
            if (pages.TryGetValue(scene, out DemoAboutText text)) return text;
            if (Enum.IsDefined(typeof(DemoAboutText), scene) && !pages.ContainsValue(Enum.Parse<DemoAboutText>(scene)))
                return Enum.Parse<DemoAboutText>(scene);
            return null;
        }

        /// <summary>
        /// A scene is built here only when it names a page.
        /// </summary>
        public override bool Builds(string scene) { return Text(scene).HasValue; }

        public override void Build(string scene)
        {
            MenuParts.Pointer();
            // The title is the scene's own object at (400, 530), not a prefab.
            MenuParts.TextTitle(Make.Object("TextTitle", 400, 530, -2));
            var about = Make.Object("AboutGeneral").AddComponent<AboutGeneral>();
            // Value is read without a check, so this relies on Builds having matched the same
            // scene; for any other name Value throws.
            about.demoAboutText = Text(scene).Value;
            // The text card is active at (400, 300), and the OK button sits below it at (400, 80).
            about.TextCard = MenuParts.TextCard(400, 300, -3);
            about.ButtonOK = MenuParts.ButtonOK(400, 80, "OK");
            about.AudioUIObject = MenuParts.AudioUI(Make.Prefab("AudioUI"));
        }
    }

    /// <summary>DemoComplete: thanks, back to the title, the buy button, and on the way out the last quit.</summary>
    public class DemoCompleteScene : SceneBuilder
    {
        /// <summary>
        /// Only the scene named exactly "DemoComplete" is built here.
        /// </summary>
        public override bool Builds(string scene) { return scene == "DemoComplete"; }

        public override void Build(string scene)
        {
            MenuParts.Pointer();
            // The back button is a scene object at (0, 0) that slides from the left; the buy
            // button beside it at (600, 120) has no slide.
            GameObject back = MenuParts.Scaled(Make.Tappable(Make.Object("BackToTitleButton", 0, 0, -5)), 200, 60);
            back.AddComponent<BackToTitleButton>();
            MenuParts.Animated(back, EntranceStyle.FromLeft, 0.5f);
            MenuParts.Scaled(Make.Tappable(Make.Object("BuyNowButton", 600, 120, -5)), 160, 60).AddComponent<BuyNowButton>();
            var thanks = Make.Object("ThanksForPlaying").AddComponent<ThanksForPlaying>();
            // ThanksForPlaying gets the generic button prefab to make its own buttons from.
            thanks.ButtonGeneric = MenuParts.ButtonGeneric("ButtonGeneric", 200, 70);
        }
    }
}
