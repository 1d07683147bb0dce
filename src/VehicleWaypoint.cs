using UnityEngine;
using UnityStandardAssets.Vehicles.Car;
public class VehicleWaypoint 	: MonoBehaviour
{
	public float radius = 10f;
	[Tooltip("Percentage of a vehicle's max speed to drive at")]
	public float speed = 1f;							//Percentage of car's max speed to drive at
	public VehicleWaypoint nextPoint;					//Waypoint to head towards next
	/// <summary>
	/// Editor only: the yellow sphere shows radius and a magenta line links to nextPoint. A point
	/// without nextPoint draws no line.
	/// </summary>
	void OnDrawGizmos()
	{
		Gizmos.color = Color.yellow;
		Gizmos.DrawWireSphere(transform.position, radius);
		if (nextPoint)
		{
			Gizmos.color = Color.magenta;
			Gizmos.DrawLine(transform.position, nextPoint.transform.position);
		}
	}	
}
