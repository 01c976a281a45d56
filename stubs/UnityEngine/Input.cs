// Stand-in for the Unity engine: Input, what the player presses and points at this frame.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Scripted input: Press, Tap and TapGui queue keys, and BeginFrame holds them for exactly one
    /// frame, so each key reads as down in that frame and as up in the frame after, unless it is
    /// queued again.
    /// </summary>
    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space, Slash, KeypadEnter,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow, LeftShift, RightShift, LeftControl, RightControl,
        LeftAlt, RightAlt, Mouse0, Mouse1, Mouse2
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        private static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> next = new HashSet<KeyCode>();
        /// <summary>The object under the pointer, set by the player.</summary>
        internal static GameObject pointed;
        internal static string tappedGuiText;
        private static string nextGuiText;

        public static Vector3 mousePosition { get; private set; }
        public static Touch[] touches { get { return new Touch[0]; } }

        internal static void Reset()
        {
            held.Clear(); before.Clear(); next.Clear();
            pointed = null;
            tappedGuiText = nextGuiText = null;
            mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        }

        /// <summary>Holds these keys down together for the next frame.</summary>
        public static void Press(params KeyCode[] keys)
        {
            foreach (KeyCode k in keys) next.Add(k);
        }

        /// <summary>Points at the object and clicks it with the left button in the next frame.</summary>
        public static void Tap(GameObject target)
        {
            pointed = target;
            Camera cam = Camera.main;
            Vector3 p = target.transform.position;
            mousePosition = cam != null ? cam.WorldToScreenPoint(p) : new Vector3(p.x, p.y, 0);
            next.Add(KeyCode.Mouse0);
        }

        /// <summary>Clicks the GUI button that shows this text in the next frame.</summary>
        public static void TapGui(string text)
        {
            nextGuiText = text;
            next.Add(KeyCode.Mouse0);
        }

        internal static void ClearPointer() { pointed = null; }

        internal static void BeginFrame()
        {
            before = held;
            held = new HashSet<KeyCode>(next);
            next.Clear();
            tappedGuiText = nextGuiText;
            nextGuiText = null;
        }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && !before.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return !held.Contains(key) && before.Contains(key); }

        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

        /// <summary>"Fire1" is the left mouse button.</summary>
        public static bool GetButtonDown(string buttonName) { return buttonName == "Fire1" && GetMouseButtonDown(0); }
        /// <summary>
        /// Only "Fire1" is known here, and any other name gives false, unlike Unity, which throws
        /// an ArgumentException for a button that is not set up.
        /// </summary>
        public static bool GetButtonUp(string buttonName) { return buttonName == "Fire1" && GetMouseButtonUp(0); }
    }
}
