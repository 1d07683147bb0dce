using UnityEngine;

/// <summary>
/// Script shows how to add the rotating movement
/// </summary>
public class Rotation : MonoBehaviour {

	public Vector3 RotationVector=Vector3.zero;
	public float Speed=1f; //Set the value from Editor
	public bool LocalSpace=false;
	private Space ReferenceFrame = Space.World;

	void Start ()
	{
		// The frame is chosen once here, so changing LocalSpace after Start has no effect.
		if(LocalSpace)
			ReferenceFrame = Space.Self;
	}
	
	void Update ()
	{
		// Degrees per second is RotationVector times Speed. For example, (0,90,0) with Speed 2
		// turns 180 degrees each second.
		transform.Rotate (RotationVector * Speed * Time.deltaTime, ReferenceFrame);	

	}
}
