using UnityEngine;

/// <summary>
/// The player's view: FPSmain is the body turned to aim (the tutorials turn it toward a target)
/// and FPSCamera the camera the shots and aim checks are cast from. Both default to this object.
/// </summary>
public class FPSController : MonoBehaviour
{
    public GameObject FPSmain;
    public Camera FPSCamera;

    void Awake()
    {
        if (FPSmain == null) FPSmain = gameObject;
        if (FPSCamera == null) FPSCamera = GetComponentInChildren<Camera>();
    }
}
