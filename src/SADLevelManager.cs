/*
 * Builds a shuffled spawn order from a level's per-type enemy counts and hands out enemy type ids
 * from it through one shared counter. generateSADEnemyId returns 404 once the order is used up,
 * while generatePABEnemyId wraps back to the start.
 */
using UnityEngine;

public class SADLevelManager
{
	int currentLevel;
	int totalEnemies;
	int[] individualEnemyCount;
	int[] enemySpawnId;
	int spawnIdCounter;
	int TOTAL_ENEMIES_TYPE;

	LevelData levelData;
	public SADLevelManager (LevelData pData)
	{
		levelData = pData;
		
		individualEnemyCount = levelData.enemyCount;	

		totalEnemies = Methods.calculateSum (individualEnemyCount);
		
		TOTAL_ENEMIES_TYPE = (levelData.enemyCount.Length);
		
		shuffleEnemyList ();
	}
	
	public void shuffleEnemyList ()
	{
		// Lays out each type index as many times as its count. For example, counts {2,1} give
		// [0,0,1] before the shuffle.
		enemySpawnId = new int[totalEnemies];
		int l = 0;
		
		for (int i = 0; i < TOTAL_ENEMIES_TYPE; i++) 
		{
			for (int j = 0; j < individualEnemyCount [i]; j++) 
			{
				enemySpawnId[l] = i;
				l++;
			}
		}
		Methods.Shuffle (enemySpawnId);
	}
	
	public int generateSADEnemyId ()
	{
		// 404 means no enemies are left, and the counter stays at the end.
		if(spawnIdCounter == enemySpawnId.Length)
		{
			return 404;
		}
		else
		{
			return enemySpawnId[spawnIdCounter++];
		}
	}

	public int generatePABEnemyId()
	{
		if(spawnIdCounter == enemySpawnId.Length)
		{
			spawnIdCounter = 0;
		}
		
		return enemySpawnId[spawnIdCounter++];
	}
	
	public int getTotalEnemies ()
	{
		return totalEnemies;
	}
	
	public int getCurrentLevel ()
	{
		return currentLevel;
	}

	public EnemyDO getEnemyData(int id)
	{
		return levelData.enemyData[id];
	}
}
