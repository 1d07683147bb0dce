/*
 * Once fire stores the damage, moves the rocket along its forward axis by movementSpeed units per
 * second each frame; getDamage returns that stored value.
 */
using UnityEngine;
using System.Collections;

public class RocketScript : MonoBehaviour {
	
	public float movementSpeed;
	int damage;

	public void fire(int pDamage)
	{
		damage = pDamage;
		StartCoroutine(straightFire());
	}
	
	public int getDamage()
	{
		return damage;
	}
	
	IEnumerator straightFire()
	{
		while (true) 
		{
			yield return new WaitForEndOfFrame();
			this.transform.position += this.transform.forward * movementSpeed * Time.deltaTime;			
			yield return Methods._sync(this);
		}
	}
	
	
}
