// Stand-in for FingerGestures' DragRecognizer: raises drag gestures from the host's mouse or touch input.
using UnityEngine;

public class DragRecognizer : GestureRecognizerTS<DragGesture>
{
    // Pixels the finger must travel before a drag starts.
    public float MoveTolerance = 5f;

    bool tracking, dragging;
    Vector2 startPos, lastPos;

    void Update()
    {
        bool down = FingerGestures.ReadFinger(out Vector2 pos, out bool began);
        if (down && !tracking)
        {
            tracking = true;
            startPos = lastPos = pos;
            return;
        }
        if (!down)
        {
            if (dragging) Raise(ContinuousGesturePhase.Ended, lastPos, new Vector2(0f, 0f));
            tracking = dragging = false;
            return;
        }
        Vector2 delta = new Vector2(pos.x - lastPos.x, pos.y - lastPos.y);
        lastPos = pos;
        if (!dragging)
        {
            float dx = pos.x - startPos.x, dy = pos.y - startPos.y;
            if (dx * dx + dy * dy < MoveTolerance * MoveTolerance) return;
            dragging = true;
            Raise(ContinuousGesturePhase.Started, pos, new Vector2(dx, dy));
        }
        else if (delta.x != 0f || delta.y != 0f)
            Raise(ContinuousGesturePhase.Updated, pos, delta);
    }

    void OnDisable() => tracking = dragging = false;

    void Raise(ContinuousGesturePhase phase, Vector2 pos, Vector2 delta) =>
        RaiseEvent(new DragGesture { Phase = phase, Position = pos, DeltaMove = delta });
}
