// Stand-in for the Unity engine: Time, a fixed frame step scaled by timeScale.
namespace UnityEngine
{
    public static class Time
    {
        private static float fixedAccumulator;
        private static float levelLoadedAt;

        public static float timeScale = 1;
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float fixedTime { get; private set; }
        internal static float fixedDeltaTime { get { return Engine.FrameStep; } }
        public static float timeSinceLevelLoad { get { return time - levelLoadedAt; } }
        /// <summary>Time that the time scale does not stretch, for sounds.</summary>
        internal static float unscaledTime { get; private set; }

        internal static void Reset()
        {
            timeScale = 1;
            time = deltaTime = fixedTime = unscaledTime = 0;
            fixedAccumulator = levelLoadedAt = 0;
        }

        internal static void BeginFrame()
        {
            deltaTime = Engine.FrameStep * timeScale;
            time += deltaTime;
            unscaledTime += Engine.FrameStep;
            fixedAccumulator += deltaTime;
        }

        internal static bool TakeFixedStep()
        {
            deltaTime = Engine.FrameStep * timeScale;
            if (fixedAccumulator < fixedDeltaTime - 1e-6f) return false;
            // As in Unity, deltaTime read in FixedUpdate is the fixed step.
            deltaTime = fixedDeltaTime;
            fixedAccumulator -= fixedDeltaTime;
            fixedTime += fixedDeltaTime;
            return true;
        }

        internal static void LevelLoaded() { levelLoadedAt = time; }
    }
}
