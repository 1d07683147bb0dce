// Stand-in for the UI transition kit's base class and enums (TransitionMove, TransitionScale and Easing are in src).
using UnityEngine;

public class BaseTween : MonoBehaviour
{
}

public enum TweenType { Once, Loop, PingPong }

public enum EaseType { Linear, EaseInQuad, EaseOutQuad }
