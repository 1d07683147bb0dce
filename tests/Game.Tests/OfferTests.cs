/*
 * Covers the discounted gun offer: how SmartDiscountManager rolls an offer from the player's gold
 * and the next gold pack, its renewal when the offer time runs out, buying it from the missions
 * screen's special offer tab and from the game-over panel, the trial gun in a retried mission, the
 * promo gun screen, and the suggestion screen after a failed mission. Steps that wait on a pack or
 * a video are completed by calling ADCallBackCS with 1 for granted or 0 for declined. Gold, owned
 * guns and offer state are read back from ServerPreference, PreferenceManager and the manager
 * singleton after each step.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class OfferTests : GameTest
{
	// A component whose Awake sees its inspector fields filled.
	static T Filled<T>(Action<T> before = null) where T : Component
	{
		// The object stays inactive while the component is added, the callback runs and Fill runs.
		// The callback comes first, so it can supply fields that must point at particular objects.
		var go = new GameObject(typeof(T).Name);
		go.SetActive(false);
		T c = go.AddComponent<T>();
		before?.Invoke(c);
		Fill(c);
		go.SetActive(true);
		return c;
	}

	/// <summary>
	/// The store uses the menu's IAPScreen, which gets its own IAPScreenManager. The Buy button has
	/// Gold and Cash children for the two kinds of price.
	/// </summary>
	static NewStoreScript Store(MainMenuManager menu) => Filled<NewStoreScript>(s =>
	{
		s.txtPlayerCoins = Make<Text>("Coins", s.transform);
		s.txtPlayerCash = Make<Text>("Cash", s.transform);
		s.txtPlayerCoins.text = s.txtPlayerCash.text = "0";
		s.ButtonBuyGun = new GameObject("Buy");
		new GameObject("Gold").transform.SetParent(s.ButtonBuyGun.transform, false);
		new GameObject("Cash").transform.SetParent(s.ButtonBuyGun.transform, false);
		s.IAPScreen = menu.IAPScreen;
		Fill(s.IAPScreen.gameObject.AddComponent<IAPScreenManager>());
	});

	// Rolls the offer at the given gold: 100 gold plus the first pack (30) offers gun 9 (500) at 130.
	static SmartDiscountManager RollOffer(int gold)
	{
		ServerCallHandler.LoginIMEI(null, (code, msg) => { });
		ServerPreference.SetGold(gold);
		// The end time is stored as a DateTime.ToBinary string one second in the past, so the
		// offer has expired when the singleton starts. The 1.1 seconds let it roll a fresh offer.
		PlayerPrefs.SetString("offer_end_time", DateTime.Now.AddSeconds(-1).ToBinary().ToString());
		SmartDiscountManager manager = SmartDiscountManager.Instance;
		RunFor(1.1f);
		return manager;
	}

	[Fact]
	public void TheRunningOfferIsRolledFromTheWalletAndReplacedWhenItEnds()
	{
		SmartDiscountManager manager = RollOffer(100);

		SmartDiscountManager.DiscountedGunData offer = manager.RunningOfferObject;
		// GunId 8 is gun 9 in the comment above, since later checks use RewardGuns[8] and
		// GetIsWeaponPurchased(9). 130 against 500 is 74 percent off, and the offer runs for three
		// days.
		Assert.Equal((8, "Giant Killer", 500, 130, 74, "szsgems1"), (offer.GunId, offer.GunName, offer.OriginalPrice, offer.DiscountedPrice, offer.DiscountPercentage, offer.inappString));
		Assert.Equal(1, manager.GunFound);
		Assert.InRange(manager.RemainingOfferTime().TotalDays, 2.99, 3);

		// The offer ends: the missions screen rolls the next one, with the next pack once one was claimed.
		manager.LastIAPClaimed++;
		ServerPreference.SetGold(0);
		// Opening the missions screen with an expired offer rolls the next one and starts a new
		// three-day window.
		manager.OfferEndTime = DateTime.Now.AddSeconds(-1);
		Menu();
		MissionsScreen();
		Frames(2);
		offer = manager.RunningOfferObject;
		Assert.Equal((3, 45, 40), (offer.GunId, offer.OriginalPrice, offer.DiscountedPrice));
		Assert.InRange(manager.RemainingOfferTime().TotalDays, 2.99, 3);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void PastTheLastGoldPackTheOfferIsStillRecalculated()
	{
		ServerPreference.SetGold(100);
		SmartDiscountManager manager = SmartDiscountManager.Instance;
		// Twelve increments end at 7, not 12, so the counter stops at the last pack, whose price
		// 1100 and product szsgems8 the offer then uses.
		for (int i = 0; i < 12; i++) manager.LastIAPClaimed++;
		// Read before the manager's Start: the first read rolls the offer at once.
		SmartDiscountManager.DiscountedGunData offer = manager.RunningOfferObject;

		Assert.Equal(7, manager.LastIAPClaimed);
		Assert.Equal((1100, "szsgems8", 1), (offer.DiscountedPrice, offer.inappString, manager.GunFound));
		Assert.Equal(1250, offer.OriginalPrice);
	}

	[Fact]
	public void TheSpecialOfferTabBuysTheGunAtItsPriceAfterTheVideoAndRollsTheNext()
	{
		PreferenceManager.setLatestLevel(12);
		SmartDiscountManager manager = RollOffer(100);
		NewStoreScript store = Store(Menu());
		LevelWindowManager missions = MissionsScreen();
		Frames(2);

		missions.onSpecialOffersClicked();
		RunFor(1);
		Assert.True(Shown(missions.SpecialOfferPanel) && missions.GunsModels[8].activeSelf);
		Assert.Equal(("Giant Killer", "500", "130", "74%"), (missions.SniperName.text, missions.OriginalPriceText.text, missions.DiscountedPriceText.text, missions.DiscountText.text));
		// Closing the tab hides both the panel and the buy button.
		missions.DisableSpecialOffersPanel();
		RunFor(1);
		Assert.False(Shown(missions.SpecialOfferPanel) || missions.BuyButton.activeSelf);
		missions.onSpecialOffersClicked();

		// 150 gold covers the 130 price, but the purchase waits for the video callback. Afterwards
		// 20 gold is left, gun 9 is owned, the store's DiscountedPrice is back to -1, one pack
		// counts as claimed, and the next offer is gun id 6.
		ServerPreference.SetGold(150);
		missions.onSpecialOfferBuyClicked();
		Assert.False(ServerPreference.GetIsWeaponPurchased(9));
		SDK.GetInstence().ADCallBackCS("1");
		RunFor(1);

		Assert.True(ServerPreference.GetIsWeaponPurchased(9));
		Assert.Equal(20, ServerPreference.GetGold());
		Assert.True(missions.RewardGuns[8].activeSelf);
		Assert.Equal(-1, store.DiscountedPrice);
		Assert.Equal((1, 6), (manager.LastIAPClaimed, manager.RunningOfferObject.GunId));
		Assert.True(!Shown(missions.SpecialOfferPanel) && Shown(missions.MissionsPanel));

		// A later gold gun in the store costs its own price again.
		store.gunMoveCounter = 1;
		store.BuyWeapon(1);
		Assert.Equal(0, ServerPreference.GetGold());
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void ShortOfGoldTheSpecialOfferTabBuysTheGunOnceThePacksVideoPays()
	{
		PreferenceManager.setLatestLevel(12);
		SmartDiscountManager manager = RollOffer(100);
		Store(Menu());
		LevelWindowManager missions = MissionsScreen();
		missions.RewardGuns[8].SetActive(false);
		Frames(2);
		missions.onSpecialOffersClicked();

		// The pack's video is declined: nothing is bought or claimed.
		missions.onSpecialOfferBuyClicked();
		SDK.GetInstence().ADCallBackCS("1");
		SDK.GetInstence().ADCallBackCS("0");
		RunFor(1);
		Assert.False(ServerPreference.GetIsWeaponPurchased(9) || missions.RewardGuns[8].activeSelf);
		Assert.Equal((100, 0, 8), (ServerPreference.GetGold(), manager.LastIAPClaimed, manager.RunningOfferObject.GunId));

		// Watched, the offer's 30 gold pack pays for the gun at the offer's 130.
		missions.onSpecialOfferBuyClicked();
		SDK.GetInstence().ADCallBackCS("1");
		SDK.GetInstence().ADCallBackCS("1");
		RunFor(1);
		Assert.True(ServerPreference.GetIsWeaponPurchased(9) && missions.RewardGuns[8].activeSelf);
		Assert.Equal((0, 1, 3), (ServerPreference.GetGold(), manager.LastIAPClaimed, manager.RunningOfferObject.GunId));
		Assert.Empty(EngineHost.Exceptions);
	}

	// The game-over offer panel, with the child path its Start and Update reach.
	static GameplaySpecialOfferUIHandler OfferPanel()
	{
		// Kid adds count children named c0 upward and returns the last one. Under the panel's
		// second child the chain ends at a tenth child, which gets a Button, an Image and four
		// children. A GunHanddle with 22 guns lets a purchase equip the gun, read back as
		// GunIndex.
		var handler = Make<GameplaySpecialOfferUIHandler>("SpecialOffer");
		Transform Kid(Transform parent, int count) { Transform last = null; for (int i = 0; i < count; i++) (last = new GameObject("c" + i).transform).SetParent(parent, false); return last; }
		Kid(handler.transform, 2);
		Transform row = Kid(Kid(handler.transform.GetChild(1), 1), 10);
		row.gameObject.AddComponent<Button>();
		row.gameObject.AddComponent<Image>();
		Kid(row, 4);
		var winFail = new GameObject("WinFail");
		winFail.SetActive(false);
		handler.winFailScript = winFail.AddComponent<LevelWinFail>();
		Fill(handler);
		var hand = Make<GunHanddle>("Player");
		hand.Guns = Enumerable.Range(0, 22).Select(i => Make<WeaponLauncher>("Gun" + i, hand.transform)).ToArray();
		return handler;
	}

	[Fact]
	public void TheGameOverOfferBuysTheGunWithGoldOnceAndRollsTheNext()
	{
		LevelInfoManager.Instance.SelectedLevelType = LevelInfoManager.LevelType.Missions;
		SmartDiscountManager manager = RollOffer(100);
		GameplaySpecialOfferUIHandler handler = OfferPanel();
		Frames(2);

		handler.UpdateSpecialOfferUI();
		Frames(1);
		Assert.Equal(("Giant Killer", "130", "74%"), (handler.GunName.text, handler.discountedPrice.text, handler.DiscountPercentage.text));
		// Just after the roll, the three-day offer reads 02:23:59 in days, hours and minutes, with
		// the seconds following.
		Assert.True(handler.GunsModels[8].activeSelf && handler.Timer.text.StartsWith("02:23:59:"));
		handler.onNoThanxPressed();
		RunFor(1);
		Assert.False(Shown(handler.panel) || handler.GunsModels[8].activeSelf);

		// 130 gold buys the gun at once with no pack. It equips gun index 8 and rolls the next
		// offer, gun id 3 at 40.
		handler.UpdateSpecialOfferUI();
		ServerPreference.SetGold(130);
		handler.onBuyPressed();

		Assert.Equal(0, ServerPreference.GetGold());
		Assert.True(ServerPreference.GetIsWeaponPurchased(9));
		Assert.Equal(8, UnityEngine.Object.FindObjectOfType<GunHanddle>().GunIndex);
		Assert.Equal((1, 3, 40), (manager.LastIAPClaimed, manager.RunningOfferObject.GunId, manager.RunningOfferObject.DiscountedPrice));
		Assert.False(handler.GunsModels[8].activeSelf);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void TheTrialGunIsUsedInTheRetriedMission()
	{
		LevelInfoManager.Instance.SelectedLevelType = LevelInfoManager.LevelType.Boss;
		Constants.Selected_Level = 12;
		PreferenceManager.setSelectedGun(1);
		RollOffer(100);
		GameplaySpecialOfferUIHandler handler = OfferPanel();
		Make<EnergyManager>();
		Frames(1);
		EnergyManager.SetEnergyValues(50);

		// Try loads the retried level with the trial flag set. When the HUD starts, the selected
		// gun changes from 1 to the offered gun 9.
		handler.ShowTryGunOffer();
		Assert.Equal("Giant Killer", handler.TryGunName.text);
		handler.onTryPressed();
		Frames(2);

		Assert.Equal("LoadingScene", SceneManager.GetActiveScene().name);
		Assert.Equal(1, SmartDiscountManager.Instance.TryGunOfferActive);
		Filled<HudScript>();
		Assert.Equal(9, PreferenceManager.getSelectedGun());
	}

	[Fact]
	public void AfterABossWonWithTheTrialGunBuyTakesTheGunThePanelShows()
	{
		LevelInfoManager.Instance.SelectedLevelType = LevelInfoManager.LevelType.Boss;
		// Rolled at 10 gold, the offer is the 40 gold gun the panel shows after the win. The win
		// then rolls the running offer again.
		SmartDiscountManager manager = RollOffer(10);
		GameplaySpecialOfferUIHandler handler = OfferPanel();
		manager.TryGunOfferActive = 1;
		HudScript hud = Filled<HudScript>(h =>
		{
			h._squadButtons = new RectTransform[0];
			h.levelFailComplete = Disabled<LevelWinFail>("Results");
			HudLabels(h.transform);
		});
		Frames(2);

		// The win shows the trial gun's offer, and the running offer is rolled again behind it.
		hud.lvlComplete();
		RunFor(2.5f);
		Assert.Equal(("Semi automatic", "40"), (handler.GunName.text, handler.discountedPrice.text));
		// The running offer no longer matches the panel, yet Buy must charge the shown 40 and give
		// gun 4, equipped as index 3.
		Assert.NotEqual(3, manager.RunningOfferObject.GunId);
		ServerPreference.SetGold(40);
		handler.onBuyPressed();

		Assert.Equal(0, ServerPreference.GetGold());
		Assert.True(ServerPreference.GetIsWeaponPurchased(4));
		Assert.Equal(3, UnityEngine.Object.FindObjectOfType<GunHanddle>().GunIndex);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void InGameplayTheOfferPriceIsForTheOfferedGunOnlyAndCashIsAskedForAsCash()
	{
		RollOffer(1000);
		ServerPreference.SetCash(0);
		var answers = new System.Collections.Generic.List<(ServerConstants.ResponceStatusCodes, string)>();

		// Rolled at 1000 gold, the offered gun is bought for 130, which leaves 870. Gun 1 is
		// priced in cash and fails with 0 cash, reported as not enough cash.
		ServerCallHandler.BuyWeaponFromGameplay(null, 7, (code, msg, id) => answers.Add((code, msg)));
		ServerCallHandler.BuyWeaponFromGameplay(null, 1, (code, msg, id) => answers.Add((code, msg)));

		Assert.Equal(new[] { (ServerConstants.ResponceStatusCodes.Success, "Success"), (ServerConstants.ResponceStatusCodes.StoreNotEnoughCash, "Not Enough Cash") }, answers);
		Assert.Equal(870, ServerPreference.GetGold());
	}

	static PromoScreenScript Promo(NewStoreScript store)
	{
		// Links the promo to the menu and the store. The promo button gets a tk2dButton and the
		// Time label its countdown is written to.
		var promo = Make<PromoScreenScript>("Promo");
		Fill(promo);
		promo.mainmenu = UnityEngine.Object.FindObjectOfType<MainMenuManager>();
		promo.store = store;
		promo.promoButton.AddComponent<tk2dButton>();
		Make<TextMesh>("Time", promo.promoButton.transform);
		return promo;
	}

	[Fact]
	public void ThePromoGunIsShownAfterAMissionAndBoughtAtItsPrice()
	{
		// Weapon data is loaded so the promo gun has its store price of 20.
		ServerCallHandler.GetWeapons(null, (code, msg) => { });
		Constants.shouldShowPromoWeapon = Constants.hasPlayedWithPromo = true;
		ServerPreference.SetGold(15);
		// Gun 2's upgrades, as the store applies them: damage twice by 6, stability 4, zoom 0.5, clip 2.
		PreferenceManager.upgradeAirGunDamage(1, 6);
		PreferenceManager.upgradeAirGunDamage(1, 6);
		PreferenceManager.upgradeAirGunStability(1, 4);
		PreferenceManager.upgradeAirGunZoom(1, 0.5f);
		PreferenceManager.upgradeAirGunCapacity(1, 2);
		NewStoreScript store = Store(Menu());
		new GameObject("Levels").AddComponent<Sniper3DLevelManager>().enabled = false;
		PromoScreenScript promo = Promo(store);
		// After 3.5 seconds the promo has opened, and its countdown reads 59:5 followed by the
		// remaining digits.
		RunFor(3.5f);

		Assert.True(Shown(promo.self));
		Assert.Equal(("Sharp Shooter", "20", "10"), (promo.name.text, promo.orignalCost.text, promo.newCost.text));
		Assert.Equal(("67", "49%", "4", "7"), (promo.damage.text, promo.stablitiy.text, promo.zoom.text, promo.clip.text));
		Assert.True(promo.promoButton.activeSelf);
		Assert.StartsWith("59:5", promo.promoButton.GetComponentInChildren<TextMesh>().text);

		// Close is asked to be confirmed; kept open, the countdown button reopens it.
		promo.Hide();
		RunFor(1);
		Assert.True(Shown(promo.confirmDialogue) && !promo.ModelGun.activeSelf);
		promo.ConfirmDontHide();
		RunFor(1);
		Assert.True(!Shown(promo.confirmDialogue) && promo.ModelGun.activeSelf);
		promo.ConfirmHide();
		RunFor(1);
		Assert.False(Shown(promo.self));
		promo.PromoButtonPressed();
		RunFor(1);
		Assert.True(Shown(promo.self));

		// Buy opens the gun's store page, where it is bought at the promo price.
		promo.SendMessage("OnBuyPressed");
		RunFor(1);
		Assert.Equal((1, "20"), (store.gunMoveCounter, store.GunPrice.text));
		store.OnBuyGun();
		RunFor(1);

		Assert.Equal(5, ServerPreference.GetGold());
		Assert.True(Constants.getIsGunUnLocked(2) && LoadGunData.Instance.GunDataList[1].isUnlocked);
		Assert.False(LoadGunData.Instance.GunDataList[2].isUnlocked);
		Assert.True(!Shown(promo.self) && !promo.promoButton.activeSelf && PreferenceManager.getIsPromoShown());
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void BuyingThePromoWithTooLittleGoldAsksForOneMatchingPackAndThenOpensTheStorePage()
	{
		ServerCallHandler.GetWeapons(null, (code, msg) => { });
		ServerPreference.SetGold(5);
		MainMenuManager menu = Menu();
		NewStoreScript store = Store(menu);
		PromoScreenScript promo = Promo(store);
		Frames(2);

		// A cancelled pack opens the gold packs and the promo gun's store page.
		promo.OnBuyPressed_Old();
		SDK.GetInstence().ADCallBackCS("0");
		RunFor(1);
		Assert.True(Shown(store.IAPScreen) && menu.isIAPView);
		Assert.Equal((1, "20"), (store.gunMoveCounter, store.GunPrice.text));

		// A granted pack gives that one pack only; the gun is not bought by it.
		promo.OnBuyPressed_Old();
		Assert.Equal(5, ServerPreference.GetGold());
		// The granted pack adds 30 gold, so 5 becomes 35.
		SDK.GetInstence().ADCallBackCS("1");
		Assert.Equal(35, ServerPreference.GetGold());
		Assert.False(Constants.getIsGunUnLocked(2));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void AfterAFailedMissionTheSuggestionOpensTheFirstLockedGunInTheStore()
	{
		PreferenceManager.setLatestLevel(12);
		Constants.shoulShowSuggestionScreen = true;
		// Gun 1 is owned, so the screen suggests the first locked gun, store index 1 at 20 gold.
		// The flag is cleared once the screen shows.
		ServerPreference.SetIsWeaponPurchased(1, true);
		NewStoreScript store = Store(Menu());
		var screen = Panel("Suggestion").gameObject.AddComponent<Sniper3DWeaponSuggestionScreen>();
		screen.store = store;
		screen.WeaponScroll = new GameObject("Scroll").transform;
		RunFor(1);
		Assert.True(Shown(screen.GetComponent<AnimateTweenUsingPositionArray>()));
		Assert.False(Constants.shoulShowSuggestionScreen);

		screen.SendMessage("CheckoutButtonPressed");
		RunFor(1);

		Assert.Equal((1, "20"), (store.gunMoveCounter, store.GunPrice.text));
		Assert.False(Shown(screen.GetComponent<AnimateTweenUsingPositionArray>()));
		Assert.Empty(EngineHost.Exceptions);
	}
}
