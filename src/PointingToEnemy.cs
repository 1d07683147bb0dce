/*
 * Turns this object each frame toward the object found with tag ModeSwitch at Start, easing the
 * rotation in rather than snapping to it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PointingToEnemy : MonoBehaviour {

	public float speed = 1.0f;
	private GameObject TargetObject;


	// Use this for initialization
	void Start () {
		TargetObject = GameObject.FindGameObjectWithTag ("ModeSwitch");
	}

	IEnumerator  UpdateArrowColor ()
	{
		while (gameObject.activeSelf) {
			this.gameObject.GetComponentInChildren<Renderer> ().material.color = Color.red;
			yield return new WaitForSeconds (1.0f);
		}

	}


	// Update is called once per frame
	void Update () {

		Quaternion goalRot = Quaternion.LookRotation (TargetObject.transform.position - transform.position);  
		// Using speed * deltaTime as the Slerp fraction closes that share of the remaining angle
		// each frame, so turning slows near the goal. At speed 1 and 60 fps, that is about 1.7
		// percent of the gap per frame.
		transform.rotation = Quaternion.Slerp (transform.rotation, goalRot, speed * Time.deltaTime);  
		
	}


}
