using UnityEngine;

/// <summary>
/// Autopilot of the drone: while DroneMovementScript.is_autoPilot is set it steers the drone to
/// its target by writing the movement inputs, and holds it once within reachDistance.
/// </summary>
public class DroneAIControl : MonoBehaviour
{
	public Transform target;
	public float reachDistance = 3f;
	// A heading error this large, in degrees, gives a full turn input.
	public float fullTurnAngle = 30f;

	public void SetTarget(Transform newTarget)
	{
		target = newTarget;
	}

	// A switched-off autopilot leaves the drone hovering in place.
	void OnDisable()
	{
		DroneMovementScript drone = GetComponent<DroneMovementScript>();
		if (drone && drone.is_autoPilot)
		{
			drone.forwardInput = drone.turnInput = drone.liftInput = 0f;
		}
	}

	void Update()
	{
		DroneMovementScript drone = GetComponent<DroneMovementScript>();
		if (drone == null || !drone.is_autoPilot)
		{
			return;
		}
		drone.forwardInput = drone.turnInput = drone.liftInput = 0f;
		if (target == null)
		{
			return;
		}
		Vector3 toTarget = target.position - transform.position;
		if (toTarget.magnitude <= reachDistance)
		{
			return;
		}
		Vector3 local = transform.InverseTransformDirection(new Vector3(toTarget.x, 0f, toTarget.z));
		float angle = Mathf.Atan2(local.x, local.z) * Mathf.Rad2Deg;
		drone.turnInput = Mathf.Clamp(angle / fullTurnAngle, -1f, 1f);
		// Full speed ahead only when roughly facing the target.
		drone.forwardInput = Mathf.Abs(angle) < 90f ? 1f : 0f;
		drone.liftInput = Mathf.Clamp(toTarget.y / reachDistance, -1f, 1f);
	}
}
