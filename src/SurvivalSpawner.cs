/*
 * Spawns waves of enemies from game start until game over, growing wave size and the health and
 * speed given to new enemies. Start sets both values to their minimums, Update raises them each
 * interval, and SpawningRoutine applies them at each spawn.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.AI;

public class SurvivalSpawner : MonoBehaviour {
	public GameObject[] EnemyPrefabs;

	public Transform[] Targets;

	public Transform[] SpawnPoints;

	float MinHealth = 15;
	float MaxHealth = 200;
	float CurrentHealth = 0f;


	float TimeInterval =90f;
	float Timer = 0;


	float MinSpeed = 4;
	float MaxSpeed = 6;
	float CurrentSpeed = 0f;


	int TotalIntervals = 10;

	int counter = 0;
	// Use this for initialization
	IEnumerator Start () {


		while (!Constants.BeginPressed)
		{
			yield return new WaitForSeconds(1);
		}

		CurrentSpeed = MinSpeed;
		CurrentHealth = MinHealth;
		StartCoroutine ("SpawningRoutine");
	}
	
	// Update is called once per frame
	void Update () {

		// Timer variable is incremented
		Timer += Time.deltaTime;
		if (Timer > TimeInterval) {
			Timer = 0;
			// Every 90 seconds health rises by (200 - 15) / 10 = 18.5 and speed by (6 - 4) / 10 =
			// 0.2, so both reach 200 and 6 after ten steps, and the clamps hold them there.
			CurrentHealth += ((MaxHealth - MinHealth) / (TotalIntervals));
			CurrentSpeed += ((MaxSpeed - MinSpeed) / (TotalIntervals));

			CurrentHealth = Mathf.Clamp (CurrentHealth, MinHealth, MaxHealth);
			CurrentSpeed = Mathf.Clamp (CurrentSpeed, MinSpeed, MaxSpeed);
		}
	}

		// Coroutine that is used to spawn the enemies
	IEnumerator SpawningRoutine()
	{
		while (!Constants.isGameOver) {

			// Integer division gives wave sizes 1, 1, 2, 2, 3 as counter goes 0, 1, 2, 3, 4.
			for (int i = 0; i < 1 + (counter / 2); i++) {


				int enemyIndex = UnityEngine.Random.Range (0, EnemyPrefabs.Length);
				int spawnPointIndex = UnityEngine.Random.Range (0, SpawnPoints.Length);

				// Position cycles through SpawnPoints 0 to 3 by counter, shifted by up to 15 units
				// either way in x and z; the random spawnPointIndex only picks the target.
				EnemySoldierScript newEnemy = Instantiate (EnemyPrefabs [enemyIndex], new Vector3 (SpawnPoints [counter % 4].position.x + (UnityEngine.Random.Range (0f, 30f) - 15), SpawnPoints [counter % 4].position.y, SpawnPoints [counter % 4].position.z + (UnityEngine.Random.Range (0f, 30f) - 15)), Quaternion.identity).GetComponent<EnemySoldierScript> ();

				newEnemy.target = Targets[spawnPointIndex].gameObject;
				newEnemy.MAX_HEALTH = CurrentHealth;

				// Set the speed of the AI
				newEnemy.GetComponent<NavMeshAgent> ().speed = CurrentSpeed;

				// Start the enemy's behaviour
				StartCoroutine (newEnemy.StartBehaviour ());
			}

			counter++;

			if (counter == 1) {
				yield return new WaitForSeconds (15);
			} else {
				yield return new WaitForSeconds (25);
			}
		}
	}
}
