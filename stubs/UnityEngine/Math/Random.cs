// Stand-in for UnityEngine.Random: seeded and deterministic (headless engine for running the game under .NET).
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random(0);

        // EngineHost.Reset calls InitState(0), so every run draws the same numbers.
        public static void InitState(int seed) => rng = new System.Random(seed);

        // Uniform in [0, 1], both ends included.
        public static float value => rng.Next(0, 16777217) / 16777216f;

        public static float Range(float min, float max) => min + (max - min) * value;

        // max is excluded unless it equals min.
        public static int Range(int min, int max)
        {
            if (min == max) return min;
            return min < max ? rng.Next(min, max) : rng.Next(max + 1, min + 1);
        }

        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 v;
                do v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)); while (v.sqrMagnitude > 1f);
                return v;
            }
        }

        // Uniform over all rotations (Shoemake's method).
        public static Quaternion rotation
        {
            get
            {
                float u1 = value, a = 2f * Mathf.PI * value, b = 2f * Mathf.PI * value;
                float s1 = Mathf.Sqrt(1f - u1), s2 = Mathf.Sqrt(u1);
                return new Quaternion(s1 * Mathf.Sin(a), s1 * Mathf.Cos(a), s2 * Mathf.Sin(b), s2 * Mathf.Cos(b));
            }
        }
    }
}
