/*
 * Runs the game's purchase and ad flows in the test engine and checks the results. Each test
 * primes the billing host with products, builds the menu scene from components, then calls button
 * handlers and feeds SDK ad callbacks directly. It then checks balances, labels, analytics events,
 * ad requests and the engine's log. Server() and Dispose share the server field and the
 * GAME_SERVER_URL variable, and teardown always clears the variable, so a test that never calls
 * Server() runs with no server address. Every test ends by requiring that the engine host recorded
 * no exceptions.
 */
using System;
using System.Linq;
using GameAnalyticsSDK;
using UnityEngine;
using Xunit;

public class PurchaseAdsTests : GameTest
{
	/// <summary>
	/// Set only by Server(); it stays null in tests that never call it, which is why Dispose
	/// releases it through the null-conditional.
	/// </summary>
	PurchaseServer server;

	// The server stand-in, and the setting that points the game at it.
	PurchaseServer Server()
	{
		server = new PurchaseServer();
		// Each test that calls Server() does so before it makes any handler.
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.Url);
		return server;
	}

	public override void Dispose()
	{
		// The variable is cleared before the server is released, so the next test starts with no
		// address, whatever this one did.
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
		server?.Dispose();
		base.Dispose();
	}

	// The menu scene's objects on these paths: the menu with its balance labels, the in-app screen
	// with its panels and one price label, and the store popup (built inactive, as its OnEnable reads its fields).
	static (MainMenuManager menu, IAPScreenManager iap, InAppScreenHandler popup) MenuScene()
	{
		// The menu keeps its own coin and cash labels, which the first test reads back after the
		// packs are granted.
		var menu = Make<MainMenuManager>();
		menu.TopBar = Panel("TopBar");
		menu.MainMenuBottomBar = Panel("BottomBar");
		menu.coinCurrency = Make<TextMesh>("Coins");
		menu.cashCurrency = Make<TextMesh>("Cash");
		menu.IAPScreen = Panel("IAPScreen");
		// The IAP manager lives on the menu's IAPScreen panel, and its own IAPScreen field points
		// back at that same panel.
		var iap = menu.IAPScreen.gameObject.AddComponent<IAPScreenManager>();
		iap.IAPScreen = menu.IAPScreen;
		iap.CoinsPanel = Panel("CoinsPanel");
		iap.CashPanel = Panel("CashPanel");
		iap.CoinsButton = Panel("CoinsButton");
		iap.CashButton = Panel("CashButton");
		// Only the szsgems2 product has a price label here, and the first test checks it once
		// billing reports a price.
		iap.inAppPrices = new[] { new IAPScreenManager.InappProduct { productId = "szsgems2", priceText = Make<TextMesh>("Price").gameObject } };
		var go = new GameObject("InAppScreen");
		// The popup's object stays inactive while its labels and panels are assigned and is
		// activated only afterwards, so code that runs on enable finds them set.
		go.SetActive(false);
		var popup = go.AddComponent<InAppScreenHandler>();
		popup.coinCurrency = Make<TextMesh>("PopupCoins");
		popup.cashCurrency = Make<TextMesh>("PopupCash");
		popup.CoinsPanel = new GameObject("Coins");
		popup.CashPanel = new GameObject("Cash");
		go.SetActive(true);
		return (menu, iap, popup);
	}

	[Fact]
	public void PacksAreGrantedWhenTheVideoRewardsAndCancelledWhenItDoesNot()
	{
		// Billing is primed with szsgems2 at $1.99 before the handler is made; 0.3 seconds of
		// running carries that price to the screen's label.
		GoogleIAB.HostSetPurchase("szsgems2", true, "$1.99");
		Make<InAppHandler>();
		var (menu, iap, popup) = MenuScene();
		RunFor(0.3f);
		Assert.Equal("$1.99", iap.inAppPrices[0].priceText.GetComponent<TextMesh>().text);
		// Each offer is a video pack: selecting it and then passing "1" to the SDK's ad callback
		// grants it, while "0" cancels it.
		menu.OnAdCoinsPressed();
		iap.onGetCoins();
		iap.GoldOfferSelected(1);
		SDK.GetInstence().ADCallBackCS("1");
		iap.onBACK();
		iap.onGetCash();
		iap.CashOfferSelected(0);
		SDK.sdk.ADCallBackCS("1");
		int canceled = 0;
		// The handler is subscribed only now, so the earlier rewarded packs don't count and only
		// the later cash pack 3 cancellation does.
		InAppHandler.InAppCanceled += () => canceled++;
		iap.CashOfferSelected(3);
		SDK.sdk.ADCallBackCS("0");

		// Gold offer 1 adds 40 and cash offer 0 adds 100, the cancelled cash offer adds nothing,
		// and both the popup and the menu labels show the new totals.
		Assert.Equal(ServerPreference.DEFAULT_GOLD + 40, ServerPreference.GetGold());
		Assert.Equal(ServerPreference.DEFAULT_CASH + 100, ServerPreference.GetCash());
		Assert.Equal("45", popup.coinCurrency.text);
		Assert.Equal("2050", popup.cashCurrency.text);
		Assert.Equal("2050", menu.cashCurrency.text);
		Assert.Equal(1, canceled);
		// The cancelled purchase's handlers go with it.
		iap.GoldOfferSelected(0);
		SDK.sdk.ADCallBackCS("0");
		Assert.Equal(1, canceled);
		// Only the two granted packs leave design events, in the order they were granted; neither
		// cancellation adds one.
		Assert.Equal(new[] { ":AddGold", ":AddGold:AddCash" }, GameAnalytics.DesignEvents);
		Assert.Empty(EngineHost.Exceptions);
	}

	// The remove-ads button buys through billing; the server's verification decides.
	[Theory]
	[InlineData(false, null)]
	[InlineData(true, null)]
	[InlineData(true, "Service Unavailable")]
	public void RemovingAdsNeedsTheServersVerification(bool verified, string reply)
	{
		// A null reply lets the server answer normally; a plain-text reply such as "Service
		// Unavailable" is expected to surface as a JsonReader error in the log.
		Server().Reply = reply;
		// Only when verified does the server accept the ad-removal product id.
		if (verified) server.Verify(InAppHandler.InAppID_AdRemoval);
		GoogleIAB.HostSetPurchase(InAppHandler.InAppID_AdRemoval, true);
		Make<InAppHandler>();
		Make<UpsightAdmanager>();
		var (menu, _, popup) = MenuScene();
		Frames(1);

		// The popup's removeAdsSelected is reached by message, and three frames let the purchase,
		// the server request and its reply complete.
		popup.SendMessage("removeAdsSelected");
		Frames(3);

		// Ads go only in the (true, null) case; both (false, null) and (true, "Service
		// Unavailable") leave them on.
		bool removed = verified && reply == null;
		Assert.Equal(removed, PreferenceManager.AdsRemoved);
		// Once ads are removed, neither the AdMob banner nor the store placement is requested;
		// otherwise each is requested once.
		AdManager.showAdmob();
		Assert.Equal(!removed, AdManager.BannerRequested);
		AdManager.ShowPHContent("store");
		Assert.Equal(removed ? 0 : 1, Upsight.ContentRequests.Count);
		// Every case makes exactly one server request, to the in-app log page, with the ad-removal
		// id inside its JSON data.
		var request = Assert.Single(server.Requests);
		Assert.Equal("gw3d_inAppServerLogs.aspx", request.GetProperty("PageName").GetString());
		Assert.Contains(InAppHandler.InAppID_AdRemoval, request.GetProperty("jsonData").GetString());
		Assert.Equal(reply != null, EngineHost.Log.Any(l => l.StartsWith("Error: ") && l.Contains("JsonReader")));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void RestoreFindsTheOwnedAdRemovalAndThePrices()
	{
		// szsgold1 is the only product given to billing at first, so its price is listed after one
		// frame and ad removal isn't yet available.
		GoogleIAB.HostSetPurchase("szsgold1", true, "$0.99");
		Make<InAppHandler>();
		var (menu, _, _) = MenuScene();
		Frames(1);
		Assert.Equal("$0.99", Constants.InApp_PriceList["szsgold1"]);
		int canceled = 0;
		InAppHandler.InAppCanceled += () => canceled++;

		// With ad removal not in billing, the press ends in one cancellation.
		menu.SendMessage("OnRemoveAdsPressed");
		Assert.Equal(1, canceled);
		// Paid, but no server is set: unverified.
		GoogleIAB.HostSetPurchase(InAppHandler.InAppID_AdRemoval, true, "$2.99");
		menu.SendMessage("OnRemoveAdsPressed");
		Frames(3);
		Assert.False(PreferenceManager.AdsRemoved);

		// Restoring marks ads removed from billing's ownership alone, with no server set, and
		// records the ad removal's price in the price list.
		menu.OnRestorePressed();
		Assert.True(PreferenceManager.AdsRemoved);
		Assert.Equal("$2.99", Constants.InApp_PriceList[InAppHandler.InAppID_AdRemoval]);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void LaunchSendsTheAdPlacementLoadsAVideoAndRecordsTheEvents()
	{
		// Fill is switched on so a rewarded video is loaded by the time the launch frames have
		// run.
		Tapdaq.AdManager.HostFill = true;
		Make<UpsightAdmanager>().androidAppToken = "token";
		Make<TapStreamManager>();
		Make<Sniper3DSplashScript>();
		Make<GameState>();
		Frames(2);

		Assert.Equal("token", Upsight.AppToken);
		Assert.Equal(1, Upsight.AppOpens);
		Assert.Equal(new[] { "game_launch" }, Upsight.ContentRequests);
		Assert.Equal(new[] { "open" }, Tapstream.Events);
		Assert.Equal(new[] { "SplashStart" }, GameAnalytics.DesignEvents);

		Assert.True(TapdaqManager.IsRewardedAdLoaded);
		int rewards = 0;
		// The first show consumes the loaded video and rewards once; the second finds nothing
		// loaded, so the count stays at 1.
		TapdaqManager.Instance.ShowRewardedVideo(r => rewards++);
		TapdaqManager.Instance.ShowRewardedVideo(r => rewards++);
		Assert.Equal(1, rewards);
		Assert.False(TapdaqManager.IsRewardedAdLoaded);

		// The Android side is absent: no ad shows and no video rewards.
		InAppHandler.Purchase_Gold(0);
		// Every ADType value is shown in turn, and none of them grants gold here.
		foreach (ADType ad in Enum.GetValues<ADType>())
			SDK.ShowAD(ad);
		Assert.Equal(ServerPreference.DEFAULT_GOLD, ServerPreference.GetGold());
		Assert.Empty(EngineHost.Exceptions);
	}
}
