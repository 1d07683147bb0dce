// Stand-in for iTween (tween library): each tween is an iTween component on its target, advanced in Update.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutExpo }
    public enum LoopType { none, loop, pingPong }

    string kind;
    Vector3 from, to;
    bool isLocal, started;
    float time = 1f, delay, passed, direction = 1f;
    EaseType easeType = EaseType.easeOutExpo;
    LoopType loopType;
    string onComplete;
    Hashtable args;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    // Keys used: position (Vector3 or Transform), time or speed, delay, islocal, easetype, looptype, oncomplete.
    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, "move", args);

    public static void ScaleTo(GameObject target, Vector3 scale, float time) => Launch(target, "scale", Hash("scale", scale, "time", time));

    // Stops and removes every iTween on the object.
    public static void Stop(GameObject target)
    {
        foreach (iTween t in target.GetComponents<iTween>())
        {
            t.enabled = false;
            Destroy(t);
        }
    }

    // Places the object at percent (0..1) of a smooth curve through the points.
    public static void PutOnPath(GameObject target, Vector3[] path, float percent)
    {
        target.transform.position = PathPoint(path, percent);
    }

    public static void PutOnPath(GameObject target, Transform[] path, float percent)
    {
        PutOnPath(target, Array.ConvertAll(path, t => t.position), percent);
    }

    static void Launch(GameObject target, string kind, Hashtable args)
    {
        // A new tween of a kind replaces the one of that kind already running.
        foreach (iTween old in target.GetComponents<iTween>())
            if (old.kind == kind) { old.enabled = false; Destroy(old); }
        iTween t = target.AddComponent<iTween>();
        t.kind = kind;
        t.args = args;
        t.isLocal = args["islocal"] is bool b && b;
        if (args["time"] != null) t.time = Convert.ToSingle(args["time"]);
        if (args["delay"] != null) t.delay = Convert.ToSingle(args["delay"]);
        if (args["easetype"] is EaseType e) t.easeType = e;
        if (args["looptype"] is LoopType l) t.loopType = l;
        t.onComplete = args["oncomplete"] as string;
    }

    // The start value is read once the delay is over.
    void Begin()
    {
        started = true;
        if (kind == "move")
        {
            from = isLocal ? transform.localPosition : transform.position;
            object p = args["position"];
            to = p is Transform tr ? (isLocal ? tr.localPosition : tr.position) : (Vector3)p;
            if (args["speed"] != null) time = Vector3.Distance(from, to) / Convert.ToSingle(args["speed"]);
        }
        else
        {
            from = transform.localScale;
            to = (Vector3)args["scale"];
        }
    }

    void Update()
    {
        float dt = Time.deltaTime;
        if (delay > 0f) { delay -= dt; return; }
        if (!started) Begin();
        passed += dt * direction;
        bool end = direction > 0f ? passed >= time : passed <= 0f;
        float r = time > 0f ? Mathf.Clamp01(passed / time) : (direction > 0f ? 1f : 0f);
        if (easeType == EaseType.easeOutExpo && r < 1f) r = 1f - (float)Math.Pow(2, -10 * r);
        Vector3 v = Vector3.LerpUnclamped(from, to, r);
        if (kind == "scale") transform.localScale = v;
        else if (isLocal) transform.localPosition = v;
        else transform.position = v;
        if (!end) return;
        if (loopType == LoopType.none) { enabled = false; Destroy(this); }
        else if (loopType == LoopType.loop) passed = 0f;
        else direction = -direction;
        if (onComplete != null) gameObject.SendMessage(onComplete, null, SendMessageOptions.DontRequireReceiver);
    }

    // Catmull-Rom spline through the points, with a mirrored extra point at each end.
    static Vector3 PathPoint(Vector3[] path, float percent)
    {
        int n = path.Length;
        if (n == 1) return path[0];
        Vector3[] p = new Vector3[n + 2];
        Array.Copy(path, 0, p, 1, n);
        p[0] = path[0] + (path[0] - path[1]);
        p[n + 1] = path[n - 1] + (path[n - 1] - path[n - 2]);
        int sections = n - 1;
        float t = Mathf.Clamp01(percent) * sections;
        int i = Math.Min((int)t, sections - 1);
        float u = t - i, u2 = u * u, u3 = u2 * u;
        Vector3 a = p[i], b = p[i + 1], c = p[i + 2], d = p[i + 3];
        return (a * -1f + b * 3f - c * 3f + d) * (0.5f * u3) + (a * 2f - b * 5f + c * 4f - d) * (0.5f * u2) + (c - a) * (0.5f * u) + b;
    }
}
