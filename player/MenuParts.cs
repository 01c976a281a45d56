// The parts that the menu scenes share: the menu prefabs held in the scripts' fields (buttons,
// text cards, titles, dialogs, the quit button, transitions) and the kept singletons (sound
// effects, music). Positions and scales are in the 800x600 menu layout, one unit a pixel.
using System.Reflection;
using UnityEngine;

namespace Player
{
    public static class MenuParts
    {
        /// <summary>Slides in from and out to a screen edge; enterAtStart brings it on stage when it wakes.</summary>
        public static AnimatedMenuItem Animated(GameObject go, EntranceStyle from, float moveTime, bool enterAtStart = false, EntranceStyle? to = null)
        {
            var item = go.AddComponent<AnimatedMenuItem>();
            item.entranceStyle = from;
            item.exitStyle = to ?? from;
            item.moveTime = moveTime;
            item.enterStageAtStart = enterAtStart;
            return item;
        }

        public static GameObject Scaled(GameObject go, float w, float h)
        {
            go.transform.localScale = new Vector3(w, h, 1);
            return go;
        }

        /// <summary>A text and its shadow as named children, as TextCard, TextTitle and the buttons find them.</summary>
        public static void TextPair(GameObject parent, string prefix, string text = "")
        {
            Make.Text(Make.Child(parent, prefix + " Text", 0, 0, -0.2f), text);
            Make.Text(Make.Child(parent, prefix + " Shadow", 0, 0, -0.1f), text);
        }

        /// <summary>A pulsing ButtonGeneric; its copies enter the stage where they are made. A script that places the
        /// button goes first, so that its Awake runs before the slide's.</summary>
        public static GameObject ButtonGeneric(string name, float w, float h, string parameter = "", string text = "",
            bool enterAtStart = true, EntranceStyle from = EntranceStyle.FromBottom, System.Type placer = null)
        {
            GameObject go = Scaled(Make.Tappable(Make.Prefab(name)), w, h);
            if (placer != null) go.AddComponent(placer);
            go.AddComponent<ButtonGeneric>().parameterString = parameter;
            Animated(go, from, 0.5f, enterAtStart);
            TextPair(go, "Button", text);
            return go;
        }

        public static GameObject ButtonOK(float x, float y, string text)
        {
            GameObject go = Scaled(Make.Tappable(Make.Prefab("ButtonOK")), 160, 60);
            go.transform.position = new Vector3(x, y, -5);
            go.AddComponent<ButtonOK>();
            Animated(go, EntranceStyle.FromBottom, 0.5f);
            TextPair(go, "Button", text);
            return go;
        }

        public static GameObject TextCard(float x, float y, float z, bool active = true)
        {
            GameObject go = Scaled(Make.Visual(Make.Prefab("TextCard")), 600, 300);
            go.transform.position = new Vector3(x, y, z);
            go.SetActive(active);
            go.AddComponent<TextCard>();
            Animated(go, EntranceStyle.FromRight, 0.5f, false, EntranceStyle.FromLeft);
            TextPair(go, "TextCard");
            return go;
        }

        /// <summary>A TextTitle; as a prefab, or as the scene's own "TextTitle".</summary>
        public static GameObject TextTitle(GameObject go)
        {
            Scaled(Make.Visual(go), 500, 80);
            go.AddComponent<TextTitle>();
            Animated(go, EntranceStyle.FromTop, 0.5f);
            TextPair(go, "TextTitle");
            return go;
        }

        public static GameObject DialogText()
        {
            GameObject go = Make.Prefab("DialogText");
            Make.Text(go);
            return go;
        }

        public static GameObject OptionsVignette()
        {
            GameObject go = Scaled(Make.Visual(Make.Prefab("OptionsVignette")), 800, 600);
            go.transform.position = new Vector3(400, 300, -8);
            go.AddComponent<OptionsVignette>();
            return go;
        }

        /// <summary>A dialog's choice: a text card that is a button.</summary>
        public static GameObject OptionItem()
        {
            GameObject go = Scaled(Make.Tappable(Make.Prefab("OptionItem")), 400, 60);
            go.transform.position = new Vector3(400, 300, -10);
            go.AddComponent<TextCard>();
            go.AddComponent<ButtonGeneric>().parameterString = "";
            Animated(go, EntranceStyle.FromLeft, 0.5f, false, EntranceStyle.FromRight);
            TextPair(go, "TextCard");
            return go;
        }

        /// <summary>The dialog that confirms a new game, opened by DemoMenu.</summary>
        public static GameObject DialogNewGame()
        {
            GameObject go = Make.Prefab("DialogNewGame");
            go.transform.position = new Vector3(0, 0, -10);
            DialogNewGame dialog = go.AddComponent<DialogNewGame>();
            dialog.DialogText = DialogText();
            dialog.OptionsVignette = OptionsVignette();
            dialog.OptionItem = OptionItem();
            dialog.TextTitle = TextTitle(Make.Prefab("TextTitle"));
            dialog.titleString = "Start a New Game?";
            dialog.dialogString = "Your saved progress will be erased.";
            dialog.confirmString = "Yes, start over";
            dialog.cancelString = "No, keep my progress";
            return go;
        }

        /// <summary>The quit button in the top right corner, which opens the quit dialog.</summary>
        public static GameObject QuitButton()
        {
            GameObject go = Scaled(Make.Tappable(Make.Prefab("QuitButton")), 60, 60);
            go.transform.position = new Vector3(770, 570, -10);
            var quit = go.AddComponent<QuitChessHeroes>();
            quit.DialogText = DialogText();
            quit.OptionsVignette = OptionsVignette();
            quit.OptionItem = OptionItem();
            quit.TextTitle = TextTitle(Make.Prefab("TextTitle"));
            return go;
        }

        public static GameObject Fader(GameObject go)
        {
            Scaled(Make.Visual(go), 800, 600).AddComponent<UnlitFader>();
            go.transform.position = new Vector3(400, 300, -50);
            return go;
        }

        /// <summary>The transition before a battle: a vignette fades in, then its banner slides in.</summary>
        public static GameObject ToBattle()
        {
            GameObject go = Scaled(Make.Visual(Make.Prefab("ToBattle")), 500, 120);
            go.transform.position = new Vector3(400, 300, -20);
            Animated(go, EntranceStyle.FromLeft, 0.5f);
            GameObject vignette = Make.Visual(Make.Prefab("ToBattleVignette"));
            vignette.transform.position = new Vector3(400, 300, -19);
            vignette.AddComponent<VignetteFade>();
            go.AddComponent<ToBattle>().Vignette = vignette;
            return go;
        }

        /// <summary>The scene's "TransitionObjects", with the fades and the battle transition it makes.</summary>
        public static void TransitionObjects()
        {
            var transitions = Make.Object("TransitionObjects").AddComponent<TransitionObjects>();
            transitions.FadeWhite = Fader(Make.Prefab("FadeWhite"));
            transitions.FadeBlack = Fader(Make.Prefab("FadeBlack"));
            transitions.ToBattle = ToBattle();
        }

        /// <summary>The pointer over the menu camera, so that taps reach what is tapped.</summary>
        public static void Pointer()
        {
            Make.MenuCamera();
            Make.CursorControl();
        }

        /// <summary>AudioUI with a sound effect prefab in each of its fields; kept across loads.</summary>
        public static GameObject AudioUI(GameObject go)
        {
            AudioUI audio = go.AddComponent<AudioUI>();
            foreach (FieldInfo f in typeof(AudioUI).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (f.FieldType != typeof(GameObject)) continue;
                GameObject effect = Make.Prefab(f.Name);
                var clip = new AudioClip { name = f.Name };
                effect.AddComponent<AudioSource>().clip = clip;
                effect.AddComponent<AudioEffect>().audioClip = clip;
                f.SetValue(audio, effect);
            }
            return go;
        }

        /// <summary>MusicManager with a clip in each track field; kept across loads.</summary>
        public static void MusicManager()
        {
            MusicManager music = Make.Object("MusicManager").AddComponent<MusicManager>();
            foreach (FieldInfo f in typeof(MusicManager).GetFields(BindingFlags.Public | BindingFlags.Instance))
                if (f.FieldType == typeof(AudioClip)) f.SetValue(music, new AudioClip { name = f.Name, length = 120 });
        }
    }
}
