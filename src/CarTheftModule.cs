/*
 * Runs a one-shot theft scene when an object tagged enemy enters this trigger. That object becomes
 * Thief, and the thief car is hooked to stop when a driver is killed. CarMove then starts the
 * chase, five seconds later after the owner and thief animations when CarOwner is set, or at once
 * when it is not. CarMove swaps the enemy sets, hides the thief, and starts the thief car and, if
 * set, the police car and helicopter.
 */
using UnityEngine;
using UnityStandardAssets.Vehicles.Aeroplane;
using UnityStandardAssets.Vehicles.Car;

public class CarTheftModule : MonoBehaviour {

    // Private Variables
    private bool is_first_time = true;

    public CarAIControl TheifCar;
    public CarAIControl PoliceCar;
    public Transform NewHeliWayPoint;
    public AeroplaneAiControl PoliceHelicopter;
    public GameObject CarOwner;
    public GameObject Thief;
    public float CarOwnerAnimStartTime;
    public float ThiefAnimStartTime;
    public GameObject[] EnemiesToActivate;
    public GameObject[] EnemiesToDeactivate;

    // Use this for initialization
    public void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    void OnTriggerEnter(Collider other) {
        // The flag and the disabled collider together keep the scene from starting twice.
        if (is_first_time && other.gameObject.tag == "enemy") {

            is_first_time = false;
            Thief = other.gameObject;
            gameObject.GetComponent<Collider>().enabled = false;
            EnemyScript.OnDriverKilled += TheifCar.slowdownCarandStop;

            // play animations and move car after some seconds
            if (CarOwner) {
                car_theft_drama();
                // The five seconds is fixed, so an animation start time above 5 makes that
                // animation play after the car has already left.
                Invoke("CarMove", 5);
            }
            else {
                CarMove();
            }

            GetComponent<Collider>().enabled = false;
        }
    }

    void CarMove() {

        // Enemies setting
        foreach (var go in EnemiesToDeactivate) {
            go.SetActive(false);
        }

        Thief.SetActive(false);

        foreach (var go in EnemiesToActivate) {
            go.SetActive(true);
        }

        //Start thief car movement
        TheifCar.isCarOn = true;
        if (PoliceCar) {
            PoliceCar.isCarOn = true;
            // The helicopter is only redirected when a police car is also set.
            if (PoliceHelicopter && NewHeliWayPoint) {
                PoliceHelicopter.SetTarget(NewHeliWayPoint);
                PoliceHelicopter.GetComponent<MainMenuAIController>().ResetTargets();
                PoliceHelicopter.StopHeli = false;
            }
        }
    }

    void car_theft_drama() {
        // Thief animation
        Invoke("thiefAction", ThiefAnimStartTime);

        //Invoke owner animation after its start time
        Invoke("carOwnerAction", CarOwnerAnimStartTime);
    }

    void thiefAction() {
        // Invoke thief animation...
        Thief.GetComponent<ModelAnimatorScript>().playAnim(ANIMATIONSTATES.Infantry.HITPUNCHKICK);
    }

    void carOwnerAction() {

        // Invoke owner animation
        CarOwner.GetComponent<ModelAnimatorScript>().playAnim(ANIMATIONSTATES.Infantry.HITREACTION);

    }



}
