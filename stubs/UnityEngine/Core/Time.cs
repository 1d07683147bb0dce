// Stand-in for UnityEngine.Time: deterministic, advanced only by EngineHost.Step.
namespace UnityEngine
{
    public static class Time
    {
        internal static double now, unscaledNow, fixedNow, levelLoad;
        internal static bool inFixed;
        static float dt, udt;

        // During FixedUpdate, time and deltaTime are the fixed ones, as in Unity.
        internal static double Now => inFixed ? fixedNow : now;

        public static float time => (float)Now;

        public static float deltaTime => inFixed ? fixedDeltaTime : dt;



        public static float unscaledDeltaTime => udt;

        /// <summary>
        /// Unity reads the real wall clock here; this stub adds up the simulated steps, so the
        /// value only advances as frames are stepped.
        /// </summary>
        public static float realtimeSinceStartup => (float)unscaledNow;

        public static float fixedTime => (float)fixedNow;

        public static float fixedDeltaTime { get; set; } = 0.02f;

        public static float timeScale { get; set; } = 1f;

        public static int frameCount { get; private set; }

        public static float timeSinceLevelLoad => (float)(Now - levelLoad);

        internal static void Begin(float step)
        {
            frameCount++;
            udt = step;
            dt = step * timeScale;
            now += dt;
            unscaledNow += step;
        }

        internal static void Reset()
        {
            now = unscaledNow = fixedNow = levelLoad = 0;
            dt = udt = 0f;
            inFixed = false;
            frameCount = 0;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
        }
    }
}
