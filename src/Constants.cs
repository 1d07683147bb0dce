/*
 * Holds the game's shared state in static fields: enums, level text, navigation and gameplay
 * flags, per-mission kill counters and event-flow strings. reset clears the mission counters and
 * flags, and getLevelCash and getLevelKP read a mission's results from them. Wallet, XP and
 * gun-unlock calls keep no copy and go straight to ServerPreference. The text helpers run
 * coroutines on a MonoBehaviour the caller passes in, and the event-flow helpers send strings as
 * GameAnalytics design events.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Shared game state. Coins and cash are views of the one wallet kept by ServerPreference (gold and
/// cash).
/// </summary>
public static class Constants
{
	public enum Bullet_Pattern { STRAIGHT, FOLLOW }
	public enum Medals { BRONZE, SILVER, GOLD }
	public enum Android_Scene { LOADING, MENU, STORE, GAMEPLAY, LEVELFAILCOMPLETE }
	/// <summary>
	/// The explicit 1 and 2 match the numbers GunData.currency stores for cash and gold.
	/// </summary>
	public enum GUN_BUY_PRICE_TYPE { CASH = 1, GOLD = 2 }

	public const int LV_AIRSTRIKE_2 = 3;
	public const int LV_AIRSTRIKE_3 = 5;
	public const float TIME_PER_KILL = 10f;
	public static bool isAmazonBuild = false;

	public static Android_Scene Current_Scene = Android_Scene.LOADING;
	public static int Selected_Level = 1;
	public static int CURRENT_EPISODE = 1;
	public static string LevelType;
	public static bool SNIPER_3D_GAMEPLAY_TUTORIAL;

	// server data
	public static gangBO CachedServerData_GangBO;
	public static List<GunData> CachedServerData_Weapons;
	public static WeaponInfo discountedWeaponInfo;
	public static string GangName;
	public static Dictionary<string, string> InApp_PriceList = new Dictionary<string, string>();
	public static bool ShouldShowLevelUp;
	public static bool shouldShowPromoWeapon;
	public static bool shoulShowSuggestionScreen;
	public static bool hasPlayedWithPromo;
	public static float DailyTimer, WeeklyTimer, MonthlyTimer;

	// level info
	public static string MissionTitle, Objective, Target, Intel, WinMessage, FailMessage, Level_Message;
	public static int TargetImageType;
	public static int CashReward;
	public static int Level_XP;
	public static bool CurrentLevelRequiresSniper;

	// navigation
	public static bool CashSelected, StoreFromMenu, GotoGunshop, IsLevelSelected, LevelSwitchFromMenu;
	public static bool isComingFromGameplay, isComingFromLevels, isComingFromTutorial;
	public static bool MenuFromPause;

	// gameplay
	public static bool BeginPressed, DontPause, isGameOver, LevelFail, missionEnded, isGotHit, isDeadByBite;
	public static bool isZoomed, ZoomPressed, ZoomControllerPressed, DoubleFoldBegin, KillShotActive;
	public static bool IsFirstBulletFired, PlayerHasFired, IsKilledByPlayer, CivillianWasCop, isPlayerMoving;
	public static bool FireDragonAttackStart, FlyingDragonAttackStart;
	public static Transform TransForBlood;
	public static int AIRSTRIKE_DAMAGE;
	public static string currentSelectedGunAttack = "AirGunAttack1";
	public static string currentSelectedGunRate = "AirGunRate1";

	// per-mission counters
	public static int Bullet_Fired, HeadShots, WingShots, Total_Dragons, KIll_count_dragons;
	public static int killBonus, totalEnemies, totalSpawn;
	public static int kill_count_soldier, kill_count_rocket, kill_count_copter, kill_count_copCar, kill_count_tank;
	public static int kill_count_classic1, kill_count_classic2, kill_count_planeMg, kill_count_planeRocket, kill_count_bomberMirage;

	// event flow
	public static string EventFlowString = string.Empty;
	public static string EventFlowString2 = string.Empty;
	public static string EventTutorialString = string.Empty;
	public static string EventTutorialFinish = string.Empty;

	/// <summary>
	/// Clears the per-mission counters and flags, here and in LMC.
	/// </summary>
	public static void reset()
	{
		Bullet_Fired = 0;
		HeadShots = WingShots = Total_Dragons = KIll_count_dragons = 0;
		killBonus = 0;
		totalEnemies = 0;
		totalSpawn = 0;
		kill_count_soldier = kill_count_rocket = kill_count_copter = kill_count_copCar = kill_count_tank = 0;
		kill_count_classic1 = kill_count_classic2 = kill_count_planeMg = kill_count_planeRocket = kill_count_bomberMirage = 0;
		// Only the fields set here are cleared; flags such as PlayerHasFired, isGotHit or
		// isDeadByBite keep their current values.
		isGameOver = false;
		LevelFail = false;
		missionEnded = false;
		IsFirstBulletFired = false;
		KillShotActive = false;
		isZoomed = false;
		LMC.gameplayOver = false;
		LMC.g_enemiesEscaped = 0;
		LMC.totalEnemyUnitsInScene = 0;
	}

	public static int getLevelCash()
	{
		// A mission's cash is the kill bonus alone, which is 0 right after reset.
		return killBonus;
	}

	public static int getLevelKP()
	{
		// Sums the ten per-type kill counters; dragon kills are not part of it. For example, 3
		// soldiers and 1 tank give 4.
		return kill_count_soldier + kill_count_rocket + kill_count_copter + kill_count_copCar + kill_count_tank
			+ kill_count_classic1 + kill_count_classic2 + kill_count_planeMg + kill_count_planeRocket + kill_count_bomberMirage;
	}

	#region wallet
	public static int getPlayerCoins() { return ServerPreference.GetGold(); }
	public static void setPlayerCoins(int coins) { ServerPreference.SetGold(coins); }
	public static void incrementPlayerCoins(int coins) { ServerPreference.AddGold(coins); }
	/// <summary>
	/// Decrementing adds the negated amount, so decrementPlayerCoins(50) calls AddGold(-50).
	/// </summary>
	public static void decrementPlayerCoins(int coins) { ServerPreference.AddGold(-coins); }

	public static int getPlayerCash() { return ServerPreference.GetCash(); }
	public static void setPlayerCash(int cash) { ServerPreference.SetCash(cash); }
	public static void incrementPlayerCash(int cash) { ServerPreference.AddCash(cash); }

	public static int getPlayerXp() { return ServerPreference.GetXP(); }
	#endregion

	/// <summary>
	/// gunId is 1-based, like the server's weapon ids.
	/// </summary>
	public static bool getIsGunUnLocked(int gunId)
	{
		return ServerPreference.GetIsWeaponPurchased(gunId);
	}

	public static void setIsGunUnLocked(int gunId, bool flag)
	{
		ServerPreference.SetIsWeaponPurchased(gunId, flag);
	}

	public static HudScript getHud()
	{
		// Searches the scene on every call and returns null when there is no HudScript.
		return Object.FindObjectOfType<HudScript>();
	}

	public static AudioSource getAudioFromContainer(string name)
	{
		GameObject go = GameObject.Find(name);
		// Null when no active object has that name, or when that object has no AudioSource.
		return go != null ? go.GetComponent<AudioSource>() : null;
	}

	#region analytics
	public static void LogGAEvent(string eventName)
	{
		Debug.Log("GA event: " + eventName);
		// Writes to the Unity log first, then sends the name as a GameAnalytics design event.
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent(eventName);
	}

	public static void ReportEventFlowString()
	{
		// The whole flow built so far goes out as one event name.
		LogGAEvent(EventFlowString);
	}

	public static void AppendAndLog(ref string target, string append)
	{
		// target is passed by ref, so the caller's own field grows, and each call logs the full
		// string so far: appending "_B" to "A" logs "A_B".
		target += append;
		LogGAEvent(target);
	}

	/// <summary>
	/// Appends and logs only when the flow already holds mustContain.
	/// </summary>
	public static void AppendIfContainsAndLog(ref string target, string append, string mustContain)
	{
		// A null target is left alone and nothing is logged.
		if (target != null && target.Contains(mustContain))
			AppendAndLog(ref target, append);
	}
	#endregion

	#region text
	/// <summary>
	/// Wraps the text at word breaks so no line is longer than charsPerLine (a longer word keeps
	/// its own line).
	/// </summary>
	public static string ResolveTextSize(string text, int charsPerLine)
	{
		// Null or empty text, or a width of 0 or less, comes back unchanged.
		if (string.IsNullOrEmpty(text) || charsPerLine <= 0)
			return text;
		StringBuilder result = new StringBuilder();
		string line = string.Empty;
		foreach (string word in text.Split(' '))
		{
			// Lines fill greedily: "the quick brown" at width 9 keeps "the quick" (exactly 9).
			// Then 9 + 1 + 5 is more than 9, so "brown" starts a new line.
			if (line.Length == 0)
				line = word;
			else if (line.Length + 1 + word.Length <= charsPerLine)
				line += " " + word;
			else
			{
				result.Append(line).Append('\n');
				line = word;
			}
		}
		// The last line gets no trailing newline.
		return result.Append(line).ToString();
	}

	/// <summary>
	/// Counts the label from 'from' to 'to' (whole numbers) over duration seconds.
	/// </summary>
	public static void AnimateText(MonoBehaviour obj, Text label, float from, float to, float duration)
	{
		// The coroutine belongs to obj, so it ends when obj's GameObject is deactivated or
		// destroyed.
		obj.StartCoroutine(AnimateTextRoutine(label, from, to, duration));
	}

	static IEnumerator AnimateTextRoutine(Text label, float from, float to, float duration)
	{
		// Runs on scaled time, so a time scale of 0 holds the count still. From 0 to 100 over 2 s,
		// t = 0.5 shows 25; a duration of 0 or less skips the loop.
		for (float t = 0; t < duration; t += Time.deltaTime)
		{
			label.text = Mathf.RoundToInt(Mathf.Lerp(from, to, t / duration)).ToString();
			yield return null;
		}
		label.text = Mathf.RoundToInt(to).ToString();
	}

	/// <summary>
	/// Each host has at most one typer: a new call replaces the entry, and finishing or stopping
	/// removes it.
	/// </summary>
	static Dictionary<MonoBehaviour, Coroutine> textTypers = new Dictionary<MonoBehaviour, Coroutine>();

	/// <summary>
	/// Types message into label one letter every letterDelay seconds after startDelay (real time).
	/// </summary>
	public static void TextTyper(MonoBehaviour obj, string message, Text label, float letterDelay, float startDelay)
	{
		// Stopping the old typer first keeps two messages from interleaving in one label.
		StopTextTyper(obj);
		textTypers[obj] = obj.StartCoroutine(TextTyperRoutine(obj, message, label, letterDelay, startDelay));
	}

	static IEnumerator TextTyperRoutine(MonoBehaviour obj, string message, Text label, float letterDelay, float startDelay)
	{
		// Real-time waits keep the typing going while the game's time scale is 0.
		yield return new WaitForSecondsRealtime(startDelay);
		// A null message types nothing; the label is not cleared, so the letters follow whatever
		// text it already holds.
		foreach (char c in message ?? string.Empty)
		{
			label.text += c;
			yield return new WaitForSecondsRealtime(letterDelay);
		}
		textTypers.Remove(obj);
	}

	public static void StopTextTyper(MonoBehaviour obj)
	{
		Coroutine typer;
		if (textTypers.TryGetValue(obj, out typer))
		{
			// The entry is removed first; a destroyed host compares equal to null in Unity, so
			// StopCoroutine is skipped for it.
			textTypers.Remove(obj);
			if (obj != null && typer != null)
				obj.StopCoroutine(typer);
		}
	}
	#endregion

	#region math
	/// <summary>
	/// Absolute difference between two angles in degrees, 0..180.
	/// </summary>
	public static float AngleDiff(float a, float b)
	{
		// DeltaAngle wraps around, so 350 and 10 give 20, not 340.
		return Mathf.Abs(Mathf.DeltaAngle(a, b));
	}

	public static float ClampAngle(float angle, float min, float max)
	{
		// Only one 360 step is taken each way before clamping: ClampAngle(-370, -80, 80) gives
		// -10.
		if (angle < -360f)
			angle += 360f;
		if (angle > 360f)
			angle -= 360f;
		return Mathf.Clamp(angle, min, max);
	}
	#endregion
}
