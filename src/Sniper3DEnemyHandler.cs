using UnityEngine;
using System.Collections;

public class Sniper3DEnemyHandler : MonoBehaviour 
{
	public int totalEnemies = 1;
	public float levelDuration = 60f;
	public PlayerScript player;
	HudScript hud;
	public bool isTimed;
	public string FailureMessage;
	public bool IsTrainingMode;//This determines if Training Mode should be on
    public float _InitialshadowDistance=50;
    public bool test_mission;
    public int test_mission_no = 1;

    GameplaySpecialOfferUIHandler specialOfferHandler;
	// Use this for initialization
	IEnumerator Start()
	{
        hud = SingeltonBase<GameManager>.Instance.hudScript;
        specialOfferHandler = FindObjectOfType<GameplaySpecialOfferUIHandler>();
		
		if(EnvironmentLoadingManager.GetInstance())
		{
			if(IsTrainingMode)
				EnvironmentLoadingManager.GetInstance()._Environment.gameObject.SetActive(false);
			else
				EnvironmentLoadingManager.GetInstance()._Environment.gameObject.SetActive(true);
	   }
		// The enemy count comes from the inspector value, not from counting children; kills count
		// it down to zero to complete the level.
		LMC.g_enemyUnitsRemaining = totalEnemies;
		// Reset here so that enemies and this handler all wait for the next Begin press.
		Constants.BeginPressed = false;
		
		while(!Constants.BeginPressed)
		{
			yield return null;
		}
		

		EnemyScript script;
		int n = transform.childCount;		

		// Only direct children holding an EnemyScript are started.
		for(int i = 0; i < n; i++)
		{
			script = transform.GetChild(i).GetComponent<EnemyScript>();
			if(script)
			{
				StartCoroutine(script.StartBehaviour());
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!Constants.BeginPressed)
			return;

		if(LMC.gameplayOver)
			return;
		
		// The countdown runs in scaled time, so slow motion stretches the limit; it still counts
		// down when isTimed is false.
		levelDuration-=Time.deltaTime;
		
		if(levelDuration<=0 && isTimed)
		{
			ForceGameOver();
			hud.SetFailReasonText(FailureMessage);
		}
	}

	void OnEnable()
	{

        if (test_mission)
        {
            Constants.Selected_Level = test_mission_no;
        }
		DamageManager.OnEnemyKilled += enemyKilled;
		FiringRangeDummy.OnDummyHit += OnDummyHit;
		DamageManager.OnCivilianKilled += civilianKilled;
		// The player's shots kill through EnemyScript, which lowers the count itself and raises its
		// own events.
		EnemyScript.OnEnemyKilled += checkLevelComplete;
		EnemyScript.OnCivilianKilled += civilianKilled;
	}
	
	void OnDisable() 
	{
		DamageManager.OnEnemyKilled -= enemyKilled;
		FiringRangeDummy.OnDummyHit -= OnDummyHit;
		DamageManager.OnCivilianKilled -= civilianKilled;
		EnemyScript.OnEnemyKilled -= checkLevelComplete;
		EnemyScript.OnCivilianKilled -= civilianKilled;
	}

	void enemySuccessed()
	{
	}

	void civilianKilled()
	{
		if(Constants.IsKilledByPlayer)
		{

			if(!Constants.CivillianWasCop)
			{
				if(hud)
					hud.SetFailReasonText("You killed a Civillian");
			}
			else
			{
				if(hud != null)
					hud.SetFailReasonText("You killed a Cop");
			}
		}

		Constants.IsKilledByPlayer = false;
		// A civilian death always ends the mission after one second; the fail text is set only
		// when the player did the killing.
		Invoke("ForceGameOver", 1f);
	}

	public void GameOverExternalInterface()
	{
		hud.SetFailReasonText(FailureMessage);
		Invoke("ForceGameOver", 1f);
	}

	void ForceGameOver()
	{
		// A mission already won or lost stays so (a civilian dying after the win).
		if (LMC.gameplayOver)
			return;
		// The player is killed with a large damage value, and gameplayOver then stops the timer
		// and further completion. The failure is counted once, by the HUD's game over.
		player.setDamage(999999);
		LMC.gameplayOver = true;
	}

	void enemyKilled()
	{
		LMC.g_enemyUnitsRemaining--;
		checkLevelComplete();
	}

	void checkLevelComplete()
	{
		// Once the level is over, later kills only lower the counter.
		if( !LMC.gameplayOver && LMC.g_enemyUnitsRemaining <= 0)
		{
			Invoke("OnLevelComplete", 3);
			LMC.gameplayOver = true;
			SingeltonBase<GameManager>.Instance.setMissionEndTime();
		}
	}

	// Min firing range dummy kill handler
	void OnDummyHit()
	{
		// The dummy lowers the count itself as it falls, as EnemyScript kills do.
		checkLevelComplete();
	}

	public void OnLevelComplete()
	{

		PreferenceManager.setLevelNumber(Constants.Selected_Level);
		hud.lvlComplete();
	}
}
