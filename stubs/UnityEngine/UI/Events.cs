// Stand-in for UnityEngine.Events (UnityAction, UnityEventBase, UnityEvent): listeners called on Invoke.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public abstract class UnityEventBase
    {
        internal List<UnityAction> listeners = new List<UnityAction>();

        public void RemoveAllListeners() => listeners.Clear();

        // A copy with the same listeners, for a cloned object's own event.
        internal UnityEventBase Clone()
        {
            var copy = (UnityEventBase)MemberwiseClone();
            copy.listeners = new List<UnityAction>(listeners);
            return copy;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => listeners.Add(call);


        public void Invoke()
        {
            // A listener may add or remove listeners, so call over a snapshot.
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }
}
