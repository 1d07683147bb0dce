using UnityEngine;

/// <summary>
/// Marker on a child of the player and of each enemy: the point that kill-shot cameras look at and
/// that hit effects are parented to.
/// </summary>
public class DummyScript : MonoBehaviour
{
}
