// Stand-in for UnityEngine.UI Selectable and Button: interactable state, selection and onClick listeners.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        public enum Transition { None, ColorTint, SpriteSwap, Animation }

        public bool interactable { get; set; } = true;

        public Transition transition { get; set; } = Transition.ColorTint;

        public virtual void Select()
        {
            if (EventSystem.current) EventSystem.current.SetSelectedGameObject(gameObject);
        }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        ButtonClickedEvent click;
        Owner own;

        // A clone gets its own event holding the original's listeners, like Unity's copy of the
        // inspector-set ones; listeners added later stay with the button they were added to.
        public ButtonClickedEvent onClick
        {
            get
            {
                if (Owner.Claim(ref own, this)) click = (ButtonClickedEvent)click?.Clone() ?? new ButtonClickedEvent();
                return click;
            }
            set { click = value; Owner.Claim(ref own, this); }
        }
    }
}
