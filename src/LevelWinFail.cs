/*
 * Drives the end-of-mission results screen for both the win and the fail outcome. When the object
 * is enabled, it updates persistent counters, computes the time and accuracy bonuses in SetValues
 * and switches between the win and fail UI groups. It then starts two coroutines: AnimateStats
 * reveals the stat texts and counts them up, while ServerCallMissionComplete reports the result
 * and slides the panels in only after a successful reply. Constants.isGameOver is the shared flag
 * that selects the fail path everywhere. The public button handlers reset the per-mission counters
 * in Constants and load "LoadingScene", with SwitchScreenScript.Target naming the scene to open
 * next.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelWinFail : MonoBehaviour
{
	/// <summary>
	/// Compared against the active scene name with Contains, so any scene whose name includes this
	/// text counts as training and yields 1 kill point.
	/// </summary>
	private const string TrainingLevel = "TrainingLevel";

	public AnimateTweenUsingPositionArray MainScreen;

	public AnimateTweenUsingPositionArray BottomArea;

	public GameObject bgscreenWin;

	public GameObject bgscreenFail;

	public Text CashReward;

	public Text TimeBonusText;

	public Text AccuracyText;

	public Text HeadShots;

	public Text TotalReward;

	public Text TotalRewardGems;

	public Text Message;

	public Text totalKP;

	public GameObject WinTitle;

	public GameObject LoseTitle;

	public GameObject MenuButton;

	public GameObject HudItems;

	public GameObject GameItems;

	public GameObject rewardedADBtn;

	/// <summary>
	/// Set only on the fail path, to the level cash, and then used to derive Constants.Level_XP.
	/// </summary>
	private int reward;

	private int xp;

	/// <summary>
	/// Used as the Invoke delay in OnEnable and as the fail-path wait in ServerCallMissionComplete;
	/// both branches in OnEnable set it to 0.
	/// </summary>
	private float waitTime = 4f;

	public Text connectingScreenTxt;

	public Transform[] WinContextComponents;

	public Transform[] FailContextComponents;

	public AnimateTweenUsingPositionArray retryOnlyDialouge;

	public AnimateTweenUsingPositionArray MissionCash;

	public AnimateTweenUsingPositionArray TimeBonusCash;

	public AnimateTweenUsingPositionArray AccuracyCash;

	public AnimateTweenUsingPositionArray HeadShotCash;

	private Sniper3dEpisodeInfo _EpisodeInfo;

	private Sniper3DEnemyHandler enemyhandler;

	/// <summary>
	/// Clamped to 10..100 in SetValues and shown as text; AnimateStats parses that text back into
	/// an integer.
	/// </summary>
	private float timeBonusValue;

	private float AccuracyValue;

	/// <summary>
	/// Set to true when the level's kill points are zero; nothing here ever sets it back to false.
	/// </summary>
	private bool IsMissionAFailure;

    /// <summary>
    /// Paid by AddReward; SetValues overwrites it with 0 on a fail or with the total score on a
    /// win, so the default applies only before SetValues runs.
    /// </summary>
    private int goldReward = 1000;

	/// <summary>
	/// Restores normal time so that the WaitForSeconds calls in the coroutines, which use scaled
	/// time, actually elapse.
	/// </summary>
	private void Start()
	{

		Time.timeScale = 1f;
		_EpisodeInfo = FindObjectOfType<Sniper3dEpisodeInfo>();
		// Runs FindObjectOfType twice, once to test for the tutorial manager and again to disable
		// its GameObject.
		if (FindObjectOfType<Sniper3DGameplayTutorialManager>())
		{
			FindObjectOfType<Sniper3DGameplayTutorialManager>().gameObject.SetActive(false);
		}
		Constants.missionEnded = true;
	}

	/// <summary>
	/// Runs every frame. The ad button follows the current load state, so it shows up as soon as a
	/// rewarded ad finishes loading.
	/// </summary>
	private void Update()
	{
		if (!TapdaqManager.IsRewardedAdLoaded)
		{
			rewardedADBtn.SetActive(false);
		}
		else
		{
			rewardedADBtn.SetActive(true);
		}
		// Walks the child hierarchy by index, so reordering the prefab's children changes which
		// objects get hidden or relabelled.
		base.transform.GetChild(0).GetChild(7).gameObject.SetActive(false);
		base.transform.GetChild(0).GetChild(4).gameObject.SetActive(false);
		// Overwrites these label texts every frame with fixed strings, so any text set on them
		// elsewhere does not last.
		base.transform.GetChild(0).GetChild(5).GetChild(1)
			.GetChild(0)
			.GetComponent<Text>()
			.text = "时间奖励";
		base.transform.GetChild(0).GetChild(5).GetChild(2)
			.GetChild(0)
			.GetComponent<Text>()
			.text = "精确度";
		base.transform.GetChild(0).GetChild(5).GetChild(3)
			.GetChild(0)
			.GetComponent<Text>()
			.text = "爆头";
		base.transform.GetChild(0).GetChild(5).GetChild(4)
			.GetChild(0)
			.GetChild(0)
			.GetComponent<Text>()
			.text = "总计";
	}

	/// <summary>
	/// Runs each time the results screen is shown. The find at the top must come before SetValues,
	/// because SetValues reads enemyhandler.totalEnemies for the accuracy figure.
	/// </summary>
	private void OnEnable()
	{
		enemyhandler = FindObjectOfType<Sniper3DEnemyHandler>();
		Constants.Current_Scene = Constants.Android_Scene.LEVELFAILCOMPLETE;
		if (Constants.shouldShowPromoWeapon && !Constants.hasPlayedWithPromo)
		{
			Constants.hasPlayedWithPromo = true;
		}
		Methods.resumeGame();
		// The hunt count and kill shots are updated before SetValues, which later submits both to
		// PlayServicesManager.
		PreferenceManager.setHuntsNumber(PreferenceManager.getHuntsNumber() + 1);
		PreferenceManager.upgradeKillShots(Constants.getLevelKP());
		HudItems.SetActive(value: false);
		GameItems.SetActive(value: false);
		Constants.BeginPressed = false;
		SetValues();
		if (Constants.isGameOver)
		{
			if (Constants.isDeadByBite)
			{
				Constants.isDeadByBite = false;
				waitTime = 0f;
			}
			else
			{
				waitTime = 0f;
			}
			// ShowLevelWinFail has an empty body, so this scheduled call changes nothing.
			Invoke("ShowLevelWinFail", waitTime);
		}
	}

	private void ShowLevelWinFail()
	{
	}

	/// <summary>
	/// Sets isComingFromTutorial when the tutorial has not been shown; otherwise it sets
	/// isComingFromGameplay only after a fail or a promo play. It then routes through the loading
	/// scene to "Menu".
	/// </summary>
	public void OnMainMenu()
	{
		Constants.isComingFromLevels = true;
		Constants.reset();
		Constants.Total_Dragons = 0;
		Constants.KIll_count_dragons = 0;
		Constants.WingShots = 0;
		Constants.HeadShots = 0;
		if (!PreferenceManager.getGameTutorialShowin())
		{
			Constants.isComingFromTutorial = true;
		}
		else if (Constants.shoulShowSuggestionScreen || Constants.hasPlayedWithPromo)
		{
			Constants.isComingFromGameplay = true;
		}
		Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":Menu", ":Play");
		SwitchScreenScript.Target = "Menu";
		SceneManager.LoadScene("LoadingScene");
		SingeltonBase<MainMenuManager>.Instance.LoadMenuItems();
	}

	public void RestartMission()
	{
		OnRetry();
	}
	
	/// <summary>
	/// Clears the per-mission counters and asks the server to start the same level again. Success
	/// spends energy and reloads the active scene through "LoadingScene". NotEnoughEnergy, or too
	/// little energy locally, goes to OnNext. Any other code calls OnRetry again, which sends the
	/// request once more.
	/// </summary>
	public void OnRetry()
	{
		Constants.reset();
		Constants.Total_Dragons = 0;
		Constants.KIll_count_dragons = 0;
		Constants.WingShots = 0;
		Constants.HeadShots = 0;
		// Appends ":Retry" at most once per flow string.
		if (!Constants.EventFlowString.Contains("Retry"))
		{
			Constants.AppendIfContainsAndLog(ref Constants.EventFlowString, ":Retry", "FreeDialogue");
		}
		if (EnergyManager.HasEnoughEnergyToPlay())
		{
			ServerCallHandler.SyncMissionStart(this, EnergyManager.EnergyValue, HealthManager.HealthValue, 3f, 1, Constants.Selected_Level, delegate(ServerConstants.ResponceStatusCodes code, string msg)
			{
				switch (code)
				{
				case ServerConstants.ResponceStatusCodes.Success:
					EnergyManager.UseEnergy();
					Constants.Bullet_Fired = 0;
					SwitchScreenScript.Target = SceneManager.GetActiveScene().name;
					SceneManager.LoadScene("LoadingScene");
					break;
				case ServerConstants.ResponceStatusCodes.NotEnoughEnergy:
					OnNext();
					break;
				default:
					OnRetry();
					break;
				}
			});
		}
		else
		{
			OnNext();
		}
	}

	private void OnMoreGames()
	{
	}

	public void OnRewardedVideoButton()
	{
		SingeltonBase<TapdaqManager>.Instance.ShowRewardedVideo(AddReward);
	}

	/// <summary>
	/// The reward type is ignored; the fixed goldReward amount is added. Another rewarded ad is
	/// then requested so that Update can show the button again.
	/// </summary>
	private void AddReward(Tapdaq.TDVideoReward type)
	{
		Constants.incrementPlayerCash(goldReward);
		SingeltonBase<TapdaqManager>.Instance.LoadAd(AdTypes.Rewarded);
	}

	/// <summary>
	/// Always sets one of the two coming-from flags, unlike OnMainMenu.
	/// </summary>
	public void OnNext()
	{
		Constants.isComingFromLevels = true;
		Constants.reset();
		Constants.Total_Dragons = 0;
		Constants.KIll_count_dragons = 0;
		Constants.WingShots = 0;
		Constants.HeadShots = 0;
		if (!PreferenceManager.getGameTutorialShowin())
		{
			Constants.isComingFromTutorial = true;
		}
		else
		{
			Constants.isComingFromGameplay = true;
		}
		Constants.AppendIfContainsAndLog(ref Constants.EventTutorialFinish, ":Next", "TutorialComplete");
		Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":Next", ":Play");
		// Levels 1 and 2 load the scene named after the current level number and then advance it;
		// for example, level 1 targets "Level1" and leaves Selected_Level at 2. Higher levels go
		// back to "Menu".
		if (Constants.Selected_Level <= 2)
		{
			SwitchScreenScript.Target = "Level" + Constants.Selected_Level;
			Constants.Selected_Level++;
		}
		else
		{
			SwitchScreenScript.Target = "Menu";
		}
		SceneManager.LoadScene("LoadingScene");
		SingeltonBase<MainMenuManager>.Instance.LoadMenuItems();
	}

	/// <summary>
	/// Copies the level data fields into the global Constants mission state and marks the level as
	/// needing a sniper.
	/// </summary>
	private void setMissionDetails(Sniper3DLevelData data)
	{
		Constants.MissionTitle = data.Title;
		Constants.Objective = data.Objective;
		Constants.Target = data.Target;
		Constants.Intel = data.Intel;
		Constants.WinMessage = data.WinCaseMessage;
		Constants.FailMessage = data.FailCaseMessage;
		Constants.CashReward = data.CashCost;
		Constants.Level_Message = data.Message1;
		Constants.Level_XP = data.MinimumXP;
		Constants.CurrentLevelRequiresSniper = true;
	}

	/// <summary>
	/// Computes the rewards, records tutorial and level progress, chooses the win or fail layout,
	/// fills the stat texts and starts the animation and the server report.
	/// </summary>
	private void SetValues()
	{
		int levelCash = Constants.getLevelCash();
		int headShots = Constants.HeadShots;
		float missionCompleteTime = SingeltonBase<GameManager>.Instance.getMissionCompleteTime();
		float bulletsFired = SingeltonBase<GameManager>.Instance.getBulletsFired();
		// Faster missions earn more, within a range of 10 to 100: 25 s gives 1000/25 = 40, 5 s
		// gives 200 which is clamped to 100, and 200 s gives 5 which is raised to 10.
		timeBonusValue = Mathf.Clamp(Mathf.Round(1000f / missionCompleteTime), 10f, 100f);
		// Enemies per bullet times ten, rounded: 4 enemies with 8 bullets gives 0.5 × 10 = 5. With
		// zero bullets and a positive enemy count the float division gives infinity, which the
		// check above 1000 on the win path turns into 0.
		AccuracyValue = Mathf.Round(enemyhandler.totalEnemies / bulletsFired * 10f);
		int killPoints = 0;
		if (SceneManager.GetActiveScene().name.Contains(TrainingLevel))
		{
			killPoints = 1;
		}
		int levelKP = Constants.getLevelKP();
		if (levelKP == 0)
		{
			IsMissionAFailure = true;
		}
		// Computed before the flags below are set, so it still reports true on the run that first
		// completes a tutorial level; that keeps the menu button hidden.
		bool isTutorialLevel = (Constants.Selected_Level == Sniper3DGameplayTutorialManager.ZoomShootTutorialNum && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial()) || (Constants.Selected_Level == Sniper3DGameplayTutorialManager.ZoomInShootTutorialNum && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial2()) || (Constants.Selected_Level == Sniper3DGameplayTutorialManager.SlowMoTutorialNum && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3());
		if (Constants.Selected_Level == Sniper3DGameplayTutorialManager.ZoomInShootTutorialNum && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial2())
		{
			Sniper3DTutorialPreferenceManager.SetHasBeenThroughGamePlayTutorial2(flag: true);
		}
		if (Constants.Selected_Level == Sniper3DGameplayTutorialManager.SlowMoTutorialNum && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3())
		{
			Sniper3DTutorialPreferenceManager.SetHasBeenThroughGamePlayTutorial3(flag: true);
		}
		// Marks the squad-change tutorial as seen when the selected level is 4.
		if (Constants.Selected_Level - 1 == 3) Sniper3DTutorialPreferenceManager.SetHasBeenThroughSquadChangeTutorial(flag: true);
		if (Constants.Selected_Level == 1 && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial())
		{
			Sniper3DTutorialPreferenceManager.SetHasBeenThroughGamePlayTutorial(flag: true);
		}
		// A replay of an already finished level earns no level kill points, so no XP is sent or
		// added for it.
		if (PreferenceManager.GetHasFinishedLevel(Constants.Selected_Level))
		{
			levelKP = 0;
		}
		else
		{
			// Latest level is recorded only for a first-time win.
			if (!Constants.isGameOver)
			{
				PreferenceManager.setLatestLevel(SingeltonBase<LevelInfoManager>.Instance.SelectedSniperLevel);
			}
		}
		Debug.Log("Cash : " + levelCash);
		Debug.Log("Gold : " + headShots);
		Debug.Log("KillPoints : " + killPoints);
		if (Constants.isGameOver)
		{
			foreach (Transform winComponent in WinContextComponents)
			{
				winComponent.gameObject.SetActive(value: false);
			}
			foreach (Transform failComponent in FailContextComponents)
			{
				failComponent.gameObject.SetActive(value: true);
			}
			Constants.shoulShowSuggestionScreen = true;
			LoseTitle.SetActive(value: true);
			WinTitle.SetActive(value: false);
			// On a fail, the XP is half a percent of the level cash, truncated; for example, 2000
			// cash gives 10.
			reward = levelCash;
			Constants.Level_XP = (int)(reward * 0.005f);
		}
		else
		{
			LoseTitle.SetActive(value: false);
			WinTitle.SetActive(value: true);
			MenuButton.SetActive(value: true);
			if (isTutorialLevel)
			{
				MenuButton.SetActive(value: false);
			}
			else
			{
				MenuButton.SetActive(value: true);
			}
			foreach (Transform winComponent in WinContextComponents)
			{
				winComponent.gameObject.SetActive(value: true);
			}
			foreach (Transform failComponent in FailContextComponents)
			{
				failComponent.gameObject.SetActive(value: false);
			}
			Constants.shoulShowSuggestionScreen = false;
			// The selected level advances only for these three level types.
			if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Missions || SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Endless || SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Boss)
			{
				SingeltonBase<LevelInfoManager>.Instance.IncrementSelectedLevel();
			}
			if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Boss)
			{
				SingeltonBase<LevelInfoManager>.Instance.PrevBossMissionStatus = 1;
			}
			else if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Endless)
			{
				SingeltonBase<LevelInfoManager>.Instance.PrevEndlessMissionStatus = 1;
				Sniper3DTutorialPreferenceManager.SetHasBeenThroughEndlessTutorial(flag: true);
			}
		}
		int totalScore = 0;
		// On a fail, every shown value and every amount sent to the server is zeroed, so the
		// player earns nothing and the rewarded-video gold becomes 0.
		if (Constants.isGameOver)
		{
			CashReward.text = "0";
			HeadShots.text = "0";
			TotalReward.text = "0";
			TotalRewardGems.text = "0";
			levelKP = 0;
			levelCash = 0;
			headShots = 0;
			CashReward.text = levelCash.ToString();
			goldReward = 0;
		}
		else
		{
			CashReward.text = levelCash.ToString();
			TimeBonusText.text = timeBonusValue.ToString();
			if (AccuracyValue > 1000f)
			{
				AccuracyValue = 0f;
			}
			AccuracyText.text = AccuracyValue.ToString();
			HeadShots.text = Constants.HeadShots.ToString();
			levelCash += Constants.HeadShots * 10;
			// The total score is the time bonus plus accuracy, with cash excluded: 40 + 5 gives
			// 45. It is what gets sent to the server as cash and added to the leaderboard.
			totalScore = Convert.ToInt32(Mathf.Round(timeBonusValue + AccuracyValue));
			TotalReward.text = totalScore.ToString();
			// The gems line shows the headshot count.
			TotalRewardGems.text = headShots.ToString();
			goldReward = totalScore;
		}
		// Both coroutines start in the same frame. The stat animation does not wait for the server
		// reply, but the panels slide in only once the reply succeeds.
		StartCoroutine(AnimateStats());
		Constants.AppendIfContainsAndLog(ref Constants.EventTutorialFinish, ":LoadingStart", "TutorialComplete");
		Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":Result", ":Play");
		// The running leaderboard total is the stored score plus this mission's score, and it is
		// saved right after it is submitted.
		int leaderBoardScore = PreferenceManager.getLeaderBoardScore() + totalScore;
		SingeltonBase<LeaderBoardManager>.Instance.OnAddScoreToLeaderBorad(leaderBoardScore);
		StartCoroutine(ServerCallMissionComplete(totalScore, headShots, killPoints, levelKP, !Constants.isGameOver));
		PreferenceManager.setLeaderBoardScore(leaderBoardScore);
		PlayServicesManager.SubmitScoreXP(Constants.getPlayerXp() + levelKP);
		PlayServicesManager.SubmitScoreKILLS(PreferenceManager.getKillShots());
		PlayServicesManager.SubmitScoreHUNTS(PreferenceManager.getHuntsNumber());
	}

	/// <summary>
	/// Hides all stat texts, waits 2 s, then reveals each one and counts it up from 0 with 0.25 s
	/// between them. Each count-up reads the value back from the text that SetValues wrote, so
	/// those texts must hold integers.
	/// </summary>
	private IEnumerator AnimateStats()
	{
		CashReward.gameObject.SetActive(false);
		TimeBonusText.gameObject.SetActive(false);
		AccuracyText.gameObject.SetActive(false);
		HeadShots.gameObject.SetActive(false);
		TotalReward.gameObject.SetActive(false);
		TotalRewardGems.gameObject.SetActive(false);
		yield return new WaitForSeconds(2f);
		CashReward.gameObject.SetActive(true);
		Constants.AnimateText(this, CashReward, 0f, Convert.ToInt32(CashReward.text), 0.2f);
		yield return new WaitForSeconds(0.25f);
		TimeBonusText.gameObject.SetActive(true);
		Constants.AnimateText(this, TimeBonusText, 0f, Convert.ToInt32(TimeBonusText.text), 0.2f);
		yield return new WaitForSeconds(0.25f);
		AccuracyText.gameObject.SetActive(true);
		Constants.AnimateText(this, AccuracyText, 0f, Convert.ToInt32(AccuracyText.text), 0.2f);
		yield return new WaitForSeconds(0.25f);
		HeadShots.gameObject.SetActive(true);
		Constants.AnimateText(this, HeadShots, 0f, Convert.ToInt32(HeadShots.text), 0.2f);
		yield return new WaitForSeconds(0.25f);
		yield return new WaitForSeconds(0.25f);
		Convert.ToInt32(TotalReward.text);
		// The totals are reset to 0 before the tween chain below counts them up again.
		TotalReward.text = "0";
		TotalRewardGems.text = "0";
		TotalReward.gameObject.SetActive(true);
		TotalRewardGems.gameObject.SetActive(true);
		// Chains the tweens: the time bonus counts into TotalReward, then the accuracy is added on
		// top of it. The gem count is animated only when there is a nonzero headshot count.
		TimeBonusCash.MoveToPostion(0, false, 1f, delegate
		{
			Constants.AnimateText(this, TotalReward, 0f, Convert.ToInt32(TimeBonusText.text), 0.2f);
			AccuracyCash.MoveToPostion(0, false, 1f, delegate
			{
				Constants.AnimateText(this, TotalReward, Convert.ToInt32(TimeBonusText.text), Convert.ToInt32(TimeBonusText.text) + Convert.ToInt32(AccuracyText.text), 0.2f);
				if (HeadShots.text != "0")
				{
					HeadShotCash.MoveToPostion(0, false, 0.3f, delegate
					{
						Constants.AnimateText(this, TotalRewardGems, 0f, Convert.ToInt32(HeadShots.text), 0.2f);
					});
				}
			});
		});
	}

	/// <summary>
	/// On a fail it first waits 1 s plus a further waitTime − 1 s; on a win it waits one frame. It
	/// then reports the mission result and restarts itself with the same arguments whenever the
	/// reply is not Success, so the results panels appear only after the server accepts the report.
	/// </summary>
	private IEnumerator ServerCallMissionComplete(int cashToGive, int goldToGive, int killPointsToGive, int xpToGive, bool won)
	{
		if (Constants.isGameOver)
		{
			yield return new WaitForSeconds(1f);
			yield return new WaitForSeconds(waitTime - 1f);
		}
		else
		{
			yield return null;
		}
		Constants.AppendIfContainsAndLog(ref Constants.EventTutorialFinish, ":CallSent", "TutorialComplete");
		ServerCallHandler.SyncMissionComplete(this, EnergyManager.EnergyValue, HealthManager.HealthValue, 3f, killPointsToGive, xpToGive, goldToGive, cashToGive, 1, Constants.Selected_Level, delegate(ServerConstants.ResponceStatusCodes code, string msg)
		{
			if (code != ServerConstants.ResponceStatusCodes.Success)
			{
				Constants.AppendIfContainsAndLog(ref Constants.EventTutorialFinish, ":CallFail", "TutorialComplete");
				StartCoroutine(ServerCallMissionComplete(cashToGive, goldToGive, killPointsToGive, xpToGive, won));
			}
			else
			{
				Constants.AppendIfContainsAndLog(ref Constants.EventTutorialFinish, ":CallReceiveSuccess", "TutorialComplete");
				// A win stores the level as finished, which makes later replays of it award 0
				// level kill points in SetValues.
				if (won)
				{
					PreferenceManager.SetHasFinishedLevel(Constants.Selected_Level, flag: true);
				}
				else if (Constants.discountedWeaponInfo != null && !Constants.getIsGunUnLocked((int)Constants.discountedWeaponInfo.id) && Constants.CachedServerData_GangBO.experiencePoints >= 11 && PreferenceManager.getIsPromoShown() && !PreferenceManager.getIsPromoShownTwice())
				{
					Constants.shouldShowPromoWeapon = true;
					PreferenceManager.resetIsPromoShown();
					PreferenceManager.setIsPromoShownTwice();
					if (retryOnlyDialouge != null)
					{
						Constants.EventFlowString += ":FreeDialogue";
						Constants.ReportEventFlowString();
						retryOnlyDialouge.MoveToPostion(0);
					}
				}
				// The bottom area and the main screen slide in with different durations, and the
				// background matching the outcome is then turned on.
				BottomArea.MoveToPostion(0, false, 0.2f);
				MainScreen.MoveToPostion(0, false, 0.6f);
				if (Constants.isGameOver)
				{
					bgscreenFail.SetActive(true);
					bgscreenWin.SetActive(false);
				}
				else
				{
					bgscreenWin.SetActive(true);
					bgscreenFail.SetActive(false);
				}
				Constants.AppendIfContainsAndLog(ref Constants.EventTutorialFinish, ":LoadingEnd", "TutorialComplete");
			}
		});
	}
}
