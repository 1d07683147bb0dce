using UnityEngine;

/// <summary>
/// Trigger volume for a "Vehicle" collider. It enables the bomber's PrisonerBehaviour, then calls
/// Panic one second later.
/// </summary>
public class SuicideBomberTriggerer : MonoBehaviour {

    public float sizeOfGizmo = 1f;
    bool firstTimeEntered;//this is to make sure that once the player has entered the trigger and it caused the bomber to get triggered, it will only run once


    public SuicideBomber _suicideBomber;
    PrisonerBehaviour _pbSuicideBomber;
	// Use this for initialization
	void Start () {
        _pbSuicideBomber = _suicideBomber.GetComponent<PrisonerBehaviour>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}


    void OnTriggerEnter(Collider other)
    {
        if (!firstTimeEntered && other.gameObject.CompareTag("Vehicle"))
        {
            firstTimeEntered = true;
            _pbSuicideBomber.enabled = true;
            // Invoke runs PanicOn after the 1 s delay, on a behaviour that is already enabled.
            Invoke("PanicOn", 1f);
        }
    }


    void PanicOn()
    {
        _pbSuicideBomber.Panic();
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawSphere(transform.position, sizeOfGizmo);

    }
}
