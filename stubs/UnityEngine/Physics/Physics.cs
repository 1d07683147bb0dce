// Stand-in for UnityEngine.Physics: ray and overlap queries against the colliders' shapes, trigger messages each fixed step (headless engine for running the game under .NET).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Physics
    {
        public const int IgnoreRaycastLayer = 4;
        public const int DefaultRaycastLayers = -5;
        public const int AllLayers = -1;

        // Colliders that count: enabled, on active objects, in the mask.
        static List<Collider> Active(int layerMask)
        {
            var list = new List<Collider>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
                if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0) list.Add(c);
            return list;
        }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            var hits = new List<RaycastHit>();
            foreach (Collider c in Active(layerMask))
                if (c.Raycast(ray, out RaycastHit h, maxDistance)) hits.Add(h);
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
            RaycastAll(new Ray(origin, direction), maxDistance, layerMask);

        // The nearest hit.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit[] hits = RaycastAll(ray, maxDistance, layerMask);
            hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
            return hits.Length > 0;
        }
        public static bool Raycast(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
            Raycast(ray, out _, maxDistance, layerMask);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
            Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
            Raycast(new Ray(origin, direction), out _, maxDistance, layerMask);

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers) =>
            Raycast(new Ray(start, end - start), out hitInfo, (end - start).magnitude, layerMask);
        public static bool Linecast(Vector3 start, Vector3 end, int layerMask = DefaultRaycastLayers) =>
            Linecast(start, end, out _, layerMask);

        // Colliders whose bounds reach into the sphere.
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers) =>
            Active(layerMask).FindAll(c => c.bounds.SqrDistance(position) <= radius * radius).ToArray();

        // Trigger pairs overlapping at the last fixed step.
        static List<(Collider, Collider)> touching = new List<(Collider, Collider)>();

        // Called by each new collider, so the trigger check runs once colliders exist (unsubscribing first keeps one subscription).
        internal static void Hook()
        {
            EngineHost.FixedStepped -= Step;
            EngineHost.FixedStepped += Step;
        }

        // As in Unity: a trigger pair needs a rigidbody on one side (not the same one on both) and
        // gets Enter, then Stay each step, then Exit; a pair whose collider is disabled, deactivated
        // or destroyed is dropped without Exit.
        static void Step()
        {
            List<Collider> all = Active(AllLayers);
            var now = new List<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (!a.isTrigger && !b.isTrigger) continue;
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if (ra == rb) continue;
                    if (a.bounds.Intersects(b.bounds)) now.Add(a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a));
                }
            List<(Collider, Collider)> before = touching;
            touching = now;
            foreach (var p in before)
                if (!now.Contains(p) && Live(p.Item1) && Live(p.Item2)) Send("OnTriggerExit", p);
            foreach (var p in now)
                Send(before.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter", p);
        }

        static bool Live(Collider c) => c != null && c.enabled && c.gameObject.activeInHierarchy;

        static void Send(string message, (Collider a, Collider b) p)
        {
            if (Live(p.a) && Live(p.b)) Notify(p.a, p.b, message);
            if (Live(p.a) && Live(p.b)) Notify(p.b, p.a, message);
        }

        // The collider's object gets the message, and the object of its rigidbody if that is another one.
        static void Notify(Collider self, Collider other, string message)
        {
            GameObject go = self.gameObject;
            Rigidbody rb = self.attachedRigidbody;
            Deliver(go, other, message);
            if (rb != null && rb.gameObject != go) Deliver(rb.gameObject, other, message);
        }

        // Every script on the object that has the message gets it, enabled or not, as in Unity;
        // StartCoroutine(name, value) calls it and runs it as a coroutine if it is one.
        static void Deliver(GameObject go, Collider other, string message)
        {
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
                if (Has(mb.GetType(), message)) mb.StartCoroutine(message, other);
        }

        static readonly Dictionary<(Type, string), bool> has = new Dictionary<(Type, string), bool>();

        static bool Has(Type type, string name)
        {
            if (has.TryGetValue((type, name), out bool found)) return found;
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && !found; t = t.BaseType)
                found = Array.Exists(t.GetMethods(all), m => m.Name == name && m.GetParameters().Length <= 1);
            return has[(type, name)] = found;
        }
    }

    public struct LayerMask
    {
        static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        public int value { get; set; }

        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };

        public static int NameToLayer(string name) => Array.IndexOf(builtIn, name) is int i && i >= 0 && name != "" ? i : -1;
    }
}
