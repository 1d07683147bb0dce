// Stand-in for UnityEngine.Component and UnityEngine.Behaviour (headless engine for running the game under .NET).
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject?._transform;

        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        internal override string GetName() => gameObject != null ? gameObject.name : base.GetName();

        internal override void SetName(string value)
        {
            if (gameObject != null) gameObject.name = value; else base.SetName(value);
        }

        // Called once a frame, after Update, on enabled components of active objects that override it.
        internal virtual void OnEngineFrame() { }

        /// <summary>
        /// Any string is compared as it is here, while Unity reports an error for a tag that is not
        /// defined.
        /// </summary>
        public bool CompareTag(string tag) => gameObject.tag == tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public Component GetComponent(Type type) => gameObject.GetComponent(type);

        public Component GetComponent(string type) => gameObject.GetComponent(type);

        public T[] GetComponents<T>() => gameObject.GetComponents<T>();

        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);

        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();

        public void SendMessage(string methodName) => gameObject.SendMessage(methodName);

        public void SendMessage(string methodName, object value) => gameObject.SendMessage(methodName, value);

        public void SendMessage(string methodName, object value, SendMessageOptions options) => gameObject.SendMessage(methodName, value, options);

        public void SendMessage(string methodName, SendMessageOptions options) => gameObject.SendMessage(methodName, options);

        public void BroadcastMessage(string methodName) => gameObject.BroadcastMessage(methodName);

        public void BroadcastMessage(string methodName, object value) => gameObject.BroadcastMessage(methodName, value);

        public void BroadcastMessage(string methodName, object value, SendMessageOptions options) => gameObject.BroadcastMessage(methodName, value, options);

        public void BroadcastMessage(string methodName, SendMessageOptions options) => gameObject.BroadcastMessage(methodName, options);
    }

    public class Behaviour : Component
    {
        internal bool _enabled = true;

        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                (this as MonoBehaviour)?.Refresh();
            }
        }

    }
}
