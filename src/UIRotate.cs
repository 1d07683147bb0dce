using UnityEngine;

public class UIRotate : MonoBehaviour {
	public float speed = 10;

	// Update is called once per frame
	void Update () {

		// Turns speed degrees per second about local Z, and stops while Time.timeScale is 0.
		transform.Rotate (0,0,speed* Time.deltaTime );
	}
}
