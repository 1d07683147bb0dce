// Stand-in for FingerGestures (gesture plug-in): the shared types of its recognizers.
using System;
using UnityEngine;

public class FingerGestures : MonoBehaviour
{
    [Flags]
    public enum SwipeDirection { None = 0, Right = 1, Left = 2, Up = 4, Down = 8 }

    // The primary finger from host input: the first touch, else the left mouse button.
    internal static bool ReadFinger(out Vector2 position, out bool began)
    {
        if (Input.touchCount > 0)
        {
            Touch t = Input.GetTouch(0);
            position = t.position;
            began = t.phase == TouchPhase.Began;
            return t.phase != TouchPhase.Ended;
        }
        Vector3 m = Input.mousePosition;
        position = new Vector2(m.x, m.y);
        began = Input.GetMouseButtonDown(0);
        return Input.GetMouseButton(0);
    }
}

public enum ContinuousGesturePhase { None, Started, Updated, Ended }

public class Gesture
{
    public Vector2 Position;
}

public class DragGesture : Gesture
{
    public Vector2 DeltaMove;
    public ContinuousGesturePhase Phase;
}

public class GestureRecognizerTS<T> : MonoBehaviour where T : Gesture
{
    public event Action<T> OnGesture;

    protected void RaiseEvent(T gesture) => OnGesture?.Invoke(gesture);
}
