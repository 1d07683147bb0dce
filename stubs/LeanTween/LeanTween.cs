// Stand-in for LeanTween (tween library): the static tween API, run by a hidden updater object.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class LeanTween
{
    /// <summary>
    /// In this stub the list grows without limit. LeanTween instead keeps a fixed pool of tween
    /// slots, sized by LeanTween.init, and logs an error once every slot is in use.
    /// </summary>
    static readonly List<LTDescr> tweens = new List<LTDescr>();
    static LeanTweenUpdater updater;
    static int lastId;

    public static LTDescr move(GameObject gameObject, Vector3 to, float time) => all(gameObject, to, time, Pos, SetPos);

    public static LTDescr move(RectTransform rectTrans, Vector3 to, float time)
    {
        Vector2 b = new Vector2(to.x, to.y);
        return add(rectTrans.gameObject, time, t => { Vector2 a = rectTrans.anchoredPosition; return r => rectTrans.anchoredPosition = new Vector2(a.x + (b.x - a.x) * r, a.y + (b.y - a.y) * r); });
    }

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time) => all(gameObject, to, time, LocalPos, SetLocalPos);

    // Follows a bezier path (see LTBezierPath for the point order).
    public static LTDescr moveLocal(GameObject gameObject, Vector3[] to, float time)
    {
        LTBezierPath path = new LTBezierPath(to);
        return add(gameObject, time, t => r => t.localPosition = path.point(r));
    }

    public static LTDescr moveX(GameObject gameObject, float to, float time) => one(gameObject, to, time, 0, Pos, SetPos);
    public static LTDescr moveY(GameObject gameObject, float to, float time) => one(gameObject, to, time, 1, Pos, SetPos);
    public static LTDescr moveZ(GameObject gameObject, float to, float time) => one(gameObject, to, time, 2, Pos, SetPos);
    public static LTDescr moveLocalX(GameObject gameObject, float to, float time) => one(gameObject, to, time, 0, LocalPos, SetLocalPos);
    public static LTDescr moveLocalY(GameObject gameObject, float to, float time) => one(gameObject, to, time, 1, LocalPos, SetLocalPos);
    public static LTDescr moveLocalZ(GameObject gameObject, float to, float time) => one(gameObject, to, time, 2, LocalPos, SetLocalPos);

    // Each angle turns the short way round to its target.
    public static LTDescr rotate(GameObject gameObject, Vector3 to, float time) =>
        add(gameObject, time, t => { Vector3 a = t.eulerAngles, b = closest(a, to); return r => t.eulerAngles = Vector3.LerpUnclamped(a, b, r); });

    public static LTDescr rotateLocal(GameObject gameObject, Vector3 to, float time) =>
        add(gameObject, time, t => { Vector3 a = t.localEulerAngles, b = closest(a, to); return r => t.localEulerAngles = Vector3.LerpUnclamped(a, b, r); });

    // One axis, taken literally: rotateY to 1080 from 0 makes three turns.
    public static LTDescr rotateY(GameObject gameObject, float to, float time) => one(gameObject, to, time, 1, Euler, SetEuler);
    public static LTDescr rotateZ(GameObject gameObject, float to, float time) => one(gameObject, to, time, 2, Euler, SetEuler);

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time) => all(gameObject, to, time, Scale, SetScale);

    public static LTDescr scaleX(GameObject gameObject, float to, float time) => one(gameObject, to, time, 0, Scale, SetScale);
    public static LTDescr scaleY(GameObject gameObject, float to, float time) => one(gameObject, to, time, 1, Scale, SetScale);

    // Stops every tween on the object; no onComplete is called.
    public static void cancel(GameObject gameObject)
    {
        foreach (LTDescr d in tweens.ToArray())
            if (ReferenceEquals(d.gameObject, gameObject)) remove(d);
    }

    public static void cancel(int uniqueId)
    {
        LTDescr d = tweens.Find(x => x.id == uniqueId);
        if (d != null) remove(d);
    }

    static readonly Func<Transform, Vector3> Pos = t => t.position, LocalPos = t => t.localPosition, Euler = t => t.eulerAngles, Scale = t => t.localScale;
    static readonly Action<Transform, Vector3> SetPos = (t, v) => t.position = v, SetLocalPos = (t, v) => t.localPosition = v,
        SetEuler = (t, v) => t.eulerAngles = v, SetScale = (t, v) => t.localScale = v;

    static LTDescr all(GameObject go, Vector3 to, float time, Func<Transform, Vector3> read, Action<Transform, Vector3> write) =>
        add(go, time, t => { Vector3 a = read(t); return r => write(t, Vector3.LerpUnclamped(a, to, r)); });

    // Tweens one component (i: 0 x, 1 y, 2 z) of a transform vector, leaving the others as they are.
    static LTDescr one(GameObject go, float to, float time, int i, Func<Transform, Vector3> read, Action<Transform, Vector3> write) =>
        add(go, time, t =>
        {
            float a = read(t)[i];
            return r => { Vector3 v = read(t); v[i] = a + (to - a) * r; write(t, v); };
        });

    // The start values are read when the tween begins, after its delay.
    static LTDescr add(GameObject go, float time, Func<Transform, Action<float>> start)
    {
        if (updater == null)
        {
            tweens.Clear();
            GameObject host = new GameObject("~LeanTween");
            host.hideFlags = HideFlags.HideAndDontSave;
            UnityEngine.Object.DontDestroyOnLoad(host);
            updater = host.AddComponent<LeanTweenUpdater>();
        }
        LTDescr d = new LTDescr { id = ++lastId, gameObject = go, time = time };
        d.start = () => start(go.transform);
        tweens.Add(d);
        return d;
    }

    static void remove(LTDescr d)
    {
        d.done = true;
        tweens.Remove(d);
    }

    internal static void update()
    {
        foreach (LTDescr d in tweens.ToArray())
        {
            if (d.done) continue;
            if (d.gameObject == null) { remove(d); continue; }
            if (d.step(d.useEstimatedTime ? Time.unscaledDeltaTime : Time.deltaTime))
            {
                remove(d);
                d.complete();
            }
        }
    }

    static Vector3 closest(Vector3 a, Vector3 b) => new Vector3(closest(a.x, b.x), closest(a.y, b.y), closest(a.z, b.z));

    static float closest(float from, float to)
    {
        float d = (to - from) % 360f;
        if (d > 180f) d -= 360f; else if (d < -180f) d += 360f;
        return from + d;
    }

    internal static float ease(LeanTweenType type, float t)
    {
        const float s = 1.70158f;
        switch (type)
        {
            case LeanTweenType.easeInQuad: return t * t;
            case LeanTweenType.easeInOutQuad: return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
            case LeanTweenType.easeInOutCubic: return t < 0.5f ? 4f * t * t * t : 1f + (t - 1f) * (2f * t - 2f) * (2f * t - 2f);
            case LeanTweenType.easeInOutExpo:
                if (t <= 0f || t >= 1f) return t;
                return t < 0.5f ? 0.5f * (float)Math.Pow(2, 20 * t - 10) : 1f - 0.5f * (float)Math.Pow(2, 10 - 20 * t);
            case LeanTweenType.easeOutSine: return (float)Math.Sin(t * Math.PI / 2);
            case LeanTweenType.easeInOutSine: return (float)(1 - Math.Cos(t * Math.PI)) / 2f;
            case LeanTweenType.easeInOutCirc:
                return t < 0.5f ? (1f - (float)Math.Sqrt(1 - 4 * t * t)) / 2f : ((float)Math.Sqrt(1 - (2 - 2 * t) * (2 - 2 * t)) + 1f) / 2f;
            case LeanTweenType.easeInBack: return t * t * ((s + 1f) * t - s);
            case LeanTweenType.easeOutBack: t -= 1f; return t * t * ((s + 1f) * t + s) + 1f;
            case LeanTweenType.easeSpring:
                return ((float)Math.Sin(t * Math.PI * (0.2f + 2.5f * t * t * t)) * (float)Math.Pow(1f - t, 2.2f) + t) * (1f + 1.2f * (1f - t));
            default: return t;
        }
    }
}

// The hidden object whose Update advances every tween once a frame.
class LeanTweenUpdater : MonoBehaviour
{
    void Update() => LeanTween.update();
}

public static class LeanTweenExt
{
    public static LTDescr LeanScale(this GameObject gameObject, Vector3 to, float time) => LeanTween.scale(gameObject, to, time);
}
