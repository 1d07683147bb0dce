/*
 * Drives the gun store screen of the main menu. It shows one gun at a time with stat bars, a price
 * and buy or equip buttons, and pays for a gun from the gold or cash balance or hands off to the
 * in-app purchase screen when the balance is short. The shared state is gunMoveCounter, the
 * zero-based index of the shown gun. onSniperButton and ChangeGun set it, and the stat, status,
 * buy and equip code read it. Gun ids kept in preferences are one-based, so most calls pass
 * gunMoveCounter + 1. Steps of a buy-gun tutorial are triggered from several handlers while its
 * completion flag is unset.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Security.Cryptography;
using UnityEngine.UI;

public class NewStoreScript : MonoBehaviour {
    /// <summary>
    /// Because it is static, it keeps its value across instances of this component, so ForceStore
    /// opens the store this way at most once per run of the app.
    /// </summary>
    static bool isForceStoreFirstTime = true;
    private MainMenuManager MenuScript;
    public Text txtPlayerCash, txtPlayerCoins;
    public GameObject LevelNeededGO;
    public AnimateTweenUsingPositionArray MachineBottomBar, CategoryScreenUpgrdaesection, GunsModel, ButtonsCategorySection, LevelScreen, LevelScreen2, squadScreen, TrainingLevelScreen, LevelModes;
    /// <summary>
    /// Guns, GunNames and LoadGunData.GunDataList share one index. Awake reads one data entry per
    /// GunNames element, so the data list must be at least that long.
    /// </summary>
    public GameObject[] Guns; public Text[] GunNames;
    public int gunMoveCounter = 0;
    public GameObject ButtonBuyGun, ButtonquipGun, EquippedTag;
    public Image DamageBar, StabilityBar, ZoomBar, ClipSizeBar;
    
    public Text GunPrice;
        
    void Awake()
    {
        // Registers this component on the menu manager singleton so the menu can reach the store.
        MenuScript = SingeltonBase<MainMenuManager>.Instance;
        MenuScript.StoreMenu = this;
        isFromAwake = true;// to make sure that on initialization GunView is updated only for one gun
        for (int i = 0; i < GunNames.Length; i++)
        {
            GunNames[i].text = Constants.ResolveTextSize(SingeltonBase<LoadGunData>.Instance.GunDataList[i].name, 30);
        }

        

        // The tutorial starts 3 seconds later, and only when the buy-gun tutorial is unfinished,
        // the player is coming from gameplay and the latest level is exactly 3.
        if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughStoreTutorialBuyGun())
        {
            if (Constants.isComingFromGameplay && PreferenceManager.getLatestLevel() == 3)
            {
                // Invoke finds the method by its name string, so renaming enforceGunBuyTutorial
                // would silently stop this call.
                Invoke("enforceGunBuyTutorial", 3);
            }
        }
    }
    public void enforceGunBuyTutorial()
    {
        // Requires a GunBuyStoreTutorial in the scene, because the result of FindObjectOfType is
        // used without a null check.
        FindObjectOfType<GunBuyStoreTutorial>().enforceWelcomeDialogue();
    }

    public void ForceStore()
    {
        // Acts only when the latest level is 3 and only on the first such call per run. It clears
        // the tutorial's current UI, opens the store through the menu manager, and after 1.3
        // seconds moves the tutorial to gun selection if that tutorial is unfinished.
        if (PreferenceManager.getLatestLevel() == 3 && isForceStoreFirstTime)
        {
            FindObjectOfType<GunBuyStoreTutorial>().DisableAll();
            FindObjectOfType<MainMenuManager>().OnStoreButtonPressed();
            isForceStoreFirstTime = false;
            if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughStoreTutorialBuyGun())
            {
                Invoke("enforcegunselection", 1.3f);

            }
        }
    }
    void enforcegunselection()
    {
        FindObjectOfType<GunBuyStoreTutorial>().EnforceGunSelection();
    }
    
    /// <summary>
    /// Raised by onPlayPressed after the store hides itself.
    /// </summary>
    public static event Action OnStorePlayPressed;
    // Use this for initialization
    void Start () {
        // CheckGunStatus compares gun unlock levels against this cached value, and nothing in this
        // class refreshes it later.
        _LatestLevel = PreferenceManager.getLatestLevel();

        Sniper3DLevelManager[] levelmanagers = FindObjectsOfType<Sniper3DLevelManager>();
        if (levelmanagers.Length > 0)
        {
            Sniper3DLevelManager myLevelManager = levelmanagers[0];
        }
    }
    public static event Action OnGunUpgraded;
    public static event Action OnShieldUpgraded;

    /// <summary>
    /// Stat texts are written only when all four Text fields are assigned. Each bar is the gun's
    /// value divided by its max, so a damage of 40 with a max of 80 fills 0.5.
    /// </summary>
    void UpdateGunsStats(int index)//Function called to update gun controllers
    {
        //if can show all the stats in same object use this :
        if (StabilityText && ZoomText && DamageText && ClipSize)
        {
            StabilityText.text = SingeltonBase<LoadGunData>.Instance.GunDataList[index].GunStability + "%";
            ZoomText.text = SingeltonBase<LoadGunData>.Instance.GunDataList[index].GunZoom.ToString();
            DamageText.text = SingeltonBase<LoadGunData>.Instance.GunDataList[index].GunDamage.ToString();
            ClipSize.text = SingeltonBase<LoadGunData>.Instance.GunDataList[index].GunClipSize.ToString();
        }

        StabilityBar.fillAmount = SingeltonBase<LoadGunData>.Instance.GunDataList[index].GunStability / SingeltonBase<LoadGunData>.Instance.GunDataList[index].maxGunStability;
        ZoomBar.fillAmount = SingeltonBase<LoadGunData>.Instance.GunDataList[index].GunZoom / SingeltonBase<LoadGunData>.Instance.GunDataList[index].maxGunZoom;
        // The float casts matter: with integer division, 40 / 80 gives 0, and any value below its
        // max would show an empty bar.
        DamageBar.fillAmount = (float)SingeltonBase<LoadGunData>.Instance.GunDataList[index].GunDamage / (float)SingeltonBase<LoadGunData>.Instance.GunDataList[index].maxGunDamage;
        ClipSizeBar.fillAmount = (float)SingeltonBase<LoadGunData>.Instance.GunDataList[index].GunClipSize / (float)SingeltonBase<LoadGunData>.Instance.GunDataList[index].maxGunClipSize;

        // Only the first call after Awake switches the model directly. Later calls leave that to
        // ChangeGun through the tween in onSniperButton.
        if (isFromAwake)//display current gun machine on awake
        {
            for (int i = 0; i < Guns.Length; i++)
            {
                if (index == i)
                {
                    Guns[i].gameObject.SetActive(true);
                }
                else
                {
                    Guns[i].gameObject.SetActive(false);
                }
            }
            isFromAwake = false;
        }
    }
    public void OnMachineGun()
    {
        // Resets the gun section's x to 0 and keeps its y and z.
        SniperGunSection.localPosition = new Vector3(0, SniperGunSection.localPosition.y, SniperGunSection.localPosition.z);
        if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughStoreTutorial())
        {
            Sniper3DMenuTutorialManager menuTutManager = FindObjectOfType<Sniper3DMenuTutorialManager>();
            if (menuTutManager)
            {
                menuTutManager.ForceWeaponSwipe();
            }
        }
        Constants.EventFlowString2 += ":Gunshop";
        // onSniperButton below calls CheckGunStatus again for the gun it shows, so the button
        // state ends up matching that gun.
        CheckGunStatus(1);
        Debug.Log("MachineGun");
        gunMoveCounter = 0;
        CategoryScreenUpgrdaesection.MoveToPostion(0, false, .7f);
        // While the buy-gun tutorial is unfinished the store opens on gun 2, the tutorial's gun;
        // otherwise it opens on gun 1.
        if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughStoreTutorialBuyGun())
        {
            onSniperButton(2);
        }
        else
        {
            onSniperButton(1);
        }
    }

    /// <summary>
    /// show gun Shop Only
    /// </summary>
    public void ToGunShop()
    {
    }

    /// <summary>
    /// show the gunshop based on gun index (gun id - 1)
    /// </summary>
    /// <param name="id"></param>
    public void OnMachineGun(int id)
    {
        // Here id is zero-based, so onSniperButton receives id + 1. Both level screens move to
        // position 1, and the bottom bar, category buttons and upgrade section move to position 0.
        CheckGunStatus(1);

        LevelScreen.MoveToPostion(1, false, .5f);
        LevelScreen2.MoveToPostion(1, false, .5f);
        MachineBottomBar.MoveToPostion(0, false, .5f);
        gunMoveCounter = 0;
        ButtonsCategorySection.MoveToPostion(0, false, .65f);
        CategoryScreenUpgrdaesection.MoveToPostion(0, false, .7f);
        onSniperButton(id + 1);
    }
    int StepCountDamage()
    {
        // Works on the selected gun from preferences, not the shown gun. One tenth of the max-min
        // damage gap in integer division: max 95 and min 40 give 55 / 10 = 5.
        int selectedGun = PreferenceManager.getSelectedGun() - 1;
        Debug.Log("DamageCalculated=" + ((STATCONSTANTS.GunMaxDamage[selectedGun] - STATCONSTANTS.GunMinDamage[selectedGun]) / 10));
        return ((STATCONSTANTS.GunMaxDamage[selectedGun] - STATCONSTANTS.GunMinDamage[selectedGun]) / 10);
    }
    float StepCountStability()
    {
        int selectedGun = PreferenceManager.getSelectedGun() - 1;
        Debug.Log("StaabilityCalculated=" + ((STATCONSTANTS.GunMaxStability[selectedGun] - STATCONSTANTS.GunMinStability[selectedGun]) / 10f));
        // Uses float division, so max 80 and min 35 give 4.5 rather than 4.
        return ((STATCONSTANTS.GunMaxStability[selectedGun] - STATCONSTANTS.GunMinStability[selectedGun]) / 10f);
    }
    float StepCountZoom()
    {
        int selectedGun = PreferenceManager.getSelectedGun() - 1;
        Debug.Log("ZoomCalculated=" + ((STATCONSTANTS.GunMaxZoom[selectedGun] - STATCONSTANTS.GunMinZoom[selectedGun]) / 10f));
        return ((STATCONSTANTS.GunMaxZoom[selectedGun] - STATCONSTANTS.GunMinZoom[selectedGun]) / 10f);
    }
    int StepCountClipSize()
    {
        int selectedGun = PreferenceManager.getSelectedGun() - 1;
        // Integer division, like damage: a capacity gap of 25 gives a step of 2.
        return ((STATCONSTANTS.GunMaxCapacity[selectedGun] - STATCONSTANTS.GunMinCapacity[selectedGun]) / 10);
    }


    int DelayedUpdateId;//to deal with gun update when upgrade is enforced
    int DelayedGunId;//to deal with gun update when upgrade is enforced
    int UpdateId;

    /// <summary>
    /// Polls once per frame until the timer's RemainingSeconds drops to zero or below, then applies
    /// one step of the stat picked by DelayedUpdateId to gun DelayedGunId and clears its upgrading
    /// flag. Both fields are read only at the end, so changing them while it waits changes what is
    /// applied. An id outside 1 to 4 applies nothing.
    /// </summary>
    IEnumerator waittimer(GenericTimer tim)
    {
        while (tim.RemainingSeconds > 0)
        {
            yield return null;
        }

        switch (DelayedUpdateId)
        {  
            case 1://for increasing damage
                PreferenceManager.upgradeAirGunDamage(DelayedGunId, StepCountDamage());
                PreferenceManager.setGunUpgrading(DelayedGunId, 0);
                break;
            case 2://for increasing stability
                PreferenceManager.upgradeAirGunStability(DelayedGunId, StepCountStability());
                PreferenceManager.setGunUpgrading(DelayedGunId, 0);
                break;
            case 3://for increasing zoom
                PreferenceManager.upgradeAirGunZoom(DelayedGunId, StepCountZoom());
                PreferenceManager.setGunUpgrading(DelayedGunId, 0);
                break;
            case 4://for increasing capacity
                PreferenceManager.upgradeAirGunCapacity(DelayedGunId, StepCountClipSize());
                PreferenceManager.setGunUpgrading(DelayedGunId, 0);
                break;
        }
    }

    bool checkUpgradeAchievements(int index)
    {
        // True only when all four upgrade levels of the gun are exactly 9.
        if (PreferenceManager.getAirGunCapacityLevel(index) == 9 && PreferenceManager.getAirGunDamageLevel(index) == 9 && PreferenceManager.getAirGunZoomLevel(index) == 9 && PreferenceManager.getAirGunStabilityLevel(index) == 9)
        {
            return true;
        }
        return false;
    }
    void ChangeGun()
    {
        // Activates only the model at gunMoveCounter and deactivates every other one.
        for (int i = 0; i < Guns.Length; i++)
        {
            if (gunMoveCounter == i)
            {
                Guns[i].gameObject.SetActive(true);
            }
            else
            {
                Guns[i].gameObject.SetActive(false);
            }
        }

        // Snaps the model tween back to position 0 with zero duration. onSniperButton passes this
        // method as the callback of its move to position 1.
        GunsModel.MoveToPostion(0, false, 0);
    }

    public void ChangeGun(int selectedGun)
    {
        // selectedGun is one-based, so 3 shows model index 2.
        gunMoveCounter = selectedGun - 1;
        ChangeGun();
    }

    void CheckGunStatus(int index)
    {
        // The equipped tag is hidden first, so only the selected-gun branch below shows it again.
        EquippedTag.gameObject.SetActive(false);
        if (Constants.getIsGunUnLocked(index + 1))
        {
            LevelNeededGO.SetActive(false);
            ButtonquipGun.gameObject.SetActive(true);
            ButtonBuyGun.gameObject.SetActive(false);

            if (PreferenceManager.getSelectedGun() == index + 1)
            {
                ButtonquipGun.gameObject.SetActive(false);
                EquippedTag.gameObject.SetActive(true);
            }
        }
        else
        {
            // GunsUnlockData is keyed by one-based gun id. For example, an unlock level of 5 with
            // _LatestLevel 4 hides buy and shows 5 in the child TextMesh named LvlNumber.
            int _levelRequired = GunsUnlockData._GunsUnlockData[index+1];
            ButtonquipGun.gameObject.SetActive(false);
            if (_LatestLevel >= _levelRequired)
            {
                ButtonBuyGun.gameObject.SetActive(true);
                LevelNeededGO.SetActive(false);
            }
            else
            {
                ButtonBuyGun.gameObject.SetActive(false);
                LevelNeededGO.SetActive(true);

                foreach (TextMesh t in LevelNeededGO.GetComponentsInChildren<TextMesh>())
                {
                    if (t.gameObject.name.Equals("LvlNumber"))
                    {
                        t.text = _levelRequired.ToString();
                    }
                }
            }

            // Currency 2 shows the Gold icon on the buy button; any other value shows Cash.
            if (SingeltonBase<LoadGunData>.Instance.GunDataList[gunMoveCounter].currency == 2)
            {
                ButtonBuyGun.transform.Find("Gold").gameObject.SetActive(true);
                ButtonBuyGun.transform.Find("Cash").gameObject.SetActive(false);
            }
            else
            {
                ButtonBuyGun.transform.Find("Gold").gameObject.SetActive(false);
                ButtonBuyGun.transform.Find("Cash").gameObject.SetActive(true);
            }

        }
    }
    int _LatestLevel;
    /// <summary>
    /// buytton click event-> calls gun view
    /// </summary>
    /// <param name="id">gun id -1</param>
    public void onSniperButton(int id)
    {

        // Gun 2 is the buy-gun tutorial's gun (Sniper2Tutorial, and the store opens on it until the
        // tutorial is done), so showing it moves the tutorial to its buy step.
        if (id == 2)
        {
            if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughStoreTutorialBuyGun())
            {
                if (FindObjectOfType<GunBuyStoreTutorial>())
                {
                    GunBuyStoreTutorial gunBuyTutorial = FindObjectOfType<GunBuyStoreTutorial>();
                    gunBuyTutorial.EnforceGunBuy();
                }
            }
        }
        // id is one-based, so id 3 shows index 2.
        gunMoveCounter = id - 1;
        // A gun shown here sells at its full price: an earlier offer's discount is dropped.
        DiscountedPrice = -1;
        UpdateGunsStats(gunMoveCounter);
        CheckGunStatus(gunMoveCounter);
        // Runs after the stats and buttons are updated. The tween goes to position 1, and
        // ChangeGun then swaps the visible model.
        GunsModel.MoveToPostion(1, false, 0, ChangeGun);
        // Always shows the list price from GunDataList.
        GunPrice.text = SingeltonBase<LoadGunData>.Instance.GunDataList[gunMoveCounter].price.ToString();
    }

    public void Sniper2Tutorial()
    {
        onSniperButton(2);
    }
    void onPlayPressed()
    {
        // Hides the store and raises OnStorePlayPressed. If the store was opened from the menu it
        // loads LoadingScene; otherwise it only sets the current scene to gameplay and loads
        // nothing.
        gameObject.SetActive(false);

        if (OnStorePlayPressed != null)
        {
            OnStorePlayPressed();
        }
        if (Constants.StoreFromMenu)
        {
            Constants.Current_Scene = Constants.Android_Scene.LOADING;
            SceneManager.LoadScene("LoadingScene");
        }
        else
        {
            Debug.Log("Scene name changed");
            Constants.Current_Scene = Constants.Android_Scene.GAMEPLAY;
        }

    }
    void onBackPressed()
    {
        // Hides the store and loads the Menu scene.
        gameObject.SetActive(false);

        Constants.Current_Scene = Constants.Android_Scene.MENU;
        UnityEngine.SceneManagement.SceneManager.LoadScene("Menu");
    }

    public void GunBuyTutorialComplete()
    {
        // The tutorial's play step is triggered before the completion flag is saved.
        FindObjectOfType<GunBuyStoreTutorial>().enforcePlay();
        Sniper3DTutorialPreferenceManager.SetHasBeenThroughStoreTutorialBuyGun(true);
    }
    /// <summary>
    /// Event if equip gun button is clicked
    /// </summary>
    public void OnSelectGun()
    {
        
        // The tutorial's confirmation step runs whether or not the equip below succeeds.
        if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughStoreTutorialBuyGun())
        {
            GunBuyStoreTutorial gunBuyTutorial = FindObjectOfType<GunBuyStoreTutorial>();
            if (gunBuyTutorial)
            {
                gunBuyTutorial.EnforceGunBuyConfirmation();
            }
        }

        // Equips only an unlocked gun. It saves the one-based id as selected and leaves through
        // the menu's back action.
        if (Constants.getIsGunUnLocked(gunMoveCounter + 1))
        {
            PreferenceManager.setSelectedGun(gunMoveCounter + 1);
            MenuScript.OnBackButtonPressed();
        }
    }

    string getGunSelectGAEventString()
    {
        // Builds a label such as GoldGun500 or CashGun500. The currency here comes from
        // STATCONSTANTS.gunPurchasePriceType, not from GunDataList.
        if (STATCONSTANTS.gunPurchasePriceType[gunMoveCounter] == 2)
        {
            return "GoldGun" + SingeltonBase<LoadGunData>.Instance.GunDataList[gunMoveCounter].price;
        }
        else
        {
            return "CashGun" + SingeltonBase<LoadGunData>.Instance.GunDataList[gunMoveCounter].price;

        }
    }

    #region buy weapons code

    /// <summary>
    /// -1 means no discount. Any other value is a gold price that OnBuyGun and BuyWeapon use in
    /// place of the list price. onSniperButton resets it to -1.
    /// </summary>
    [HideInInspector]
    public int DiscountedPrice = -1;

    public void OnBuyGun()
    {
        Constants.EventFlowString += ":Buy";
        Constants.ReportEventFlowString();
        Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":Buy", ":Play");

        // The order of checks is: affordability from the balance, then the promo purchase, then a
        // direct buy, then an offer of an in-app pack.
        bool playerHaveCoins;
        bool GunIsGoldPurchase;
        GunIsGoldPurchase = SingeltonBase<LoadGunData>.Instance.GunDataList[gunMoveCounter].currency == 2;

        if (GunIsGoldPurchase)
        {
            if (DiscountedPrice == -1)
            {
                playerHaveCoins = (Constants.getPlayerCoins() >= SingeltonBase<LoadGunData>.Instance.GunDataList[gunMoveCounter].price);
            }
            else
            {
                playerHaveCoins = (Constants.getPlayerCoins() >= DiscountedPrice);
            }
        }
        else
        {
            // Cash guns always compare the balance against the list price and ignore
            // DiscountedPrice.
            playerHaveCoins = (Constants.getPlayerCash() >= SingeltonBase<LoadGunData>.Instance.GunDataList[gunMoveCounter].price);
        }

        TimeSpan _remainingtime = PreferenceManager.getPromoTimer() - DateTime.Now;
        // Truncated to whole seconds, so a promo ending 0.5 seconds from now gives 0 and counts as
        // expired.
        int _diffSeconds = (int)_remainingtime.TotalSeconds;

        // When the promoted gun is shown and the player can afford its discounted amount, the
        // promo's own purchase buys it at that amount instead of BuyWeapon.
        if (Constants.discountedWeaponInfo != null && Constants.discountedWeaponInfo.id == gunMoveCounter + 1 && PreferenceManager.getPromoTimer() != DateTime.MinValue && _diffSeconds > 0)
        {
            playerHaveCoins = (Constants.getPlayerCoins() >= Constants.discountedWeaponInfo.discountedbuyingAmount);

            if (playerHaveCoins)
            {
                FindObjectOfType<PromoScreenScript>().OnBuyPressed_Old();
                return;
            }
        }


        if (playerHaveCoins)
        {
            BuyWeapon(gunMoveCounter);
            return;
        }

        // _reqcoins is the price to pay: the offer's discounted price when one is set.
        MenuScript.isIAPView = true;
        int _reqcoins = DiscountedPrice == -1 ? SingeltonBase<LoadGunData>.Instance.GunDataList[gunMoveCounter].price : DiscountedPrice;
        bool _packAsked = false;


        if (GunIsGoldPurchase)
        {
            Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":AddGold", ":Play");
            // CashSelected false tells the purchase flow that gold is wanted.
            Constants.CashSelected = false;

            // The first pack, in array order, where balance plus pack amount reaches the price is
            // offered. For example, with a balance of 300, a price of 1000 and packs of 500 and
            // 1000, only index 1 qualifies.
            for (int i = 0; i < InAppHandler.GoldQuantities.Length; i++)
            {
                if ((Constants.getPlayerCoins() + InAppHandler.GoldQuantities[i]) >= _reqcoins)
                {
                    // SendMessage calls the method by its name on the IAP screen's object and
                    // passes the pack index.
                    IAPScreen.SendMessage("GoldOfferSelected", i);
                    _packAsked = true;
                    break;
                }
            }
        }
        else
        {
            Constants.CashSelected = true;
            Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":AddCash", ":Play");
            for (int i = 0; i < InAppHandler.CashQuantities.Length; i++)
            {
                if ((Constants.getPlayerCash() + InAppHandler.CashQuantities[i]) >= _reqcoins)
                {
                    IAPScreen.SendMessage("CashOfferSelected", i);
                    _packAsked = true;
                    break;
                }
            }
        }
        // A call that asked a pack adds a handler for it, capturing this call's currency; a granted
        // or cancelled pack clears it. With no pack big enough none is asked, and none is added.
        if (!_packAsked)
            return;
        InAppHandler.InAppCanceled += delegate
        {
            Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":Fail", ":Play");
            // On cancel, the IAP screen moves to position 0 and then receives onGetCoins or
            // onGetCash, depending on the currency captured by this call.
            IAPScreen.MoveToPostion(0, false, 0, () =>
            {
                if (GunIsGoldPurchase)
                    IAPScreen.SendMessage("onGetCoins");
                else
                    IAPScreen.SendMessage("onGetCash");
            });
        };
    }

    public void BuyWeapon(int itemID)
    {
        bool GunIsGoldPurchase;
        // itemID is zero-based.
        GunIsGoldPurchase = SingeltonBase<LoadGunData>.Instance.GunDataList[itemID].currency == 2;

        if (GunIsGoldPurchase)
        {
            double _goldPrice = SingeltonBase<LoadGunData>.Instance.GunDataList[itemID].price;

            // Passes if either the list price or a set discount is affordable, and a set discount
            // is always what gets charged. With a price of 1000, a discount of 600 and a balance
            // of 700, it charges 600 and leaves 100.
            if (ServerPreference.GetGold() >= _goldPrice || (DiscountedPrice!=-1 && ServerPreference.GetGold()>= DiscountedPrice))
            {
                if (DiscountedPrice == -1)
                    ServerPreference.AddGold(-((int)_goldPrice));
                else
                    ServerPreference.AddGold(-(DiscountedPrice));

                // Copies the ServerPreference balance into Constants, which updateCashCoin reads.
                Constants.setPlayerCoins(ServerPreference.GetGold());
                // The purchase is recorded under the one-based id.
                ServerPreference.SetIsWeaponPurchased(itemID + 1, true);
                updateAfterBuying(GunIsGoldPurchase);
            }
            else
            {
                // Unlike OnBuyGun, this opens the IAP screen without choosing a pack.
                // GunIsGoldPurchase is true in this branch, so it sends onGetCoins.
                MenuScript.isIAPView = true;
                Constants.CashSelected = false;

                IAPScreen.MoveToPostion(0, false, 0, () =>
                {
                    if (GunIsGoldPurchase)
                        IAPScreen.SendMessage("onGetCoins");
                    else
                        IAPScreen.SendMessage("onGetCash");
                });
            }
        }
        else
        {
            double _cashPrice = SingeltonBase<LoadGunData>.Instance.GunDataList[itemID].price;
            if (ServerPreference.GetCash() >= _cashPrice)
            {
                ServerPreference.AddCash(-((int)_cashPrice));
                Constants.setPlayerCash(ServerPreference.GetCash());


                ServerPreference.SetIsWeaponPurchased(itemID + 1, true);
                updateAfterBuying(GunIsGoldPurchase);
            }
            else
            {
                MenuScript.isIAPView = true;
                Constants.CashSelected = true;

                // In the cash branch GunIsGoldPurchase is false, so the screen receives onGetCash.
                IAPScreen.MoveToPostion(0, false, 0, () =>
                {
                    if (GunIsGoldPurchase)
                        IAPScreen.SendMessage("onGetCoins");
                    else
                        IAPScreen.SendMessage("onGetCash");
                });
            }
        }
    }

    void updateAfterBuying(bool GunIsGoldPurchase)
    {
        ButtonBuyGun.SetActive(false);
        ButtonquipGun.SetActive(true);
        // Unlocks the gun at gunMoveCounter in both the loaded data and Constants.
        SingeltonBase<LoadGunData>.Instance.GunDataList[gunMoveCounter].isUnlocked = true;
        Constants.setIsGunUnLocked(gunMoveCounter + 1, true);

        ButtonBuyGun.SetActive(false);
        ButtonquipGun.SetActive(true);

        // After the unlock it refreshes the balances, plays the sound, reports the flow, and moves
        // an unfinished tutorial to its equip step.
        updateCashCoin();
        PlayGunBuySound();
        Constants.EventFlowString += ":Success";
        Constants.ReportEventFlowString();
        Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":Success", ":Play");
        if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughStoreTutorialBuyGun())
        {
            GunBuyStoreTutorial gunBuyTutorial = FindObjectOfType<GunBuyStoreTutorial>();
            if (gunBuyTutorial)
            {
                gunBuyTutorial.EnforceGunEquip();
            }
        }
    }


    public void PlayGunBuySound()
    {
        // Plays gunBuySound through Methods.playSound.
        Methods.playSound(gunBuySound);
    }

    public void ShowInAppPanel(bool gold)
    {
        // Opens the IAP screen for gold or cash without preselecting a pack.
        MenuScript.isIAPView = true;
        if (gold)
        {
            Constants.CashSelected = false;
        }
        else
        {
            Constants.CashSelected = true;
        }

        IAPScreen.MoveToPostion(0, false, 0, () =>
        {
            if (gold)
                IAPScreen.SendMessage("onGetCoins");
            else
                IAPScreen.SendMessage("onGetCash");
        });
    }
    public Transform PlayButton;
    public AudioSource gunBuySound;
    #endregion


    public void updateCashCoin()
    {
        int _tempCoins = Constants.getPlayerCoins();
        int _tempCash = Constants.getPlayerCash();
        // Negative balances are stored as 0 before the labels are animated.
        if (_tempCoins < 0)
        {
            Constants.setPlayerCoins(0);
        }
        if (_tempCash < 0)
        {
            Constants.setPlayerCash(0);
        }
        // Each label counts from the number it shows to the balance over 1 second, for example
        // from 250 to 400. Convert.ToInt32 parses the label text, so a label that is not an
        // integer throws FormatException.
        Constants.AnimateText(this, txtPlayerCoins, System.Convert.ToInt32(txtPlayerCoins.text), Constants.getPlayerCoins(), 1f);
        Constants.AnimateText(this, txtPlayerCash, System.Convert.ToInt32(txtPlayerCash.text), Constants.getPlayerCash(), 1f);

    }
    /// <summary>
    /// Each value is a gunMoveCounter index, one less than the stored gun id: Auto1 is 4 and is
    /// stored as gun 5.
    /// </summary>
    public static class GunIDForGunMoveCounter
    {
        public const int Sniper1 = 0;
        public const int Sniper2 = 1;
        public const int Sniper3 = 2;
        public const int Sniper4 = 3;

        public const int Auto1 = 4;
        public const int Auto2 = 5;
        public const int Auto3 = 6;
        public const int Auto4 = 7;

        public const int Special1 = 8;
        public const int Special2 = 9;
        public const int Special3 = 10;
        public const int Special4 = 11;

        public const int Sniper5 = 12;
        public const int Sniper6 = 13;
        public const int Sniper7 = 14;
        public const int Sniper8 = 15;

        public const int Auto5 = 16;
        public const int Auto6 = 17;
        public const int Auto7 = 18;
        public const int Auto8 = 19;

        public const int Special5 = 20;
        public const int Special6 = 21;
        public const int Special7 = 22;
        public const int Special8 = 23;

        public const int Auto9 = 24;
        public const int Sniper9 = 25;
        public const int Sniper10 = 26;
        public const int Sniper11 = 27;
        public const int Sniper12 = 28;
    }
    #region new gun controller

    [Tooltip("assign If text fields used for showing the properties of guns")]
    public Text StabilityText, ZoomText, DamageText, ClipSize;
    /// <summary>
    /// OnMachineGun resets its x to 0.
    /// </summary>
    public Transform SniperGunSection;
    bool isFromAwake;
    #endregion
    #region new IAP
    /// <summary>
    /// Receives SendMessage calls. Position 0 is the one used to show it.
    /// </summary>
    public AnimateTweenUsingPositionArray IAPScreen;
    int RequiredCoins, RquiredCash;
    #endregion
}
