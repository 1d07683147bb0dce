// Stand-in for UnityEngine.Object (headless engine for running the game under .NET).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Flags]
    public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }

    public class Object
    {
        static int lastId;
        int id = ++lastId;
        string _name = "";
        internal bool destroyed;

        public HideFlags hideFlags { get; set; }

        public string name { get => GetName(); set => SetName(value); }

        internal virtual string GetName() => _name;

        internal virtual void SetName(string value) => _name = value;

        public int GetInstanceID() => id;

        public override string ToString() => IsNull(this) ? "null" : name + " (" + GetType().FullName + ")";

        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);

        public override int GetHashCode() => id;

        // A destroyed object equals null, as in Unity.
        static bool IsNull(Object o) => (object)o == null || o.destroyed;

        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            return xn || yn ? xn && yn : ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) => !(x == y);

        public static implicit operator bool(Object o) => !IsNull(o);

        // Happens at the end of the frame, or t scaled seconds later.
        public static void Destroy(Object obj, float t = 0f)
        {
            if (!IsNull(obj)) EngineHost.destroys.Add((obj, Time.Now + t));
        }

        public static void DestroyImmediate(Object obj)
        {
            if (!IsNull(obj)) EngineHost.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (IsNull(go)) return;
            if (go.transform.parent != null) Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
            go.keep = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (Object o in Each(type)) return o;
            return null;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        // As in Unity, the array is of the asked type, so callers may cast it to T[].
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>(Each(type));
            Object[] array = (Object[])Array.CreateInstance(type, found.Count);
            found.CopyTo(array);
            return array;
        }

        public static T[] FindObjectsOfType<T>() where T : Object => new List<Object>(Each(typeof(T))).ConvertAll(o => (T)o).ToArray();

        // Objects of the type whose GameObject is active in the hierarchy, enabled or not.
        static IEnumerable<Object> Each(Type type)
        {
            List<GameObject> all = EngineHost.objects;
            for (int i = 0; i < all.Count; i++)
            {
                GameObject go = all[i];
                if (go.destroyed || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (Component c in go.components)
                    if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        public static Object Instantiate(Object original) => Clone(original, null, true, null, null);

        public static Object Instantiate(Object original, Transform parent) => Clone(original, parent, false, null, null);

        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) => Clone(original, parent, instantiateInWorldSpace, null, null);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, null, true, position, rotation);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) => Clone(original, parent, true, position, rotation);

        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Instantiate((Object)original, parent);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Instantiate((Object)original, position, rotation);

        static Object Clone(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                Object copy = (Object)original.MemberwiseClone();
                copy.id = ++lastId;
                copy._name = original._name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject root = Cloner.Tree(src, map);
            root.name = src.name + "(Clone)";
            Transform t = root.transform, s = src.transform;
            if (parent != null && !worldStays)
            {
                t.SetParent(parent, false);
                t.localPosition = s.localPosition;
                t.localRotation = s.localRotation;
            }
            else
            {
                if (parent != null) t.SetParent(parent, false);
                t.position = position ?? s.position;
                t.rotation = rotation ?? s.rotation;
            }
            Cloner.Fields(map);
            root.ActiveChanged();
            return map[original];
        }
    }
}
