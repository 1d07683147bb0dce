/*
 * Rocket infantry enemy built on EnemyScript. When firing starts, it plays the fire animation and
 * keeps turning toward its target. Each shot gives the gun a squash-and-recover scale pulse. On
 * death it adds to the kill bonus and the rocket kill count.
 */
using UnityEngine;
using System.Collections;

public class EnemyCommandoScript : EnemyScript
{
	private const float speed = 200.0f;

	public GameObject gunObject;
	Vector3 baseGunScale;

	public void onRocketSpawnSAD(EnemyDO pData)
	{
		onSpawn (pData, null);
	}

	public void onRocketSpawnPAB(EnemyDO pData, Transform et)
	{
		onSpawn (pData, et);
	}

	public override void OnStartingFire()
	{
		baseGunScale = gunObject.transform.localScale;

		if (animScript != null)
		{
			Debug.Log ("lets fire");
			animScript.playAnim (ANIMSTATES.Infantry.FIRE);
		}

		StartCoroutine("moveHead");
	}

	public override void OnGunFired()
	{
		base.OnGunFired ();

		// The gun is squashed to 70% width and stretched to 130% height, then tweened back over
		// 0.3 s to baseGunScale. OnStartingFire must have stored that scale first.
		gunObject.transform.localScale = new Vector3 (baseGunScale.x * 0.7f, baseGunScale.y * 1.3f, baseGunScale.z);
		LeanTween.scale (gunObject, baseGunScale, 0.3f);
	}


	public override void playDeathAnimation()
    {
		Constants.killBonus += Methods.getRandomNumber (8, 12);
		Constants.kill_count_rocket++;
		if (animScript != null)
		{
			animScript.playAnim (ANIMSTATES.Infantry.DEATH);
		}

		base.playDeathAnimation ();
	}


	IEnumerator moveHead()
	{
		while(true)
		{
			yield return new WaitForEndOfFrame ();

			Quaternion lookAtRotation = Quaternion.LookRotation(getTarget().transform.position - transform.position);
			// Turns at most 200 degrees per second toward the target instead of snapping to it.
			transform.rotation = Quaternion.RotateTowards(transform.rotation, lookAtRotation, speed * Time.deltaTime);
			yield return Methods._sync (this);
		}
	}
}
