/*
 * Runs a timed discount offer for one locked weapon on the main menu. After one fixed-update wait,
 * StartInit fills the price, name and stat labels from Constants.discountedWeaponInfo, slides the
 * offer panel in, saves an end time one hour ahead, and runs a per-second countdown on a promo
 * button until that time passes. The open, close and buy steps append segments to
 * Constants.EventFlowString and report it. Main-menu input is blocked while the panel is up and
 * released when it is dismissed. Buying either hands the weapon to the store or, through the
 * server call, unlocks it or routes to the in-app screen when currency is short.
 */
using System;
using System.Collections;
using UnityEngine;

public class PromoScreenScript : MonoBehaviour
{
    /// <summary>
    /// Length of the offer window; the first showing saves now plus this many hours as the end
    /// time.
    /// </summary>
    public const int PROMO_DURATION_HOURS = 1;
	public AnimateTweenUsingPositionArray self;
    public AnimateTweenUsingPositionArray confirmDialogue;
    public AnimateTweenUsingPositionArray promo2Dialouge;
    public MainMenuManager mainmenu;
	public NewStoreScript store;
    public TextMesh orignalCost;
    public TextMesh newCost;
    public TextMesh name;

    public TextMesh clip;
    public TextMesh stablitiy;
    public TextMesh damage;
    public TextMesh zoom;
    public GameObject ModelGun;
    public GameObject promoButton;
    public GameObject label;

    /// <summary>
    /// Seconds left in the countdown; it is overwritten from the saved end time before the
    /// coroutine starts.
    /// </summary>
    private int promoTimer = 43200;

    private IEnumerator Start()
    {
        yield return new WaitForFixedUpdate();
        StartInit();
    }

    private void StartInit()
    {
		// With no offer configured, or the weapon already owned, nothing is shown and the level
		// list is left untouched.
		if (Constants.discountedWeaponInfo == null){
			return;
		}

        if (Constants.getIsGunUnLocked((int)Constants.discountedWeaponInfo.id)){
			return;
		}
		
		// Both flags are cleared here, so a later StartInit goes straight to the countdown check
		// below unless something sets them again.
		if (Constants.hasPlayedWithPromo && Constants.shouldShowPromoWeapon)
		{
            Constants.hasPlayedWithPromo = false;
            Constants.shouldShowPromoWeapon = false;
            orignalCost.text = Constants.discountedWeaponInfo.buyingAmount.ToString();
            newCost.text = Constants.discountedWeaponInfo.discountedbuyingAmount.ToString();
            name.text = Constants.discountedWeaponInfo.name;
            // Weapon ids are 1-based while the stat lookups take a 0-based index, so id 5 reads
            // slot 4.
            UpdateGunsStats((int)Constants.discountedWeaponInfo.id - 1);
            Constants.shoulShowSuggestionScreen = false;
            mainmenu.SetIgnoreInput(true);

            // On a repeat showing, promo2Dialouge opens instead of the main panel, and the method
            // returns before the level-list calls.
            if (PreferenceManager.getIsPromoShownTwice())
            {
                mainmenu.SetIgnoreInput(true);
                Constants.AppendIfContainsAndLog(ref Constants.EventFlowString, ":BuyDialogue", "FreeDialogue");
                promo2Dialouge.MoveToPostion(0);

                // DateTime.MinValue means no end time has been saved.
                if (PreferenceManager.getPromoTimer() == DateTime.MinValue)
                {
                    return;
                }

                // These are the seconds until the saved end time. Once it has passed, the value is
                // zero or negative and no countdown starts.
                promoTimer = (int)(PreferenceManager.getPromoTimer() - DateTime.Now).TotalSeconds;
                if (promoTimer > 0)
                {
                    promoButton.GetComponent<tk2dButton>().targetObject = gameObject;
                    promoButton.SetActive(true);
                    label.SetActive(true);
                    StartCoroutine("timer");
                }
                return;
            }

            // On a first showing the panel opens and the end time is set one hour ahead. The check
            // below then finds about 3600 seconds left and starts the countdown at once.
            Show();
            PreferenceManager.setPromoTimer(DateTime.Now.AddHours(PROMO_DURATION_HOURS));
		}
		
        // Reached when the panel was not opened this time, or right after a first showing. With no
        // saved end time, the method returns before the level-list calls.
        if (PreferenceManager.getPromoTimer() == DateTime.MinValue) 
		{
            return;
        }

        promoTimer = (int)(PreferenceManager.getPromoTimer() - DateTime.Now).TotalSeconds;
        if (promoTimer > 0) 
		{
            promoButton.GetComponent<tk2dButton>().targetObject = gameObject;
            promoButton.SetActive(true);
            label.SetActive(true);
            StartCoroutine("timer");
        }

        // Reached only when an end time is saved, whether or not it has run out, and never after
        // the second-dialogue path.
        Sniper3DLevelManager manager = FindObjectOfType<Sniper3DLevelManager>();
        manager.AvoidLockedLevelShow();
        manager.ScrollToCurrent();
    }

    IEnumerator timer()
    {
       
        // Because this is a do-while, at least one tick runs even if promoTimer is already 0.
        do
        {
            yield return new WaitForSeconds(1.0f);
            promoTimer--;

            // The value is taken after the decrement, and minutes wrap at 60, so hours are not
            // shown. 3599 prints 59:59, while 3661 would print 01:01.
            int seconds = promoTimer % 60;
            int minutes = (promoTimer/60) % 60;

            promoButton.GetComponentInChildren<TextMesh>().text = minutes.ToString("D2") + ":" + seconds.ToString("D2");
        }
        while (promoTimer > 0);

        // At zero, the button and its label are hidden. The coroutine is started and stopped by
        // its string name.
        promoButton.SetActive(false);
        label.SetActive(false);
    }

    /// <summary>
    /// Reopens the offer from the countdown button. The labels are refilled, the confirm dialogue
    /// goes to position 1 with the gun model shown again, and Show slides the panel in.
    /// </summary>
    public void PromoButtonPressed() {
        orignalCost.text = Constants.discountedWeaponInfo.buyingAmount.ToString();
        newCost.text = Constants.discountedWeaponInfo.discountedbuyingAmount.ToString();
        name.text = Constants.discountedWeaponInfo.name;
        UpdateGunsStats((int)Constants.discountedWeaponInfo.id - 1);
        ConfirmDontHide(true);
        Show();
    }

    public void Show() {
        mainmenu.SetIgnoreInput(true);
        // After the free-dialogue step, the promo segment is appended to the existing flow;
        // otherwise the flow string restarts with it. A discounted amount of 500 gives
        // Promo:GoldGun500.
        if(Constants.EventFlowString.Contains("FreeDialogue")) {
			Constants.EventFlowString += ":Promo:GoldGun"+Constants.discountedWeaponInfo.discountedbuyingAmount.ToString();
		}
		else {
			Constants.EventFlowString = "Promo:GoldGun"+Constants.discountedWeaponInfo.discountedbuyingAmount.ToString();
		}
		Constants.ReportEventFlowString();
		self.MoveToPostion(0);
	}

	/// <summary>
	/// Asks for close confirmation. The gun model is hidden while the confirm dialogue sits at
	/// position 0, and the promo panel itself stays up.
	/// </summary>
	public void Hide() {
		ModelGun.SetActive(false);
		confirmDialogue.MoveToPostion(0);
		Constants.EventFlowString += ":Close";
		Constants.ReportEventFlowString();
	}

	/// <summary>
	/// Closing for real marks the promo as shown and hands input back to the main menu.
	/// </summary>
	public void ConfirmHide() {
		self.MoveToPostion(1);
		PreferenceManager.setIsPromoShown();
		Constants.EventFlowString += ":ConfirmClose";
		Constants.ReportEventFlowString();
		mainmenu.SetIgnoreInput(false);
	}

    /// <summary>
    /// The same close, but without an event-flow entry; the buy paths below use it.
    /// </summary>
    public void ConfirmHide(bool fromPurchase)
    {
        self.MoveToPostion(1);
        PreferenceManager.setIsPromoShown();
        mainmenu.SetIgnoreInput(false);
    }

    /// <summary>
    /// Cancels the close. The gun model is reactivated only once the confirm dialogue finishes
    /// moving.
    /// </summary>
    public void ConfirmDontHide() {
		Constants.EventFlowString += ":CancelClose";
		Constants.ReportEventFlowString();
		confirmDialogue.MoveToPostion(1,false,0f, delegate () {
			ModelGun.SetActive(true);
		});
	}


    /// <summary>
    /// The same cancel, without logging to the event flow.
    /// </summary>
    public void ConfirmDontHide(bool noLog)
    {
        confirmDialogue.MoveToPostion(1, false, 0f, delegate ()
        {
            ModelGun.SetActive(true);
        });
    }

    /// <summary>
    /// Hands the offer to the store: the menu chrome is moved, the store opens on the weapon's
    /// 0-based index, and the promo closes without logging. This is also the fallback callback for
    /// the server purchase branches below.
    /// </summary>
    private void OnBuyPressed()
    {
        mainmenu.BackButton.MoveToPostion(0, false, 1f);
        mainmenu.BG.MoveToPostion(0, false, 0.25f);
        mainmenu.MainMenuBottomBar.MoveToPostion(1, false, 0f);
        store.OnMachineGun((int)Constants.discountedWeaponInfo.id - 1);
        ConfirmHide(true);
    }

    public void OnBuyPressed_Old()
    {
        Constants.EventFlowString += ":Buy";
        Constants.ReportEventFlowString();

        int gunMoveCounter = (int)Constants.discountedWeaponInfo.id - 1;

        // The request sends the 1-based weapon id (index + 1) and 1. The callback takes one branch
        // by status code and hides the connecting screen after any of them.
        ServerCallHandler.BuyWeapon(this, gunMoveCounter + 1, 1,
            delegate (ServerConstants.ResponceStatusCodes code, string msg,int itemID)
            {
                switch (code)
                {
                    // When gold is short, ShowInapp preselects a gold pack. This delegate runs
                    // only if that purchase is cancelled, opening the coins screen and then the
                    // store.
                    case ServerConstants.ResponceStatusCodes.StoreNotEnoughGold:
                        ShowInapp(delegate ()
                        {
                            mainmenu.isIAPView = true;
                            Constants.CashSelected = false;
                            store.IAPScreen.MoveToPostion(0, false, 0, delegate ()
                            {
                                store.IAPScreen.SendMessage("onGetCoins");
                            });

                            OnBuyPressed();
                        });
                        break;
                    case ServerConstants.ResponceStatusCodes.StoreNotEnoughCash:
                        ShowInapp(delegate ()
                        {
                            mainmenu.isIAPView = true;
                            Constants.CashSelected = true;
                            store.IAPScreen.MoveToPostion(0, false, 0, delegate ()
                            {
                                store.IAPScreen.SendMessage("onGetCash");
                            });

                            OnBuyPressed();
                        });
                        break;
                    case ServerConstants.ResponceStatusCodes.Success:
                        //Buying Success
                        LoadGunData.Instance.GunDataList[gunMoveCounter].isUnlocked = true;
                        Constants.setIsGunUnLocked(gunMoveCounter + 1, true);
                        mainmenu.reloadCash();
                        store.PlayGunBuySound();
                        ConfirmHide(true);
                        promoButton.SetActive(false);
                        label.SetActive(false);
                        store.ButtonBuyGun.SetActive(false);
                        store.ButtonquipGun.SetActive(true);
                        // Stops the countdown, whose button and label were just hidden.
                        StopCoroutine("timer");
                        Constants.EventFlowString += ":Success";
                        Constants.ReportEventFlowString();
                        break;
                    default:
                        // Any other status shows the server message, and dismissing it falls back
                        // to the store hand-off.
                        mainmenu.errorScreen.ShowErrorScreen(msg, delegate ()
                        {
                            OnBuyPressed();
                        });
                        break;
                }

                mainmenu.HideConnectingScreen();

            }
        );

        // The connecting screen is shown once the request is issued; the callback hides it.
        mainmenu.ShowConnectingScreen("Purchasing");
    }
    #region Helper Methods

    /// <summary>
    /// Takes a 0-based index. Stability is shown as a percentage and the other stats as plain
    /// numbers.
    /// </summary>
    private void UpdateGunsStats(int index)
    {
        stablitiy.text = PreferenceManager.getAirGunStability(index).ToString()+"%";
        zoom.text = PreferenceManager.getAirGunZoom(index).ToString();
        damage.text = PreferenceManager.getAirGunDamage(index).ToString();
        clip.text = PreferenceManager.getAirGunCapacity(index).ToString();
    }

    #endregion

    /// <summary>
    /// Currency 2 is paid in gold, any other value in cash. The first offer whose quantity plus the
    /// current balance covers the price is sent to the IAP screen. With a balance of 300, a price
    /// of 1000 and quantities 500 and 1200, only index 1 qualifies.
    /// </summary>
    private void ShowInapp(Action openInapp)
    {
        int gunMoveCounter = (int)Constants.discountedWeaponInfo.id - 1;

        // Compares against the list price stored in the gun data, not the discounted amount shown
        // on the panel.
        int selectedGunPrice = LoadGunData.Instance.GunDataList[gunMoveCounter].price;
        bool packAsked = false;

        if (LoadGunData.Instance.GunDataList[gunMoveCounter].currency == 2)
        {
            Constants.CashSelected = false;

            for (int i = 0; i < InAppHandler.GoldQuantities.Length; i++)
            {
                if (Constants.getPlayerCoins() + InAppHandler.GoldQuantities[i] >= selectedGunPrice)
                {
                    store.IAPScreen.SendMessage("GoldOfferSelected", i);
                    packAsked = true;
                    break;
                }
            }
        }
        else
        {
            Constants.CashSelected = true;

            for (int i = 0; i < InAppHandler.CashQuantities.Length; i++)
            {
                if (Constants.getPlayerCash() + InAppHandler.CashQuantities[i] >= selectedGunPrice)
                {
                    store.IAPScreen.SendMessage("CashOfferSelected", i);
                    packAsked = true;
                    break;
                }
            }
        }

        // openInapp runs when the asked pack is canceled, not right away; with no pack asked no
        // handler is left for a later cancel.
        if (!packAsked)
            return;
        // Each call that asks for a pack adds another handler to the static InAppCanceled event.
        InAppHandler.InAppCanceled += delegate ()
        {
            openInapp();
        };
    }

    private void CheckoutButtonPressed()
    {
        // Moves the second dialogue to position 1 and opens the main promo panel through Show.
        promo2Dialouge.MoveToPostion(1);
        Show();
    }
}
