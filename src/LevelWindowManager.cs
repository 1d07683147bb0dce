/*
 * Runs the level-selection screen, which has four modes: normal missions, boss missions, endless,
 * and a discounted-gun offer. Start brings the unlocked level up to date, advances boss unlocking,
 * opens a first mode and sizes the progress bars, then after one frame reads the running offer.
 * Each mode handler sets the tab buttons, writes LevelInfoManager.Instance.SelectedLevelType,
 * refreshes text and models, and ends with AnimatePanelsOnScreenView, which slides panels for that
 * type. Update runs the offer countdown and starts a new offer period when it expires. Progress
 * and offer state are shared through the LevelInfoManager and SmartDiscountManager singletons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class LevelWindowManager : MonoBehaviour {
    public Sniper3dEpisodeInfo NormalLevelsInfo;
    public Sniper3dEpisodeInfo BossLevelInfo;

    public GameObject LevelsPanel;
    public GameObject EndlessPanel;
    public AnimateTweenUsingPositionArray SpecialOfferPanel;
    public AnimateTweenUsingPositionArray MissionsPanel;
    public AnimateTweenUsingPositionArray EndlessPanelTween;
    public AnimateTweenUsingPositionArray MissionsButtons;

    public Text MissionTitle;
    public Text MissionTarget;
    public Text MissionDescription;

    public Image PrevButton;
    public Image NextButton;

    public GameObject BossLockedButton;
    public GameObject EndlessLockedButton;

    public GameObject MissionsFillBar;
    public GameObject BossFillBar;

    public Text EnergyValue;
    public Text GoldValue;
    public Text XPValue;

    private SmartDiscountManager discountManager;

    private int LatestNormalLevel;

    /// <summary>
    /// Indexed by mode, as the handlers pass it: 0 normal, 1 boss, 2 endless, 3 special offer.
    /// Entry 3 also carries the Button that is made non-interactable when no offer gun exists.
    /// </summary>
    public GameObject[] DisabledButtons;
    public GameObject[] SelectedButtons;

    public GameObject menuScreenModel;
    /// <summary>
    /// Indexed by SelectedBossLevel - 1 in Update3DModelCamera, so it needs at least one entry per
    /// selectable boss level.
    /// </summary>
    public GameObject[] _3DModelsCameras;
    public GameObject RenderPlane;

    public GameObject bossOverlay;
    public GameObject EndlessOverlay;

    public GameObject StartButton;
    public GameObject BuyButton;

    public Text bossOverlayText;
    public Text EndlessOverlayText;

    public Text OriginalPriceText;
    public Text DiscountedPriceText ;
    public Text DiscountText;
    public Text DiscountText1;

    public Text SpecialOfferTimer;
    public Text SniperName;

    public GameObject GunsParent;
    public GameObject[] GunsModels;

    private NewStoreScript storeScript;

    public Sprite[] targetLevelImages;
    public Image targetImage;

    public AnimateTweenUsingPositionArray CongratsPanel;
    public GameObject[] RewardGuns;
    public Text RewardAmount;
    public Text RewardType;
    public Text GunBuyRewradDescription;

    public GameObject rewardIcon;

    public MissionsScreenTutorialManager missionTutorialManager;
    /// <summary>
    /// Set only when Start opens the boss view on the first boss unlock, so the normal view is not
    /// opened over it later in Start.
    /// </summary>
    bool MissionTypeClicked = false;
    TimeSpan ts;
    SmartDiscountManager.DiscountedGunData discountedGunData;

    /// <summary>
    /// Runs as a coroutine. The unlock bookkeeping and the first view happen at once, while the
    /// offer fields are read only after the end of the first frame.
    /// </summary>
    IEnumerator Start()
    {
        MainMenuManager.Instance.LevelModes = GetComponent<AnimateTweenUsingPositionArray>();

        // Runs first so that UnlockedSniperLevel is already corrected when the boss and endless
        // thresholds below are compared with it.
        SetLatestLevel();
        // Boss missions unlock in steps of five: the first at UnlockBossAt, the next at
        // UnlockBossAt + 5, and so on. With UnlockBossAt 31 and one boss already unlocked, the
        // threshold here is 36.
        if (LevelInfoManager.Instance.UnlockedSniperLevel >= LevelInfoManager.Instance.UnlockBossAt + 5 * LevelInfoManager.Instance.NumOfBossesUnlocked)
        {
            // On the first unlock the boss view opens straight away and only the boss count rises.
            // On later unlocks UnlockedBossLevel also rises, capped at 5: at 4 it becomes 5, and
            // at 5 the check 6 <= 5 fails.
            if (LevelInfoManager.Instance.UnlockBossFirstTime == 0 )
            {
                LevelInfoManager.Instance.UnlockBossFirstTime = 1;
                MissionTypeClicked = true;
                onBossMissionsClicked();
                LevelInfoManager.Instance.NumOfBossesUnlocked++;
            }
            else
            {


                LevelInfoManager.Instance.NumOfBossesUnlocked++;
                if (LevelInfoManager.Instance.UnlockedBossLevel + 1 <= 5)
                    LevelInfoManager.Instance.UnlockedBossLevel++;
            }
        }
        
        // If the first boss unlock and the first endless unlock both happen in the same Start,
        // this branch still runs and replaces the boss view with the normal one.
        if ( LevelInfoManager.Instance.UnlockedSniperLevel >= LevelInfoManager.Instance.UnlockEndlessAt && LevelInfoManager.Instance.UnlockEndlessFirstTime == 0 )
        {
            LevelInfoManager.Instance.UnlockEndlessFirstTime = 1;
            onNormalMissionsClicked();
        }
        else if ( !MissionTypeClicked )
        {
            onNormalMissionsClicked();
        }

        /////////////progress bar
        MissionsFillBar.transform.localScale = new Vector3((LevelInfoManager.Instance.UnlockedSniperLevel - 1) / 30.0f, 1, 1);
        // The missions bar above is scaled on x by (UnlockedSniperLevel - 1) / 30, so level 16
        // gives 0.5. The boss bar stays empty below the boss threshold, and after it shows
        // BossLevelsCompleted out of 5: 2 completed gives 0.4.
        if (LevelInfoManager.Instance.UnlockedSniperLevel < LevelInfoManager.Instance.UnlockBossAt)
            BossFillBar.transform.localScale = new Vector3(0, 1, 1);
        else
            BossFillBar.transform.localScale = new Vector3(LevelInfoManager.Instance.BossLevelsCompleted / 5.0f, 1, 1);

        // Both references are looked up once here and used later by the buy handlers.
        discountManager =FindObjectOfType<SmartDiscountManager>();
        storeScript= FindObjectOfType<NewStoreScript>();
        yield return new WaitForEndOfFrame();
        discountedGunData = SmartDiscountManager.Instance.RunningOfferObject;
        // GunFound of 0 means no gun is on offer, so the offer tab is disabled.
        if (SmartDiscountManager.Instance.GunFound == 0)
        {
            DisabledButtons[3].GetComponent<Button>().interactable = false;
            SpecialOfferTimer.text = "--:--";
        }
        

    }

    bool isFirstTime = true;
    /// <summary>
    /// Each frame the remaining offer time is written as days:hours:minutes:seconds; 1 day, 2 h, 3
    /// min, 4 s shows as "01:02:03:04". At zero or below, the discount is recalculated and the end
    /// time moves to now plus OfferDays.
    /// </summary>
    void Update()
    {


        ts = SmartDiscountManager.Instance.RemainingOfferTime();
        SpecialOfferTimer.text = string.Format("{0:00}:{1:00}:{2:00}:{3:00}", ts.Days, ts.Hours, ts.Minutes, ts.Seconds);
        if ( ts.TotalSeconds <= 0 )
        {
            SmartDiscountManager.Instance.CalculateDiscountForCurrentGun();
            SmartDiscountManager.Instance.OfferEndTime = DateTime.Now;
            SmartDiscountManager.Instance.OfferEndTime = SmartDiscountManager.Instance.OfferEndTime.AddDays(SmartDiscountManager.Instance.OfferDays);
        }
    }

    /// <summary>
    /// Shows the selected normal level from episode 0, hides the boss cameras, render plane,
    /// overlays and offer panel, and leaves the Start button visible.
    /// </summary>
    public void onNormalMissionsClicked()
    {
        Constants.IsLevelSelected = true;
        setDisabledButtons(0);
        setSelectedButton(0);
        LevelInfoManager.Instance.SelectedLevelType = LevelInfoManager.LevelType.Missions;
        UpdateLevelInfo(NormalLevelsInfo._EpisodeData[0], LevelInfoManager.Instance.SelectedSniperLevel, MissionTitle, MissionTarget, MissionDescription);
        UpdateArrowButtons();
        
        foreach (var item in _3DModelsCameras)
        {
            item.SetActive(false);
        }

        RenderPlane.SetActive(false);
        StartButton.SetActive(true);
        bossOverlay.SetActive(false);
        EndlessOverlay.SetActive(false);
        DisableSpecialOffersPanel();
        AnimatePanelsOnScreenView();
    }



    /// <summary>
    /// Same flow as the normal view, but reads SelectedBossLevel from the boss episode and turns on
    /// the 3D camera for that boss.
    /// </summary>
    public void onBossMissionsClicked()
    {
        setDisabledButtons(1);
        setSelectedButton(1);
        LevelInfoManager.Instance.SelectedLevelType = LevelInfoManager.LevelType.Boss;
        UpdateLevelInfo(BossLevelInfo._EpisodeData[0], LevelInfoManager.Instance.SelectedBossLevel, MissionTitle, MissionTarget, MissionDescription);
        UpdateArrowButtons();


        Update3DModelCamera();

        StartButton.SetActive(true);
        bossOverlay.SetActive(false);
        EndlessOverlay.SetActive(false);
        DisableSpecialOffersPanel();
        AnimatePanelsOnScreenView();


    }

    /// <summary>
    /// Turns every boss camera off, then turns one on. Boss level 1 uses camera 0, so
    /// SelectedBossLevel must be from 1 to the array length.
    /// </summary>
    public void Update3DModelCamera()
    {
        foreach (var item in _3DModelsCameras)
        {
            item.SetActive(false);
        }


        _3DModelsCameras[LevelInfoManager.Instance.SelectedBossLevel - 1].SetActive(true);
        RenderPlane.SetActive(true);

    }

    /// <summary>
    /// Unlike the other modes, this writes no level text and leaves the arrows and boss cameras as
    /// they were; it only hides the render plane. It forces the play button until the endless
    /// tutorial has been done.
    /// </summary>
    public void onEndlessMissionsClicked()
    {

        if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughEndlessTutorial())
        {
            missionTutorialManager.EnforcePlayButton();
        }
        setDisabledButtons(2);
        setSelectedButton(2);
        LevelInfoManager.Instance.SelectedLevelType = LevelInfoManager.LevelType.Endless;


        RenderPlane.SetActive(false);

        StartButton.SetActive(true);
        bossOverlay.SetActive(false);
        EndlessOverlay.SetActive(false);
        DisableSpecialOffersPanel();
        AnimatePanelsOnScreenView();

    }

    /// <summary>
    /// Swaps the Start button for the Buy button and shows only the gun model at gunModelIndex. The
    /// offer texts are filled only inside the matching loop pass, so an index outside GunsModels
    /// leaves every model hidden and the texts unchanged.
    /// </summary>
    public void onSpecialOffersClicked()
    {
        setDisabledButtons(3);
        setSelectedButton(3);
        LevelInfoManager.Instance.SelectedLevelType = LevelInfoManager.LevelType.SpecialOffer;
        StartButton.SetActive(false);
        BuyButton.SetActive(true);
        discountedGunData = SmartDiscountManager.Instance.RunningOfferObject;
        for (int i = 0; i < GunsModels.Length; i++)
        {
            if ( i == discountedGunData.gunModelIndex )
            {
                GunsModels[discountedGunData.gunModelIndex].gameObject.SetActive(true);
                UpdateSpecialOfferTextes( discountedGunData );

            }
            else
            {
                GunsModels[i].gameObject.SetActive(false);
            }
        }
        AnimatePanelsOnScreenView();
    }

    /// <summary>
    /// Position 1 is the one AnimatePanelsOnScreenView uses for hidden panels; a delay of 0 moves
    /// the offer panel off without waiting.
    /// </summary>
    public void DisableSpecialOffersPanel()
    {
        BuyButton.SetActive(false);
        SpecialOfferPanel.MoveToPostion(1, false, 0.0f);
    }
    /// <summary>
    /// Buys the offer gun through a rewarded video. On success the store buys at the discounted
    /// price; the rest of the delegate returns to normal missions and starts a fresh offer period.
    /// </summary>
    public void onSpecialOfferBuyClicked()
    {

        // Declared as null first so that the delegate can refer to itself when it registers again
        // as a reward listener.
        UnityAction buyGun = null;
        buyGun = delegate {
            storeScript.gunMoveCounter = discountedGunData.GunId;
            storeScript.DiscountedPrice = discountedGunData.DiscountedPrice;
            storeScript.OnBuyGun();
            // Setting -1 back after the call makes the discounted price apply only to this
            // OnBuyGun call.
            storeScript.DiscountedPrice = -1;
            // Short of gold, OnBuyGun asked for the offer's pack: the gun is bought once that
            // pack's video pays it.
            if (!Constants.getIsGunUnLocked(discountedGunData.GunId + 1))
            {
                SDK.GetInstence().GetReward.AddListener(buyGun);
                return;
            }
            if (FindObjectOfType<CongratsPanel>())
            {
                FindObjectOfType<CongratsPanel>().InAnimation();
            }
            // RewardGuns uses the same gunModelIndex as GunsModels, so both arrays must line up.
            RewardGuns[discountedGunData.gunModelIndex].SetActive(true);

            storeScript.OnSelectGun();
            onNormalMissionsClicked();
            // The claim counter rises before CalculateDiscountForCurrentGun, which then picks the
            // next offer; the end time is then reset to now plus OfferDays.
            discountManager.LastIAPClaimed++;
            SmartDiscountManager.Instance.CalculateDiscountForCurrentGun();
            SmartDiscountManager.Instance.OfferEndTime = DateTime.Now;
            SmartDiscountManager.Instance.OfferEndTime = SmartDiscountManager.Instance.OfferEndTime.AddDays(SmartDiscountManager.Instance.OfferDays);

            if (SmartDiscountManager.Instance.GunFound == 0)
            {
                DisabledButtons[3].GetComponent<Button>().interactable = false;
                SpecialOfferTimer.text = "--:--";
            }


            return;
        };
        // buyGun is handed over as the video's completion callback; the second delegate does
        // nothing.
        SDK.GetInstence().ShowADVideo(buyGun, delegate { return; });
        Debug.Log("看视频");
     
       
                    
    }
                                      

    /// <summary>
    /// Runs the success steps of the buy delegate, but does not reset the offer end time or show a
    /// reward gun.
    /// </summary>
    public void onSpecialOfferConfirmation()
    {


        storeScript.OnSelectGun();
        onNormalMissionsClicked();
        discountManager.LastIAPClaimed++;
        SmartDiscountManager.Instance.CalculateDiscountForCurrentGun();
        if (SmartDiscountManager.Instance.GunFound == 0)
        {
            DisabledButtons[3].GetComponent<Button>().interactable = false;
            SpecialOfferTimer.text = "--:--";
        }

    }                                                                                                                                                                                       
    /// <summary>
    /// Steps the selection forward by one in the current mode. This method checks only the episode
    /// length (with 30 entries it stops at 30); the stop at the unlocked level comes from
    /// UpdateArrowButtons hiding the arrow. Endless and special offer do nothing here.
    /// </summary>
    public void OnNextMission()
    {
        switch (LevelInfoManager.Instance.SelectedLevelType)
        {
            case LevelInfoManager.LevelType.Missions:
                if (LevelInfoManager.Instance.SelectedSniperLevel < NormalLevelsInfo._EpisodeData[0]._LevelData.Length)
                {
                    Constants.IsLevelSelected = true;
                    LevelInfoManager.Instance.SelectedSniperLevel++;
                    // The arrows are updated after the increment, so they reflect the new level
                    // before its text is drawn.
                    UpdateArrowButtons();
                    UpdateLevelInfo(NormalLevelsInfo._EpisodeData[0], LevelInfoManager.Instance.SelectedSniperLevel, MissionTitle, MissionTarget, MissionDescription);
                }
                break;
            case LevelInfoManager.LevelType.Boss:
                if (LevelInfoManager.Instance.SelectedBossLevel < BossLevelInfo._EpisodeData[0]._LevelData.Length)
                {
                    LevelInfoManager.Instance.SelectedBossLevel++;
                    UpdateArrowButtons();
                    UpdateLevelInfo(BossLevelInfo._EpisodeData[0], LevelInfoManager.Instance.SelectedBossLevel, MissionTitle, MissionTarget, MissionDescription);

                    Update3DModelCamera();
                }
                break;
            case LevelInfoManager.LevelType.Endless:
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Mirror of OnNextMission with a lower bound of 1 in both modes; the boss camera follows the
    /// new level.
    /// </summary>
    public void OnPreviousMission()
    {
        switch (LevelInfoManager.Instance.SelectedLevelType)
        {
            case LevelInfoManager.LevelType.Missions:
                if (LevelInfoManager.Instance.SelectedSniperLevel > 1)
                {
                    Constants.IsLevelSelected = true;
                    LevelInfoManager.Instance.SelectedSniperLevel--;
                    UpdateArrowButtons();
                    UpdateLevelInfo(NormalLevelsInfo._EpisodeData[0], LevelInfoManager.Instance.SelectedSniperLevel, MissionTitle, MissionTarget, MissionDescription);
                }
                break;
            case LevelInfoManager.LevelType.Boss:
                if (LevelInfoManager.Instance.SelectedBossLevel > 1)
                {
                    LevelInfoManager.Instance.SelectedBossLevel--;
                    UpdateArrowButtons();
                    UpdateLevelInfo(BossLevelInfo._EpisodeData[0], LevelInfoManager.Instance.SelectedBossLevel, MissionTitle, MissionTarget, MissionDescription);

                    Update3DModelCamera();
                }
                break;
            case LevelInfoManager.LevelType.Endless:
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// While isFirstTime is true and the stored flag is still 0, UnlockedSniperLevel is replaced by
    /// the latest level from PreferenceManager and the flag is set to 1. Later calls skip that
    /// step.
    /// </summary>
    public void SetLatestLevel()
    {
        // workaround for old players
        if (isFirstTime)
        {
            if (LevelInfoManager.Instance.SetPreferenceForOldPlayers == 0 )
            {
                if (LevelInfoManager.Instance.UnlockedSniperLevel != GetLatestLevel())
                {
                    LevelInfoManager.Instance.UnlockedSniperLevel = GetLatestLevel();

                }
                LevelInfoManager.Instance.SetPreferenceForOldPlayers = 1;
                
            }
            isFirstTime = false;
        }
        // Each call resets the selection to the highest unlocked level.
        LevelInfoManager.Instance.SelectedSniperLevel = LevelInfoManager.Instance.UnlockedSniperLevel;
    }
    public int GetLatestLevel()
    {
        return PreferenceManager.getLatestLevel();
    }

    /// <summary>
    /// LvlNum is 1-based and the data array is 0-based: level 3 of 30 reads entry 2 and titles
    /// "3/30". The objective goes through ResolveTextSize with 25. imageType is cast to an index
    /// into targetLevelImages, so every value must have a sprite.
    /// </summary>
    public void UpdateLevelInfo(Sniper3DLevelInfo levelInfoObject, int LvlNum, Text TitleObj, Text TargetObj, Text DescObj)
    {
        TitleObj.text = LvlNum + "/" + levelInfoObject._LevelData.Length;
        TargetObj.text = levelInfoObject._LevelData[LvlNum - 1].Target;
        DescObj.text = Constants.ResolveTextSize(levelInfoObject._LevelData[LvlNum - 1].Objective, 25);
        EnergyValue.text = levelInfoObject._LevelData[LvlNum - 1].EnergyCost.ToString();
        GoldValue.text = levelInfoObject._LevelData[LvlNum - 1].CashCost.ToString();
        targetImage.sprite = targetLevelImages[(int)levelInfoObject._LevelData[LvlNum - 1].imageType];
    }

    /// <summary>
    /// First hides the selected tab's entry and shows the others, then applies locks. Below
    /// UnlockBossAt or UnlockEndlessAt the matching entry is hidden and its locked button is shown.
    /// Nothing here hides the locked buttons again.
    /// </summary>
    public void setDisabledButtons(int i)
    {
        for (int j = 0; j < DisabledButtons.Length; j++)
        {
            if (j == i)
                DisabledButtons[j].SetActive(false);
            else
                DisabledButtons[j].SetActive(true);
        }

        if (LevelInfoManager.Instance.UnlockedSniperLevel < LevelInfoManager.Instance.UnlockBossAt)
        {
            DisabledButtons[1].SetActive(false);
            BossLockedButton.SetActive(true);
        }
        if (LevelInfoManager.Instance.UnlockedSniperLevel < LevelInfoManager.Instance.UnlockEndlessAt)
        {
            DisabledButtons[2].SetActive(false);
            EndlessLockedButton.SetActive(true);
        }
    }

    /// <summary>
    /// Leaves exactly one highlight active, the one at i; with an i outside the array, all are
    /// hidden.
    /// </summary>
    public void setSelectedButton(int i)
    {
        for (int j = 0; j < SelectedButtons.Length; j++)
        {
            if (j == i)
                SelectedButtons[j].SetActive(true);
            else
                SelectedButtons[j].SetActive(false);
        }
    }

    /// <summary>
    /// Both arrows start enabled. Prev is hidden at level 1 and Next at the unlocked level: with 12
    /// unlocked and 12 selected, only Prev shows. Endless and special offer keep both arrows.
    /// </summary>
    private void UpdateArrowButtons()
    {
        PrevButton.enabled = true;
        NextButton.enabled = true;
        if (LevelInfoManager.Instance.SelectedLevelType == LevelInfoManager.LevelType.Missions)
        {
            if (LevelInfoManager.Instance.SelectedSniperLevel == 1)
            {
                PrevButton.enabled = false;
            }
            if (LevelInfoManager.Instance.SelectedSniperLevel == LevelInfoManager.Instance.UnlockedSniperLevel)
            {
                NextButton.enabled = false;
            }
        }
        else if (LevelInfoManager.Instance.SelectedLevelType == LevelInfoManager.LevelType.Boss)
        {
            if (LevelInfoManager.Instance.SelectedBossLevel == 1)
            {
                PrevButton.enabled = false;
            }
            if (LevelInfoManager.Instance.SelectedBossLevel == LevelInfoManager.Instance.UnlockedBossLevel)
            {
                NextButton.enabled = false;
            }
        }
    }

    /// <summary>
    /// Once the boss unlock flag is 1, this acts as a boss tab click. Otherwise it shows the
    /// overlay with the requirement, hides Start, and fills in the boss level text behind it.
    /// </summary>
    public void showBossUnlockRequirementMsg()
    {
        if ( LevelInfoManager.Instance.UnlockBossFirstTime == 1 )
        {
            onBossMissionsClicked();
            return;
        }

        bossOverlay.SetActive(true);
            // The text counts one less than the next threshold. With UnlockBossAt 31 and no bosses
            // unlocked yet, it reads "Play 30 Missions to unlock".
            bossOverlayText.text = "Play " + ( LevelInfoManager.Instance.UnlockBossAt + 5 * LevelInfoManager.Instance.NumOfBossesUnlocked - 1 ).ToString() + " Missions to unlock";
        StartButton.SetActive(false);
        UpdateLevelInfo(BossLevelInfo._EpisodeData[0], LevelInfoManager.Instance.SelectedBossLevel, MissionTitle, MissionTarget, MissionDescription);

        DisableSpecialOffersPanel();
        SpecialOfferPanel.MoveToPostion(1, false, 0.1f);
        if (EndlessPanel.activeInHierarchy)
        {
            EndlessPanelTween.MoveToPostion(1, false, 0.1f);
        }
        // The missions panel slides out, and when that move finishes the callback slides it back
        // in.
        MissionsPanel.MoveToPostion(1, false, 0.1f, delegate { MissionsPanel.MoveToPostion(0, false, 0.1f); });




    }

    /// <summary>
    /// Same pattern as the boss message; here the endless panel slides in when present, and the
    /// missions panel stays out.
    /// </summary>
    public void showEndlessUnlockRequirementMsg()
    {
        if ( LevelInfoManager.Instance.UnlockEndlessFirstTime == 1 )
        {
            onEndlessMissionsClicked();
            return;
        }

        EndlessOverlay.SetActive(true);
        // With UnlockEndlessAt 31, this reads "Play 30 Missions to unlock".
        EndlessOverlayText.text = "Play " + ( LevelInfoManager.Instance.UnlockEndlessAt -1 ).ToString() + " Missions to unlock";
        StartButton.SetActive(false);

        DisableSpecialOffersPanel();
        SpecialOfferPanel.MoveToPostion(1, false, 0.1f);
        MissionsPanel.MoveToPostion(1, false, 0.1f);
        if (EndlessPanel.activeInHierarchy)
        {
            EndlessPanelTween.MoveToPostion(0, false, 0.1f);
        }

    }

    /// <summary>
    /// The scale is reset to one before the ping-pong tween, which then swings the price between 1x
    /// and 2x in 0.5 s steps. A DiscountPercentage of 30 shows as "30%" in both labels.
    /// </summary>
    public void UpdateSpecialOfferTextes(SmartDiscountManager.DiscountedGunData discountedGunData)
    {
        OriginalPriceText.text = discountedGunData.OriginalPrice.ToString();
        DiscountedPriceText.text = discountedGunData.DiscountedPrice.ToString();
        DiscountedPriceText.transform.localScale = Vector3.one;
        LeanTween.scale(DiscountedPriceText.gameObject, Vector2.one * 2, 0.5f).setLoopPingPong();
        DiscountText.text = discountedGunData.DiscountPercentage.ToString() + "%";
        DiscountText1.text = discountedGunData.DiscountPercentage.ToString() + "%";

        SniperName.text = discountedGunData.GunName;

    }

    /// <summary>
    /// Position 0 is on screen and 1 is off. The endless tween moves only while EndlessPanel is
    /// active in the hierarchy. Boss mode moves the missions panel out and back, so its contents
    /// change off screen.
    /// </summary>
    public void AnimatePanelsOnScreenView()
    {
        switch (LevelInfoManager.Instance.SelectedLevelType)
        {
            case LevelInfoManager.LevelType.Missions:
                SpecialOfferPanel.MoveToPostion(1, false, 0.1f);
                MissionsPanel.MoveToPostion(0, false, 0.1f);
                if (EndlessPanel.activeInHierarchy)
                {   
                    EndlessPanelTween.MoveToPostion(1, false, 0.1f);
                }
                break;
            case LevelInfoManager.LevelType.Boss:
                SpecialOfferPanel.MoveToPostion(1, false, 0.1f);
                if (EndlessPanel.activeInHierarchy)
                {
                    EndlessPanelTween.MoveToPostion(1, false, 0.1f);
                }
                MissionsPanel.MoveToPostion(1, false, 0.1f, delegate { MissionsPanel.MoveToPostion(0, false, 0.1f); });
                break;
            case LevelInfoManager.LevelType.Endless:
                SpecialOfferPanel.MoveToPostion(1, false, 0.1f);
                MissionsPanel.MoveToPostion(1, false, 0.1f);
                if (EndlessPanel.activeInHierarchy)
                {
                    EndlessPanelTween.MoveToPostion(0, false, 0.1f);
                }
                break;
            case LevelInfoManager.LevelType.SpecialOffer:
                MissionsPanel.MoveToPostion(1, false, 0.1f);
                if (EndlessPanel.activeInHierarchy)
                {
                    EndlessPanelTween.MoveToPostion(1, false, 0.1f);
                }
                SpecialOfferPanel.MoveToPostion(0, false, 0.1f);
                break;
            default:
                break;
        }
    }
}
