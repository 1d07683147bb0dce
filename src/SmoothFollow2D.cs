/*
 * Moves this object's x and y toward the target's each frame with Mathf.SmoothDamp over
 * smoothTime, leaving z unchanged; velocity keeps each axis's speed between frames.
 */
using UnityEngine;

[System.Serializable]
public class SmoothFollow2D : MonoBehaviour {

	public Transform target;
	public float smoothTime = 0.3f;
	
	private Transform thisTransform;
	private Vector2 velocity;
	

	// Use this for initialization
	public virtual void Start () {
	
		// Update relies on this cached transform, so a subclass overriding Start has to call this
		// version.
		thisTransform = transform;
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
		float newXpos,newYpos;
		Vector3 newPosition, oldPosition;
		
		newXpos= Mathf.SmoothDamp(thisTransform.position.x, target.position.x, ref  velocity.x,smoothTime);
		oldPosition = thisTransform.position;
		oldPosition.x = newXpos;
		newPosition = oldPosition;
		thisTransform.position = newPosition;
		
		//the y allign
		newYpos= Mathf.SmoothDamp(thisTransform.position.y, target.position.y, ref velocity.y,smoothTime);
		oldPosition = thisTransform.position;
		oldPosition.y=newYpos;
		newPosition = oldPosition;
		thisTransform.position = newPosition;
		 
	}
	
	public virtual void Main () {
	
	}
}
