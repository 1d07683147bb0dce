/*
 * Helicopter enemy that circles its target once firing starts, and on death spins and sinks before
 * playing its death sound.
 */
using UnityEngine;
using System.Collections;

public class EnemyCopterScript : EnemyScript
{
	public override void playDeathAnimation()
    {
		Constants.killBonus += Methods.getRandomNumber(17, 20);
		Constants.kill_count_copter++;

		// Death is handled here without the base method. The orbit stops, and over 3 s the copter
		// turns 1080 degrees and moves to y = -10.
		StopCoroutine ("rotateAroundPlayer");
		LeanTween.rotateY (gameObject, 1080, 3);
		LeanTween.moveY (gameObject, -10, 3);

		StartCoroutine ("showParticles");
	}

	IEnumerator showParticles()
	{
				yield return new WaitForSeconds(2);
				Methods.playSound (deathSound);
	}


	public override void OnStartingFire()
	{
		StartCoroutine ("rotateAroundPlayer");
	}

	IEnumerator rotateAroundPlayer()
	{
		while(true)
		{
			// moveSpeed serves as the orbit rate, in degrees per second around world up.
			transform.RotateAround(getTarget().transform.position, Vector3.up, myData.moveSpeed * Time.deltaTime);
			yield return new WaitForEndOfFrame();
		}
	}

	public void onCopterSpawnSAD(EnemyDO pData)
	{
		onSpawn (pData, null);
	}

	public void onCopterSpawnPAB(EnemyDO pData, Transform et)
	{
		onSpawn (pData, et);
	}
}
