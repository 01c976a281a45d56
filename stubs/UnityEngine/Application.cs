// Stand-in for the Unity engine: Application (level loads, quitting, addresses) and Screen.
namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        public static bool isEditor { get { return false; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        /// <summary>A local network when UNITY_NETWORK is "local"; with no setting, none, as on these machines.</summary>
        public static NetworkReachability internetReachability
        {
            get
            {
                return System.Environment.GetEnvironmentVariable("UNITY_NETWORK") == "local"
                    ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
            }
        }

        /// <summary>The level loads at the end of the frame.</summary>
        public static void LoadLevel(string name) { Engine.RequestLoad(name); }

        /// <summary>OnApplicationQuit is sent at the end of the frame; CancelQuit in it keeps the program running.</summary>
        public static void Quit() { Engine.RequestQuit(); }

        public static void CancelQuit() { Engine.quitCancelled = true; }

        public static void OpenURL(string url) { Engine.Output.WriteLine("Opened URL " + url); }
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    /// <summary>The 800x600 window the game's menus are laid out for.</summary>
    public static class Screen
    {
        public static int width { get { return 800; } }
        public static int height { get { return 600; } }
        public static bool showCursor { get; set; } = true;
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
    }
}
