using UnityEngine;
using UnityStandardAssets.Vehicles.Aeroplane;

public class HeliFlyModule : MonoBehaviour
{
    public AeroplaneAiControl TheifCar;
    public AeroplaneAiControl PoliceCar;
    public GameObject HeliOwner;

    public GameObject Thief;

    public float HeliOwnerAnimStartTime;
    public float ThiefAnimStartTime;
    bool is_first_time = true;

    public GameObject[] EnemiesToActivate;
    public GameObject[] EnemiesToDeactivate;

    public void Start ()
    {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter (Collider other)
    {

        // Runs once, for the first collider tagged "enemy". Thief is replaced by that object and
        // this trigger is turned off.
        if (is_first_time && other.gameObject.tag == "enemy")
        {
            is_first_time = false;
            Thief = other.gameObject;
            GetComponent<Collider>().enabled = false;
            if(HeliOwner)
            {
                // With an owner set, the scene plays first and the vehicles move after 5 s. Invoke
                // uses method names, so renaming the methods breaks these calls.
                car_theft_drama();
                Invoke("CarMove", 5f);
            }
            else
            {
                CarMove();
            }
            

        }
    }
    /// <summary>
    /// Order: hide the old enemies and the thief, show the new ones, then release the vehicles.
    /// TheifCar is required and PoliceCar is optional.
    /// </summary>
    void CarMove()
    {
        foreach (GameObject g in EnemiesToDeactivate)
        {
            g.SetActive(false);
        }
        Thief.SetActive(false);

        foreach (GameObject g in EnemiesToActivate)
        {
            g.SetActive(true);
        }
        TheifCar.StopHeli = false;
        if (PoliceCar)
        {
            PoliceCar.StopHeli = false;
        }
    }

    void car_theft_drama()
    {
        // Both delays count from the trigger, not from the 5 s move.
        Invoke("thiefAction",ThiefAnimStartTime);
        Invoke("carOwnerAction", HeliOwnerAnimStartTime);

    }

    void thiefAction()
    {
        Thief.GetComponent<ModelAnimatorScript>().playAnim(ANIMATIONSTATES.Infantry.HITPUNCHKICK);
    }
    void carOwnerAction()
    {
        HeliOwner.GetComponent<ModelAnimatorScript>().playAnim(ANIMATIONSTATES.Infantry.HITREACTION);

    }
}
