using UnityEngine;

public class RotorRotation : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// By default this is 1000 degrees per second about the local back axis, just under three
		// turns a second.
		transform.Rotate (axis,RotorRotationSpeed * Time.deltaTime);
	}
	public float RotorRotationSpeed = 1000;
	public Vector3 axis=Vector3.back;

}
