// Stand-in for WSP_HighRezLaser (laser weapons pack): aims a beam at its target and finds where it ends; nothing is drawn.
using UnityEngine;

public class WSP_HighRezLaser : MonoBehaviour
{
    public Transform CurrentTarget;
    public float MaxRange = 100f;

    public bool IsFiring { get; private set; }
    // Where the beam ends: the first collider hit, else MaxRange away.
    public Vector3 BeamEnd { get; private set; }

    public void FireLaser()
    {
        IsFiring = true;
    }

    public void UpdateLaserBeam()
    {
        if (!IsFiring) return;
        Vector3 origin = transform.position;
        Vector3 dir = CurrentTarget != null ? (CurrentTarget.position - origin).normalized : transform.forward;
        BeamEnd = Physics.Raycast(origin, dir, out RaycastHit hit, MaxRange) ? hit.point : origin + dir * MaxRange;
    }

    public void StopLaserFire()
    {
        IsFiring = false;
    }
}
