/*
 * Works out a level's enemy mix from its level number: soldier, tank, copter and commando counts,
 * squad counts, health per type, and whether it is a boss level. Either constructor sets the level
 * and runs calculateEnemyAttackStrategy, which ends by calling calculateEnemyHealth. The
 * constructor then totals the enemies and sets the boss flag. During play, generateEnemySpawnId
 * takes from the remaining counters and lowers them. loadNextLevel only moves the number forward,
 * so a new instance is needed to recompute everything else.
 */
using UnityEngine;

public class LevelManager {

	public int mCurrentLevel = 1;
	/// <summary>
	/// Type ids returned by generateEnemySpawnId and read by getEnemyHealth. Per the strategy
	/// comments, 1 is soldier, 2 tank, 3 copter and 4 commando; squads use -1.
	/// </summary>
	const int ENEMY_T1 = 1;
	const int ENEMY_T2 = 2;
	const int ENEMY_T3 = 3;
	const int ENEMY_T4 = 4;
	const int ENEMY_BOSS = 5;
	private float mTotalEnemyUnits;
	/// <summary>
	/// Counters of units still to spawn, kept as floats so they divide into probability bands. They
	/// start at 0 and are only raised once a level threshold is passed.
	/// </summary>
	private float mEnemyUnitsT1;
	private float mEnemyUnitsT2;
	private float mEnemyUnitsT3;
	private float mEnemyUnitsT4;
	private float mEnemyRangeT1;
	private float mEnemyRangeT2;
	private float mEnemyRangeT3;
	private float mEnemyRangeT4;
	private float mEnemySquadRange;
	private float mHealthT1;
	private float mHealthT2;
	private float mHealthT3;
	private float mHealthT4;
	private float mHealthBoss;
	/// <summary>
	/// mTotalSquads counts squad spawns still left. mSquadSize is the number of members per squad
	/// and the length of mSquadArray.
	/// </summary>
	private int mTotalSquads;
	private int mSquadSize;
	private int mSquadsT1;
	private int mSquadsT2;
	private int mSquadsT3;
	private int mSquadsT4;
	private int[] mSquadArray;
	private int mCurrentLevelTotalEnemies;
	private bool mBossStatus;

	public LevelManager(){
		mCurrentLevel = PreferenceManager.getLevelNumber();
		calculateEnemyAttackStrategy();
		// Each squad counts as one unit in mTotalEnemyUnits but spawns mSquadSize members. At
		// level 1 that is 27 units with 1 squad of 5, so 27 - 1 + 5 = 31.
		mCurrentLevelTotalEnemies = (int) (mTotalEnemyUnits - mTotalSquads + (mTotalSquads * mSquadSize));
		if (mCurrentLevel % 10 == 0) {
			mBossStatus = true;
		}
		else {
			mBossStatus = false;
		}
	}

	public LevelManager(int levelNumber){
		mCurrentLevel = levelNumber;
		calculateEnemyAttackStrategy();
		mCurrentLevelTotalEnemies = (int)(mTotalEnemyUnits - mTotalSquads + (mTotalSquads * mSquadSize));
		if (mCurrentLevel % 10 == 0) {
			mBossStatus = true;
		}
		else {
			mBossStatus = false;
		}
		Debug.Log(mCurrentLevelTotalEnemies);
	}

	//========================= Public getters =======================

	public float getEnemySoldierCount(){

		return mEnemyUnitsT1;
	}

	public float getEnemyCommandoCount(){

		return mEnemyUnitsT4;
	}

	public float getEnemyTankCount(){

		return mEnemyUnitsT2;
	}

	public float getEnemyCopterCount(){

		return mEnemyUnitsT3;	
	}

	//======================================================================

	void airshooterEnemyStrategy(){
		
	}

	/// <summary>
	/// Soldiers cycle from 26 to 30 every five levels. Tanks appear after the 5th level of each
	/// hundred, copters after level 10 and commandos after level 15. Level 16 gives 26 soldiers, 5
	/// tanks, 2 copters and 1 commando.
	/// </summary>
	void calculateEnemyAttackStrategy(){
		int reducedLevelCount = mCurrentLevel % 100;  // This reduced level count resets every 100 levels
		mEnemyUnitsT1 = ((mCurrentLevel - 1) % 5) + 26; 		//SOLDIER
		mSquadsT1 =(int) (5.0f + Mathf.Floor (reducedLevelCount / 20));
		if (reducedLevelCount > 5)
			mEnemyUnitsT2 = ((mCurrentLevel - 1) % 5) + 5; 	//TANK
		else if (reducedLevelCount > 10)
			mEnemyUnitsT2 = 2;
		if (mCurrentLevel > 10)
			mEnemyUnitsT3 = ((mCurrentLevel - 1) % 5) + 2; 	//COPTER
		if (mCurrentLevel > 15) {					//COMMANDOS
			mEnemyUnitsT4 = ((mCurrentLevel - 1) % 5) + 1 ;
			mSquadsT4 =(int) (2.0f + Mathf.Floor (reducedLevelCount / 20));
		}
		 
		//calculate squadsize according to the level
		mSquadSize = mSquadsT1 + mSquadsT2 + mSquadsT3 + mSquadsT4;
		// Only the soldier and commando member counts are set, so the array holds type-1 entries
		// followed by type-4 entries. Level 16 gives [1,1,1,1,1,4,4].
		mSquadArray = new int[mSquadSize];
		for (int i = 0; i < mSquadsT1; i++)
			mSquadArray [i] = ENEMY_T1;
		for (int i = mSquadsT1; i < mSquadsT1 + mSquadsT2; i++)
			mSquadArray [i] = ENEMY_T2;
		for (int i = mSquadsT1 + mSquadsT2; i < mSquadsT1 + mSquadsT2 + mSquadsT3; i++)
			mSquadArray [i] = ENEMY_T3;
		for (int i = mSquadsT1 + mSquadsT2 + mSquadsT3; i < mSquadsT1 + mSquadsT2 + mSquadsT3 + mSquadsT4; i++)
			mSquadArray [i] = ENEMY_T4;
		//calculate total number of squads for the level
		if (mCurrentLevel > 1)
			mTotalSquads = 2 + ((reducedLevelCount % 20) / 5) ;
		else
			mTotalSquads = 1 + ((reducedLevelCount % 20) / 5) ;
		
		// Squads count as single units here. Level 16 has 2 + (16 % 20) / 5 = 5 squads, so the
		// total is 26 + 5 + 2 + 1 + 5 = 39.
		mTotalEnemyUnits = mEnemyUnitsT1 + mEnemyUnitsT2 + mEnemyUnitsT3 + mEnemyUnitsT4 + mTotalSquads;
		calculateEnemyHealth ();
	}


	/// <summary>
	/// Each type's base health grows 1% per level past the level where that type first appears. A
	/// loop with a negative count does nothing, so at level 7 tanks have 100 * 1.01^2 = 102.01 and
	/// copters stay at 80.
	/// </summary>
	void calculateEnemyHealth(){
		mHealthT1 = 10 ;
		for (int i = 0; i < mCurrentLevel; i++)
			mHealthT1 = mHealthT1 * 1.01f;
		mHealthT2 = 100;
		for (int i = 0; i < mCurrentLevel - 5; i++)
			mHealthT2 = mHealthT2 * 1.01f;
		mHealthT3 = 80 ;
		for (int i = 0; i < mCurrentLevel - 10; i++)
			mHealthT3 = mHealthT3 * 1.01f;
		mHealthT4 =  200;
		for (int i = 0; i < mCurrentLevel - 15; i++)
			mHealthT4 = mHealthT4 * 1.01f;
		mHealthBoss = 400 + (mCurrentLevel/10) * 100;
	}

	/// <summary>
	/// Splits 0 to 1000 into bands sized by each type's share of the remaining units, draws a
	/// number and lowers the matching counter. At a fresh level 16 the bands end at 666.7, 794.9,
	/// 846.2, 871.8 and 1000, so a draw of 700 gives a tank. A draw equal to a band edge returns 0
	/// and lowers nothing.
	/// </summary>
	public int generateEnemySpawnId(){
		int id = 0;
		mTotalEnemyUnits = mEnemyUnitsT1 + mEnemyUnitsT2 + mEnemyUnitsT3 + mEnemyUnitsT4 + mTotalSquads;
		if (mTotalEnemyUnits > 0) {
			if (mCurrentLevel > 1) {
				int randomNo = Methods.getRandomNumber (1000);
				mEnemyRangeT1 = mEnemyUnitsT1 / mTotalEnemyUnits * 1000;
				mEnemyRangeT2 = mEnemyRangeT1 + mEnemyUnitsT2 / mTotalEnemyUnits * 1000;
				mEnemyRangeT3 = mEnemyRangeT2 + mEnemyUnitsT3 / mTotalEnemyUnits * 1000;
				mEnemyRangeT4 = mEnemyRangeT3 + mEnemyUnitsT4 / mTotalEnemyUnits * 1000;
				mEnemySquadRange = mEnemyRangeT4 + mTotalSquads / mTotalEnemyUnits * 1000;
				Debug.Log (randomNo);
				Debug.Log ("T1 " + mEnemyRangeT1 + " T2 " + mEnemyRangeT2 + " T3 " + mEnemyRangeT3 + " T4 " + mEnemyRangeT4);
				if (randomNo < mEnemyRangeT1) {
					id = ENEMY_T1;
					mEnemyUnitsT1 = mEnemyUnitsT1 - 1;
				} else if (randomNo > mEnemyRangeT1 && randomNo < mEnemyRangeT2) {
					id = ENEMY_T2;
					mEnemyUnitsT2 = mEnemyUnitsT2 - 1;
				} else if (randomNo > mEnemyRangeT2 && randomNo < mEnemyRangeT3) {
					id = ENEMY_T3;
					mEnemyUnitsT3 = mEnemyUnitsT3 - 1; 
				} else if (randomNo > mEnemyRangeT3 && randomNo < mEnemyRangeT4) {
					id = ENEMY_T4; 
					mEnemyUnitsT4 = mEnemyUnitsT4 - 1;
				} else {
					if (randomNo > mEnemyRangeT4 && randomNo < mEnemySquadRange) {
						id = -1;
						mTotalSquads = mTotalSquads - 1;
					}
				} 
			} else {
				// Level 1 uses a fixed order instead: soldiers until 5 remain, then squads, then
				// tanks, copters and commandos, then the last soldiers. With 26 soldiers and 1
				// squad, that is 21 soldiers, the squad, then 5 soldiers.
				if (mEnemyUnitsT1 > 5) {
					id = ENEMY_T1;
					mEnemyUnitsT1 -- ;
				} else if (mTotalSquads > 0) {
					id = -1;
					mTotalSquads -- ;
				} else if (mEnemyUnitsT2 > 0) {
					id = ENEMY_T2;
					mEnemyUnitsT2 -- ;
				} else if (mEnemyUnitsT3 > 0) {
					id = ENEMY_T3;
					mEnemyUnitsT3 --;
				} else if (mEnemyUnitsT4 > 0) {
					id = ENEMY_T4;
					mEnemyUnitsT4 --;
				} else {
					id = ENEMY_T1;
					mEnemyUnitsT1 --;
				}
			}
		}
		else {
			id = 0;
		}
		return id;
	}

	/// <summary>
	/// Ids outside 1 to 5, including the squad id -1, give 0.
	/// </summary>
	public float getEnemyHealth(int pEnemyType){
		switch (pEnemyType) {
		case ENEMY_T1: 	
			return mHealthT1;
		case ENEMY_T2: 	
			return mHealthT2;
		case ENEMY_T3: 	
			return mHealthT3;
		case ENEMY_T4: 	
			return mHealthT4;
		case ENEMY_BOSS:
			return mHealthBoss;
		}
		return 0;
	}

	/// <summary>
	/// The bonus starts at 2, adds 2 at 70% health or more and adds 4 on a boss level, so it ranges
	/// from 2 to 8.
	/// </summary>
	public int calculateStagebonus(float healthPercent){
		int stagebonus = 2;
		//For getting at least 70% health
		if(healthPercent >= 70.0f)
			stagebonus = stagebonus +2;
		//For boss stage kill
		if (getBossStatus ())
			stagebonus = stagebonus +4;
		return stagebonus;
	}

	public int calculateStageCompletionCash(){
		float randomFactor = (Methods.getRandomNumber(500,700))/1000.0f;
		float kill_count =  Constants.kill_count_copter * getEnemyHealth(ENEMY_T3) +
							Constants.kill_count_tank * getEnemyHealth(ENEMY_T2) +
							Constants.kill_count_soldier * getEnemyHealth(ENEMY_T1) ;
		// The cast drops the fraction. The boss bonus equals the boss health, for example 500 at
		// level 10.
		int cash = (int)(randomFactor * kill_count);
		if (getBossStatus ()) 
			cash = cash + (int)getEnemyHealth(ENEMY_BOSS);
		return cash;
	}

	public int[] getEnemySquad(){
		return mSquadArray;
	}

	// Update the level to our new level
	public void loadNextLevel(){
		// Only the number changes and is saved. Counts, health and boss status keep their earlier
		// values.
		mCurrentLevel ++;
		PreferenceManager.setLevelNumber (mCurrentLevel);
	}

	public int getCurrentLevel ()
	{
		return mCurrentLevel;
	}

	public void setCurrentLevel (int mCurrentLevel)
	{
		this.mCurrentLevel = mCurrentLevel;
	}

	public int getCurrentLevelTotalEnemies ()
	{
		return mCurrentLevelTotalEnemies;
	}

	public void setCurrentLevelTotalEnemies (int mCurrentLevelTotalEnemies)
	{
		this.mCurrentLevelTotalEnemies = mCurrentLevelTotalEnemies;
	}

	public bool getBossStatus ()
	{
		return mBossStatus;
	}

	public void setBossStatus (bool mBossStatus)
	{
		this.mBossStatus = mBossStatus;
	}

	public float getTotalEnemyUnits ()
	{
		return mTotalEnemyUnits;
	}

	public void setTotalEnemyUnits (float mTotalEnemyUnits)
	{
		this.mTotalEnemyUnits = mTotalEnemyUnits;
	}
}
