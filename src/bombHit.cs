using UnityEngine;

public class bombHit : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnTriggerEnter(Collider other)
	{
		// The sound plays for every collider that enters, before the enemy check.
		GetComponent<AudioSource>().Play ();
		if(other.gameObject.tag == "enemy")
		{
			if(other.gameObject.GetComponent<DamageManager>())
			{
				other.gameObject.GetComponent<DamageManager>().ApplyDamage(1000, this.transform.position, 0);
			}
		}
	}
}
