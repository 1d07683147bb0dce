/*
SIMPLE SMOOTH MOUSELOOK
Tranforms your mouse messages because you wanted that RTS control in your FPS, but you can get some Counter Strike on with some fiddling!
=====================
INSTRUCTIONS:

For mouse rotation:

Simply attach this as a component of the camera object that you'd like to control with the mouse.

Alternatively, you may attach this to a pivot parent object if you'd like to keep your camera or
player's initial rotation as an offset.

*/
 
using UnityEngine;
using System.Collections;
 
/// <summary>
/// Simple mouse rotation script. Deals with rotation messages from the mouse and transforms then into rotations.
/// </summary>
[AddComponentMenu("Camera/Simple Smooth Mouse Look ")]
public class SimpleSmoothMouseLook : MonoBehaviour
{
    /// <summary>
    /// Minimum seconds between shots; enableFire waits this long before clearing canFire, so
    /// holding the button fires at most twice per second.
    /// </summary>
    private const float FIRE_RATE = 0.5f;
    private Vector2 _mouseAbsolute;
    private Vector2 _smoothMouse;
    
    public Vector2 clampInDegrees = new Vector2(360, 180);
    public Vector2 sensitivity = new Vector2(2, 2);
    public Vector2 smoothing = new Vector2(3, 3);
    public Vector2 targetDirection;
    public Vector2 targetCharacterDirection;
    private bool canFire = true;

    public Bullet bulletPrefab;
        
    private bool missFrame;
 
    void Start ()
    {
        // Set target direction to the camera's initial orientation.
        targetDirection = transform.localRotation.eulerAngles;
    }
 
    void Update ()
    {

        if(Input.GetMouseButton(0) && canFire)
        {
            // A shot is spawned only on frames where canFire is true; holding the button keeps
            // firing once per FIRE_RATE interval.
            bulletPrefab.Spawn(transform.position, transform.rotation);
            // On the frame a shot is fired the camera rotation is left untouched, so the bullet
            // spawns with the same rotation the view keeps for that frame.
            missFrame = true;
            canFire = false;
            StartCoroutine("enableFire");
        }
        
        // Allow the script to clamp based on a desired target value.
        Quaternion targetOrientation = Quaternion.Euler (targetDirection);
        Quaternion targetCharacterOrientation = Quaternion.Euler (targetCharacterDirection);
 
        // Get raw mouse input for a cleaner reading on more sensitive mice.
        var mouseDelta = new Vector2 (Input.GetAxisRaw ("Mouse X"), Input.GetAxisRaw ("Mouse Y"));
        // Scale input against the sensitivity setting and multiply that against the smoothing value.
        mouseDelta = Vector2.Scale (mouseDelta, new Vector2 (sensitivity.x * smoothing.x, sensitivity.y * smoothing.y));

        // Interpolate mouse movement over time to apply smoothing delta.
        _smoothMouse.x = Mathf.Lerp (_smoothMouse.x, mouseDelta.x, 1f / smoothing.x);
        _smoothMouse.y = Mathf.Lerp (_smoothMouse.y, mouseDelta.y, 1f / smoothing.y);
 
        // Find the absolute mouse movement value from point zero.
        _mouseAbsolute += _smoothMouse;
 
        // Clamp and apply the local x value first, so as not to be affected by world transforms.
        if (clampInDegrees.x<360)
            _mouseAbsolute.x = Mathf.Clamp(_mouseAbsolute.x, -clampInDegrees.x * 0.5f, clampInDegrees.x * 0.5f);

        // Pitch turns about the target orientation's right axis, so it stays relative to the
        // starting facing rather than world X.
        var xRotation = Quaternion.AngleAxis (-_mouseAbsolute.y, targetOrientation * Vector3.right);

        // Each rotation step below is skipped on a firing frame, but _mouseAbsolute still builds
        // up, so the whole movement lands on the next frame.
        if(!missFrame)
            transform.localRotation = xRotation;
        
        // Then clamp and apply the global y value.
        if (clampInDegrees.y<360)
            _mouseAbsolute.y = Mathf.Clamp (_mouseAbsolute.y, -clampInDegrees.y * 0.5f, clampInDegrees.y * 0.5f);

        if(!missFrame)
            transform.localRotation *= targetOrientation;

        // Yaw is taken about world up expressed in local space, which keeps turning level even
        // after pitch has been applied.
        var yRotation = Quaternion.AngleAxis (_mouseAbsolute.x, transform.InverseTransformDirection (Vector3.up));
        
        if(!missFrame)
            transform.localRotation *= yRotation;
        
        // Cleared at the end of every Update, so at most one frame of rotation is skipped per
        // shot.
        missFrame = false;
    }
    IEnumerator enableFire()
    {
        yield return new WaitForSeconds(FIRE_RATE);
        canFire = true;
    }
}
