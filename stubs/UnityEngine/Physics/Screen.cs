// Stand-in for UnityEngine.Screen and Cursor: a fixed 1280 x 720 screen (headless engine for running the game under .NET).
namespace UnityEngine
{
    public static class Screen
    {
        public static int width => 1280;
        public static int height => 720;
        public static float dpi => 96f;
        public static bool lockCursor { get; set; }
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }
}
