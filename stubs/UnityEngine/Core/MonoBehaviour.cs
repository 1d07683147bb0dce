// Stand-in for UnityEngine.MonoBehaviour (headless engine for running the game under .NET).
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;
        internal readonly List<Coroutine> routines = new List<Coroutine>();
        ScriptInfo info;

        internal ScriptInfo Info => info ??= ScriptInfo.Get(GetType());

        // Awake once the object is active, then OnEnable/OnDisable as "active and enabled" changes.
        internal void Refresh()
        {
            if (destroyed) return;
            if (!awoken && gameObject.activeInHierarchy)
            {
                awoken = true;
                EngineHost.Call(this, Info.Awake);
                if (destroyed) return;
            }
            bool should = awoken && _enabled && gameObject.activeInHierarchy;
            if (should == live) return;
            live = should;
            EngineHost.Call(this, should ? Info.OnEnable : Info.OnDisable);
        }

        public static void print(object message) => Debug.Log(message);

        public void Invoke(string methodName, float time) => Schedule(methodName, time, -1f);

        public void InvokeRepeating(string methodName, float time, float repeatRate) => Schedule(methodName, time, repeatRate);

        void Schedule(string methodName, float time, float rate)
        {
            MethodInfo m = Info.Find(methodName, 0);
            if (m == null)
                Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
            else
                EngineHost.invokes.Add(new Invocation { target = this, name = methodName, method = m, due = Time.Now + time, rate = rate });
        }

        public void CancelInvoke() => CancelInvoke(null);

        public void CancelInvoke(string methodName)
        {
            foreach (Invocation i in EngineHost.invokes)
                if (i.target == (object)this && (methodName == null || i.name == methodName)) i.dead = true;
        }

        public bool IsInvoking() => IsInvoking(null);

        public bool IsInvoking(string methodName)
        {
            foreach (Invocation i in EngineHost.invokes)
                if (!i.dead && i.target == (object)this && (methodName == null || i.name == methodName)) return true;
            return false;
        }

        public Coroutine StartCoroutine(IEnumerator routine) => Run(routine, null);

        public Coroutine StartCoroutine(string methodName) => StartNamed(methodName, null, false);

        public Coroutine StartCoroutine(string methodName, object value) => StartNamed(methodName, value, true);

        // As in Unity, a method that is not a coroutine is just called.
        Coroutine StartNamed(string methodName, object value, bool hasValue)
        {
            MethodInfo m = Messages.Pick(Info, methodName, value, hasValue);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return EngineHost.Call(this, m, Messages.Args(m, value)) is IEnumerator e ? Run(e, methodName) : null;
        }

        Coroutine Run(IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                Debug.LogError("StartCoroutine: routine is null");
                return null;
            }
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine, methodName);
            routines.Add(c);
            EngineHost.coroutines.Add(c);
            c.Resume();
            return c;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in routines.ToArray()) if (c.root == routine) c.Stop();
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine.owner == this) routine.Stop();
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in routines.ToArray()) if (c.method == methodName) c.Stop();
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in routines.ToArray()) c.Stop();
        }
    }

    internal sealed class Invocation
    {
        public MonoBehaviour target;
        public string name;
        public MethodInfo method;
        public double due;
        public float rate;
        public bool dead;
    }

    // Message methods of a script type, looked up once: any access, on the type or a base.
    internal sealed class ScriptInfo
    {
        static readonly Dictionary<System.Type, ScriptInfo> cache = new Dictionary<System.Type, ScriptInfo>();
        readonly System.Type type;
        readonly Dictionary<string, MethodInfo[]> byName = new Dictionary<string, MethodInfo[]>();
        public readonly MethodInfo Awake, OnEnable, Start, Update, LateUpdate, FixedUpdate, OnDisable, OnDestroy, OnApplicationQuit, OnApplicationPause, OnLevelWasLoaded;

        ScriptInfo(System.Type type)
        {
            this.type = type;
            Awake = Find("Awake", 0);
            OnEnable = Find("OnEnable", 0);
            Start = Find("Start", 0);
            Update = Find("Update", 0);
            LateUpdate = Find("LateUpdate", 0);
            FixedUpdate = Find("FixedUpdate", 0);
            OnDisable = Find("OnDisable", 0);
            OnDestroy = Find("OnDestroy", 0);
            OnApplicationQuit = Find("OnApplicationQuit", 0);
            OnApplicationPause = Find("OnApplicationPause", 1);
            OnLevelWasLoaded = Find("OnLevelWasLoaded", 1);
        }

        public static ScriptInfo Get(System.Type type)
        {
            if (!cache.TryGetValue(type, out ScriptInfo info)) cache[type] = info = new ScriptInfo(type);
            return info;
        }

        // Most derived first.
        public MethodInfo[] Methods(string name)
        {
            if (!byName.TryGetValue(name, out MethodInfo[] found))
            {
                var list = new List<MethodInfo>();
                for (System.Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) list.Add(m);
                byName[name] = found = list.ToArray();
            }
            return found;
        }

        public MethodInfo Find(string name, int parameters)
        {
            foreach (MethodInfo m in Methods(name)) if (m.GetParameters().Length == parameters) return m;
            return null;
        }
    }

    // SendMessage/BroadcastMessage: every script on the object with a method of that name.
    internal static class Messages
    {
        // With a value, a one-parameter method that takes it, else a parameterless one; without, the reverse.
        public static MethodInfo Pick(ScriptInfo info, string name, object value, bool hasValue)
        {
            MethodInfo none = null, one = null;
            foreach (MethodInfo m in info.Methods(name))
            {
                ParameterInfo[] p = m.GetParameters();
                if (p.Length == 0) none ??= m;
                else if (value == null ? !p[0].ParameterType.IsValueType || !hasValue : p[0].ParameterType.IsInstanceOfType(value)) one ??= m;
            }
            return hasValue ? one ?? none : none ?? one;
        }

        public static object[] Args(MethodInfo m, object value)
        {
            ParameterInfo[] p = m.GetParameters();
            if (p.Length == 0) return null;
            if (value == null && p[0].ParameterType.IsValueType) value = System.Activator.CreateInstance(p[0].ParameterType);
            return new[] { value };
        }

        static bool Deliver(GameObject go, string name, object value, bool hasValue)
        {
            bool any = false;
            if (go.destroyed || !go.activeInHierarchy) return false;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                MethodInfo m = Pick(mb.Info, name, value, hasValue);
                if (m == null) continue;
                any = true;
                EngineHost.Call(mb, m, Args(m, value));
            }
            return any;
        }

        public static void Send(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
        {
            if (!Deliver(go, name, value, hasValue) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        public static void Broadcast(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
        {
            bool any = false;
            foreach (Transform t in go.GetComponentsInChildren<Transform>()) any |= Deliver(t.gameObject, name, value, hasValue);
            if (!any && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("BroadcastMessage " + name + " has no receiver!");
        }
    }
}
