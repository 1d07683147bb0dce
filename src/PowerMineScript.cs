/*
 * Places rings of mines around the player, with the ring count set by the saved mine level.
 * mineInit reads that level, picks 1, 3 or 5 rows, and builds a rows-by-15 slot grid plus the
 * angle step. deployMines spawns mines only into empty slots and marks them filled. The
 * OnMineRecycled subscription clears a slot when its mine is recycled, so the next deploy fills
 * only the gaps. resetPower recycles every active mine it planted, then rebuilds this state.
 */
using UnityEngine;
using System.Collections.Generic;

public class PowerMineScript : MonoBehaviour {

	private const int TOTAL_MINES = 15; //total mines of each row
	
	private float MINE_RADIUS = 10f;	//minimum distance between player and first row of mines
	private const float MINE_DEFAULT_RADIUS = 10f;

	public MineItemScript minePrefab;	//actual mine prefab
	
	public GameObject player;
	
	private int minePowerLevel = 1; 
	private int rows = 1;
	private bool[,] minesStatus ;

	
	private float angleStep = 0;
	private float mpX = 0f;
	private float mpZ = 0f;
	private const float MINE_POS_STEP = 3f;
	private const float BASE_MINE_DAMAGE = 12f;
	private const float MINE_DAMAGE_STEP = 6f;

	private List<MineItemScript> plantedMinesList;

	void OnEnable(){
		MineItemScript.OnMineRecycled+=onMineDestroyed;

	}

	void OnDisable(){
		MineItemScript.OnMineRecycled-=onMineDestroyed;
	}

	// Use this for initialization
	void Start () {
		mineInit ();
		// mineInit must run first so rows reflects the saved level when the pool is sized; for
		// example, 3 rows gives 45.
		ObjectPool.CreatePool<MineItemScript>(minePrefab, rows * TOTAL_MINES);
	}
	
	public void deployMines()
	{
		float angle = 0; 
		Vector3 playerPos=player.transform.position;
		MINE_RADIUS = MINE_DEFAULT_RADIUS;
		float mineDamage = BASE_MINE_DAMAGE;
		for(int row=0;row<rows;row++)
		{
			for(int col=0;col<TOTAL_MINES;col++)
			{
				if(!minesStatus[row,col])	//only instatiate mines if mine is dead
				{
					
					minesStatus[row,col]=true;
					float radianAngle = angle* Mathf.Deg2Rad;
					// Places the mine at polar coordinates around the player. At radius 10 and 24
					// degrees, it sits about 9.14 along x and 4.07 along z from the player.
					mpX = playerPos.x + MINE_RADIUS*Mathf.Cos(radianAngle);
					mpZ = playerPos.z + MINE_RADIUS*Mathf.Sin(radianAngle);
					Vector3 positionVector = new Vector3(mpX,playerPos.y,mpZ);

					MineItemScript childMine = ObjectPool.Spawn<MineItemScript>(minePrefab);
					// Damage is the row base plus the level: row 0 gets 12 plus level, and row 1
					// gets 18 plus level.
					childMine.onSpawn(row, col, mineDamage + minePowerLevel,positionVector);	
					
					plantedMinesList.Add(childMine);
				}
				
				// The angle advances even for filled slots, so a refilled mine lands back in its
				// original place.
				angle+=angleStep;

			}
			mineDamage+=MINE_DAMAGE_STEP;

			// After a full ring the angle is 360, and half a step more staggers the next ring.
			// With a 24-degree step, the next ring starts at 12 degrees, between the mines inside
			// it.
			angle+= angleStep/2; //for offsetting

			
			// Each outer ring sits 3 units further out, giving radii of 10, 13 and 16 for three
			// rows.
			MINE_RADIUS+=MINE_POS_STEP;


		}
	}

	public void resetPower()
	{
		for(int  i =0; i <plantedMinesList.Count ; i++)
		{

			if (plantedMinesList[i].gameObject!=null && plantedMinesList[i].gameObject.activeSelf) {
				Debug.Log	("simple recycle");

				plantedMinesList [i].onSimpleRecycle ();

			}
		}

		mineInit ();
	}

	private void mineInit()
	{
		plantedMinesList= new List<MineItemScript>();
		minePowerLevel = PreferenceManager.getMinesLevel();
		
		if(minePowerLevel >= Constants.LV_AIRSTRIKE_3)
			rows = 5;		//launch extra missiles
		else  if(minePowerLevel >= Constants.LV_AIRSTRIKE_2)
			rows = 3;		//launch extra missiles
		else
			rows = 1;

		minesStatus = new bool[rows,TOTAL_MINES];
		// This is integer division: 360/15 is exactly 24, but a mine count that does not divide
		// 360 would truncate the step.
		angleStep = 360/TOTAL_MINES;
	}
	
	private void onMineDestroyed(int row,int col)
	{
		// Frees the slot so the next deployMines spawns a new mine at that position.
		minesStatus[row,col]=false;
	}
}
