// Stand-in for UnityEngine.UI Graphic, MaskableGraphic, Text and Image (state only; nothing is drawn).
namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
    }

    public class Image : MaskableGraphic
    {
        float fill = 1f;

        public Sprite sprite { get; set; }

        public float fillAmount { get => fill; set => fill = Mathf.Clamp(value, 0f, 1f); }
    }
}
