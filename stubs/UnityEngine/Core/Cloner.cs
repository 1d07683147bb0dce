// Stand-in for Unity's object copying behind Instantiate (headless engine for running the game under .NET).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        // Copies the hierarchy (objects, transforms, components without their fields), filling the map.
        public static GameObject Tree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            go.SetActive(src.activeSelf);
            // A RectTransform copy gets only sizeDelta besides the local position, rotation and
            // scale set below, while Unity's Instantiate also copies anchors, pivot and the other
            // layout values.
            if (src.transform is RectTransform rt) go.ReplaceTransform(new RectTransform { sizeDelta = rt.sizeDelta });
            Transform s = src.transform, t = go.transform;
            t.localPosition = s.localPosition;
            t.localRotation = s.localRotation;
            t.localScale = s.localScale;
            map[src] = go;
            map[s] = t;
            foreach (Component c in src.components)
                if (!(c is Transform) && !c.destroyed) map[c] = go.AddRaw(c.GetType());
            foreach (Transform child in s.children)
            {
                Transform copy = Tree(child.gameObject, map).transform;
                copy._parent = t;
                t.children.Add(copy);
            }
            return go;
        }

        // Field values of every copied component; references into the copied hierarchy point to the copies.
        public static void Fields(Dictionary<Object, Object> map)
        {
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (!(pair.Key is Component src) || src is Transform) continue;
                var dst = (Component)pair.Value;
                if (src is Behaviour b) ((Behaviour)dst)._enabled = b._enabled;
                foreach (FieldInfo f in FieldsOf(src.GetType())) f.SetValue(dst, Copy(f.GetValue(src), map, 0));
            }
        }

        // Engine components keep all their state; scripts their serialized fields, as in Unity.
        static FieldInfo[] FieldsOf(Type type)
        {
            if (fieldCache.TryGetValue(type, out FieldInfo[] found)) return found;
            var list = new List<FieldInfo>();
            for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly && (t.Namespace ?? "").StartsWith("UnityEngine");
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (engine || Serialized(f)) list.Add(f);
            }
            return fieldCache[type] = list.ToArray();
        }

        // Multidimensional arrays are not serialized, as in Unity.
        static bool Serialized(FieldInfo f) =>
            (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && !typeof(Delegate).IsAssignableFrom(f.FieldType)
            && !(f.FieldType.IsArray && f.FieldType.GetArrayRank() > 1);

        static object Copy(object value, Dictionary<Object, Object> map, int depth)
        {
            switch (value)
            {
                // A null field stays null even when its type is a serializable class of the game,
                // while Unity's serializer gives the copy a new instance.
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object copy) ? copy : o;
                case Array a:
                    var arr = (Array)a.Clone();
                    for (int i = 0; i < arr.Length; i++) arr.SetValue(Copy(arr.GetValue(i), map, depth + 1), i);
                    return arr;
            }
            Type type = value.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value) list.Add(Copy(item, map, depth + 1));
                return list;
            }
            // Serializable classes of the game are copied by value, as Unity's serializer does.
            if (type.IsClass && type.IsDefined(typeof(SerializableAttribute)) && depth < 10 && type.Assembly != typeof(object).Assembly && type.Assembly != typeof(Object).Assembly)
            {
                object clone = memberwise.Invoke(value, null);
                foreach (FieldInfo f in SerializedFields(type)) f.SetValue(clone, Copy(f.GetValue(value), map, depth + 1));
                return clone;
            }
            // Any other reference, such as a Dictionary in a public field, is shared with the
            // source here, while Unity does not serialize such types and leaves the copy's own
            // initial value.
            return value;
        }

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f)) yield return f;
        }
    }
}
