// Stand-in for Unity's player loop: the host API that steps frames (used by example/ and tests only).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal const double Epsilon = 1e-5;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Component> framed = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<(Object obj, double due)> destroys = new List<(Object, double)>();
        internal static readonly List<(string name, LoadSceneMode mode, AsyncOperation op)> loads = new List<(string, LoadSceneMode, AsyncOperation)>();
        static readonly Dictionary<Type, bool> overrides = new Dictionary<Type, bool>();
        static bool dirty;

        // Every Debug.Log/LogWarning/LogError/LogException line ("Warning: ", "Error: ", "Exception: " prefixes).
        public static readonly List<string> Log = new List<string>();

        // Exceptions thrown by scripts (caught and logged, as Unity does).
        public static readonly List<Exception> Exceptions = new List<Exception>();

        // Addresses given to Application.OpenURL.
        public static readonly List<string> OpenedUrls = new List<string>();

        // Scene names by build index (for LoadScene(int) and Scene.buildIndex); kept across Reset.
        public static readonly List<string> BuildScenes = new List<string>();

        // Raised after each FixedUpdate pass.
        public static event Action FixedStepped;

        public static void Reset(string sceneName = "Splash", string dataPath = null)
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            behaviours.Clear();
            framed.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            loads.Clear();
            Time.Reset();
            SceneManager.Reset(sceneName);
            Log.Clear();
            Exceptions.Clear();
            OpenedUrls.Clear();
            Input.HostReset();
            // Every reset seeds the generator with 0, so runs repeat the same random values. Unity
            // seeds it differently at each start.
            Random.InitState(0);
            Social.HostReset();
            // Here the path can be assigned. It comes from the argument, then the GAME_DATA_DIR
            // variable, then a folder under the temp path. In Unity the path is read-only and set
            // by the platform.
            Application.persistentDataPath = dataPath ?? Environment.GetEnvironmentVariable("GAME_DATA_DIR") ?? Path.Combine(Path.GetTempPath(), "game-data");
            PlayerPrefs.Load();
        }

        public static void Step(int frames, float dt = 1f / 60f)
        {
            for (int i = 0; i < frames; i++) Step(dt);
        }

        public static void RunFor(float seconds, float dt = 1f / 60f)
        {
            double end = Time.unscaledNow + seconds - Epsilon;
            while (Time.unscaledNow < end) Step(dt);
        }

        // One frame: FixedUpdate passes, Start, Update, coroutines, invokes, engine components,
        // LateUpdate, end-of-frame coroutines, then pending Destroy calls and scene loads.
        public static void Step(float dt = 1f / 60f)
        {
            Time.Begin(dt);
            RunStarts();
            while (Time.fixedNow + Time.fixedDeltaTime <= Time.now + Epsilon)
            {
                Time.fixedNow += Time.fixedDeltaTime;
                Time.inFixed = true;
                Pass(i => i.FixedUpdate);
                FixedStepped?.Invoke();
                Coroutine.Pass(Coroutine.Wait.Fixed);
                Time.inFixed = false;
            }
            RunStarts();
            Pass(i => i.Update);
            Coroutine.Pass(Coroutine.Wait.Frame);
            RunInvokes();
            for (int i = 0; i < framed.Count; i++)
            {
                Component c = framed[i];
                if (c.destroyed || (c is Behaviour b && !b._enabled) || !c.gameObject.activeInHierarchy) continue;
                try { c.OnEngineFrame(); }
                catch (Exception e) { Debug.LogException(e); }
            }
            Pass(i => i.LateUpdate);
            Coroutine.Pass(Coroutine.Wait.EndOfFrame);
            // Pending Destroy calls take effect only after LateUpdate and the end-of-frame
            // coroutines. Unity finishes destruction before rendering, and so before
            // WaitForEndOfFrame resumes.
            EndFrame();
        }

        public static void Quit()
        {
            foreach (MonoBehaviour b in behaviours.ToArray()) if (b.live) Call(b, b.Info.OnApplicationQuit);
        }

        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour b in behaviours.ToArray()) if (b.live) Call(b, b.Info.OnApplicationPause, new object[] { paused });
        }

        internal static void Register(Component c)
        {
            if (c is MonoBehaviour mb) behaviours.Add(mb);
            Type t = c.GetType();
            if (!overrides.TryGetValue(t, out bool o))
                overrides[t] = o = t.GetMethod("OnEngineFrame", BindingFlags.Instance | BindingFlags.NonPublic).DeclaringType != typeof(Component);
            if (o) framed.Add(c);
        }

        // Calls a script's method; an exception is logged and kept, and the loop goes on.
        internal static object Call(MonoBehaviour target, MethodInfo m, object[] args = null)
        {
            if (m == null) return null;
            try { return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null); }
            catch (Exception e)
            {
                Debug.LogException(e);
                return null;
            }
        }

        static void Pass(Func<ScriptInfo, MethodInfo> pick)
        {
            for (int i = 0; i < behaviours.Count; i++)
            {
                MonoBehaviour b = behaviours[i];
                if (b.live && b.started && !b.destroyed) Call(b, pick(b.Info));
            }
        }

        static void RunStarts()
        {
            for (int i = 0; i < behaviours.Count; i++)
            {
                MonoBehaviour b = behaviours[i];
                if (b.started || !b.live || b.destroyed) continue;
                b.started = true;
                if (Call(b, b.Info.Start) is IEnumerator e) b.StartCoroutine(e);
            }
        }

        static void RunInvokes()
        {
            int n = invokes.Count;
            for (int i = 0; i < n; i++)
            {
                Invocation inv = invokes[i];
                if (inv.dead || inv.due > Time.now + Epsilon) continue;
                if (inv.target.destroyed) { inv.dead = true; continue; }
                if (inv.rate < 0f) inv.dead = true; else inv.due += inv.rate;
                Call(inv.target, inv.method);
            }
        }

        static void EndFrame()
        {
            for (int round = 0; round < 100; round++)
            {
                bool any = false;
                for (int i = 0; i < destroys.Count; i++)
                {
                    if (destroys[i].due > Time.now + Epsilon) continue;
                    Object o = destroys[i].obj;
                    destroys.RemoveAt(i--);
                    DestroyNow(o);
                    any = true;
                }
                if (!any) break;
            }
            while (loads.Count > 0)
            {
                var load = loads[0];
                loads.RemoveAt(0);
                LoadNow(load.name, load.mode, load.op);
            }
            if (dirty)
            {
                dirty = false;
                objects.RemoveAll(o => o.destroyed);
                behaviours.RemoveAll(b => b.destroyed);
                framed.RemoveAll(c => c.destroyed);
            }
            coroutines.RemoveAll(c => c.done);
            invokes.RemoveAll(i => i.dead);
        }

        static void LoadNow(string name, LoadSceneMode mode, AsyncOperation op)
        {
            Scene scene = SceneManager.Make(name);
            if (mode == LoadSceneMode.Single)
            {
                foreach (GameObject go in objects.ToArray())
                    if (!go.destroyed && go.transform.parent == null && !go.keep && (go.hideFlags & HideFlags.DontSave) == 0) DestroyNow(go);
                SceneManager.active = scene;
                Time.levelLoad = Time.now;
            }
            if (op != null) op.isDone = true;
            SceneManager.Raise(scene, mode);
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.live) Call(b, b.Info.OnLevelWasLoaded, new object[] { scene.buildIndex });
        }

        // OnDisable, then OnDestroy, as Unity does when an object goes.
        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            dirty = true;
            if (o is GameObject go)
            {
                Transform[] all = go.GetComponentsInChildren<Transform>(true);
                foreach (Transform t in all) foreach (Component c in t.gameObject.components.ToArray()) Disable(c);
                foreach (Transform t in all) foreach (Component c in t.gameObject.components.ToArray()) Kill(c);
                foreach (Transform t in all) t.gameObject.destroyed = true;
                go.transform._parent?.children.Remove(go.transform);
            }
            else if (o is Transform)
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (o is Component c)
            {
                Disable(c);
                Kill(c);
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }

        static void Disable(Component c)
        {
            if (!(c is MonoBehaviour mb) || !mb.live) return;
            mb.live = false;
            Call(mb, mb.Info.OnDisable);
        }

        static void Kill(Component c)
        {
            if (c.destroyed) return;
            c.destroyed = true;
            if (!(c is MonoBehaviour mb)) return;
            mb.StopAllCoroutines();
            if (mb.awoken) Call(mb, mb.Info.OnDestroy);
        }

        internal static void Write(string line)
        {
            Log.Add(line);
            Console.WriteLine(line);
        }
    }
}
