using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[System.Serializable]
public class RollABall : MonoBehaviour {
	
	public Vector3 tilt = Vector3.zero;
	public  float speed;
	
	float circ; //circumference 
	Vector3 previousPosition; //Useful for rotating it.
	
	public virtual void Start()
	{
		// Uses the collider's X half-extent as the radius. A sphere 1 unit wide gives a
		// circumference of about 3.14.
		circ = Mathf.PI * 2 * GetComponent<Collider>().bounds.extents.x;
		previousPosition = this.transform.position;	
	}
	
	public virtual void Update()
	{

		// Phone Y tilt drives world -X and phone X drives world Z. tilt.y keeps whatever value the
		// inspector gave it.
		tilt.x = -Input.acceleration.y;
		tilt.z =Input.acceleration.x;
		
		
		GetComponent<Rigidbody>().AddForce(tilt * speed* Time.deltaTime);
	}
	
	public virtual void LateUpdate()
	{
		Vector3 deltaPosition = transform.position - previousPosition; //How much the ball roll
		// Swapping to (z, 0, -x) gives an axis perpendicular to the motion in the ground plane;
		// moving along +X rolls about -Z. Moving half a circumference turns the ball 180 degrees.
		deltaPosition = new Vector3(deltaPosition.z, 0, -deltaPosition.x);
		//Rotate the ball and it will rotate towards that way
		transform.Rotate((deltaPosition / circ) * 360, Space.World);
		previousPosition = transform.position;
		
	}
	
	public virtual void Main(){}
}
