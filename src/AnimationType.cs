using UnityEngine;

/// <summary>
/// A waypoint of the boss: what the boss does there (animType) and for how many seconds
/// (stayTime).
/// </summary>
public class AnimationType : MonoBehaviour
{
    public float stayTime = 3f;
    public Type animType;

    public enum Type
    {
        SIT,
        DRINK,
        PHONE,
        NORMAL,
        TALK,
        LOOKAROUND
    }
}
