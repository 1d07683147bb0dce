using UnityEngine;

[System.Serializable]
public class rotator : MonoBehaviour {
	public float speed;
	public Vector3 direction;
	
	
	/// <summary>
	/// Sets the default speed of 1. A serialized inspector value replaces it.
	/// </summary>
	public rotator()
	{
		speed = 1.0f;
	}
	// Use this for initialization
	public virtual void  Start () {
	
	}
	
	// Update is called once per frame
	public virtual void  Update () 
	{		
		// Degrees per second per axis is direction times speed.
		transform.Rotate (direction * speed * Time.deltaTime);	
	}

	public virtual void  Main (){}
}
