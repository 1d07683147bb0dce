using UnityEngine;

public class RagdollForce : MonoBehaviour {

	public Vector3 startingVelocity = Vector3.zero;
	// Use this for initialization
	void Start () {
		// Every rigidbody on this object and its children gets the same starting velocity.
		Rigidbody[] bodies = this.gameObject.GetComponentsInChildren<Rigidbody>();
		foreach(Rigidbody body in bodies){
			body.velocity = startingVelocity;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
