using UnityEngine;
public class WSP_HRezBeamTurret : MonoBehaviour
{
    public Transform LookAtTargetTrans;	// reference to the LookAt target 
    public Transform BeamWeaponFiringPoint;
    public WSP_HighRezLaser LaserWeapon;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (BeamWeaponFiringPoint != null && LaserWeapon != null)
        {
            // Moves the laser to the firing point every frame so the beam starts at the turret as
            // it moves.
            LaserWeapon.gameObject.transform.position = BeamWeaponFiringPoint.position;
            //set the target position of the LookAt target and aim at
            //the current target
            if (LaserWeapon.CurrentTarget != null)
            {
                // Only the LookAt target turns. With no current target, it keeps its last facing.
                LookAtTargetTrans.LookAt(LaserWeapon.CurrentTarget.position);
            }
        }
    }
}
