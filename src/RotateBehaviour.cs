/*
 * Spins the object each frame by RotationAmount degrees per second around each axis.
 */
using UnityEngine;

public class RotateBehaviour : MonoBehaviour {
	public Vector3 RotationAmount=Vector3.zero;
	
	void Start () {
	}
	
	void Update () {
		transform.Rotate (RotationAmount * Time.deltaTime);	

	}
}
