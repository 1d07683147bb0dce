/*
 * Makes a one-time roadside stop when the car tagged SenatorCar enters this trigger. If isStopCar
 * is false, SenatorKiller is activated a frame later and panics after one second. Otherwise the
 * car's NavMeshAgent is halted and disabled, and two seconds later the Senator is tweened to
 * SenatorFinalPosition. SenatorMove then hands the Senator back to navigation and
 * PrisonerBehaviour, and activates the killer. first_time is cleared before any yield, so entries
 * during the waits are ignored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;
public class SenatorEntry : MonoBehaviour
{

	public GameObject Senator;
	public GameObject SenatorKiller;
	public Transform SenatorFinalPosition;
	bool first_time = true;
	public Rotation[] Tyres;
	public bool isStopCar=true;

	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
	}

	IEnumerator OnTriggerEnter (Collider other)
	{
		if (other.tag == "SenatorCar" && first_time) {
			first_time = false;
			if (!isStopCar) {
				yield return null;
				SenatorKiller.SetActive (true);
				Invoke ("panicKiller", 1f);
			} else {
				other.gameObject.GetComponent<UnityEngine.AI.NavMeshAgent> ().speed = 0f;
				other.gameObject.GetComponent<UnityEngine.AI.NavMeshAgent> ().enabled = false;

				yield return new WaitForSeconds (2f);

				LeanTween.move (Senator.gameObject, SenatorFinalPosition.transform.position, 1f).setOnComplete (SenatorMove);
			}

		}


	}

	public void SenatorMove ()
	{
		Senator.GetComponent<UnityEngine.AI.NavMeshAgent> ().enabled = true;

		Senator.GetComponent<PrisonerBehaviour> ().enabled = true;
		SenatorKiller.SetActive (true);

		// Invoke finds panicKiller by its name string, so renaming that method silently stops the
		// panic.
		Invoke ("panicKiller", 1f);
	}

	void panicKiller ()
	{
		SenatorKiller.GetComponent<PrisonerBehaviour> ().Panic ();
	}
}
