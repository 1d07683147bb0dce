// Stand-in for 2D Toolkit UI and camera types (tk2dButton, tk2dUIScrollableArea, tk2dUIToggleButton, tk2dCamera): state only.
using UnityEngine;

public class tk2dButton : MonoBehaviour
{
    public GameObject targetObject;
}

public class tk2dUIScrollableArea : MonoBehaviour
{
    float value;

    public float ContentLength;

    // Scroll position from 0 (start) to 1 (end).
    public float Value
    {
        get => value;
        set => this.value = System.Math.Clamp(value, 0f, 1f);
    }
}

public class tk2dUIToggleButton : MonoBehaviour
{
}

public class tk2dCamera : MonoBehaviour
{
}
