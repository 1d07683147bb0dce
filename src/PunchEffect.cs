using UnityEngine;

public class PunchEffect : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// A hit from an EnemyHands collider deals 1 damage to the parent enemy.
	/// </summary>
	void OnCollisionEnter(Collision other)
	{
			if(other.collider.CompareTag("EnemyHands"))
			{
				EnemyScript enemy = GetComponentInParent<EnemyScript>();
				enemy.setDamage(1, transform.forward, false);
			}
	}
}
