// Stand-in for UnityEngine.Light and TextMesh: state only; nothing is lit or drawn.
namespace UnityEngine
{
    public class Light : Behaviour
    {
        public Color color { get; set; } = Color.white;

        public float intensity { get; set; } = 1f;

        public float range { get; set; } = 10f;
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
    }
}
