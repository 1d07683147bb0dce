/*
 * Vehicle-triggered ambush. On the first entry of a collider tagged Vehicle, it caps the car's
 * MaxSpeed at speedOfEncounter, can turn the first-person controller to a set yaw, and activates
 * the listed enemies one second apart. Deaths are counted through each EnemyScript's OnEnemyDead
 * event. When the last enemy dies, the car's earlier MaxSpeed and the controller's earlier yaw are
 * restored.
 */
using UnityEngine;
using System.Collections;

public class EnemyEncounterScript : MonoBehaviour
{
    public float y_degree_rotate;
    private float y_old_degree_rotate;

    public bool is_to_rotate_camera;
    public GameObject First_person_controller;
    public PrisonerBehaviour[] EnemiesToBeActivated;
    public float timeToEncounter;
    public float speedOfEncounter;
    float original_speed;

    UnityStandardAssets.Vehicles.Car.CarController _vehicle;
    int killCounter;

    PrisonerBehaviour enemyP;

    // Use this for initialization
    IEnumerator Start ()
    {
        yield return new WaitForSeconds (0.2f);

        // killCounter starts at the list length, and every listed enemy's death is routed to
        // OnEncounterFinished.
        killCounter = EnemiesToBeActivated.Length;
        foreach (PrisonerBehaviour p in EnemiesToBeActivated)
        {
            p.gameObject.GetComponent<EnemyScript> ().OnEnemyDead += OnEncounterFinished;
        }

        _vehicle = FindObjectOfType<UnityStandardAssets.Vehicles.Car.CarController>();
        original_speed = _vehicle.MaxSpeed;


    }
    	
    // Update is called once per frame
    void Update () {
	
	}

    bool is_first_time = true;

    public IEnumerator OnTriggerEnter(Collider other)
    {
        if (is_first_time)
        {
            if (other.gameObject.tag == "Vehicle")
            {
                // The is_first_time flag and the disabled BoxCollider both keep the encounter from
                // running twice.
                is_first_time = false;

                //stop this collider from being triggered anymore
                GetComponent<BoxCollider>().enabled = false;

				if(EnemiesToBeActivated != null)
				{
					if (is_to_rotate_camera)
					{
                        // The old local yaw is saved so that RestoreOriginalSpeedOfVehicle can
                        // turn back to it.
                        y_old_degree_rotate = First_person_controller.transform.localRotation.eulerAngles.y;
                        LeanTween.rotateLocal(First_person_controller, new Vector3(First_person_controller.transform.eulerAngles.x, y_degree_rotate, First_person_controller.transform.eulerAngles.z), 1.5f);
					}

                    // The car is re-read from the colliding object, replacing the one cached in
                    // Start, and its speed is saved before the cap is applied.
                    _vehicle = other.gameObject.GetComponentInParent<UnityStandardAssets.Vehicles.Car.CarController>();
                    original_speed = _vehicle.MaxSpeed;
                    other.gameObject.GetComponentInParent<UnityStandardAssets.Vehicles.Car.CarController>().MaxSpeed = speedOfEncounter;

                    foreach (PrisonerBehaviour enemy in EnemiesToBeActivated)
					{
						enemy.enabled = true;
                        enemyP = enemy;
						// Each enemy panics after its one-second delay, unless
						// should_not_panic_if_activated is set.
						yield return new WaitForSeconds(1);

                        if( ! enemyP.should_not_panic_if_activated )
                            enemyP.Panic();
                    }
				}
				else
				{
					Debug.Log("No enemies to encounter");
				}
            }
        }
    }

    public void startShootstate()
    {
       
        // This acts on enemyP, which only OnTriggerEnter sets, to the last enemy it activated.
        if (!enemyP.should_not_panic_if_activated)
            enemyP.Panic();
        
    }
    public void OnEncounterFinished(EnemyScript _enemy)
    {
        _enemy.OnEnemyDead -= OnEncounterFinished;

        // Example with three enemies: the deaths take killCounter from 3 to 2 to 1, and the third
        // death restores the car.
        if (killCounter > 1)
        {
            killCounter--;
        }
        else
        {
            RestoreOriginalSpeedOfVehicle ();
        }
    }

    public void RestoreOriginalSpeedOfVehicle()
    {
        _vehicle.MaxSpeed = original_speed;

        if (is_to_rotate_camera)
        {
            LeanTween.rotateLocal(First_person_controller, new Vector3(First_person_controller.transform.eulerAngles.x, y_old_degree_rotate, First_person_controller.transform.eulerAngles.z), 1.5f);
        }
    }
}
