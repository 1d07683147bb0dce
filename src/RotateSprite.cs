using UnityEngine;

public class RotateSprite : MonoBehaviour 
{
	private float speed = 90;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Spins about local Z at a fixed 90 degrees per second, one full turn every 4 seconds.
		transform.Rotate(Vector3.forward,speed*Time.deltaTime,Space.Self);
	}
}
