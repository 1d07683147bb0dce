/*
 * Runs the energy, health, gold and XP rules through the menu. BuildMenu logs in, which loads the
 * profile, and wires a MainMenuManager, TopBarScript and panels. Each test then calls menu
 * handlers, fake server calls or ad callbacks, advances time with Frames, RunFor or
 * EngineHost.RunFor (seconds, step), and checks the static EnergyManager and HealthManager values,
 * ServerPreference gold and the bars' text and fill. Panel visibility is read through Shown.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Codes = ServerConstants.ResponceStatusCodes;

public class EnergyHealthXpTests : GameTest
{
	MainMenuManager menu;
	TopBarScript topBar;

	// A menu panel: shown at anchored y 0 (entry 0), hidden at y 1000 (entry 1), starting hidden.
	static void Near(double expected, double actual, double tolerance = 0.6) =>
		Assert.InRange(actual, expected - tolerance, expected + tolerance);

	// The menu scene's objects these jobs use: the manager, the top bar, the energy and health panels.
	void BuildMenu()
	{
		// The coin count the top bar later shows, "5", is ServerPreference.DEFAULT_GOLD, which the
		// video-reward test checks as DEFAULT_GOLD + 1 = "6".
		ServerCallHandler.LoginIMEI(null, (c, m) => { });   // the boot loads the profile first
		AnimateTweenUsingPositionArray bar = Panel("TopBar");
		menu = Make<MainMenuManager>("Menu");
		menu.TopBar = bar;
		menu.MainMenuBottomBar = Panel("BottomBar");
		menu.Health = Panel("Health");
		menu.coinCurrency = Make<TextMesh>("Coins");
		menu.cashCurrency = Make<TextMesh>("Cash");
		menu.EnergyBar = new GameObject("EnergyBar").transform;
		Make<Animation>("EnergyBarAnim", menu.EnergyBar);
		topBar = bar.gameObject.AddComponent<TopBarScript>();
		topBar._EnergyBar = Make<Image>();
		topBar._LevelupBar = Make<Image>();
		topBar._LevelupValue = Make<Text>();
		topBar._PlayerCash = Make<Text>();
		topBar._PlayerCoins = Make<Text>();
		topBar.rewardedADBtn = new GameObject("AdButton");
		topBar.MoreGameSbtn = new GameObject("MoreGames");
		Panel("Energy").gameObject.AddComponent<GetMoreEnergyScript>();
		// One frame lets the new objects run their start code before a test calls any handler.
		Frames(1);
	}

	[Fact]
	public void EachMissionStartSpendsOneLevelOfEnergyAndTimeRefillsIt()
	{
		Sniper3DTutorialPreferenceManager.SetHasBeenThroughMenuTutorial(true);
		Make<EnergyManager>();
		BuildMenu();
		Assert.Equal(1f, topBar._EnergyBar.fillAmount);

		// A play spends 10 of 100 energy, giving 90 and a bar fill of 0.9. After 3.2 s the
		// LoadingScene is active.
		menu.OnPlayButtonPressedNew();
		Near(90, EnergyManager.EnergyValue);
		Near(0.9, topBar._EnergyBar.fillAmount, 0.01);
		RunFor(3.2f);
		Assert.Equal("LoadingScene", SceneManager.GetActiveScene().name);

		BuildMenu();
		menu.OnPlayButtonPressedNew();
		// The second play spends another 10: 90 + 0.5 - 10 = 80.5.
		Near(80.5, EnergyManager.EnergyValue);   // 3 s refilled half a unit (100 units per 600 s)
		// 60 s of one-second steps refills 100 × 60 / 600 = 10 units, giving 90.5.
		EngineHost.RunFor(60, 1f);
		Near(90.5, EnergyManager.EnergyValue);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void EnergyRefillsForTheTimeTheGameWasClosedAndReadsBeforeStart()
	{
		// 0.5 stands for 50 energy. A close time 120 s ago adds 100 × 120 / 600 = 20 before any
		// Start runs, giving 70.
		PreferenceManager.setEnergyValue(0.5f);
		PlayerPrefs.SetString("gameclosetime", DateTime.Now.AddSeconds(-120).ToString());
		Make<EnergyManager>();
		// Read at once, as another script's Awake or Start would, before the manager's Start.
		Near(70, EnergyManager.EnergyValue);
		Assert.True(EnergyManager.HasEnoughEnergyToPlay());

		BuildMenu();
		// The close time is rewritten while paused, so resuming adds 60 s of refill: 70 + 10 = 80,
		// with a bar fill of 0.8.
		EngineHost.Pause(true);
		PlayerPrefs.SetString("gameclosetime", DateTime.Now.AddSeconds(-60).ToString());
		EngineHost.Pause(false);
		Near(80, EnergyManager.EnergyValue);
		Near(0.8, topBar._EnergyBar.fillAmount, 0.006);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void WithTooLittleEnergyPlayOpensTheEnergyScreenAndTheServerRefuses()
	{
		Sniper3DTutorialPreferenceManager.SetHasBeenThroughMenuTutorial(true);
		// 5 energy is less than the 10 one play spends, so Play opens the energy screen, the
		// server refuses the mission start, and energy stays near 5.
		PreferenceManager.setEnergyValue(0.05f);
		Make<EnergyManager>();
		BuildMenu();

		menu.OnPlayButtonPressedNew();
		Codes code = Codes.Success;
		ServerCallHandler.SyncMissionStart(menu, 5, 0, 3, 1, 1, (c, m) => code = c);
		Assert.Equal(Codes.NotEnoughEnergy, code);
		// Sixty frames let the panel's tween finish before Shown is read.
		Frames(60);
		Assert.True(Shown(menu.Energy));
		Near(5, EnergyManager.EnergyValue, 0.2);

		menu.OnEnergyRefillCanceled();
		Frames(60);
		Assert.False(Shown(menu.Energy));
	}

	[Fact]
	public void RefillForTenGoldFillsEnergyOnceAndTheBarsShowIt()
	{
		// The refill costs 10 gold: 25 - 10 = 15, shown in both coin texts.
		ServerPreference.SetGold(25);
		PreferenceManager.setEnergyValue(0.5f);
		Make<EnergyManager>();
		BuildMenu();
		menu.OnEnergyPressed();
		Frames(60);
		Assert.True(Shown(menu.Energy));

		menu.OnEnergyRefillPressed();
		Assert.Equal(100f, EnergyManager.EnergyValue);
		Assert.Equal(15, ServerPreference.GetGold());
		Assert.Equal("15", menu.coinCurrency.text);
		Assert.Equal("15", topBar._PlayerCoins.text);
		Assert.Equal(1f, topBar._EnergyBar.fillAmount);
		Frames(60);
		Assert.False(Shown(menu.Energy));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void RefillWithTooLittleGoldOpensTheGoldPanelAndTakesNothing()
	{
		PreferenceManager.setEnergyValue(0.5f);
		Make<EnergyManager>();
		BuildMenu();
		AnimateTweenUsingPositionArray iap = Panel("IAP");
		IAPScreenManager iapManager = iap.gameObject.AddComponent<IAPScreenManager>();
		iapManager.CoinsPanel = Panel("CoinsPanel");
		iapManager.CashPanel = Panel("CashPanel");
		iapManager.CoinsButton = Panel("CoinsButton");
		iapManager.CashButton = Panel("CashButton");
		var storeObject = new GameObject("Store");
		// The store is built inactive and switched on only after its gun names and IAP screen are
		// set.
		storeObject.SetActive(false);
		NewStoreScript store = storeObject.AddComponent<NewStoreScript>();
		store.GunNames = new Text[0];
		store.IAPScreen = iap;
		storeObject.SetActive(true);
		RunFor(0.5f);

		// With only DEFAULT_GOLD (5), below the price of 10, the refill opens the coins panel,
		// hides the energy screen, takes no gold and leaves energy at 50.
		menu.OnEnergyPressed();
		menu.OnEnergyRefillPressed();
		RunFor(2f);
		Assert.True(Shown(iapManager.CoinsPanel));
		Assert.False(Shown(menu.Energy));
		Assert.Equal(ServerPreference.DEFAULT_GOLD, ServerPreference.GetGold());
		Near(50, EnergyManager.EnergyValue);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void RewardedVideoRefillsEnergyOnlyWhenTheAdRewards()
	{
		PreferenceManager.setEnergyValue(0.5f);
		Make<EnergyManager>();
		BuildMenu();
		var more = menu.Energy.GetComponent<GetMoreEnergyScript>();
		menu.OnEnergyPressed();

		more.OnEnergyRefillPressed();
		// A callback of "0" grants nothing and leaves the screen open. Only the later "1" fills
		// energy to 100 and closes it, at no gold cost.
		SDK.GetInstence().ADCallBackCS("0");
		Frames(60);
		Near(50, EnergyManager.EnergyValue);
		Assert.True(Shown(menu.Energy));

		more.OnEnergyRefillPressed();
		Near(50, EnergyManager.EnergyValue);
		SDK.GetInstence().ADCallBackCS("1");
		Assert.Equal(100f, EnergyManager.EnergyValue);
		Assert.Equal(1f, topBar._EnergyBar.fillAmount);
		Frames(60);
		Assert.False(Shown(menu.Energy));
		Assert.Equal(ServerPreference.DEFAULT_GOLD, ServerPreference.GetGold());
	}

	[Fact]
	public void DamageTakesHealthTimeRefillsItAndGoldBuysTheRest()
	{
		Make<HealthManager>();
		// 6000 s in 20 s steps fills health from any start. The hit of 40 leaves 60, and 600 s at
		// 60 s a point adds 10, giving 70.
		EngineHost.RunFor(6000, 20f);
		Near(100, HealthManager.HealthValue);
		Make<PlayerScript>().setDamage(40);
		Near(60, HealthManager.HealthValue);
		EngineHost.RunFor(600, 20f);
		Near(70, HealthManager.HealthValue);

		ServerPreference.SetGold(25);
		BuildMenu();
		menu.OnHealthPressed();
		Frames(60);
		Assert.True(Shown(menu.Health));
		// Buying health costs 10 gold (25 to 15) and sets health to 100.
		menu.OnHealthRefillPressed();
		Assert.Equal(100f, HealthManager.HealthValue);
		Assert.Equal(15, ServerPreference.GetGold());
		Assert.Equal("15", menu.coinCurrency.text);
		Frames(60);
		Assert.False(Shown(menu.Health));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void HealthStartsFromTheProfileAndALethalHitLeavesItAtZero()
	{
		ServerCallHandler.LoginIMEI(null, (c, m) => { });   // the boot loads the profile first
		Make<HealthManager>();
		Disabled<HudScript>("Hud").hitSprite = Make<Image>();
		PlayerScript player = Make<PlayerScript>();
		Frames(1);

		player.setDamage(5);
		Near(95, HealthManager.HealthValue, 0.1);
		Assert.False(player.isPlayerDead());
		// A hit of 200 leaves health at 0, not below it: two minutes at 60 s a point then gives 2.
		player.setDamage(200);
		Assert.True(player.isPlayerDead());
		EngineHost.RunFor(120, 1f);
		Near(2, HealthManager.HealthValue, 0.1);   // 60 s a point from 0
		Assert.Empty(EngineHost.Exceptions);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void MissionXpThatCrossesAThresholdShowsTheLevelUpScreenWithOneReward(bool continuePressed)
	{
		// Each sync grants 3 XP. The first leaves the player in level 1; the second brings the
		// total to 6 and crosses into level 2.
		ServerPreference.SetGold(20);
		ServerCallHandler.SyncMissionComplete(null, 0, 0, 3, 0, 3, 0, 100, 1, 1, (c, m) => { });
		Assert.False(Constants.ShouldShowLevelUp);   // 3 XP stays in level 1 (below 5)
		ServerCallHandler.SyncMissionComplete(null, 0, 0, 3, 0, 3, 0, 100, 1, 1, (c, m) => { });
		Assert.True(Constants.ShouldShowLevelUp);

		Make<EnergyManager>();
		BuildMenu();
		var levelUp = Panel("LevelUp").gameObject.AddComponent<LevelUpScript>();
		levelUp._LevelNo = Make<Text>();
		levelUp.levelUpReward = Make<Text>();
		RunFor(1.5f);
		Assert.True(Shown(menu.LevelUp));
		Assert.Equal("2", levelUp._LevelNo.text);
		Assert.Equal("1", levelUp.levelUpReward.text);
		// The level-up reward of 1 gold brings the 20 set above to 21, shown on the top bar.
		Assert.Equal(21, ServerPreference.GetGold());
		Assert.Equal("21", topBar._PlayerCoins.text);
		Assert.Equal("2150", topBar._PlayerCash.text);
		Assert.Equal("2", topBar._LevelupValue.text);
		Near(6.0 / 9, topBar._LevelupBar.fillAmount, 0.001);   // 6 XP of level 2's 9

		// Either way of leaving must hide the panel without paying the reward twice. The menu coin
		// text is checked only on the menu's continue path.
		if (continuePressed) menu.OnLevelUpContinuePressed(); else levelUp.OnProceed();
		RunFor(1f);
		Assert.False(Shown(menu.LevelUp));
		Assert.Equal(21, ServerPreference.GetGold());
		if (continuePressed) Assert.Equal("21", menu.coinCurrency.text);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void TopBarShowsTheBalancesAfterAPurchase()
	{
		BuildMenu();
		Assert.Equal("5", topBar._PlayerCoins.text);
		// The gold purchase is credited only once the callback with "1" arrives: coins go from 5
		// to 35, and the menu's coin text follows.
		InAppHandler.Purchase_Gold(0);
		SDK.GetInstence().ADCallBackCS("1");
		Assert.Equal("35", topBar._PlayerCoins.text);
		Assert.Equal("1950", topBar._PlayerCash.text);
		Assert.Equal("35", menu.coinCurrency.text);
	}

	[Fact]
	public void TopBarFollowsTheRefillByTimeAndItsVideoButtonCreditsOneGold()
	{
		// HostFill lets the rewarded ad load as at launch, so the top bar's video button is
		// active.
		Tapdaq.AdManager.HostFill = true;
		TapdaqManager.Instance.LoadAd(AdTypes.Rewarded);   // as the splash does
		// 16.1 energy plus 90 s × 100 / 600 = 15 gives 31.1, a fill of 0.311.
		PreferenceManager.setEnergyValue(0.161f);
		Make<EnergyManager>();
		BuildMenu();
		EngineHost.RunFor(90, 1f);
		Near(31.1, EnergyManager.EnergyValue, 0.1);
		Near(0.311, topBar._EnergyBar.fillAmount, 0.002);

		Assert.True(topBar.rewardedADBtn.activeSelf);
		// The video button credits one gold: DEFAULT_GOLD 5 becomes 6.
		topBar.OnRewardedVideoButton();
		Assert.Equal(ServerPreference.DEFAULT_GOLD + 1, ServerPreference.GetGold());
		Assert.Equal("6", topBar._PlayerCoins.text);
		Assert.Empty(EngineHost.Exceptions);
	}
}
