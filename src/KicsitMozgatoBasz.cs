/*
 * Makes the object drift slowly along its local x and z axes and snaps each world axis back to its
 * Start value once it passes a small limit.
 */
using UnityEngine;

[System.Serializable]
public class KicsitMozgatoBasz : MonoBehaviour {

 
	public float curX;
	public float curZ;
	// Use this for initialization
	public  virtual void  Start (){
		curX = transform.position.x;
		curZ = transform.position.z;
	}
	
	// Update is called once per frame
	public  virtual void  Update (){
		transform.Translate (0.01f * Time.deltaTime, 0, 0.01f * Time.deltaTime);
		// At 0.01 units per second of game time, x reaches the 0.01 limit in about one second.
		if (transform.position.x > curX + 0.01f)
		{
			Vector3 temp;
			temp = transform.position;
			temp.x = curX;
			transform.position = temp;
		}
		if (transform.position.z > curZ + 0.007f)
		{
			Vector3 temp;
			temp = transform.position;
			temp.z = curZ;
			transform.position = temp;
		}
	}
	
	public  virtual void  Main (){
	}
}
