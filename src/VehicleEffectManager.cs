/*
 * Makes a biker fall from the bike on death. While enabled, it listens to the static
 * DamageManager.OnEnemyKilled event and checks this object's own DamageManager hp. At 0 or below,
 * the rider is detached, the bike is stopped, tipped 70 degrees and frozen, and the vehicle found
 * above the rider loses its AI and controller while its rigidbody is left free to spin.
 */
using System.Collections;
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;
public class VehicleEffectManager : MonoBehaviour {

	public bool isBiker;
	public GameObject bike;
	public WheelEffects bikeSteeringWheel;
	// Use this for initialization
	void Start () {
	
	}

	void OnEnable ()
	{
		// The event fires for every subscriber on any kill, so enemyKilled filters by this
		// object's own hp.
		DamageManager.OnEnemyKilled += enemyKilled;
	}

	void OnDisable ()
	{
		DamageManager.OnEnemyKilled -= enemyKilled;		
	}

	// Update is called once per frame
	void Update () {

	}

	void enemyKilled()
	{
		if (isBiker && GetComponent<DamageManager> ().hp <= 0) {
			BikeFall();
		}
	}

	private IEnumerator disableBike()
	{
		yield return new WaitForSeconds (1);
		if(bike)
			bike.SetActive(false);
	}

	private void BikeFall()
	{
		if (isBiker) {
			// Looked up before SetParent(null), because after detaching, the parent chain no
			// longer leads to the vehicle.
			CarController bikeController = GetComponentInParent<CarController>();
			this.gameObject.transform.SetParent(null);
			if(bike!=null)
			{
				bike.GetComponent<CarController>().MaxSpeed = 0;
				bikeSteeringWheel.BikeSteering = null;
				if(bike)
                   LeanTween.rotateZ(bike, 70, 0.1f/Time.timeScale).setOnComplete(()=>{
						if(bikeController)
                        {
                       
                           bikeController.MaxSpeed = 0; 
                           bikeController.GetComponent<CarAIControl>().enabled = false;
                            bikeController.enabled = false;
                            bikeController.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                            bikeController.GetComponent<Rigidbody>().drag = 10;
                            bikeController.GetComponent<Rigidbody>().AddRelativeTorque(Vector3.up*100000000000);                       
                            bikeController.GetComponent<Rigidbody>().AddRelativeForce(bikeController.transform.forward*100000,ForceMode.Force);
						}
						
					});
				// The bike's rigidbody is frozen immediately, while the controller's rigidbody
				// only loses its constraints once the tip tween completes.
				bike.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;
				bike.GetComponent<MainMenuAIController>().disableVehicle();
			}
		}

	}

	
}
