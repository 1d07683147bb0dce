using UnityEngine;

/// <summary>
/// On each enemy template in WaveManager's SpawnerList; WaveManager spawns copies of it. A copy
/// places itself at a random point within radius of spawnPoint, when one is set.
/// </summary>
public class Spawner : MonoBehaviour
{
	public Transform spawnPoint;
	public float radius = 5f;

	void Start()
	{
		if (spawnPoint)
		{
			Vector3 offset = Random.insideUnitSphere * radius;
			offset.y = 0f;
			transform.position = spawnPoint.position + offset;
		}
	}
}
