// Stand-in for UnityEngine.EventSystems.EventSystem: only the current selection.
namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; set; }

        public GameObject currentSelectedGameObject { get; private set; }

        /// <summary>
        /// This only stores the selection, whereas Unity also sends deselect and select events.
        /// </summary>
        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;

        void OnEnable()
        {
            current = this;
        }
    }
}
