using UnityEngine;

/// <summary>
/// Pooled projectile. It flies along its forward at shootSpeed from the moment it is spawned, or
/// homes on a target after startFollowShot, and is recycled on a hit or after lifeTime seconds.
/// </summary>
public class Bullet : MonoBehaviour
{
	public float shootSpeed = 10f;
	public float lifeTime = 5f;
	public Explosion explosionPrefab;

	private bool isPlayerBullet = true;
	private float damage;
	private float spawnTime;
	private GameObject followTarget;
	private float followTolerance;

	void OnEnable()
	{
		spawnTime = Time.time;
		followTarget = null;
	}

	/// <summary>
	/// Sets the side that fired the bullet and the damage it deals.
	/// </summary>
	public void onSpawn(bool pIsPlayerBullet, float pDamage)
	{
		isPlayerBullet = pIsPlayerBullet;
		damage = pDamage;
		spawnTime = Time.time;
		followTarget = null;
	}

	/// <summary>
	/// Straight shot along the bullet's forward.
	/// </summary>
	public void fire()
	{
		followTarget = null;
		spawnTime = Time.time;
	}

	/// <summary>
	/// Homing shot: the bullet turns toward the target every frame and hits it once within
	/// tolerance units.
	/// </summary>
	public void startFollowShot(GameObject target, float speed, float tolerance)
	{
		shootSpeed = speed;
		followTarget = target;
		followTolerance = tolerance;
		spawnTime = Time.time;
	}

	void Update()
	{
		if (followTarget != null && followTarget.activeInHierarchy)
		{
			Vector3 toTarget = followTarget.transform.position - transform.position;
			if (toTarget.magnitude <= followTolerance)
			{
				hit(followTarget);
				return;
			}
			transform.rotation = Quaternion.LookRotation(toTarget);
		}
		transform.position += transform.forward * shootSpeed * Time.deltaTime;
		if (Time.time > spawnTime + lifeTime)
		{
			this.Recycle();
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag.Equals(isPlayerBullet ? "enemy" : "Player"))
		{
			hit(other.gameObject);
		}
	}

	/// <summary>
	/// Player bullets damage an EnemyScript, enemy bullets the PlayerScript; then the explosion
	/// spawns where the bullet is and the bullet goes back to its pool.
	/// </summary>
	private void hit(GameObject target)
	{
		if (isPlayerBullet)
		{
			EnemyScript enemy = target.GetComponent<EnemyScript>();
			if (enemy)
			{
				enemy.setDamage(damage, transform.position);
			}
		}
		else
		{
			PlayerScript player = target.GetComponent<PlayerScript>();
			if (player)
			{
				player.setDamage(damage);
			}
		}
		if (explosionPrefab)
		{
			explosionPrefab.Spawn(transform.position);
		}
		followTarget = null;
		this.Recycle();
	}
}
