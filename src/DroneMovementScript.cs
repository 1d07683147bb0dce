using UnityEngine;

/// <summary>
/// Flies the drone while HoverMode is set: forward, turn and lift inputs of -1 to 1 move it at
/// moveSpeed and turn it at turnSpeed degrees per second. The player's axes give forward and turn;
/// under is_autoPilot DroneAIControl writes all three. SwitchMode clears HoverMode for shoot mode.
/// </summary>
public class DroneMovementScript : MonoBehaviour
{
	public bool HoverMode = true;
	public bool is_autoPilot;
	public float moveSpeed = 10f;
	public float turnSpeed = 90f;

	[HideInInspector]
	public float forwardInput;
	[HideInInspector]
	public float turnInput;
	[HideInInspector]
	public float liftInput;

	void Update()
	{
		if (!HoverMode)
		{
			return;
		}
		if (!is_autoPilot)
		{
			forwardInput = Input.GetAxis("Vertical");
			turnInput = Input.GetAxis("Horizontal");
			liftInput = 0f;
		}
		transform.Rotate(0f, turnInput * turnSpeed * Time.deltaTime, 0f, Space.World);
		Vector3 flatForward = new Vector3(transform.forward.x, 0f, transform.forward.z).normalized;
		transform.position += (flatForward * forwardInput + Vector3.up * liftInput) * moveSpeed * Time.deltaTime;
	}
}
