// Stand-in for UnityEngine immediate-mode GUI (GUI, GUISkin, GUIStyle, GUITexture, TextAnchor, ScaleMode): nothing is drawn.
namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

    public class GUIStyle
    {
        public TextAnchor alignment { get; set; }

        public int fontSize { get; set; }
    }

    public class GUISkin : ScriptableObject
    {
        public GUIStyle label { get; set; } = new GUIStyle();
    }

    // OnGUI is never called headless; these keep the state a caller sets and draw nothing.
    public static class GUI
    {
        static GUISkin s;

        public static Color color { get; set; } = Color.white;

        public static GUISkin skin
        {
            get => s ?? (s = new GUISkin());
            set => s = value;
        }

        public static void Box(Rect position, string text) { }

        public static void Label(Rect position, string text) { }

        // Nothing is shown, so nothing is clicked.
        public static bool Button(Rect position, string text) => false;

        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) => value;

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode = ScaleMode.StretchToFill) { }
    }

    public class GUITexture : Behaviour
    {
        public Rect pixelInset { get; set; }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawLine(Vector3 from, Vector3 to) { }

        public static void DrawSphere(Vector3 center, float radius) { }

        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}
