/*
 * A ScriptableObject asset holding one level's settings, which LevelDataLoader returns by episode
 * and index; the inspector limits the two position fields and startDelay to their Range bounds.
 */
using UnityEngine;
public class LevelData : ScriptableObject {

	public enum UnitType
	{
		Cops,
		Gangsters
	}
	public UnitType unitType;

	public enum MissionType
	{
		StandAndDeliver,
		PointAtoB
	}
	public MissionType missionType;

	[Range(0, 7)]
	public int SADLevelPosition = 0;

	[Range(0, 6)]
	public int PABLevelPosition = 0;
	public int PABStartEnemyCount = 0;
	public int PABEscapeCount = 0;

	[Range(1, 10)]
	public float startDelay;

	public float levelTime;
	public int[] enemyCount;
	public EnemyDO[] enemyData;
}
