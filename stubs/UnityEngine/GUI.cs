// Stand-in for the Unity engine: GUI. Boxes and buttons record the text drawn this frame, for the
// player to show; a button returns true when the player taps its text.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        private static List<string> drawing = new List<string>();

        /// <summary>The texts drawn in the last frame, buttons marked as such.</summary>
        public static List<string> Drawn { get; private set; } = new List<string>();

        internal static void Reset() { drawing = new List<string>(); Drawn = new List<string>(); }
        internal static void BeginFrame() { drawing = new List<string>(); }
        internal static void EndFrame() { Drawn = drawing; }

        public static void Box(Rect position, string text) { drawing.Add(text); }

        public static bool Button(Rect position, string text)
        {
            drawing.Add("[" + text + "]");
            return Input.tappedGuiText == text;
        }

        public static void DrawTexture(Rect position, Texture image) { }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Output.WriteLine(message); }
    }

    public enum CursorMode { Auto, ForceSoftware }

    public static class Cursor
    {
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { }
    }

    public static class RenderSettings
    {
        public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1);
    }

    public struct LayerMask
    {
        private static readonly List<string> layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

        /// <summary>The project's own layers are numbered from 8 in the order they are asked for.</summary>
        public static int NameToLayer(string layerName)
        {
            int i = layers.IndexOf(layerName);
            if (i >= 0) return i;
            layers.Add(layerName);
            return layers.Count - 1;
        }
    }
}
