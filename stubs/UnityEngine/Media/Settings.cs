// Stand-in for UnityEngine RenderSettings, QualitySettings, DepthTextureMode and UnityEngine.Rendering: values only.
using System;

namespace UnityEngine
{
    [Flags]
    public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2, MotionVectors = 4 }

    public static class RenderSettings
    {
        public static Color ambientLight { get; set; }

        public static Color fogColor { get; set; }

        public static float fogStartDistance { get; set; }

        public static float fogEndDistance { get; set; } = 300f;

        public static Material skybox { get; set; }
    }

    public static class QualitySettings
    {
        /// <summary>
        /// This stub uses a fixed starting value, whereas Unity takes it from the active quality
        /// level.
        /// </summary>
        public static float shadowDistance { get; set; } = 150f;
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}
