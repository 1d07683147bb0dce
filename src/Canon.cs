/*
 * Spawns pooled bullets from a given transform, either as one delayed shot or in a repeating
 * coroutine. setFire stores the spawn transform; player cannons then schedule a single Fire after
 * startDelay, others start continuousFire, which fires every rateOfFire seconds until stopCPUFire.
 * Fire chooses straight or target-following shots from mBulletPattern, and getBullet takes each
 * bullet from the pool that Start creates.
 */
using System.Collections;
using UnityEngine;

public class Canon : MonoBehaviour
{
	public bool isFiredByPlayer = true;

	public float rateOfFire = 0.25f;

	public float angleOfFire = 90f;

	public int numberOfBullets = 2;

	public Bullet bulletPrefab;

	public float bulletSpeed = 10f;

	public float startDelay = 1f;

	public float followShotTolerance = 2f;

	public bool isPlayerBullet = true;

	public Constants.Bullet_Pattern mBulletPattern;

	public bool isTriggerOn;

	private Transform BulletTransform;

	public float mBulletDamage;

	private bool isFiring;

	private void Start()
	{
		if (this.isFiredByPlayer)
		{
			// Player damage comes from PreferenceManager for the selected gun; other cannons keep
			// the serialized mBulletDamage.
			this.setBulletDamage();
		}
		if (this.isTriggerOn)
		{
			this.triggerOn();
		}
		ObjectPool.CreatePool<Bullet>(this.bulletPrefab);
	}

	private void Update()
	{
	}

	public void triggerOn()
	{
		this.isTriggerOn = true;
		if (!this.isFiring)
		{
			this.isFiring = true;
		}
	}

	public void triggerOff()
	{
		this.isTriggerOn = false;
	}

	/// <summary>
	/// getBullet reads this transform's position and rotation, so setFire has to run before any
	/// shot.
	/// </summary>
	public void setFire(Transform posTransform)
	{
		this.BulletTransform = posTransform;

		if (this.isFiredByPlayer)
		{
			base.Invoke("Fire", this.startDelay);
			return;
		}
		// Started by name so stopCPUFire can stop it with StopCoroutine(string).
		base.StartCoroutine("continuousFire", this.startDelay);
	}

    public void stopCPUFire()
    {
        StopCoroutine("continuousFire");
    }


    private void Fire()
	{
		if (!base.gameObject.activeSelf)
		{
			return;
		}
		// Any other pattern fires nothing.
		switch (this.mBulletPattern)
		{
		case Constants.Bullet_Pattern.STRAIGHT:
			this.straightFire();
			break;
		case Constants.Bullet_Pattern.FOLLOW:
			this.followFire();
			break;
		}
		if (this.isTriggerOn)
		{
			return;
		}
		this.isFiring = false;
	}

	private IEnumerator continuousFire(float delay)
	{
		yield return new WaitForSeconds(delay);
		do
		{
			this.Fire();
			yield return new WaitForSeconds(this.rateOfFire);
		}
		while (true);
	}

	private void straightFire()
	{
		Bullet bullet = this.getBullet();
		bullet.shootSpeed = this.bulletSpeed;
		bullet.fire();
	}

	private void followFire()
	{
		GameObject target;
		if (this.isFiredByPlayer)
		{
			target = GameObject.FindGameObjectWithTag("enemy");
			// With no enemy-tagged object the shot is skipped and no bullet is spawned.
			if (target == null)
			{
				return;
			}
		}
		else
		{
			target = GameObject.FindGameObjectWithTag("Player").gameObject;
		}
		Bullet bullet = this.getBullet();
		bullet.shootSpeed = this.bulletSpeed;
		bullet.startFollowShot(target, this.bulletSpeed, this.followShotTolerance);
	}

	private Bullet getBullet()
	{
		Bullet bullet = ObjectPoolExtensions.Spawn<Bullet>(this.bulletPrefab, this.BulletTransform.position, this.BulletTransform.rotation);
		bullet.onSpawn(this.isPlayerBullet, this.mBulletDamage);
		return bullet;
	}

	private void setBulletDamage()
	{
		this.mBulletDamage = PreferenceManager.getAirGunAttack(Constants.currentSelectedGunAttack);
	}
}
