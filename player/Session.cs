// One run of the game: the engine loop, the scene builders, and the typed commands
// tap, key, wait, show, load and quit.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Player
{
    public class Session
    {
        /// <summary>The studio splash: nothing loads it by name, so it is where the game starts.</summary>
        public const string FirstScene = "IntroScene";
        private readonly TextWriter output;

        public Session(TextWriter output)
        {
            this.output = output;
        }

        public bool HasQuit { get { return Engine.HasQuit; } }

        public void Start(string scene)
        {
            Engine.Reset();
            Engine.Output = output;
            Engine.SceneBuilder = Scenes.Build;
            Engine.Start(scene);
        }

        /// <summary>Runs one typed command.</summary>
        public void Run(string line)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) return;
            string verb = line.Split(' ')[0];
            string rest = line.Substring(verb.Length).Trim();
            switch (verb)
            {
                case "tap": Tap(rest); break;
                case "key": Key(rest); break;
                case "wait": Wait(rest); break;
                case "show": Show(); break;
                case "load": Application.LoadLevel(rest); Engine.Frame(); break;
                case "quit": Application.Quit(); Engine.Frame(); break;
                default: output.WriteLine("Unknown command: " + verb + " (tap NAME[#k], key KEY..., wait SECONDS, show, load SCENE, quit)"); break;
            }
        }

        /// <summary>Points at the k-th active object of that name and clicks it for one frame; a
        /// name that only a GUI button shows clicks that button.</summary>
        private void Tap(string name)
        {
            int k = 0;
            int hash = name.LastIndexOf('#');
            if (hash > 0 && int.TryParse(name.Substring(hash + 1), out k)) name = name.Substring(0, hash);
            GameObject target = Engine.AllObjects().Where(go => go.name == name).Skip(k).FirstOrDefault();
            if (target != null) Input.Tap(target);
            else if (GUI.Drawn.Contains("[" + name + "]")) Input.TapGui(name);
            else { output.WriteLine("Nothing to tap named " + name + (k > 0 ? "#" + k : "")); return; }
            PressAndRelease();
        }

        /// <summary>The frame that holds what is pressed, then the frame that lets it go.</summary>
        private static void PressAndRelease()
        {
            Engine.Frame();
            if (!Engine.HasQuit) Engine.Frame();
        }

        private void Key(string keys)
        {
            try
            {
                Input.Press(keys.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(k => Enum.Parse<KeyCode>(k, true)).ToArray());
            }
            catch (ArgumentException)
            {
                output.WriteLine("Unknown key in: " + keys);
                return;
            }
            PressAndRelease();
        }

        private void Wait(string seconds)
        {
            float s;
            if (!float.TryParse(seconds, NumberStyles.Float, CultureInfo.InvariantCulture, out s)) { output.WriteLine("wait SECONDS"); return; }
            Engine.RunFor(s);
        }

        /// <summary>Lists the active objects as a tree: name#k, position, and any text.</summary>
        public void Show()
        {
            var counts = new System.Collections.Generic.Dictionary<string, int>();
            var sb = new StringBuilder();
            sb.Append("Scene ").Append(Application.loadedLevelName).Append('\n');
            foreach (GameObject root in Engine.AllObjects().Where(go => go.transform.parent == null).ToList())
                ShowObject(root, 0, counts, sb);
            foreach (string text in GUI.Drawn) sb.Append("GUI: ").Append(text.Replace("\n", " | ")).Append('\n');
            output.Write(sb.ToString());
        }

        private static void ShowObject(GameObject go, int depth, System.Collections.Generic.Dictionary<string, int> counts, StringBuilder sb)
        {
            counts.TryGetValue(go.name, out int k);
            counts[go.name] = k + 1;
            sb.Append(' ', depth * 2).Append(go.name).Append('#').Append(k).Append(' ').Append(go.transform.position);
            TextMesh text = go.GetComponent<TextMesh>();
            if (text != null && text.text.Length > 0) sb.Append(" \"").Append(text.text.Replace("\n", " | ")).Append('"');
            sb.Append('\n');
            foreach (Transform child in go.transform)
                if (child.gameObject.activeSelf) ShowObject(child.gameObject, depth + 1, counts, sb);
        }
    }
}
