/*
 * Drives the main menu scene: it slides UI panels in and out, and handles squad hiring, energy and
 * health refills, the sound, music and notification toggles, and the path from the Play button to
 * loading a level. Most screen-opening methods play in-animations and push a MenuAct whose MenuPop
 * handler plays the reverse, so OnBackButtonPressed, through PopMenuAct, closes screens newest
 * first. Starting a level runs an energy check, a server mission-start call, local energy use and
 * a delayed scene load. GA_HasStarted and loadingEnergy keep repeated presses from starting it
 * twice. Squad purchases change balances through ServerPreference and copy them into Constants,
 * which reloadCash then shows on the currency labels.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Newtonsoft.Json;

/// <summary>
/// Handles functionality for the main menu
/// </summary>
public class MainMenuManager : SingeltonBase<MainMenuManager>
{
    /// <summary>
    /// Open screens, newest on top; each entry carries the handler that closes its screen. The
    /// stack is created in Start, so a push or pop before Start runs hits a null stack.
    /// </summary>
    private Stack<MenuAct> _menuActStack;
    #region Scene Items
    public float cameraRotSpeed = 10;
	public int numberOfLevelsInEpisode1=10;
    /// <summary>
    /// Each OnIAPGet method fetches this again from IAPScreen before use. The pop handlers read
    /// this field when they run, because the lambdas capture the instance and not a copy.
    /// </summary>
    private IAPScreenManager IAPHandler;
    public NewStoreScript StorePrefab;
    /// <summary>
    /// The menu scene's store registers itself here (NewStoreScript.Awake), so the refill buttons
    /// open that store.
    /// </summary>
    public NewStoreScript StoreMenu { get { return StorePrefab; } set { StorePrefab = value; } }
    public GameObject SigIn_Btn;
    public GameObject LevelSelectScreen;
	public AnimateTweenUsingPositionArray MainMenuBottomBar;
	public AnimateTweenUsingPositionArray StoreCategoryBottom;
	public Transform environmentCamera;																//	Store environment camera
	public Animator anim;																			//	Animator to this object
	public AnimateTweenUsingPositionArray BackButton;                                                   //  Top left back button
	public AnimateTweenUsingPositionArray TopBar;                                                       //  Main top bar
	public AnimateTweenUsingPositionArray OptionsMenu;                                                  //  Option menu panel
	public AnimateTweenUsingPositionArray BG;                                                           //  Environment pan
	public AnimateTweenUsingPositionArray Main2;                                                        //  Store Animate
	public AnimateTweenUsingPositionArray Energy;                                                       //  Energy refill panel
	public AnimateTweenUsingPositionArray Health;                                                       //  Health refill panel
    public AnimateTweenUsingPositionArray Leaderboard;                                                       //  Leaderboard panel
	public AnimateTweenUsingPositionArray LevelsMain;                                                   //  Levels select panel
	public AnimateTweenUsingPositionArray LevelsEpisode;                                                //  Episode levels select panel
	public AnimateTweenUsingPositionArray LevelsTraining;                                               //  Training levels select panel
	public AnimateTweenUsingPositionArray LevelModes;                                                   //  Training, Campaign, Survival buttons
	public AnimateTweenUsingPositionArray LevelScreenBottomBar;                                         //  Level screen bottom bar
	/// <summary>
	/// Indexed by SelectedEpisode 0 to 3 in the serial hunt handlers, so it needs at least four
	/// entries.
	/// </summary>
	public AnimateTweenUsingPositionArray[] LevelsSerial;                                               //  Serial hunt
	public AnimateTweenUsingPositionArray RateUs;                                                       //  Rate us panel
	public AnimateTweenUsingPositionArray LevelUp;                                                      //  Level up panel

	//	Store specific
	public AnimateTweenUsingPositionArray StoreTitle;                                                   //  Store title
	public AnimateTweenUsingPositionArray OffersButtons;                                                //  Store offers buttons
	public AnimateTweenUsingPositionArray GunsModel;                                                    //  Gun showcase
	public AnimateTweenUsingPositionArray CategoryUpgradeSection;                                       //  Upgrade section
	public AnimateTweenUsingPositionArray MachineBottomBar;                                             //  Machine gun bottom panel
	public AnimateTweenUsingPositionArray RifleBottomBar;                                               //  Rifle bottom panel
	public AnimateTweenUsingPositionArray SpecialBottomBar;                                             //  Special guns bottom bar
	public AnimateTweenUsingPositionArray UpgradeSectionBottomBar;                                      //  Bottom bar of upgrade section
	public AnimateTweenUsingPositionArray UpgradeSectionUpgradePanel;                                   //  Upgrade panel of upgrade section
	public AnimateTweenUsingPositionArray UpgradeSectionTimer;                                          //  Timer panel of upgrade section
	public AnimateTweenUsingPositionArray UpgradeSectionButtons;                                        //  Buttons panel of upgrade section
	public AnimateTweenUsingPositionArray ButtonsCategorySection;                                       //  Buttons panel of category section
    public AnimateTweenUsingPositionArray IAPScreen;
    public AnimateTweenUsingPositionArray ConnectingScreen;
    public ErrorScreenHandler errorScreen;
    public TextMesh connectingScreenTxt;
    public TextMesh coinCurrency;                                                                       //  Coin currency mesh
	public TextMesh cashCurrency;                                                                       //  Cash currency mesh
	public TextMesh levelNumber;                                                                        //  Lvl. No. in Headermenu
	public Transform levelBar;                                                                          //  Level progress Bar
	public Transform EnergyBar;
	public TextMesh levelUpScreenVal;                                                                   //  Lvl. No. in Level up panel
	public TextMesh levelUpScreenReward;                                                                //  Lvl. No. reward in Level up panel
	public TextMesh soundLabel;
	public TextMesh musicLabel;
	public TextMesh notificationLabel;
	public TextMesh energyTime;
	public TextMesh healthTime;
	/// <summary>
	/// MakeEnergyBarDisappear picks entry EnergyValue - 1, so the first bar sits at index 0.
	/// </summary>
	public GameObject[] energyBars;
	public GameObject[] healthBars;

	public GameObject SwapOutBtn;
	public GameObject sparks;
	public AnimateTweenUsingPositionArray tutorialFlow1;
	public AnimateTweenUsingPositionArray tutorialFlow2;
	public AnimateTweenUsingPositionArray tutorialFlow4;
	public AnimateTweenUsingPositionArray tutorialFlow5;
	bool isEnergyView = false;
	bool isHealthView = false;
	bool isLeaderboardView = false;
	public bool isIAPView = false;
	public AudioSource energyRefillSound;
	public AudioSource energyConsumedSound;
	public AudioSource levelUpSound;
	public TextMesh position;
	public TextMesh killCount;
	int leaderboardStatus;

    public AnimateTweenUsingPositionArray SquadScreen;
    public AnimateTweenUsingPositionArray SquadCharactersScreen;
    public AnimateTweenUsingPositionArray SquadSelectScreen;
    public GameObject SelectScreenHpBar;
    public GameObject SelectScreenAccuracyBar;
    public GameObject SelectScreenSpeedBar;
    #endregion

    //	Variables
    LevelData data;
    bool ignoreInput = false;                                                                           //  Boolean to check if input should not be entered
	bool isOnConnectingScreen = false;                                                                  //  false when not connecting for anything else

	#region Squad stuff
	/// <summary>
	/// Indexed by the integer values of SquadMembersStats.SquadMember, so each member's entry must
	/// sit at its enum value. The character methods also loop over every entry to hide its model.
	/// </summary>
	public SquadMemberMenuData[] squadDetails;
	public TextMesh squadMemberName;
	public TextMesh Speciality;
	public TextMesh BIO;
	public TextMesh SquadPriceText;
	public GameObject squadBuy;
	public GameObject squadSelect;
	public GameObject BuyGoldIcon;
	public GameObject BuyCashIcon;
	/// <summary>
	/// The squad member now on view. The onSquadCharacter methods set it, and onBuyButton,
	/// showSquadBars and setBuySelectButton read it. It stays 0 until a character is chosen.
	/// </summary>
	int index;
	/// <summary>
	/// Set by a successful charge in an onSquadSelect method and cleared at the end of that same
	/// method, once the screens have moved.
	/// </summary>
	bool squadPurchaseDone = false;
	#endregion Squad stuff for squad select

	private bool isShowingConnectingForLeaderboard = false;
	/// <summary>
	/// AllChecksSuccessfullLoadGameplay leaves this true while the gameplay scene is scheduled, so
	/// both play methods return early for the rest of that wait.
	/// </summary>
	private bool loadingEnergy=false;
	/// <summary>
	/// True while a mission-start server call is in flight. The callback clears it whatever the
	/// response code.
	/// </summary>
	private bool GA_HasStarted = false;
	string LevelsType;
	int SelectedEpisode;
	/// <summary>
	/// Base text to which LoadingAnim adds one to three dots.
	/// </summary>
	string messageToShowOnConnectionScreen = "Connecting";

	/// <summary>
	/// Waits one frame and ends; OnEnable starts it.
	/// </summary>
	private IEnumerator CheckAdLoad(){
		yield return null;
	}
		
    void PushMenuAct(MenuAct _menuAct)
    {
        _menuActStack.Push(_menuAct);
    }

    /// <summary>
    /// Does nothing on an empty stack, so extra back presses are harmless. Otherwise the newest act
    /// is removed from the stack before its PopMenu runs.
    /// </summary>
    public void PopMenuAct()
    {
        if(_menuActStack.Count > 0)
        {
            _menuActStack.Pop().PopMenu();
        }
    }

    /// <summary>
    /// Inside the IAP screen, swaps the coins and cash choice buttons for the coins panel and
    /// pushes the reverse. Back then returns to the two buttons and leaves the IAP screen open,
    /// since any act pushed by OnAdCoinsPressed stays beneath this one.
    /// </summary>
    public void OnIAPGetCoins()
    {
        IAPHandler = IAPScreen.GetComponent<IAPScreenManager>();
        IAPHandler.CoinsPanel.InAnimation();
        IAPHandler.CoinsButton.OutAnimation();
        IAPHandler.CashButton.OutAnimation();

        MenuAct _menuAct = new MenuAct();
        _menuAct.MenuPop += () =>
        {
            IAPHandler.CoinsPanel.OutAnimation();
            IAPHandler.CoinsButton.InAnimation();
            IAPHandler.CashButton.InAnimation();
        };
        PushMenuAct(_menuAct);
    }

    /// <summary>
    /// Same as OnIAPGetCoins, with the cash panel.
    /// </summary>
    public void OnIAPGetCash()
    {
        IAPHandler = IAPScreen.GetComponent<IAPScreenManager>();
        IAPHandler.CashPanel.InAnimation();
        IAPHandler.CoinsButton.OutAnimation();
        IAPHandler.CashButton.OutAnimation();

        MenuAct _menuAct = new MenuAct();
        _menuAct.MenuPop += () =>
        {
            IAPHandler.CashPanel.OutAnimation();
            IAPHandler.CoinsButton.InAnimation();
            IAPHandler.CashButton.InAnimation();
        };
        PushMenuAct(_menuAct);
    }

    /// <summary>
    /// Also reached when the player tries to play without enough energy, or when the server answers
    /// NotEnoughEnergy. Back slides the panel out but leaves ignoreInput true;
    /// OnEnergyRefillCanceled or SetIgnoreInput clears it.
    /// </summary>
    public void OnEnergyPressed()
    {
        Energy.InAnimation();
        MenuAct _menuAct = new MenuAct();
        _menuAct.MenuPop += () =>
        {
            Energy.OutAnimation();
        };
        PushMenuAct(_menuAct);
        ignoreInput = true;
    }

    /// <summary>
    /// EpisodeNo is written to Constants.CURRENT_EPISODE at once and is not restored when the act
    /// is popped, so the last episode opened stays current.
    /// </summary>
    public void OnEpisode(int EpisodeNo)
    {
        BG.OutAnimation();
        LevelModes.OutAnimation();
        LevelsEpisode.InAnimation();
        Constants.CURRENT_EPISODE = EpisodeNo;
        MenuAct _menuAct = new MenuAct();
        _menuAct.MenuPop += () =>
        {
            LevelModes.InAnimation();
            LevelsEpisode.OutAnimation();
            BG.InAnimation();

        };
        PushMenuAct(_menuAct);
    }

    /// <summary>
    /// Pushes a closable level-up panel. Unlike ShowLevelUpScreen, it sets no labels and leaves
    /// ignoreInput alone.
    /// </summary>
    public void OnLevelUpScreen()
    {
        LevelUp.InAnimation();
        MenuAct _menuAct = new MenuAct();
        _menuAct.MenuPop += () =>
        {
            LevelUp.OutAnimation();
        };
        PushMenuAct(_menuAct);
    }

    public void SetIgnoreInput(bool flag)
    {
        this.ignoreInput = flag;
    }

    // Use this for initialization
    void Start()
    {
        // The stack has to exist before the first push below; every other push and pop relies on
        // this.
        _menuActStack = new Stack<MenuAct>();

        TopBar.InAnimation();
        MainMenuBottomBar.InAnimation();

        // Root act: a back press on the root menu pops this and slides the bottom bar out.
        MenuAct _menuAct = new MenuAct();
        _menuAct.MenuPop += () =>
        {
            MainMenuBottomBar.OutAnimation();
        };
        PushMenuAct(_menuAct);
    }

    /// <summary>
    /// The menu belongs to its scene: unlike the other singletons it is not kept across loads, so
    /// Instance finds each menu scene's own manager with its panels.
    /// </summary>
    public override void Awake()
    {
    }

    /// <summary>
    /// Called by gameplay as it loads the menu. The menu scene's own manager loads the items in
    /// its Start; a manager without items, which Instance had to create outside the menu scene,
    /// removes itself at once so it runs no Start and does not hide that manager from Instance.
    /// </summary>
    public void LoadMenuItems()
    {
        if (TopBar == null)
        {
            // DestroyImmediate removes the object within this call rather than at the end of the
            // frame.
            DestroyImmediate(gameObject);
        }
    }

    /// <summary>
    /// The handler is the OutAnimation method group itself, so back just closes the squad screen.
    /// </summary>
    public void OnSquadButton()
    {
        MenuAct _menuAct = new MenuAct();
        SquadScreen.InAnimation();
        _menuAct.MenuPop += SquadScreen.OutAnimation;
        PushMenuAct (_menuAct);
    }
    public void OnSquadCharacterCancel()
    {
    }
	/// <summary>
	/// A HireSquadTutorial must be in the scene, or FindObjectOfType returns null and DisableAll
	/// throws. The squad screen goes back to position 0 before the tutorial, if it is not yet done,
	/// forces the next click.
	/// </summary>
	public void ForceHireSquad(){
		HireSquadTutorial ht = FindObjectOfType<HireSquadTutorial> ();
		ht.DisableAll ();
		SquadScreen.MoveToPostion (0);
		if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughStoreTutorialHireSquad ()) {
			ht.enforceSquadClick ();
		}
	}
	/// <summary>
	/// Routes to the purchase method for the member on view. Since index holds a single member
	/// value, at most one branch runs.
	/// </summary>
	public void onBuyButton(){
		if (index == (int)SquadMembersStats.SquadMember.SHARPSHOOTER1) {
			onSquadSelect1 ();
		}
		if (index == (int)SquadMembersStats.SquadMember.SHARPSHOOTER2) {
			onSquadSelect2 ();
		}
		if (index == (int)SquadMembersStats.SquadMember.SHARPSHOOTER3) {
			onSquadSelect3 ();
		}
		if (index == (int)SquadMembersStats.SquadMember.SHARPSHOOTER4) {
			onSquadSelect4 ();
		}
	}
	//PushMenu Dasher
	public void onSquadCharacter1()
    {
		// Hides every member model, fills the texts from this member's squadDetails entry and
		// shows only its model. It then moves the characters screen to 1 and the select screen to
		// 0, and refreshes the bars and the buy or select button.
		index = (int)SquadMembersStats.SquadMember.SHARPSHOOTER1;
		foreach (SquadMemberMenuData m in squadDetails) {
			m.SquadMember.SetActive (false);
		}
		squadMemberName.text = squadDetails [index].Name;
		Speciality.text = squadDetails [index].Speciality;
		BIO.text = squadDetails [index].BIO;

		squadDetails [index].SquadMember.SetActive (true);			//	Enable selected squad member

        SquadCharactersScreen.MoveToPostion(1);
		SquadSelectScreen.MoveToPostion(0);
		showSquadBars ();
		setBuySelectButton (index);
    }

	/// <summary>
	/// The selected member's health and accuracy bars.
	/// </summary>
	void showSquadBars ()
	{
        // Bar widths are relative to SHARPSHOOTER4's stats, so health 80 against 100 gives an x
        // scale of 0.8.
        SelectScreenHpBar.transform.localScale = new Vector3(SquadMembersStats.getInstance().getSquadMembersHealth((SquadMembersStats.SquadMember)index) / SquadMembersStats.getInstance().getSquadMembersHealth(SquadMembersStats.SquadMember.SHARPSHOOTER4), 1, 1);
        // Accuracy uses the same ratio against SHARPSHOOTER4.
        SelectScreenAccuracyBar.transform.localScale = new Vector3(SquadMembersStats.getInstance().getSquadMembersAccuracy((SquadMembersStats.SquadMember)index) / SquadMembersStats.getInstance().getSquadMembersAccuracy(SquadMembersStats.SquadMember.SHARPSHOOTER4), 1, 1);
	}

	/// <summary>
	/// Charges the member's gold price if squadDetails marks it as gold-priced, and its cash price
	/// otherwise, and only when the balance covers it. Too little money leaves balances, screens
	/// and ownership as they were and shows no message. The price is charged whether or not
	/// getSquad already reports the member as owned.
	/// </summary>
	public void onSquadSelect1(){
		index = (int)SquadMembersStats.SquadMember.SHARPSHOOTER1;
		if (squadDetails [index].isCostGold) {
			if (ServerPreference.GetGold () >= SquadMembersStats.getInstance ().getSquadMembersPriceGold (index)) {
				// The balance is lowered by adding a negative amount, then read back and copied
				// into Constants, the store that reloadCash shows.
				ServerPreference.AddGold (-(int)SquadMembersStats.getInstance ().getSquadMembersPriceGold (index));
				Constants.setPlayerCoins (ServerPreference.GetGold ());
				squadPurchaseDone = true;
			}
		} else {
			if (ServerPreference.GetCash () >= SquadMembersStats.getInstance ().getSquadMembersPriceCash (index)) {
				ServerPreference.AddCash (-(int)SquadMembersStats.getInstance ().getSquadMembersPriceCash (index));
				Constants.setPlayerCash (ServerPreference.GetCash ());
				squadPurchaseDone = true;
			}
		}
		// Only a successful charge moves the screens back and records ownership. The flag is reset
		// so the next attempt starts from false.
		if (squadPurchaseDone) {
	        SquadSelectScreen.MoveToPostion(1);
	        SquadCharactersScreen.MoveToPostion(0);
	        SquadScreen.MoveToPostion(0);
			// Ownership slots are the literals 0 to 3 here, while setBuySelectButton reads
			// getSquad(index). The two agree only while the enum values of SHARPSHOOTER1 to
			// SHARPSHOOTER4 equal these literals.
			PreferenceManager.setSquad (0, true);
			squadPurchaseDone = false;
		}
    }
	//DepushMenu Dasher
	//PushMenu Engineer
	public void onSquadCharacter2()
    {
		// Same as onSquadCharacter1, plus the squad-change tutorial step while that tutorial is
		// unfinished.
		index = (int)SquadMembersStats.SquadMember.SHARPSHOOTER2;
		foreach (SquadMemberMenuData m in squadDetails) {
			m.SquadMember.SetActive (false);
		}
		squadMemberName.text = squadDetails [index].Name;
		Speciality.text = squadDetails [index].Speciality;
		BIO.text = squadDetails [index].BIO;
		squadDetails [index].SquadMember.SetActive (true);			//	Enable selected squad member

		SquadCharactersScreen.MoveToPostion(1);
		SquadSelectScreen.MoveToPostion(0);
		// This branch also needs a HireSquadTutorial in the scene, or the call below throws.
		if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughSquadChangeTutorial ()) {

			HireSquadTutorial ht = FindObjectOfType<HireSquadTutorial> ();
			ht.EnforceSquadMemberSelection ();
		}
		showSquadBars ();
		setBuySelectButton (index);
    }

    /// <summary>
    /// Same charge rules as onSquadSelect1. After a purchase, while the squad-change tutorial is
    /// unfinished, it hands control to the tutorial's play step, then records slot 1.
    /// </summary>
    public void onSquadSelect2()
    {
		index = (int)SquadMembersStats.SquadMember.SHARPSHOOTER2;
		if (squadDetails [index].isCostGold) {
			if (ServerPreference.GetGold () >= SquadMembersStats.getInstance ().getSquadMembersPriceGold (index)) {
				ServerPreference.AddGold (-(int)SquadMembersStats.getInstance ().getSquadMembersPriceGold (index));
				Constants.setPlayerCoins (ServerPreference.GetGold ());
				squadPurchaseDone = true;
			}
		} else {
			if (ServerPreference.GetCash () >= SquadMembersStats.getInstance ().getSquadMembersPriceCash (index)) {
				ServerPreference.AddCash (-(int)SquadMembersStats.getInstance ().getSquadMembersPriceCash (index));
				Constants.setPlayerCash (ServerPreference.GetCash ());
				squadPurchaseDone = true;
			}
		}
		if (squadPurchaseDone) {
			SquadSelectScreen.MoveToPostion (1);
			SquadCharactersScreen.MoveToPostion (0);
			SquadScreen.MoveToPostion (0);
			if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughSquadChangeTutorial ()) {
				HireSquadTutorial ht = FindObjectOfType<HireSquadTutorial> ();
				ht.enforcePlay ();
			}
			PreferenceManager.setSquad (1, true);
			squadPurchaseDone = false;
		}

    }
	//DepushMenu Engineer
	//PushMenu Protector
	public void onSquadCharacter3()
    {
		// Same steps as onSquadCharacter1 for the third member.
		index = (int)SquadMembersStats.SquadMember.SHARPSHOOTER3;
		foreach (SquadMemberMenuData m in squadDetails) {
			m.SquadMember.SetActive (false);
		}
		squadMemberName.text = squadDetails [index].Name;
		Speciality.text = squadDetails [index].Speciality;
		BIO.text = squadDetails [index].BIO;
		squadDetails [index].SquadMember.SetActive (true);			//	Enable selected squad member

		SquadCharactersScreen.MoveToPostion(1);
		SquadSelectScreen.MoveToPostion(0);
		showSquadBars ();
		setBuySelectButton (index);
    }

    /// <summary>
    /// Same as onSquadSelect2, recording slot 2.
    /// </summary>
    public void onSquadSelect3()
    {
		index = (int)SquadMembersStats.SquadMember.SHARPSHOOTER3;
		if (squadDetails [index].isCostGold) {
			if (ServerPreference.GetGold () >= SquadMembersStats.getInstance ().getSquadMembersPriceGold (index)) {
				ServerPreference.AddGold (-(int)SquadMembersStats.getInstance ().getSquadMembersPriceGold (index));
				Constants.setPlayerCoins (ServerPreference.GetGold ());
				squadPurchaseDone = true;
			}
		} else {
			if (ServerPreference.GetCash () >= SquadMembersStats.getInstance ().getSquadMembersPriceCash (index)) {
				ServerPreference.AddCash (-(int)SquadMembersStats.getInstance ().getSquadMembersPriceCash (index));
				Constants.setPlayerCash (ServerPreference.GetCash ());
				squadPurchaseDone = true;
			}
		}
		if (squadPurchaseDone) {
			SquadSelectScreen.MoveToPostion (1);
			SquadCharactersScreen.MoveToPostion (0);
			SquadScreen.MoveToPostion (0);
			if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughSquadChangeTutorial ()) {
				HireSquadTutorial ht = FindObjectOfType<HireSquadTutorial> ();
				ht.enforcePlay ();
			}
			PreferenceManager.setSquad (2, true);
			squadPurchaseDone = false;
		}

    }
	//DepushMenu Protector
	//PushMenu Sharpshooter
	public void onSquadCharacter4()
    {
		// Same steps as onSquadCharacter1 for the fourth member.
		index = (int)SquadMembersStats.SquadMember.SHARPSHOOTER4;
		foreach (SquadMemberMenuData m in squadDetails) {
			m.SquadMember.SetActive (false);
		}
		squadMemberName.text = squadDetails [index].Name;
		Speciality.text = squadDetails [index].Speciality;
		BIO.text = squadDetails [index].BIO;
		squadDetails [index].SquadMember.SetActive (true);			//	Enable selected squad member

		SquadCharactersScreen.MoveToPostion(1);
		SquadSelectScreen.MoveToPostion(0);
		showSquadBars ();
		setBuySelectButton (index);
    }

    /// <summary>
    /// Same as onSquadSelect2, recording slot 3.
    /// </summary>
    public void onSquadSelect4()
    {
		index = (int)SquadMembersStats.SquadMember.SHARPSHOOTER4;
		if (squadDetails [index].isCostGold) {
			if (ServerPreference.GetGold () >= SquadMembersStats.getInstance ().getSquadMembersPriceGold (index)) {
				ServerPreference.AddGold (-(int)SquadMembersStats.getInstance ().getSquadMembersPriceGold (index));
				Constants.setPlayerCoins (ServerPreference.GetGold ());
				squadPurchaseDone = true;
			}
		} else {
			if (ServerPreference.GetCash () >= SquadMembersStats.getInstance ().getSquadMembersPriceCash (index)) {
				ServerPreference.AddCash (-(int)SquadMembersStats.getInstance ().getSquadMembersPriceCash (index));
				Constants.setPlayerCash (ServerPreference.GetCash ());
				squadPurchaseDone = true;
			}
		}
		if (squadPurchaseDone) {
			SquadSelectScreen.MoveToPostion (1);
			SquadCharactersScreen.MoveToPostion (0);
			SquadScreen.MoveToPostion (0);
			if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughSquadChangeTutorial ()) {
				HireSquadTutorial ht = FindObjectOfType<HireSquadTutorial> ();
				ht.enforcePlay ();
			}
			PreferenceManager.setSquad (3, true);
			squadPurchaseDone = false;

		}
    }
	//DepushMenu Sharpshooter
	public void setBuySelectButton(int i){
		if (PreferenceManager.getSquad (i)) {
			squadSelect.SetActive (true);
			squadBuy.SetActive (false);
		} else {
			squadSelect.SetActive (false);
			squadBuy.SetActive (true);
		}
		if (squadDetails [index].isCostGold) {
			BuyGoldIcon.SetActive (true);
			BuyCashIcon.SetActive (false);
		} else {
			BuyGoldIcon.SetActive (false);
			BuyCashIcon.SetActive (true);
		}
	}
		

	public void moveGameModesScreenAway()
	{
		LevelModes.MoveToPostion (1, false, 2); 
	}

	void LoadLeaderboard()
	{
    }

	#region Other Scene Functions
	/// <summary>
	/// Call when item is selected
	/// </summary>
	public void ItemSelected()
	{
		ignoreInput = true;
		// Cancelling first means each selection restarts the wait: presses at 0 s and at 1.5 s
		// keep input blocked until 3.5 s. Invoke finds the method by its name, so renaming
		// SelectionAnimationEnded breaks this without a compile error.
		CancelInvoke ("SelectionAnimationEnded");
		Invoke ("SelectionAnimationEnded", 2);
	}

	/// <summary>
	/// Call when selection animation has ended
	/// </summary>
	void SelectionAnimationEnded()
	{
		ignoreInput = false;
	}

	/// <summary>
	/// Cycles the label through one, two and three dots, one second each, without end. While the
	/// label is missing, each step waits a single frame instead, so the loop still yields and picks
	/// the label up if it is assigned later.
	/// </summary>
	IEnumerator LoadingAnim()
	{
		while (true) {
			if (connectingScreenTxt != null) {
				connectingScreenTxt.text = messageToShowOnConnectionScreen + ".";
				yield return new WaitForSeconds (1);
			} else {
				yield return null;
			}
			if (connectingScreenTxt != null) {
				connectingScreenTxt.text = messageToShowOnConnectionScreen + "..";
				yield return new WaitForSeconds (1);
			} else {
				yield return null;
			}
			if (connectingScreenTxt != null) {
				connectingScreenTxt.text = messageToShowOnConnectionScreen + "...";
				yield return new WaitForSeconds (1);
			} else {
				yield return null;
			}
		}
	}

	public void ShowConnectingScreen(string mesage){
	}

	public void HideConnectingScreen(){
	}

	void OnEnable()
	{
		// Subscribing here and unsubscribing in OnDisable keeps a disabled or destroyed manager
		// off the static InAppHandler events.
		InAppHandler.AdStatusRecieved += AdStatus;
		InAppHandler.CashPurchased += updateCash;
		StartCoroutine (CheckAdLoad());
	}


	void OnDisable()
	{
		InAppHandler.AdStatusRecieved -= AdStatus;
		InAppHandler.CashPurchased -= updateCash;
	}

	void hideTapdaqAd()
	{
	}

	void showTapdaqAd()
	{
	}
	void Update()
	{
	}
	#endregion

	/// <summary>
	/// Reads balances from Constants, not ServerPreference, so callers must update Constants first,
	/// as the squad purchases do. The top bar is refreshed too when its instance exists.
	/// </summary>
	public void reloadCash()
	{
		coinCurrency.text = "" + Constants.getPlayerCoins();
		cashCurrency.text = "" + Constants.getPlayerCash();
		if (TopBarScript.Instance != null) {
			TopBarScript.Instance.reloadCash ();
		}
	}

	void AdStatus(bool status)
	{
		print ("Ad Status = " + status);
		// A true status records that ads are removed and hides the banner; false changes nothing.
		if (status == true) {

			PreferenceManager.AdsRemoved = true;
			AdManager.hideAdmob ();

		}
	}

	/// <summary>
	/// The amount is only logged; the labels are reloaded from Constants.
	/// </summary>
	void updateCash(int c){
		print ("Coins bought" + c);
		reloadCash ();
	}

	#region Scene Specific Buttons

	/// <summary>
	/// Sends the menu elements to position 1 with a value of 0, then moves the store bottom bar,
	/// title and offers to position 0 with the rising values 0.5, 0.6 and 0.7.
	/// </summary>
	public void OnStoreButtonPressed()
	{
		ItemSelected ();
		Constants.StoreFromMenu = true;
		SwapOutBtn.GetComponent<ScaleAnimation> ().enabled = false;
		Constants.Current_Scene = Constants.Android_Scene.STORE;
		// Main Elements
		Main2.MoveToPostion (1, false, 0);
		GunsModel.MoveToPostion (1, false, 0);
		CategoryUpgradeSection.MoveToPostion (1, false, 0);
		StoreCategoryBottom.MoveToPostion (0, false, 0.5f);
		StoreTitle.MoveToPostion (0, false, 0.6f);
		OffersButtons.MoveToPostion (0, false, 0.7f);
		// EventFlowString is replaced and reported before ":Gunshop" is added to the running
		// EventFlowString2 trail.
		Constants.EventFlowString = "Gunshop";
		Constants.ReportEventFlowString ();
		Constants.EventFlowString2 += ":Gunshop";
		// Coming from the tutorial, the second tutorial overlay is activated before its move
		// starts.
		if (Constants.isComingFromTutorial) {
			tutorialFlow1.MoveToPostion (1, true, 0.5f);
			tutorialFlow2.gameObject.SetActive (true);
			tutorialFlow2.MoveToPostion (0, false, 0.9f);
		}

	}
    /// <summary>
    /// Pops whatever act is on top before pushing its own. From the root menu that is the base act
    /// from Start, so the bottom bar slides out. Back from the level modes then brings the bottom
    /// bar in and leaves the stack empty.
    /// </summary>
    public void OnPlayNew()
    {
        PopMenuAct();
        MenuAct menu = new MenuAct();
        MainMenuBottomBar.OutAnimation();
        BackButton.InAnimation();
        LevelModes.InAnimation();
        menu.MenuPop += () =>
        {
            LevelModes.OutAnimation();
            BackButton.OutAnimation();
            MainMenuBottomBar.InAnimation();

        };
        PushMenuAct(menu);
        // The tutorial manager is looked up twice; the first lookup only guards the second against
        // a missing manager.
        if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughMenuTutorial () && FindObjectOfType<Sniper3DMenuTutorialManager> ()) FindObjectOfType<Sniper3DMenuTutorialManager> ().ForceLevelStart ();
    }
	public void OnPlayButtonPressed()
	{
		ItemSelected ();
		Constants.AppendIfContainsAndLog (ref Constants.EventFlowString2, ":Play", "MainMenu");
		// SceneManager.LoadScene completes in a later frame, so the rest of this method still runs
		// now, and the branch below can overwrite SwitchScreenScript.Target before the load
		// happens.
		if (PreferenceManager.getGameTutorialShowin () == false) {
			SwitchScreenScript.Target = "DragonScene1";
			SceneManager.LoadScene("LoadingScene");
		}
		// First run, with neither the menu nor the gameplay tutorial done: selects level 0 and
		// loads it through the loading scene. A Sniper3DLevelManager must be in the scene.
		if (Sniper3DTutorialPreferenceManager.GetHasBeenThroughMenuTutorial () == false && Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial () == false) {
			Constants.EventTutorialString += ":TapPlay";
			Constants.LogGAEvent (Constants.EventTutorialString);
			Constants.LevelType = Sniper3DLevelWindow.LevelType.Level.ToString ();
			SwitchScreenScript.Target = "Level0";
			Sniper3DLevelManager levelManager = FindObjectOfType<Sniper3DLevelManager> ();
			levelManager.LevelSelected (0);
			SceneManager.LoadScene ("LoadingScene");
		}
		Constants.LevelSwitchFromMenu = true;
		Constants.AppendIfContainsAndLog (ref Constants.EventFlowString2, ":MissionScreen", ":Play");
		Sniper3DLevelManager slm = FindObjectOfType<Sniper3DLevelManager> ();
		slm.AvoidLockedLevelShow ();
		slm.ScrollToCurrent ();
		MainMenuBottomBar.MoveToPostion(1, false, 0);
		BackButton.MoveToPostion(0, false, 1);
		SwapOutBtn.GetComponent<ScaleAnimation> ().enabled = false;
		// The menu tutorial is marked done here, so the first-run branch above runs only once.
		if (Sniper3DTutorialPreferenceManager.GetHasBeenThroughMenuTutorial () == false) {
			FindObjectOfType<Sniper3DMenuTutorialManager> ().DisableAll ();
			Constants.AppendAndLog (ref Constants.EventTutorialString, ":TapStart");
			Sniper3DTutorialPreferenceManager.SetHasBeenThroughMenuTutorial (true);
		}	
		// These guards stop a second press from starting another server call while one is in
		// flight or after gameplay is already scheduled.
		if (loadingEnergy == true) {
			return;
		}
		if (GA_HasStarted == true) {
			return;
		}
		Constants.AppendIfContainsAndLog (ref Constants.EventFlowString2, ":Start", ":Play");
		if (Constants.isComingFromTutorial == true) {
			Constants.isComingFromTutorial = false;
			PreferenceManager.setGameTutorialShown ();
		}
		// Without enough energy, the refill panel opens instead of the server call.
		if (EnergyManager.HasEnoughEnergyToPlay ()) {
			Constants.AppendIfContainsAndLog (ref Constants.EventFlowString2, ":LoadingStart", ":Play");
			print ("Current Gun" + PreferenceManager.getSelectedGun ());
			GA_HasStarted = true;
			LoadGameAfterAllChecks ();
		} else {
			OnEnergyPressed ();
		}
		// Checked after the start path, so the gun shop can open even when a call was just sent.
		// Survival levels never redirect.
		if (Constants.GotoGunshop) {
				if (!Constants.LevelType.Equals (Sniper3DLevelWindow.LevelType.Survival.ToString ())) {
					FindObjectOfType<NewStoreScript>().ToGunShop ();
					Constants.GotoGunshop = false;
					return;
				}
			}
	}

	private void LoadGameAfterAllChecks()
	{
		Constants.AppendIfContainsAndLog (ref Constants.EventFlowString2, ":CallSent", ":Play");

		// Sends the current energy, health and selected level. Only Success spends energy and
		// schedules the load. NotEnoughEnergy opens the refill panel, and any other code shows the
		// error screen, whose retry calls this method again.
		ServerCallHandler.SyncMissionStart(this, EnergyManager.EnergyValue, HealthManager.HealthValue, 3f, 1, Constants.Selected_Level, (ServerConstants.ResponceStatusCodes code, string msg) =>
			{
				switch (code) {
				case ServerConstants.ResponceStatusCodes.Success:
					{
						AllChecksSuccessfullLoadGameplay();
						Constants.AppendIfContainsAndLog (ref Constants.EventFlowString2, ":CallReceiveSuccess", ":Play");
						Constants.AppendIfContainsAndLog (ref Constants.EventFlowString2, ":LoadingEnd", ":Play");
						break;
					}
				case ServerConstants.ResponceStatusCodes.NotEnoughEnergy:
					{
						OnEnergyPressed();
						break;
					}
				default:
					{
						errorScreen.ShowErrorScreen(msg, () =>{LoadGameAfterAllChecks();} );
						Constants.AppendIfContainsAndLog (ref Constants.EventFlowString2, ":CallReceiveFail", ":Play");
						break;
					}
				}
				// Cleared for every response, so a later press or a retry can send a new call.
				GA_HasStarted = false;
				HideConnectingScreen();
			});
	}

	private void AllChecksSuccessfullLoadGameplay()
	{
		// Energy is spent locally only after the server agreed. The 3-second Invoke lets the sound
		// and bar animation play first, and loadingEnergy ends true so presses during the wait
		// return early.
		Methods.playSound (energyConsumedSound);
		EnergyManager.UseEnergy ();
		loadingEnergy = false;
		ReduceEnergyWithAnim ();
		Invoke ("loadGameplayScene", 3);
		loadingEnergy = true;
	}

	private void ReduceEnergyWithAnim()
	{
		// The width tweens to the new percentage over 0.5 s while the height dips to half and back
		// in two 0.25 s steps, so both finish together. The bar's first child must carry an
		// Animation component.
		LeanTween.scaleX (EnergyBar.gameObject, EnergyManager.EnergyPercentage, 0.5f);
		LeanTween.scaleY (EnergyBar.gameObject, 0.5f, 0.25f).setOnComplete(()=>{
			LeanTween.scaleY (EnergyBar.gameObject, 1, 0.25f);
		});
		EnergyBar.transform.GetChild (0).GetComponent<Animation> ().Play ();
	}

	private void MakeEnergyBarDisappear()
	{
		// EnergyValue 3 shrinks energyBars[2]. EnergyValue must lie between 1 and the array
		// length, or the index is out of range.
		iTween.ScaleTo (energyBars [(int)EnergyManager.EnergyValue - 1], new Vector3 (0, 0, 1), 1);
	}

	private void loadGameplayScene()
	{
		SwitchScreenScript.Target = "DragonScene" +Constants.Selected_Level;
		LevelsType = Constants.LevelType;
		// Non-survival types use LevelType plus the zero-based level: LevelType "Level" with
		// Selected_Level 3 gives "Level2". Survival always gets "SurvivalLevel".
		if (LevelsType != Sniper3DLevelWindow.LevelType.Survival.ToString ()) {
			SwitchScreenScript.Target = LevelsType + (Constants.Selected_Level - 1);
		} else {
			SwitchScreenScript.Target = "SurvivalLevel";
		}
		// The shot counter is reset before the next level starts.
		Constants.Bullet_Fired = 0;
		SceneManager.LoadScene("LoadingScene");
	}

	private void OnOptionsPressed()
	{
		ItemSelected ();
		MainMenuBottomBar.MoveToPostion(1, false, 0);
		BackButton.MoveToPostion(0, false, 1);
		OptionsMenu.MoveToPostion(0, false, 0.5f);
		// The environment camera is switched off by the callback given to BG's move, not at once.
		BG.MoveToPostion (0, false, 0.25f, delegate() {
			environmentCamera.gameObject.SetActive (false);
		});
	}

	public void OnOffersPressed()
	{
		ItemSelected ();
		// ItemSelected runs first, so input is blocked for two seconds as the IAP screen opens.
		OnAdCoinsPressed ();
		Constants.AppendIfContainsAndLog (ref Constants.EventFlowString2, ":Offers", ":Play");
	}

	public void OnAdCoinsPressed()
	{
        // Back closes the whole IAP screen; the coins and cash panels opened inside it push their
        // own acts above this one.
        IAPScreen.InAnimation();

        MenuAct _menuAct = new MenuAct();

        _menuAct.MenuPop += () =>
        {
            IAPScreen.OutAnimation();
        };

        PushMenuAct(_menuAct);
    }
	public void OnCash()
	{
        // An IAPScreenManager must be in the scene, or the lookup returns null and the call
        // throws.
        FindObjectOfType<IAPScreenManager> ().onDirectCash ();
    }

    public void OnCoins()
    {
        // Same lookup requirement as OnCash.
        FindObjectOfType<IAPScreenManager>().onDirectCoins();
    }
	private void OnStarterPressed()
	{
    }
    #endregion

  
    public void OnBackButtonPressed()
    {
        PopMenuAct();
    }
	/// <summary>
	/// Same start path as the end of OnPlayButtonPressed, without the level-screen steps. It does
	/// not mark the menu tutorial as done, and on the first run after the tutorial it also unlocks
	/// an achievement.
	/// </summary>
	public void OnPlayButtonPressedNew(){
		if (Sniper3DTutorialPreferenceManager.GetHasBeenThroughMenuTutorial () == false) {
			FindObjectOfType<Sniper3DMenuTutorialManager> ().DisableAll ();
			Constants.AppendAndLog (ref Constants.EventTutorialString, ":TapStart");
		}	
		if (loadingEnergy == true) {
			return;
		}
		if (GA_HasStarted == true) {
			return;
		}
		Constants.AppendIfContainsAndLog (ref Constants.EventFlowString2, ":Start", ":Play");
		if (Constants.isComingFromTutorial == true) {
			Constants.isComingFromTutorial = false;
			PreferenceManager.setGameTutorialShown ();
			PlayServicesManager.UnlockAchievement ("YOUR_ACHIEVEMENT_ID");
		}
		if (EnergyManager.HasEnoughEnergyToPlay()) {
			Constants.AppendIfContainsAndLog (ref Constants.EventFlowString2, ":LoadingStart", ":Play");
			print ("Current Gun" + PreferenceManager.getSelectedGun ());
			GA_HasStarted = true;
			LoadGameAfterAllChecks ();
		} else {
			OnEnergyPressed ();
		}
	}

    public void OnSoundsPressed()
    {
        // Flips the stored sound flag and copies it to the label and to Methods.isSoundEnabled.
        if (PreferenceManager.getSoundStatus() == true)
		{
		    soundLabel.text = "Sounds / Off";
		    PreferenceManager.setSoundStatus(false);
			Methods.isSoundEnabled = false;
        } else {
		    soundLabel.text = "Sounds / On";
		    PreferenceManager.setSoundStatus(true);
			Methods.isSoundEnabled = true;
		}
    }

    public void OnMusicPressed()
    {
        // Music also stops or restarts the AudioSource on the BG object, which must have one.
        if (PreferenceManager.getMusicStatus() == true)
        {
            musicLabel.text = "Music / Off";
            PreferenceManager.setMusicStatus(false);
			Methods.isMusicEnabled = false;
			Methods.stopMusic (BG.GetComponent<AudioSource> ());
        } else {
            musicLabel.text = "Music / On";
            PreferenceManager.setMusicStatus(true);
			Methods.isMusicEnabled = true;
			Methods.playMusic (BG.GetComponent<AudioSource> ());
        }
    }

    public void OnNotificationPressed()
    {
        // Flips the stored notification flag and updates the label to match.
        if (PreferenceManager.getNotificationStatus() == true)
        {
            notificationLabel.text = "Notification / Off";
            PreferenceManager.setNotificationStatus(false);
        }
        else
        {
            notificationLabel.text = "Notification / On";
            PreferenceManager.setNotificationStatus(true);
        }
    }

    private void OnRemoveAdsPressed()
    {
        InAppHandler.Purchase_AdRemoval();
    }

    public void OnFBLikePressed()
    {
        Application.OpenURL("https://www.facebook.com/SampleGameStudio");
    }

    public void OnRestorePressed()
    {
        InAppHandler.RestorePurchases();
    }

	/// <summary>
	/// Position 0 brings the health panel in, and OnHealthRefillCanceled sends it to 1.
	/// </summary>
	public void OnHealthPressed(){
		ItemSelected ();
		isHealthView = true;
		Health.MoveToPostion (0, false, 0);
	}

	public void OnEnergyRefillPressed(){
		// Needs at least 10 coins and energy below full to buy item 2. With 9 coins the store's
		// in-app panel opens instead; with 10 coins and full energy neither branch runs and
		// nothing happens. A failed call shows the error screen with this method as its retry.
		if (Constants.getPlayerCoins () >= 10 && EnergyManager.EnergyPercentage < 1.0f) {
			ServerCallHandler.BuyRefill (this, 2, (ServerConstants.ResponceStatusCodes code, string msg, int itemID) =>
				{
					if(code == ServerConstants.ResponceStatusCodes.Success){
						EnergyManager.FillEnergy ();
						reloadCash ();
						OnEnergyRefillCanceled ();
						Methods.playSound(energyRefillSound);
					}else{
						errorScreen.ShowErrorScreen(msg, () =>{OnEnergyRefillPressed();} );
					}
					HideConnectingScreen();
				});
		} else if (Constants.getPlayerCoins () < 10) {
			StorePrefab.ShowInAppPanel (true);
			OnEnergyRefillCanceled ();
			Constants.EventFlowString=string.Empty;
		}
	}

	public void OnHealthRefillPressed(){
		// Health counterpart buying item 1, with the same coin and fullness checks; it also shows
		// the connecting screen during the call.
		if (Constants.getPlayerCoins () >= 10 && HealthManager.HealthPercentage < 1.0f) {
			ServerCallHandler.BuyRefill (this, 1, (ServerConstants.ResponceStatusCodes code, string msg, int itemID) =>
				{
					if(code == ServerConstants.ResponceStatusCodes.Success){
						HealthManager.FillHealth ();
						// BuyRefill has taken the coins; the labels are refreshed.
						reloadCash ();
						OnHealthRefillCanceled ();
					}else{
						errorScreen.ShowErrorScreen(msg, () =>{OnHealthRefillPressed();} );
					}
					HideConnectingScreen();
				});
			ShowConnectingScreen ("Refilling");
		} else if (Constants.getPlayerCoins () < 10) {
			StorePrefab.ShowInAppPanel (true);
			OnHealthRefillCanceled ();
			Constants.EventFlowString=string.Empty;
		}
	}

	public void OnEnergyRefillCanceled(){
		// Clears the ignoreInput set by OnEnergyPressed, then moves the panel to position 1.
		ignoreInput = false;
		Energy.MoveToPostion (1, false, 0);
	}

	public void OnHealthRefillCanceled(){
		Health.MoveToPostion (1, false, 0);
	}

	private void OnSerialHuntPressed1()		//	Episode 1
	{
		ItemSelected ();
		// CURRENT_EPISODE counts from 1, while SelectedEpisode is the 0-based LevelsSerial index,
		// so episode 1 opens LevelsSerial[0]. Of the four handlers, only this one adds to
		// EventFlowString2.
		Constants.CURRENT_EPISODE = 1;
		SelectedEpisode = 0;
		LevelsMain.MoveToPostion (1, false, 0);
		LevelsSerial [SelectedEpisode].MoveToPostion (0, false, 0.25f);
		Constants.EventFlowString2 += ":MissionAreaStart1";
	}

	private void OnSerialHuntPressed2()		//	Episode 2
	{
		ItemSelected ();
		Constants.CURRENT_EPISODE = 2;
		SelectedEpisode = 1;
		LevelsMain.MoveToPostion (1, false, 0);
		LevelsSerial [SelectedEpisode].MoveToPostion (0, false, 0.25f);
	}

	private void OnSerialHuntPressed3()		//	Episode 3
	{
		ItemSelected ();
		Constants.CURRENT_EPISODE = 3;
		SelectedEpisode = 2;
		LevelsMain.MoveToPostion (1, false, 0);
		LevelsSerial [SelectedEpisode].MoveToPostion (0, false, 0.25f);
	}

	private void OnSerialHuntPressed4()		//	Episode 4
	{
		ItemSelected ();
		Constants.CURRENT_EPISODE = 4;
		SelectedEpisode = 3;
		LevelsMain.MoveToPostion (1, false, 0);
		LevelsSerial [SelectedEpisode].MoveToPostion (0, false, 0.25f);
	}

	private void OnSpecialHuntPressed()		//	Bossfight
	{
	}

	public void OnLevelUpContinuePressed()
	{
		// Clears the ignoreInput set by ShowLevelUpScreen, refills energy and moves the panel to
		// position 1.
		ignoreInput = false;
		// The level-up reward (1 gold) was given as the screen was shown; the label shows it and
		// energy is refilled.
		reloadCash ();
		EnergyManager.FillEnergy ();
		LevelUp.MoveToPostion (1, false, 0);
	}

	void ShowLevelUpScreen(int level)
	{
		// Blocks input until OnLevelUpContinuePressed. The reward label is always 1, and the coin
		// label is refreshed from Constants.
		ignoreInput = true;
		levelUpScreenVal.text = level.ToString ();
		levelUpScreenReward.text = 1.ToString ();
		coinCurrency.text = "" + Constants.getPlayerCoins ();
		LevelUp.MoveToPostion (0, false, 0);
		Methods.playSound(levelUpSound);
	}

    public void OnCampaignMode()
    {
        // Campaign always starts at episode 1; the mode buttons go to position 1 and the main
        // levels panel to 0.
        Constants.CURRENT_EPISODE = 1;
        LevelModes.MoveToPostion (1, false, 0.5f);
        LevelsMain.MoveToPostion (0, false, 0.5f);

    }
}
