/*
 * Pooled projectile. Fired schedules its removal after timeOut seconds. The first collision spawns
 * a pooled impact effect at the contact point, damages the object it hit, and returns the bullet
 * to the pool.
 */
using UnityEngine;

public class BulletScript : MonoBehaviour
{
	public float damage = 1.0f;
	public bool isFiredByPlayed;
	public float timeOut = 3;
	
	private AudioSource _Audio;
	public GameObject explosionParticle;
	public GameObject explosionParticle_Water;
	
	void Awake()
	{
		_Audio = GetComponent<AudioSource>();
	}
	
	// Use this for initialization
	void Start()
	{
		
	}

	void OnEnable()
	{
	}
	
	void Fired()
	{
		Invoke("KillObject", timeOut);
	}
	
	
	void OnCollisionEnter(Collision target)
	{
		
		ContactPoint contact = target.contacts[0];
		
		//create different muzzles based on what "target" is what the bullet hits.
		Quaternion rot = Quaternion.FromToRotation(Vector3.up, contact.normal);
		
		// Only a collider named Water00 gets the water effect, and only when one is assigned.
		// Everything else falls back to explosionParticle.
		if(target.collider.name.Equals("Water00") && explosionParticle_Water != null)
		{
			GameObject go = PoolingSystem.Instance.InstantiateAPS(explosionParticle_Water.name, contact.point, rot);
			// Unity runs Awake only once per object, so it is sent explicitly to reinitialise a
			// reused pooled instance.
			go.SendMessage("Awake");
		}
		else
		{
			GameObject go = PoolingSystem.Instance.InstantiateAPS(explosionParticle.name, contact.point, rot);
			go.SendMessage("Awake");
		}
		
		// The Player tag is checked first, so a player never takes HealthController damage here.
		if(target.gameObject.CompareTag("Player"))
		{
			target.gameObject.GetComponent<PlayerScript>().DamageHealth(damage);
		}
		else if(target.gameObject.GetComponent<HealthController>())
		{
			target.gameObject.GetComponent<HealthController>().DamageHealth(damage);	
		}
		
		KillObject();
	}
	
	void KillObject()
	{
		// Cancelling stops the pending timeout from calling DestroyAPS a second time after a
		// collision has already removed the bullet.
		CancelInvoke("KillObject");
		PoolingSystem.DestroyAPS(gameObject);
	}
	
}
