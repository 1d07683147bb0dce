using UnityEngine;

public class TriggerShootingBehaviour : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	void OnTriggerEnter(Collider other)
    {
        PrisonerBehaviour PB =other.GetComponent <PrisonerBehaviour>();
        // Only prisoners with canShoot enter shoot mode, panic, and trigger the MouseLook panic.
        if (PB && PB.canShoot)
        {
            PB.ShootMode = true;
            PB.Panic();
            FindObjectOfType<MouseLook>().TriggerPanic();
        }
    }

	// Update is called once per frame
	void Update () {
		
	}
}
