// Stand-in for the FPS kit's MouseLooking: only its stun, a kick of the view that settles back.
using UnityEngine;

public class MouseLooking : MonoBehaviour
{
    // How fast the kick settles, per second.
    public float stunRecovery = 5f;

    float stun, applied;

    // Tips the view up by val degrees.
    public void Stun(float val)
    {
        stun = val;
    }

    void Update()
    {
        stun -= stun * Mathf.Min(1f, stunRecovery * Time.deltaTime);
        transform.localRotation = transform.localRotation * Quaternion.Euler(applied - stun, 0f, 0f);
        applied = stun;
    }
}
