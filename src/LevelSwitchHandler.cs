/*
 * Places the player at the start point for the mission type, then starts movement and enemy
 * spawning. It also handles level completion and the continue button through static events,
 * attaching its handlers while enabled and detaching them on disable. setStartingPosition must run
 * before startMovement or onContinuePressed, because both use the start point it stores.
 */
using UnityEngine;

public class LevelSwitchHandler : MonoBehaviour {

	public PlayerScript player;
	public HudScript hud;
	public Transform[] SADstartingPos, PABstartingPos;
	public EnemySpawnManager levelSpawnManager;
	public LevelData lvlData;

	int posNumber;
	Transform currentStartPos;

	void OnEnable(){
		EnemySpawnManager.OnLevelCompleted += OnLevelComplete;
		LevelCompleteFailScript.OnContinuePressed += onContinuePressed;
	}

	void OnDisable(){
		EnemySpawnManager.OnLevelCompleted -= OnLevelComplete;
		LevelCompleteFailScript.OnContinuePressed -= onContinuePressed;
	}

	// Use this for initialization
	void Start () {
	}

	public void setStartingPosition(){
		// Mission types other than these two leave the player and the stored start point
		// unchanged.
		switch (LMC.currentLevelData.missionType) {
		case LevelData.MissionType.StandAndDeliver:
			posNumber = LMC.currentLevelData.SADLevelPosition;
			currentStartPos = SADstartingPos[posNumber];
			player.transform.position = currentStartPos.transform.position;
			player.transform.eulerAngles = currentStartPos.transform.eulerAngles;
			break;
		case LevelData.MissionType.PointAtoB:
			posNumber = LMC.currentLevelData.PABLevelPosition;
			currentStartPos = PABstartingPos[posNumber];
			player.transform.position = currentStartPos.transform.position;
			player.transform.eulerAngles = currentStartPos.transform.eulerAngles;
			break;
		}
	}

	public void startMovement(){
		player.directStart (currentStartPos.transform.position);
		levelSpawnManager.startSpawning ();
	}

	// Update is called once per frame
	void Update () {
	}

	public void OnLevelComplete(){
		
		player.hideGuns ();
		// Saves the played level as the level number, then disables player control and shows the
		// completion HUD.
		PreferenceManager.setLevelNumber(Constants.Selected_Level) ;
		player.controlScript.enabled = false;
		hud.lvlComplete ();
	}

	public void onContinuePressed(){
		Constants.reset ();
		currentStartPos.gameObject.SetActive (false);
		player.controlScript.enabled = true;
	}
}
