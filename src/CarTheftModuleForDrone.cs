/*
 * Runs the same one-shot theft trigger as the helicopter version, but a drone joins the chase.
 * After the enemy swap and car start, when a police car, HoverBoard and NewDroneWayPoint are all
 * set, a coroutine brings the drone up in timed steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Vehicles.Aeroplane;
using UnityStandardAssets.Vehicles.Car;

public class CarTheftModuleForDrone : MonoBehaviour {

    // Private Variables
    private bool is_first_time = true;

    public CarAIControl TheifCar;
    public CarAIControl PoliceCar;
    public Transform NewDroneWayPoint;
    public DroneAIControl HoverBoard;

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
        if (is_first_time && other.gameObject.tag == "enemy") {

            is_first_time = false;
            Thief = other.gameObject;
            gameObject.GetComponent<Collider>().enabled = false;
            // This subscription is made only once, since is_first_time is cleared just above.
            EnemyScript.OnDriverKilled += TheifCar.slowdownCarandStop;

            // play animations and move car after some seconds
            if (CarOwner) {
                car_theft_drama();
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

        // Thief is set by OnTriggerEnter, so CarMove depends on the trigger having fired first.
        Thief.SetActive(false);

        foreach (var go in EnemiesToActivate) {
            go.SetActive(true);
        }

        //Start thief car movement
        TheifCar.isCarOn = true;
        if (PoliceCar) {
            PoliceCar.isCarOn = true;
            if (HoverBoard && NewDroneWayPoint) {
                StartCoroutine(Auto_Fly_Drone());
            }
        }
    }

    /// <summary>
    /// Steps run a tenth of a second apart: physics and the movement script first, then autopilot,
    /// target, AI controller and target reset, and DroneAIControl itself last, about 0.6 seconds
    /// after the coroutine starts.
    /// </summary>
    IEnumerator Auto_Fly_Drone() {
        yield return new WaitForSeconds(0.1f);
        // Turning gravity on and kinematic off hands the drone to the physics engine before its
        // movement script is enabled.
        HoverBoard.GetComponent<Rigidbody>().useGravity = true;
        HoverBoard.GetComponent<Rigidbody>().isKinematic = false;
        HoverBoard.GetComponent<DroneMovementScript>().enabled = true;
        yield return new WaitForSeconds(0.1f);
        HoverBoard.GetComponent<DroneMovementScript>().is_autoPilot = true;
        yield return new WaitForSeconds(0.1f);
        HoverBoard.SetTarget(NewDroneWayPoint);
        yield return new WaitForSeconds(0.1f);
        HoverBoard.GetComponent<MainMenuAIController>().enabled = true;
        yield return new WaitForSeconds(0.1f);
        HoverBoard.GetComponent<MainMenuAIController>().ResetTargets();
        yield return new WaitForSeconds(0.1f);
        HoverBoard.enabled = true;
    }

    /// <summary>
    /// Both Invokes are scheduled at once and timed from this call, so each start time counts from
    /// the trigger, not from the other animation.
    /// </summary>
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
