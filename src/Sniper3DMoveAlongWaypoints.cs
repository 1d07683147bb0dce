/*
 * Walks a NavMeshAgent through the child transforms of WayPointInfo in hierarchy order once the
 * level begins, steering to the next point each time it comes within ThresholdDistance. It stops
 * for good when Constants.DontPause turns on or when StopMovement is called.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Collections;

public class Sniper3DMoveAlongWaypoints : MonoBehaviour {

	public float InitialDelay;
	public float ThresholdDistance;
	bool IsMoving = true;

	public Transform WayPointInfo;

	private Transform[] WayPoints;
	NavMeshAgent Navigator;

	// Use this for initialization
	void Start () 
	{
		// Clears the shared begin flag, so this script and the others waiting on it hold until the
		// flag is set again.
		Constants.BeginPressed = false;
		WayPoints = WayPointInfo.GetComponentsInChildren<Transform>();
		Navigator = GetComponent<NavMeshAgent> ();
		StartCoroutine ("StartMovement");
	}

	void Update()
	{
		if (Constants.DontPause)
		{
			if (IsMoving) 
			{
				StopMovement ();
				IsMoving = false;
			}
		}
	}

	IEnumerator StartMovement()
	{
		while (!Constants.BeginPressed)
			yield return null;
		
		yield return new WaitForSeconds(InitialDelay);

		int currentTarget = 1; //indexing starts from 1 because, object 0 is the parent object
		{
			Navigator.SetDestination (WayPoints [currentTarget].position);
		}
		
		while(currentTarget<WayPoints.Length)
		{
			// Distance is checked every 0.25 seconds; after the last point the loop ends and the
			// agent keeps its final destination.
			if (Vector3.Distance (WayPoints [currentTarget].position, transform.position) < ThresholdDistance) 
			{
				currentTarget++;

				if (currentTarget < WayPoints.Length) 
				{
					Navigator.SetDestination (WayPoints [currentTarget].position);
				}
			}
			
			yield return new WaitForSeconds (0.25f);
		}
	}

	public void StopMovement()
	{
		// Stopping by name matches the string-based StartCoroutine in Start.
		StopCoroutine ("StartMovement");
		Navigator.Stop ();
	}
}
