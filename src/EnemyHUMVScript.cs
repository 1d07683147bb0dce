/*
 * Car-type enemy that forwards both spawn entry points to EnemyScript.onSpawn and plays fireSound
 * after each base gun shot. On death, after the base handling, it adds to killBonus and
 * kill_count_copCar.
 */
using UnityEngine;

public class EnemyHUMVScript : EnemyScript
{
	public void onHUMVSpawnSAD(EnemyDO pData)
	{
		onSpawn (pData, null);
	}
	
	public void onHUMVSpawnPAB(EnemyDO pData, Transform et)
	{
		onSpawn (pData, et);
	}

	public AudioSource fireSound;
	public override void OnGunFired()
	{
		base.OnGunFired ();
		Methods.playSound (fireSound);
	}

	/*when fire state starts*/
	public override void OnStartingFire()
	{
	}

	/*when this unit dies*/
	public override void playDeathAnimation()
    {
		base.playDeathAnimation ();
		Constants.killBonus += Methods.getRandomNumber (10, 16);
		Constants.kill_count_copCar++;
	}

	private const float animZ = 1;
	private const float speed = 200.0f;
}
