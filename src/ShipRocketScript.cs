using UnityEngine;

/// <summary>
/// Pooled rocket from PoolHandler.getShipRocket. Once spawned it flies along its forward at
/// movementSpeed and goes back to the pool after lifeTime seconds.
/// </summary>
public class ShipRocketScript : MonoBehaviour
{
	public float movementSpeed = 20f;
	public float lifeTime = 4f;

	private float spawnTime;

	void OnEnable()
	{
		spawnTime = Time.time;
	}

	void Update()
	{
		transform.position += transform.forward * movementSpeed * Time.deltaTime;
		if (Time.time > spawnTime + lifeTime)
		{
			this.Recycle();
		}
	}
}
