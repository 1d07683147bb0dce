// Stand-in for FingerGestures' FingerDownDetector: raises an event when the host's mouse button or first touch goes down.
using System;
using UnityEngine;

public class FingerDownEvent
{
    public Vector2 Position;
}

public class FingerDownDetector : MonoBehaviour
{
    public event Action<FingerDownEvent> OnFingerDown;

    void Update()
    {
        FingerGestures.ReadFinger(out Vector2 pos, out bool began);
        if (began) OnFingerDown?.Invoke(new FingerDownEvent { Position = pos });
    }
}
