using UnityEngine;
using UnityStandardAssets.Vehicles.Aeroplane;
using UnityStandardAssets.Vehicles.Car;

/// <summary>
/// Drives a vehicle round a looping route, as the vehicles of the menu background do: when the
/// vehicle comes within reachDistance of its route point, the next point goes to its AI control
/// (car, aircraft or drone).
/// </summary>
public class MainMenuAIController : MonoBehaviour
{
	public Transform[] targets;
	public float reachDistance = 10f;

	private int current;

	void Start()
	{
		if (targets != null && targets.Length > 0)
		{
			SetAITarget(targets[0]);
		}
	}

	void Update()
	{
		if (targets == null || targets.Length == 0)
		{
			return;
		}
		if (Vector3.Distance(transform.position, targets[current].position) <= reachDistance)
		{
			current = (current + 1) % targets.Length;
			SetAITarget(targets[current]);
		}
	}

	/// <summary>
	/// Drops the route, so the vehicle keeps the target its AI control was last given.
	/// </summary>
	public void ResetTargets()
	{
		targets = new Transform[0];
		current = 0;
	}

	/// <summary>
	/// Stops the vehicle for good: the route is dropped and its AI control switched off.
	/// </summary>
	public void disableVehicle()
	{
		ResetTargets();
		CarAIControl car = GetComponent<CarAIControl>();
		if (car)
		{
			car.isCarOn = false;
		}
		AeroplaneAiControl aircraft = GetComponent<AeroplaneAiControl>();
		if (aircraft)
		{
			aircraft.StopHeli = true;
		}
		DroneAIControl drone = GetComponent<DroneAIControl>();
		if (drone)
		{
			drone.enabled = false;
		}
		enabled = false;
	}

	private void SetAITarget(Transform target)
	{
		CarAIControl car = GetComponent<CarAIControl>();
		if (car)
		{
			car.SetTarget(target);
		}
		AeroplaneAiControl aircraft = GetComponent<AeroplaneAiControl>();
		if (aircraft)
		{
			aircraft.SetTarget(target);
		}
		DroneAIControl drone = GetComponent<DroneAIControl>();
		if (drone)
		{
			drone.SetTarget(target);
		}
	}
}
