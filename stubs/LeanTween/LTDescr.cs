// Stand-in for LeanTween's LTDescr (one tween and its settings) and the LeanTweenType enum.
using System;
using UnityEngine;

public enum LeanTweenType { linear, easeInQuad, easeInOutQuad, easeInOutCubic, easeInOutExpo, easeOutSine, easeInOutSine, easeInOutCirc, easeInBack, easeOutBack, easeSpring, once, clamp, pingPong }

public class LTDescr
{
    public int id;
    public GameObject gameObject;
    public float time;
    public bool useEstimatedTime;
    internal float delay, passed, direction = 1f;
    internal LeanTweenType easeType = LeanTweenType.linear, loopType = LeanTweenType.once;
    internal int loopCount;
    internal bool done;
    internal Func<Action<float>> start;
    Action<float> set;
    Action onComplete;
    Action<object> onCompleteObject;
    object onCompleteParam;

    public LTDescr setEase(LeanTweenType easeType) { this.easeType = easeType; return this; }
    public LTDescr setEaseInOutCirc() => setEase(LeanTweenType.easeInOutCirc);
    public LTDescr setDelay(float delay) { this.delay = delay; return this; }
    public LTDescr setUseEstimatedTime(bool useEstimatedTime) { this.useEstimatedTime = useEstimatedTime; return this; }
    public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
    public LTDescr setOnComplete(Action<object> onComplete, object onCompleteParam = null)
    {
        onCompleteObject = onComplete;
        this.onCompleteParam = onCompleteParam;
        return this;
    }

    // Forth and back forever, or for the given number of legs.
    public LTDescr setLoopPingPong(int loops = -1) { loopType = LeanTweenType.pingPong; loopCount = loops == 0 ? -1 : loops; return this; }

    // Restarts from the start value at each end.
    public LTDescr setLoopClamp() { loopType = LeanTweenType.clamp; if (loopCount == 0) loopCount = -1; return this; }

    // The number of legs to run; above 1 on a plain tween it restarts like setLoopClamp.
    public LTDescr setRepeat(int repeat)
    {
        loopCount = repeat;
        if (loopType == LeanTweenType.once && (repeat > 1 || repeat < 0)) loopType = LeanTweenType.clamp;
        return this;
    }

    // Advances by dt; true once the tween has finished.
    internal bool step(float dt)
    {
        if (delay > 0f)
        {
            delay -= dt;
            return false;
        }
        if (set == null) set = start();
        passed += dt * direction;
        bool end = direction > 0f ? passed >= time : passed <= 0f;
        float ratio = time > 0f ? Mathf.Clamp01(passed / time) : (direction > 0f ? 1f : 0f);
        set(LeanTween.ease(easeType, ratio));
        if (!end) return false;
        if (loopType == LeanTweenType.once || loopCount == 1) return true;
        if (loopCount > 1) loopCount--;
        if (loopType == LeanTweenType.pingPong) direction = -direction; else passed = 0f;
        return false;
    }

    internal void complete()
    {
        onComplete?.Invoke();
        onCompleteObject?.Invoke(onCompleteParam);
    }
}
