// Stand-in for the Unity engine: Random, the engine's random number source.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random rng = new System.Random();

        public static int seed
        {
            set { rng = new System.Random(value); }
        }

        // Both ends inclusive, as in Unity.
        public static float Range(float min, float max)
        {
            float t = rng.Next(0, 0x1000000 + 1) / (float)0x1000000;
            return min + (max - min) * t;
        }

        // min inclusive, max exclusive; min when they are equal, as in Unity.
        public static int Range(int min, int max)
        {
            if (min == max) return min;
            if (min < max) return rng.Next(min, max);
            return rng.Next(max + 1, min + 1);
        }

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    var v = new Vector3(
                        (float)(rng.NextDouble() * 2.0 - 1.0),
                        (float)(rng.NextDouble() * 2.0 - 1.0),
                        (float)(rng.NextDouble() * 2.0 - 1.0));
                    if (v.sqrMagnitude <= 1f) return v;
                }
            }
        }
    }
}
