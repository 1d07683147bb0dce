using UnityEngine;

public class RotationAnimScript : MonoBehaviour 
{
	// Use this for initialization
	void Awake () 
	{
		// Turns once around Y every 2 seconds, forever. Loop clamp restarts each cycle from the
		// start.
		LeanTween.rotateY(this.gameObject,360,2).setLoopClamp ();
	}
}
