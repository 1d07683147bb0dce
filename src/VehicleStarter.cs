/*
 * Starts a waiting car when a Vehicle-tagged collider enters this trigger. The collider is
 * disabled at once, so a second vehicle cannot restart the wait; after _timeToStart seconds,
 * isCarOn is set and the enemy object is activated.
 */
using System.Collections;
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;
using System.Collections.Generic;
public class VehicleStarter : MonoBehaviour {
	// Use this for initialization
	[Tooltip("Refer a Vehicle Which is to be move on its waypoint targets when Chasing car move through Trigger")]
	public CarAIControl _VehicleToStart;
	public GameObject EnemyToActivate;
	[Tooltip("delay To Start the Car")]
	public float _timeToStart;
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {	
	}
	
	
	IEnumerator OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Vehicle"))
		{
			GetComponent<Collider>().enabled = false;
			yield return new WaitForSeconds(_timeToStart);
			_VehicleToStart.isCarOn = true;
			EnemyToActivate.SetActive(true);
		}
	}
	
}
