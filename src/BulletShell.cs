using UnityEngine;

public class BulletShell : MonoBehaviour {

	public float speed;
	public GameObject bulletShell;
	// Use this for initialization
	void Start () {
		// Start overwrites any inspector value for speed with 130.
		speed = 130;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Bullet()
	{
		GameObject temp = Instantiate(bulletShell.transform, transform.position, Quaternion.Euler(0, 90, 0)).gameObject;
		temp.GetComponent<Rigidbody>().AddForce(transform.forward*speed); 
	}
	
}
