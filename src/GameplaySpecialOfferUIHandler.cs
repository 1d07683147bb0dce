/*
 * Drives the in-game discount offer panel and the try-gun screen from the discount manager's
 * running offer. Start restyles a child button and, on boss level 1, raises ShouldShowTryGunScreen
 * from 0 to 1. Update hides parts of that button and a sibling every frame and refreshes the
 * countdown. UpdateSpecialOfferUI copies the running offer into discountedGunData and fills the
 * panel, which onBuyPressed later relies on. Buying spends coins through OnBuyGun or starts an
 * in-app gold purchase. The try path shows the trial screen and restarts the mission with the
 * trial flag set.
 */
using UnityEngine;

using UnityEngine.UI;
using System;
using System.IO;

public class GameplaySpecialOfferUIHandler : MonoBehaviour
{
	public Sprite btnsp;

	public AnimateTweenUsingPositionArray panel;
	public AnimateTweenUsingPositionArray TryGunScreen;
	public LevelWinFail winFailScript;

	public Text GunName;
	public Text DiscountPercentage;
	public Text OriginalPrice;
	public Text discountedPrice;
	public Text descriptionText;
	public Text Timer;
	public GameObject GunParent;

	public GameObject[] GunsModels;

	public Text TryGunName;
	public GameObject[] tryGunModels;

	SmartDiscountManager discountManager;
	SmartDiscountManager.DiscountedGunData discountedGunData;
	TimeSpan ts;

	void Start ()
	{
		// The button is found by fixed child indices (1, 0, 9), so reordering this hierarchy makes
		// every such lookup here reach a different object or fail.
		gameObject.transform.
			GetChild (1).GetChild (0).GetChild (9).GetComponent<Button> ().transition = Selectable.Transition.ColorTint;
		// Takes a 233 by 98 region from the bottom-left of the "ad11" texture in Resources, with
		// its pivot at the bottom-left corner; the texture must be at least that size.
		btnsp = Sprite.Create (Resources.Load<Texture2D> ("ad11"), new Rect (Vector2.zero, new Vector2 (233, 98)), Vector2.zero);
		gameObject.transform.GetChild (1).GetChild (0).GetChild (9).gameObject.GetComponent<Image> ().sprite = btnsp;
		discountManager = FindObjectOfType<SmartDiscountManager> ();
		// The flag only moves from 0 to 1 here; any other stored value is left as it is.
		if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Boss &&
			SingeltonBase<LevelInfoManager>.Instance.SelectedBossLevel == 1 &&
			SingeltonBase<SmartDiscountManager>.Instance.ShouldShowTryGunScreen == 0) {
			SingeltonBase<SmartDiscountManager>.Instance.ShouldShowTryGunScreen = 1;
		}
	}

	void Update ()
	{
		// Runs every frame, so anything else that enables these four children or child 5 is hidden
		// again on the next frame.
		gameObject.transform.GetChild (1).GetChild (0).GetChild (9).GetChild (0).gameObject.SetActive (false);
		gameObject.transform.GetChild (1).GetChild (0).GetChild (9).GetChild (1).gameObject.SetActive (false);
		gameObject.transform.GetChild (1).GetChild (0).GetChild (9).GetChild (2).gameObject.SetActive (false);
		gameObject.transform.GetChild (1).GetChild (0).GetChild (9).GetChild (3).gameObject.SetActive (false);

		gameObject.transform.GetChild (1).GetChild (0).GetChild (5).gameObject.SetActive (false);

		ts = SingeltonBase<SmartDiscountManager>.Instance.RemainingOfferTime ();
		// Each part is padded to two digits; 1 day, 2 h, 3 min and 4 s show as "01:02:03:04".
		this.Timer.text = string.Format ("{0:00}:{1:00}:{2:00}:{3:00}", ts.Days, ts.Hours, ts.Minutes, ts.Seconds);
	}

	/// <summary>
	/// Line length passed to ResolveTextSize when wrapping the description text.
	/// </summary>
	int CharacterPerLine = 50;

	public void UpdateSpecialOfferUI ()
	{
		if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Boss ||
		    SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Endless) {
		} else if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Missions) {
		} else if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Endless) {
		}
		panel.gameObject.SetActive (true);
		panel.MoveToPostion (0, false, 0);
		// The copy taken here is what onBuyPressed checks and buys, so this must run before the
		// Buy button is used.
		discountedGunData = SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject;
		GunName.text = discountedGunData.GunName;
		// gunModelIndex must be a valid index into GunsModels; the model stays shown until the No
		// Thanks or Buy handler hides every model.
		GunsModels [discountedGunData.gunModelIndex].gameObject.SetActive (true);
		DiscountPercentage.text = discountedGunData.DiscountPercentage.ToString () + "%";
		OriginalPrice.text = discountedGunData.OriginalPrice.ToString ();
		discountedPrice.text = discountedGunData.DiscountedPrice.ToString ();


        if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Boss) {

			// Boss levels get the recommendation text before a game over and the reminder text
			// after one.
			if (!Constants.isGameOver) {
				descriptionText.text = Constants.ResolveTextSize ("I recommend " + discountedGunData.GunName + " for your mission. It will be harder to kill off the boss with your current gun", CharacterPerLine);
			} else {
				descriptionText.text = Constants.ResolveTextSize ("I warned you earlier that it will be hard. Try this gun for more damage", CharacterPerLine);
			}
		} else {
			// Other level types get a fixed-language line built from the gun name and the discount
			// percentage, for example 30 becomes "30%".
			string str = 
				"你获得了 " + discountedGunData.GunName + " 和 " + discountedGunData.DiscountPercentage + "% 黄金折扣";

            descriptionText.text = Constants.ResolveTextSize(str, CharacterPerLine);
		}
	}

	public void onNoThanxPressed ()
	{
		// Position 1 is the hide position, the counterpart of the position 0 used to show the
		// panel.
		panel.MoveToPostion (1, false, 0);

		if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Boss ||
		    SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Endless) {
		} else if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Missions) {
		} else if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Endless) {
		}

		for ( int i = 0; i < GunsModels.Length ; i ++) {
			GunsModels[i].gameObject.SetActive(false);
		}

	}

    public void onBuyPressed () {

		// Equal coins are enough, and the check uses the price copied when the panel was filled.
		if (Constants.getPlayerCoins () >= discountedGunData.DiscountedPrice) { //buy from coins
			// The offer shown is bought, even if the running offer was rolled again since.
			SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject = discountedGunData;
			// Counted on coin purchases as well as gold ones.
			SingeltonBase<SmartDiscountManager>.Instance.LastIAPClaimed++;

			// OnBuyGun reads RunningOfferObject, which is why the copy is written back first. The
			// unlock happens later in its server callback, while SwitchGun runs at once.
			OnBuyGun ();
			FindObjectOfType<GunHanddle> ().SwitchGun (SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject.GunId);
            SingeltonBase<SmartDiscountManager>.Instance.CalculateDiscountForCurrentGun();


			// The next offer window starts now on the local clock; with OfferDays 3 it ends three
			// days after this purchase.
			SingeltonBase<SmartDiscountManager>.Instance.OfferEndTime = DateTime.Now;
			SingeltonBase<SmartDiscountManager>.Instance.OfferEndTime = SingeltonBase<SmartDiscountManager>.Instance.OfferEndTime.AddDays(SingeltonBase<SmartDiscountManager>.Instance.OfferDays);

			if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Boss ||
				SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Endless) {
			} else if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Missions) {
			} else if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Endless) {
			}


		} else {

			if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Boss ||
				SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Endless) {
			} else if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Missions) {
			} else if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Endless) {
			}
			// The in-app purchase is only started here; the models and panel below are hidden
			// without waiting for its result.
			InAppHandler.Purchase_Gold(discountedGunData.inappString);
		}

		if (GunsModels != null) {
			for (int i = 0; i < GunsModels.Length; i++) {
				GunsModels [i].gameObject.SetActive (false);
			}
		}

		if (panel)
			panel.MoveToPostion (1, false, 0);
	}

    /// <summary>
    /// Logs ":Buy" to both flow strings, then proceeds only for guns priced in gold when the coins
    /// cover the discounted price. Any other price type stops after the logging.
    /// </summary>
    public void OnBuyGun()
    {

		Constants.EventFlowString += ":Buy";
		Constants.ReportEventFlowString ();
		Constants.AppendIfContainsAndLog (ref Constants.EventFlowString2, ":Buy", ":Play");

        // The price type table is indexed by the zero-based GunId.
        bool GunIsGoldPurchase = (STATCONSTANTS.gunPurchasePriceType[SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject.GunId] == (int) Constants.GUN_BUY_PRICE_TYPE.GOLD);
        bool ShouldProceed = false;

        if (GunIsGoldPurchase)
        {
            ShouldProceed = (Constants.getPlayerCoins() >= SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject.DiscountedPrice);
        }

        if (ShouldProceed)
        {
			// The server and the unlock call take a one-based id, so GunId 4 is sent as 5.
			ServerCallHandler.BuyWeaponFromGameplay(this, (SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject.GunId) + 1, (ServerConstants.ResponceStatusCodes code, string msg, int itemID) =>
			{
                if (code == ServerConstants.ResponceStatusCodes.Success)
				{

                    // The gun is unlocked locally and ":Success" is logged only when the server
                    // reports success; on failure nothing changes.
                    Constants.setIsGunUnLocked(SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject.GunId + 1 , true);

					Constants.EventFlowString += ":Success";
					Constants.ReportEventFlowString (   );
					Constants.AppendIfContainsAndLog (ref Constants.EventFlowString2, ":Success", ":Play");
				}
			});

        }
    }

	public void ShowTryGunOffer(){

		TryGunName.text = SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject.GunName;
		// The trial model is switched on here and is not hidden anywhere in this class.
		tryGunModels [SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject.gunModelIndex].SetActive (true);
		TryGunScreen.MoveToPostion (0, false, 2);

		if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Boss ||
			SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Endless) {
		} else {
		}

	}

	public void onTryPressed () {
		// The trial flag is set before the restart, so the restarted mission already finds it set.
		SingeltonBase<SmartDiscountManager>.Instance.TryGunOfferActive = 1;
		winFailScript.RestartMission(); 

		if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Boss ||
			SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Endless) {
		} else {
		}

	}

}
