/*
 * Tests the leaderboard code in the test host: scores reported under signed-in social users, the
 * rows a LeaderBoardData fills from them, the play-services reporting calls, the XP and kills a
 * won mission submits, and the tiered LeaderboardViewHandler with its reward news pop-up. Boards
 * and views are built by hand, and private inspector fields are set through reflection before the
 * first frame, so each component starts with its objects in place. Tests drive the code with
 * frames or simulated seconds, and most of them end by checking that the engine host logged no
 * exceptions.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using Xunit;

public class LeaderboardTests : GameTest
{
	/// <summary>
	/// Looks the field up on the object's runtime type, public or non-public but instance only. A
	/// name that matches nothing returns null, so Set then throws a NullReferenceException instead
	/// of doing nothing.
	/// </summary>
	static System.Reflection.FieldInfo Field(object target, string field) =>
		target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public);

	static void Set(object target, string field, object value) => Field(target, field).SetValue(target, value);

	static Text Label(Transform parent) => Make<Text>("Label", parent);

	/// <summary>
	/// Builds one row under the board body with rank, name and score labels. The base colour is
	/// white and the player colour is yellow, so the tests can find the player's row by reading
	/// these colours back.
	/// </summary>
	static RankData Row(Transform body)
	{
		GameObject go = new GameObject("Row");
		// The object stays inactive while the component is added and its labels are assigned, so
		// RankData's Awake and OnEnable run only at activation, when its fields are already set.
		go.SetActive(false);
		go.transform.SetParent(body, false);
		RankData row = go.AddComponent<RankData>();
		row.RankNumber = Label(go.transform);
		row.Name = Label(go.transform);
		row.Score = Label(go.transform);
		row.Name.color = row.Score.color = Color.white;
		row.playerColor = Color.yellow;
		go.SetActive(true);
		return row;
	}

	/// <summary>
	/// The rows are created up front and are the fixed set the test reads back, so Board(3) holds
	/// exactly the three reported scores. The body is created active.
	/// </summary>
	static LeaderBoardData Board(int rows)
	{
		LeaderBoardData board = Make<LeaderBoardData>();
		board.LoadingLB = Label(board.transform);
		board.LeaderBoardBody = new GameObject("Body");
		board.dataRows = Enumerable.Range(0, rows).Select(i => Row(board.LeaderBoardBody.transform)).ToArray();
		return board;
	}

	/// <summary>
	/// Each call signs a different user in through the host's social stub before reporting, so the
	/// score is stored under that user.
	/// </summary>
	static void Report(LeaderBoardManager manager, string id, string name, long score)
	{
		Social.HostSignIn(id, name);
		manager.OnAddScoreToLeaderBorad(score);
	}

	[Fact]
	public void ReportedScoresAreShownInOrderWithThePlayersRowMarked()
	{
		LeaderBoardManager manager = LeaderBoardManager.Instance;
		// A frame passes before the first report, so the singleton's start-up has already run.
		Frames(1);
		// Scores arrive out of order (300, 500, 100) and must come back sorted descending and
		// numbered from 1. Cid reports last and stays signed in, so Cid's row, third with 100, is
		// the one marked yellow.
		Report(manager, "a", "Ann", 300);
		Report(manager, "b", "Bob", 500);
		Report(manager, "c", "Cid", 100);
		LeaderBoardData board = Board(3);

		manager.GetPlayerScore();
		// The test takes the body becoming active as the sign that the load has finished, and
		// polls for it for up to five seconds.
		Assert.True(RunUntil(() => board.LeaderBoardBody.activeSelf, 5f));
		Assert.Equal(new[] { "1. Bob 500", "2. Ann 300", "3. Cid 100" },
			board.dataRows.Select(r => r.RankNumber.text + " " + r.Name.text + " " + r.Score.text));
		Assert.Equal(new[] { Color.white, Color.white, Color.yellow }, board.dataRows.Select(r => r.Name.color));

		// The same rows shown for another player: the old mark goes, the new one is set.
		Social.HostSignIn("a", "Ann");
		// A short run lets the new sign-in settle before the board is requested again.
		RunFor(0.2f);
		manager.GetPlayerScore();
		// Ann's 300 is second, so the wait also needs row 1 to turn yellow. The score colours that
		// follow confirm that Cid's row went back to white.
		Assert.True(RunUntil(() => board.LeaderBoardBody.activeSelf && board.dataRows[1].Name.color == Color.yellow, 5f));
		Assert.Equal(new[] { Color.white, Color.yellow, Color.white }, board.dataRows.Select(r => r.Score.color));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void SignedOutTheBoardWaitsAndTheGameplaySceneLoadsWithoutABoard()
	{
		LeaderBoardManager manager = LeaderBoardManager.Instance;
		// With nobody signed in and no board in the scene, reporting and requesting must not
		// throw. Once a board exists, the request leaves the loading text up.
		manager.OnAddScoreToLeaderBorad(300);
		manager.GetPlayerScore();
		RunFor(2f);
		Assert.Empty(EngineHost.Exceptions);

		LeaderBoardData board = Board(2);
		manager.GetPlayerScore();
		RunFor(3f);
		Assert.StartsWith("Loading", board.LoadingLB.text);
		// Board created the body active, so false here means the request hid it.
		Assert.False(board.LeaderBoardBody.activeSelf);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void PlayServicesReportOnlyForASignedInPlayer()
	{
		// These two calls come before any sign-in and are expected to be dropped: only the later
		// 120 XP appears, as the single XP entry.
		PlayServicesManager.SubmitScoreXP(40);
		PlayServicesManager.UnlockAchievement(PlayServicesManager.A_FIRST_HUNT);
		Social.HostSignIn("p", "Pat");
		PlayServicesManager.SubmitScoreXP(120);
		PlayServicesManager.SubmitScoreKILLS(7);
		PlayServicesManager.UnlockAchievement(PlayServicesManager.A_FIRST_HUNT);

		IScore[] xp = null, kills = null;
		Social.LoadScores("YOUR_LEADERBOARD_ID_XP", s => xp = s);
		Social.LoadScores("YOUR_LEADERBOARD_ID_KILLS", s => kills = s);
		Assert.Equal(120, Assert.Single(xp).value);
		Assert.Equal(7, Assert.Single(kills).value);
		// The achievement unlocked after sign-in is recorded at 100 percent progress.
		Assert.Equal(100.0, Social.HostAchievements[PlayServicesManager.A_FIRST_HUNT]);
	}

	[Fact]
	public void AWonMissionReportsThePlayersXpWithItAndAllTheirKills()
	{
		// Reads a board synchronously. The assertions depend on the host invoking the callback
		// before LoadScores returns; otherwise s stays null and Assert.Single fails.
		IScore[] Scores(string id) { IScore[] s = null; Social.LoadScores(id, r => s = r); return s; }
		// XP starts at 4 and level 6 is won with 3 soldier kills. The test expects stored XP of 7
		// and a single entry on each board: 7 XP and 3 kills.
		ServerPreference.SetXP(4);
		Social.HostSignIn("p", "Pat");
		Constants.Selected_Level = 6;
		Constants.kill_count_soldier = 3;
		Disabled<MouseLook>("Camera");
		EndLevel();
		Frames(2);
		Assert.Equal(7, ServerPreference.GetXP());
		Assert.Equal(7, Assert.Single(Scores("YOUR_LEADERBOARD_ID_XP")).value);
		Assert.Equal(3, Assert.Single(Scores("YOUR_LEADERBOARD_ID_KILLS")).value);

		// The next mission, on a new launch.
		EngineHost.Reset("Level7", DataDir);
		// After the reset, the player signs in again and wins level 7 with 4 kills. XP must go
		// from 7 to 11 and kills from 3 to 7, so each board keeps one entry that holds a running
		// total, not the last mission's value.
		Social.HostSignIn("p", "Pat");
		Constants.Selected_Level = 7;
		Constants.kill_count_soldier = 4;
		Disabled<MouseLook>("Camera");
		EndLevel();
		Assert.Equal(11, Assert.Single(Scores("YOUR_LEADERBOARD_ID_XP")).value);
		Assert.Equal(7, Assert.Single(Scores("YOUR_LEADERBOARD_ID_KILLS")).value);
		Assert.Empty(EngineHost.Exceptions);
	}

	// A view with six bars, three board buttons, three reward screens and the news pop-up.
	GameObject[] rewardScreens;

	/// <summary>
	/// Builds the view with its private fields set by reflection, and returns through popup the
	/// RewardPopupHandler it uses as rewardPopUp. Each bar has Self and Other children carrying a
	/// KillVal label, and the tests read bar i's Self to see which tier shows the player.
	/// </summary>
	LeaderboardViewHandler View(out RewardPopupHandler popup)
	{
		LeaderboardViewHandler view = Make<LeaderboardViewHandler>();
		Set(view, "timer", Make<TextMesh>("Timer"));
		Set(view, "participants", Make<TextMesh>("Participants"));
		Set(view, "positionBars", Enumerable.Range(0, 6).Select(i =>
		{
			Transform bar = new GameObject("Bar" + i).transform;
			// Bar 0 sits highest at y 10 and bar 5 lowest at y 0, two units apart.
			bar.localPosition = new Vector3(0, 10 - 2 * i, 0);
			foreach (string part in new[] { "Self", "Other" })
			{
				Transform t = new GameObject(part).transform;
				t.SetParent(bar, false);
				Make<TextMesh>("KillVal", t);
			}
			return bar;
		}).ToArray());
		Set(view, "buttons", Enumerable.Range(0, 3).Select(i =>
		{
			tk2dSprite b = Make<tk2dSprite>("Button" + i);
			b.gameObject.AddComponent<BoxCollider>();
			return b;
		}).ToArray());
		// These are the sprite names the buttons switch between: the pressed board's button reads
		// "on" and the others "off".
		Set(view, "defaultSprite", "off");
		Set(view, "selectedSprite", "on");
		// Kept in a field so the tests can check which reward screen is active.
		rewardScreens = Enumerable.Range(0, 3).Select(i => new GameObject("Rewards" + i)).ToArray();
		Set(view, "rewardScreens", rewardScreens);

		// The pop-up needs a RectTransform and a two-position tween. Each group field gets a
		// transform holding the labels listed next to it, so a reward group with gold and cash
		// finds both texts.
		GameObject go = new GameObject("Popup", typeof(RectTransform));
		popup = go.AddComponent<RewardPopupHandler>();
		go.AddComponent<AnimateTweenUsingPositionArray>().positionTarget = new[] { Vector3.zero, new Vector3(0, 10, 0) };
		foreach (var (field, texts) in new[] { ("CashGoldGun", new[] { "Gold", "Cash" }), ("CashGold", new[] { "Gold", "Cash" }), ("Cash", new[] { "Cash" }), ("RP", new[] { "RP" }) })
		{
			Transform group = new GameObject(field).transform;
			foreach (string t in texts)
				Make<TextMesh>(t, group);
			Set(popup, field, group);
		}
		Set(popup, "Title", Make<TextMesh>("Title"));
		Set(popup, "Message", Make<TextMesh>("Message"));
		Set(view, "rewardPopUp", popup);
		return view;
	}

	/// <summary>
	/// Fixes the tier thresholds (4000, 3000, 2000 and 1000 points for the top 1, 5, 20 and 50
	/// percent) and the countdowns in seconds; only the player's points vary. The test expects
	/// 3500, between the top 1 and top 5 thresholds, on bar 2, and 500, under every threshold, on
	/// bar 5.
	/// </summary>
	static LeaderBoard Standing(int points) => new LeaderBoard
	{
		count = points, TotalUserCount = 1234, Top1Percent = 4000, Top5Percent = 3000, Top20Percent = 2000, Top50Percent = 1000,
		dailyRemainingSeconds = 3700, WeeklyRemainingSeconds = 90061, MonthlyRemainingSeconds = 200000,
	};

	[Fact]
	public void EachBoardTypeShowsTheTierTheCountdownAndItsRewards()
	{
		LeaderboardViewHandler view = View(out _);
		Frames(1);
		var news = new List<LeaderBoardNewsBo>();

		// 3700 seconds is 1 hour, 1 minute and 40 seconds, and the timer shows only whole hours
		// and minutes. Board type 2, used next, shows reward screen index 1, so board types count
		// from 1 and screens from 0.
		view.SetupLeaderboard(Standing(3500), 3700, new List<LeaderboarRewardBO>(), 1, news);
		Transform[] bars = (Transform[])Field(view, "positionBars").GetValue(view);
		Assert.True(bars[2].Find("Self").gameObject.activeSelf);
		// Points are shown with a thousands separator.
		Assert.Equal("3,500", bars[2].Find("Self/KillVal").GetComponent<TextMesh>().text);
		Assert.Equal("1 HOURS, 1 MINUTES REMAINING.", GameObject.Find("Timer").GetComponent<TextMesh>().text);

		view.SetupLeaderboard(Standing(500), 90061, new List<LeaderboarRewardBO>(), 2, news);
		Assert.True(bars[5].Find("Self").gameObject.activeSelf);
		Assert.Equal(new[] { false, true, false }, rewardScreens.Select(r => r.activeSelf));

		// The board buttons switch the screen, its button and its countdown.
		view.OnMonthlyPressed();
		Assert.Equal(new[] { false, false, true }, rewardScreens.Select(r => r.activeSelf));
		Assert.Equal("on", GameObject.Find("Button2").GetComponent<tk2dSprite>().spriteName);
		Assert.Equal("off", GameObject.Find("Button0").GetComponent<tk2dSprite>().spriteName);
		// 200000 seconds is 2 days (172800), 7 hours (25200) and 33 minutes (1980), with 20
		// seconds dropped.
		Assert.Equal("2 DAYS, 7 HOURS, 33 MINUTES REMAINING.", GameObject.Find("Timer").GetComponent<TextMesh>().text);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void RewardNewsIsShownOneByOneAndCredited()
	{
		LeaderboardViewHandler view = View(out RewardPopupHandler popup);
		Frames(1);
		// Balances are read before setup because the first news item is credited as soon as it is
		// shown.
		int gold = ServerPreference.GetGold(), cash = ServerPreference.GetCash();
		var news = new List<LeaderBoardNewsBo>
		{
			new LeaderBoardNewsBo { newsTitle = "Top 5%", news = "Well done", newscategory = 1, gold = 50, cash = 200 },
			new LeaderBoardNewsBo { newsTitle = "Top 1%", news = "A new gun", newscategory = 2, itemid = 29, gold = 10 },
		};

		// Setup shows the first item and credits it at once: 50 gold and 200 cash.
		view.SetupLeaderboard(Standing(100), 60, new List<LeaderboarRewardBO>(), 1, news);
		Assert.Equal("Top 5%", GameObject.Find("Title").GetComponent<TextMesh>().text);
		Assert.Equal(gold + 50, ServerPreference.GetGold());
		Assert.Equal(cash + 200, ServerPreference.GetCash());

		// OK dismisses the first item. After 1.5 simulated seconds the second item is shown and
		// credited: item 29 unlocks as GunDataList index 28, and its 10 gold brings the total to
		// 60. The list passed in is emptied as items are shown.
		popup.SendMessage("OnOKPressed");
		RunFor(1.5f);
		Assert.Equal("Top 1%", GameObject.Find("Title").GetComponent<TextMesh>().text);
		Assert.True(LoadGunData.Instance.GunDataList[28].isUnlocked);
		Assert.True(Constants.getIsGunUnLocked(29));
		Assert.Equal(gold + 60, ServerPreference.GetGold());
		Assert.Empty(news);
		Assert.Empty(EngineHost.Exceptions);
	}
}
