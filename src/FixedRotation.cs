/*
 * Captures the world rotation on Awake and restores it each LateUpdate, undoing any rotation
 * applied earlier that frame.
 */
using UnityEngine;

public class FixedRotation : MonoBehaviour
{
    private Quaternion rotation;
    void Awake()
    {
        rotation = transform.rotation;
    }

    void LateUpdate()
    {
        transform.rotation = rotation;
    }
}
