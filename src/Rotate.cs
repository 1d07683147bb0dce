using UnityEngine;

public class Rotate : MonoBehaviour {
	// Use this for initialization
	void Start () {	}
	
	// Update is called once per frame
	void FixedUpdate () 
	{
		// Turns about local up at 50 degrees per second. In FixedUpdate, Time.deltaTime gives the
		// fixed step.
		transform.localRotation *= Quaternion.AngleAxis(-50 * Time.deltaTime,Vector3.up);
	}
}
