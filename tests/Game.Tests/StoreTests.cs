/*
 * Exercises the gun store, its in-app currency screen and the squad hiring screens through a menu
 * scene built by hand, checking prices, stat bars, button states, saved balances and the field of
 * view a gun gives in play. Each test first writes preferences (balances, owned guns, unlock
 * levels, saved squad guns), then calls BuildMenu, which fills every field before reactivating
 * each inactive root. It then calls store or menu handlers directly and advances time with RunFor
 * so tweens and delayed work can finish. Panel and Shown work as a pair: a panel starts at its
 * off-screen entry, and Shown is true only once it has reached entry 0. Several tests also require
 * EngineHost.Exceptions to stay empty.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The gun store (NewStoreScript) and the squad screens (MainMenuManager, SquadMembersStats).
public class StoreTests : GameTest
{
	/// <summary>
	/// Set by BuildMenu, so each test calls it before reading these.
	/// </summary>
	MainMenuManager menu;
	NewStoreScript store;
	IAPScreenManager iap;

	// A menu panel: entry 0 on screen, entry 1 off screen, where it starts.
	static AnimateTweenUsingPositionArray Panel(string name)
	{
		// The RectTransform is added at creation, so each panel is a UI transform from the start.
		var p = new GameObject(name, typeof(RectTransform)).AddComponent<AnimateTweenUsingPositionArray>();
		p.time = 0.1f;
		p.positionTarget = new[] { Vector3.zero, new Vector3(0, 2000, 0) };
		// Starting at entry 1 keeps Shown false until something tweens the panel to entry 0.
		p.transform.localPosition = p.positionTarget[1];
		return p;
	}

	/// <summary>
	/// Entry 0 is the origin, so a panel counts as shown only within 0.01 of zero, and a panel
	/// still moving counts as hidden.
	/// </summary>
	static bool Shown(AnimateTweenUsingPositionArray p) => p.transform.localPosition.magnitude < 0.01f;

	static GameObject Go(string name, Transform parent = null)
	{
		var go = new GameObject(name);
		// Passing false keeps local coordinates; the store's Find("Gold") and Find("Cash") lookups
		// rely on children made this way.
		if (parent != null) go.transform.SetParent(parent, false);
		return go;
	}

	static T Ui<T>(string name) where T : Component => Go(name).AddComponent<T>();

	// The menu scene's store with its in-app screen, the squad screens and SquadMembersStats.
	void BuildMenu()
	{
		// Set before any component exists, so startup code that reads these flags sees both
		// tutorials as finished.
		Sniper3DTutorialPreferenceManager.SetHasBeenThroughStoreTutorialBuyGun(true);
		Sniper3DTutorialPreferenceManager.SetHasBeenThroughSquadChangeTutorial(true);
		GameObject m = Go("Menu");
		// The root stays inactive while fields are assigned, so its startup runs only on
		// reactivation, with every reference in place.
		m.SetActive(false);
		menu = m.AddComponent<MainMenuManager>();
		menu.TopBar = Panel("TopBar");
		menu.MainMenuBottomBar = Panel("BottomBar");
		menu.SquadScreen = Panel("Squad");
		menu.SquadCharactersScreen = Panel("SquadCharacters");
		menu.SquadSelectScreen = Panel("SquadSelect");
		menu.SelectScreenHpBar = Go("Hp");
		menu.SelectScreenAccuracyBar = Go("Accuracy");
		menu.squadMemberName = Ui<TextMesh>("Name");
		menu.Speciality = Ui<TextMesh>("Speciality");
		menu.BIO = Ui<TextMesh>("Bio");
		menu.squadBuy = Go("SquadBuy");
		menu.squadSelect = Go("SquadSelect");
		menu.BuyGoldIcon = Go("GoldIcon");
		menu.BuyCashIcon = Go("CashIcon");
		menu.coinCurrency = Ui<TextMesh>("TopCoins");
		menu.cashCurrency = Ui<TextMesh>("TopCash");
		string[] names = { "Hawk", "Wren", "Kite", "Owl" };
		// Even indexes (Hawk, Kite) cost gold and odd ones (Wren, Owl) cost cash; the hiring test
		// depends on this split.
		menu.squadDetails = names.Select((n, i) => new SquadMemberMenuData
		{
			Name = n, Speciality = n + " aims", BIO = n + " bio", SquadMember = Go(n), isCostGold = i % 2 == 0
		}).ToArray();
		m.SetActive(true);
		Make<SquadMembersStats>();

		// The IAP root is itself a Panel, so store.IAPScreen reads the same tween component that
		// Shown inspects.
		iap = Panel("IAP").gameObject.AddComponent<IAPScreenManager>();
		iap.CoinsPanel = Panel("Coins");
		iap.CashPanel = Panel("Cash");
		iap.CoinsButton = Panel("CoinsButton");
		iap.CashButton = Panel("CashButton");

		GameObject s = Go("Store");
		// Kept inactive for the same reason as the menu root.
		s.SetActive(false);
		store = s.AddComponent<NewStoreScript>();
		store.GunNames = new[] { Ui<Text>("Name1"), Ui<Text>("Name2") };
		// Gun1 to Gun29, so gun id n is Guns[n - 1]; gun 13 is Guns[12].
		store.Guns = Enumerable.Range(1, 29).Select(i => Go("Gun" + i)).ToArray();
		store.GunsModel = Panel("GunsModel");
		store.CategoryScreenUpgrdaesection = Panel("Upgrades");
		store.SniperGunSection = Go("Section").transform;
		store.ButtonBuyGun = Go("Buy");
		Go("Gold", store.ButtonBuyGun.transform);
		Go("Cash", store.ButtonBuyGun.transform);
		store.ButtonquipGun = Go("Equip");
		store.EquippedTag = Go("Equipped");
		store.LevelNeededGO = Go("LevelNeeded");
		Go("LvlNumber", store.LevelNeededGO.transform).AddComponent<TextMesh>();
		store.DamageBar = Ui<Image>("Damage");
		store.StabilityBar = Ui<Image>("Stability");
		store.ZoomBar = Ui<Image>("Zoom");
		store.ClipSizeBar = Ui<Image>("Clip");
		store.GunPrice = Ui<Text>("Price");
		store.txtPlayerCoins = Ui<Text>("Coins");
		store.txtPlayerCash = Ui<Text>("Cash");
		// Both texts start at "0", so later asserts see only what the store writes.
		store.txtPlayerCoins.text = store.txtPlayerCash.text = "0";
		store.IAPScreen = iap.GetComponent<AnimateTweenUsingPositionArray>();
		s.SetActive(true);
		// Lets startup tweens and delayed setup finish before a test acts.
		RunFor(0.3f);
	}

	void Show(int gunId)
	{
		// Selects by gun id, then waits half a second for the model and bars to settle.
		store.onSniperButton(gunId);
		RunFor(0.5f);
	}

	[Fact]
	public void BrowsingShowsEachGunsStatsPriceAndState()
	{
		// Both are written before BuildMenu, so the store reads them at startup: gun 1 is owned
		// and gun 14 needs level 5.
		ServerPreference.SetIsWeaponPurchased(1, true);
		GunsUnlockData._GunsUnlockData[14] = 5;
		BuildMenu();
		Assert.Equal("Legacy Sniper", store.GunNames[0].text);

		// Opening the category and running a second lets its panels finish moving.
		store.OnMachineGun();
		RunFor(1f);
		// Gun 1 is owned and, as the default selection, equipped.
		Assert.Equal("1750", store.GunPrice.text);
		// Bars hold a stat over its maximum: damage 45 of 100 fills 0.45, clip 5 of 10 fills 0.5.
		Assert.Equal(45f / 100f, store.DamageBar.fillAmount, 4);
		Assert.Equal(5f / 10f, store.ClipSizeBar.fillAmount, 4);
		Assert.True(store.Guns[0].activeSelf);
		Assert.True(store.EquippedTag.activeSelf);
		Assert.False(store.ButtonquipGun.activeSelf || store.ButtonBuyGun.activeSelf);

		// Gun 13 is a cash gun the player may buy.
		Show(13);
		Assert.Equal("7500", store.GunPrice.text);
		// Zoom 4 of 7 and stability 50 of 85; showing gun 13 hides gun 1's model.
		Assert.Equal(4f / 7f, store.ZoomBar.fillAmount, 4);
		Assert.Equal(50f / 85f, store.StabilityBar.fillAmount, 4);
		Assert.True(store.Guns[12].activeSelf && !store.Guns[0].activeSelf);
		Assert.True(store.ButtonBuyGun.activeSelf);
		// The price's currency picks which child of Buy is active: Cash here, Gold for gun 14.
		Assert.True(store.ButtonBuyGun.transform.Find("Cash").gameObject.activeSelf);
		Assert.False(store.ButtonBuyGun.transform.Find("Gold").gameObject.activeSelf);

		// Gun 14 is a gold gun locked until level 5.
		Show(14);
		Assert.Equal("80", store.GunPrice.text);
		// A locked gun still shows its price and Gold child, but hides Buy and Equipped and shows
		// the level set at the start.
		Assert.False(store.ButtonBuyGun.activeSelf || store.EquippedTag.activeSelf);
		Assert.True(store.LevelNeededGO.activeSelf);
		Assert.Equal("5", store.LevelNeededGO.GetComponentInChildren<TextMesh>().text);
		Assert.True(store.ButtonBuyGun.transform.Find("Gold").gameObject.activeSelf);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void BuyingTakesThePriceOnceAndTheGunStaysOwned()
	{
		ServerPreference.SetGold(500);
		ServerPreference.SetCash(10000);
		BuildMenu();

		// Gun 16 costs 350 gold and gun 13 costs 7500 cash; each Buy follows its own Show.
		Show(16);
		store.OnBuyGun();
		Show(13);
		store.OnBuyGun();
		RunFor(1.2f);

		// Each price is taken once: 500 - 350 = 150 and 10000 - 7500 = 2500, and the balance texts
		// match.
		Assert.Equal(500 - 350, ServerPreference.GetGold());
		Assert.Equal(10000 - 7500, ServerPreference.GetCash());
		Assert.Equal("150", store.txtPlayerCoins.text);
		Assert.Equal("2500", store.txtPlayerCash.text);
		// An owned gun swaps Buy for Equip.
		Assert.True(store.ButtonquipGun.activeSelf && !store.ButtonBuyGun.activeSelf);

		// Reloading the weapon data finds exactly the two guns bought.
		ServerCallHandler.GetWeapons(store, (code, msg) => { });
		// Only ids 13 and 16 come back unlocked, in that order.
		Assert.Equal(new[] { 13, 16 }, LoadGunData.Instance.GunDataList.Where(g => g.isUnlocked).Select(g => g.id));
		Show(16);
		Assert.True(store.ButtonquipGun.activeSelf && !store.ButtonBuyGun.activeSelf);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void BuyingWithTooLittleGoldTakesNothingAndOpensTheGoldPanel()
	{
		// 10 gold is short of gun 16's 350.
		ServerPreference.SetGold(10);
		BuildMenu();
		Show(16);
		store.OnBuyGun();
		RunFor(0.5f);
		Assert.Equal(10, ServerPreference.GetGold());
		Assert.False(ServerPreference.GetIsWeaponPurchased(16));
		// The IAP view opens on the gold side, since CashSelected stays false.
		Assert.True(menu.isIAPView);
		Assert.False(Constants.CashSelected);

		// The offered pack is not bought: the billing service reports it cancelled.
		var handler = Make<InAppHandler>();
		// purchaseFailedEvent is non-public, so reflection delivers the cancel message and code 1.
		typeof(InAppHandler).GetMethod("purchaseFailedEvent", BindingFlags.Instance | BindingFlags.NonPublic)
			.Invoke(handler, new object[] { "User canceled. (response: 1:User Canceled)", 1 });
		RunFor(1f);
		// After the cancel the IAP screen and its coins panel are on screen, the cash panel is
		// not, and the balance is still 10.
		Assert.True(Shown(store.IAPScreen));
		Assert.True(Shown(iap.CoinsPanel));
		Assert.False(Shown(iap.CashPanel));
		Assert.Equal(10, ServerPreference.GetGold());
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void OneRewardedPackCoversTheShortfallOnce()
	{
		ServerPreference.SetGold(10);
		BuildMenu();
		Show(16);
		store.OnBuyGun();
		// Packs of 450, 700 and 1000 gold would cover the 350 price; the first is offered.
		SDK.GetInstence().ADCallBackCS("1");
		Assert.Equal(10 + 450, ServerPreference.GetGold());
		Assert.Equal("460", menu.coinCurrency.text);
	}

	[Fact]
	public void ACancelledPackOpensOnlyItsOwnPanel()
	{
		ServerPreference.SetGold(10);
		ServerPreference.SetCash(0);
		BuildMenu();
		// A gold pack is granted for one gun, then a cash pack is declined for another.
		Show(16);
		store.OnBuyGun();
		// Grants a gold pack, leaving 460 gold.
		SDK.GetInstence().ADCallBackCS("1");
		// No pack covers gun 11's 2000 gold: Buy twice asks none and leaves nothing for that cancel.
		Show(11);
		store.OnBuyGun();
		store.OnBuyGun();
		Show(13);
		store.OnBuyGun();
		// A callback of "0" declines the pack offered for gun 13's 7500 against 0 cash.
		SDK.GetInstence().ADCallBackCS("0");
		RunFor(1f);

		// Only the cash panel shows, so neither the earlier gold request nor the two Buy presses
		// on gun 11 open the coins panel.
		Assert.True(Shown(iap.CashPanel));
		Assert.False(Shown(iap.CoinsPanel));
	}

	[Fact]
	public void AnOffersDiscountSellsOnlyTheOfferedGun()
	{
		ServerPreference.SetGold(1000);
		BuildMenu();
		// The special offer sells gun 16 at 100 gold through the store.
		store.gunMoveCounter = 15;
		store.DiscountedPrice = 100;
		store.OnBuyGun();
		// 1000 - 100 = 900: the discount, not gun 16's 350, is charged.
		Assert.Equal(900, ServerPreference.GetGold());

		Show(14);
		store.OnBuyGun();
		// Gun 14 then costs its full 80: 900 - 80 = 820.
		Assert.Equal(900 - 80, ServerPreference.GetGold());
		Assert.True(Constants.getIsGunUnLocked(14) && Constants.getIsGunUnLocked(16));
	}

	[Fact]
	public void EquippingAGunIsTheGunGameplayUses()
	{
		ServerPreference.SetIsWeaponPurchased(16, true);
		BuildMenu();
		Show(16);
		// Gun 16 is owned, so equipping it changes the saved selection.
		store.OnSelectGun();
		Assert.Equal(16, PreferenceManager.getSelectedGun());

		// Reloading the weapon data keeps the owned selection, and the store shows it equipped.
		ServerCallHandler.GetWeapons(store, (code, msg) => { });
		Show(16);
		Assert.True(store.EquippedTag.activeSelf);

		GameObject cam = Go("Camera");
		// The camera stays inactive so MouseLook does not start; updateGun is non-public and is
		// invoked by reflection.
		cam.SetActive(false);
		var look = cam.AddComponent<MouseLook>();
		look.GunsSection = Enumerable.Range(1, 12).Select(i => Go("Model" + i)).ToArray();
		typeof(MouseLook).GetMethod("updateGun", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(look, null);
		// Gun 16 zooms 5 times: 40 degrees narrow to 8.
		Assert.Equal(8f, look.minFOV, 4);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void OnlyAnOwnedGunCanBeEquipped()
	{
		// Owning gun 15 does not allow equipping gun 16, so the selection stays at the default gun
		// 1.
		ServerPreference.SetIsWeaponPurchased(15, true);
		BuildMenu();
		Show(16);
		store.OnSelectGun();
		Assert.Equal(1, PreferenceManager.getSelectedGun());
	}

	[Fact]
	public void HiringPaysTheMembersPriceAndKeepsThemOwned()
	{
		ServerPreference.SetGold(5);
		ServerPreference.SetCash(100);
		BuildMenu();
		menu.OnSquadButton();
		RunFor(0.3f);
		// The squad panel has tweened to entry 0 after 0.3 seconds.
		Assert.True(Shown(menu.SquadScreen));

		menu.onSquadCharacter1();
		Assert.Equal("Hawk", menu.squadMemberName.text);
		Assert.Equal("Hawk aims", menu.Speciality.text);
		Assert.Equal("Hawk bio", menu.BIO.text);
		Assert.True(menu.squadDetails[0].SquadMember.activeSelf);
		// Bars scale x by stat over maximum: Hawk's health 100 of 200 and accuracy 60 of 100.
		Assert.Equal(new Vector3(100f / 200f, 1, 1), menu.SelectScreenHpBar.transform.localScale);
		Assert.Equal(new Vector3(60f / 100f, 1, 1), menu.SelectScreenAccuracyBar.transform.localScale);
		// Hawk is index 0, so a gold price and the gold icon show.
		Assert.True(menu.squadBuy.activeSelf && menu.BuyGoldIcon.activeSelf);
		menu.onBuyButton();
		// Hawk costs 1 gold: 5 - 1 = 4.
		Assert.Equal(5 - 1, ServerPreference.GetGold());

		menu.onSquadCharacter2();
		Assert.Equal("Wren", menu.squadMemberName.text);
		// Choosing another member hides the previous member's model.
		Assert.False(menu.squadDetails[0].SquadMember.activeSelf);
		Assert.Equal(new Vector3(120f / 200f, 1, 1), menu.SelectScreenHpBar.transform.localScale);
		Assert.Equal(new Vector3(75f / 100f, 1, 1), menu.SelectScreenAccuracyBar.transform.localScale);
		Assert.True(menu.squadBuy.activeSelf && menu.BuyCashIcon.activeSelf);
		menu.onBuyButton();
		// Wren costs 20 cash: 100 - 20 = 80, and gold stays at 4.
		Assert.Equal(100 - 20, ServerPreference.GetCash());
		Assert.Equal(4, ServerPreference.GetGold());

		// Too little gold for the third member: nothing is taken and nothing is owned.
		ServerPreference.SetGold(2);
		menu.onSquadCharacter3();
		menu.onBuyButton();
		Assert.Equal(2, ServerPreference.GetGold());
		// Index 2 is Kite, the third member, who stays unowned.
		Assert.False(PreferenceManager.getSquad(2));

		// The next visit shows both hired members as owned.
		menu.onSquadCharacter1();
		// Owned members show Select in place of Buy.
		Assert.True(menu.squadSelect.activeSelf && !menu.squadBuy.activeSelf);
		menu.onSquadCharacter2();
		Assert.True(menu.squadSelect.activeSelf && !menu.squadBuy.activeSelf);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void EachSquadMemberPlaysWithItsSavedGun()
	{
		// Slot 0 is saved with gun 3 and slot 1 with gun 14 before the scene is built.
		PreferenceManager.setGunForSquad(0, 3);
		PreferenceManager.setGunForSquad(1, 14);
		BuildMenu();
		// BuildMenu leaves the saved guns unchanged.
		Assert.Equal(14, PreferenceManager.getGunForSquad(1));

		GameObject player = Go("Player");
		player.AddComponent<PlayerScript>();
		// The camera sits under a player holding PlayerScript and stays inactive while its models
		// are assigned.
		GameObject cam = Go("Camera", player.transform);
		cam.SetActive(false);
		var look = cam.AddComponent<MouseLook>();
		look.GunsSection = Enumerable.Range(1, 12).Select(i => Go("Model" + i)).ToArray();
		// The 50 passed in is not what the result is computed from: 60 / 4 = 15, where 50 / 4
		// would give 12.5.
		look.updateGunAndSquadMember(SquadMembersStats.SquadMember.SHARPSHOOTER2, 50f);
		// Gun 14 zooms 4 times: the member's 60 degrees narrow to 15.
		Assert.Equal(15f, look.minFOV, 4);
		// SHARPSHOOTER1 plays with slot 0's gun 3.
		look.updateGunAndSquadMember(SquadMembersStats.SquadMember.SHARPSHOOTER1, 50f);
		// Gun 3 zooms 2.5 times: 65 degrees narrow to 26.
		Assert.Equal(26f, look.minFOV, 4);
	}
}
