/*
 * Runs the in-game heads-up display of a sniper level. It fills in the mission text on load,
 * switches between the aim and scope views, mutes and restores audio around pause, and shows the
 * win or fail panel when the level ends. Buttons call its public methods, which mostly forward to
 * GameManager and Methods and set shared static flags in Constants such as isZoomed, BeginPressed
 * and isGameOver. Awake and Start prepare the screen and OnBeginPressed starts play. The static
 * OnGameOver events subscribed in OnEnable lead to the fail panel through a delayed Invoke, and
 * each level end also advances the offer counters kept in SmartDiscountManager.
 */
using Newtonsoft.Json.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HudScript : MonoBehaviour
{
    private SquadSwitcher _squadSwitcher;
    public PlayerScript player;
    public GameObject beginScreen;
    /// <summary>
    /// Assigned in onPause and read back in onPauseNo. The tutorial object is deactivated while
    /// paused, and FindObjectOfType does not return inactive objects, so this cached reference is
    /// the only way to switch it back on.
    /// </summary>
    public Sniper3DGameplayTutorialManager TutorialManager;

    /// <summary>
    /// Starts as an empty delegate, so Shoot can invoke it without a null check when nothing has
    /// subscribed.
    /// </summary>
    public static System.Action PlayerFire = delegate { };



    void Update()
    {
        // Runs every frame and reaches widgets by fixed child indices under this transform. It
        // hides one element, whitens an image and overwrites six labels with fixed strings.
        // Reordering or inserting children in the hierarchy changes which objects these chains
        // hit, or throws if an index runs past the end.
        transform.GetChild(1).GetChild(0).GetChild(1).GetChild(0).gameObject.SetActive(false);
        transform.GetChild(1).GetChild(0).GetChild(1).GetChild(2).GetComponent<Image>().color = Color.white;


        transform.GetChild(4).GetChild(0).GetChild(7).GetChild(0).GetComponent<Text>().text = "开始";
        transform.GetChild(4).GetChild(0).GetChild(1).GetChild(3).GetChild(1).GetComponent<Text>().text = "目标";
        transform.GetChild(4).GetChild(0).GetChild(6).GetChild(0).GetComponent<Text>().text = "任务";
        transform.GetChild(6).GetChild(1).GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().text = "继续";
        transform.GetChild(6).GetChild(1).GetChild(1).GetChild(1).GetChild(0).GetComponent<Text>().text = "主界面";
        transform.GetChild(11).GetChild(5).GetChild(0).GetChild(0).GetChild(0).GetComponent<Text>().text = "指引";
    }


    public void RecoilScope()
    {
        // Enlarges the scope to 1.3 times in 0.1 s, then shrinks it back in 0.1 s when the first
        // tween completes. Estimated time makes both tweens run on real time, so slow motion does
        // not stretch the kick.
        zoomScope.LeanScale(Vector3.one * 1.3f, 0.1f).setUseEstimatedTime(true).setOnComplete(() =>
           {
               zoomScope.LeanScale(Vector3.one, 0.1f).setUseEstimatedTime(true);
           });
    }

    private void OnEnable()
    {
        // Both static events lead to the same handler. OnDisable removes them again, so a disabled
        // or destroyed HUD is not called back.
        PlayerScript.OnGameOver += gameOver;
        ExitBehavior.OnGameOver += gameOver;

    }
    private void OnDisable()
    {
        PlayerScript.OnGameOver -= gameOver;
        ExitBehavior.OnGameOver -= gameOver;

        if (SoundManager.GetInstance() != null)
        {
            SoundManager.GetInstance().StopAllSounds();
        }
    }

    public void setStickyUpSprite()
    {
        // Picks a tk2d sprite by index in the sticky button's collection. setStickyPressedSprite
        // uses a different index for the pressed look.
        stickyButton.GetComponent<tk2dSprite>().SetSprite(14);
    }

    public void setStickyPressedSprite()
    {
        stickyButton.GetComponent<tk2dSprite>().SetSprite(19);
    }

    public void OnSloMoPressed()
    {
        // SloMo is cleared by BlockSloMo and set by AllowSloMo, so presses are ignored while
        // blocked.
        if (SloMo)
        {
            if (Constants.Selected_Level == Sniper3DGameplayTutorialManager.SlowMoTutorialNum && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3())
            {
                FindObjectOfType<Sniper3DGameplayTutorialManager>().TutorialIsSlowMoPressed = true;
                // Puts time back to normal speed before StartSloMo runs on the slow-motion
                // tutorial level, while that tutorial is still unfinished.
                Time.timeScale = 1;
                FindObjectOfType<Sniper3DGameplayTutorialManager>().ReInforceZoom();

            }
            slowMotionManager.StartSloMo();
            if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial())
            {
                FindObjectOfType<Sniper3DGameplayTutorialManager>().slowMo();
            }
        }
    }

    public void BlockSloMo()
    {
        SloMo = false;
    }

    public void AllowSloMo()
    {
        SloMo = true;
    }

    public void ShowMissionDetailDialog(bool flag)
    {
        MissionDetailsDialog.gameObject.SetActive(flag);
    }

    public int getCurrentLevel()
    {
        return Constants.Selected_Level;
    }



    private bool isZoom = true;
    private bool SloMo = true;
    private int zoomTimes = 1;

    public UnityEngine.UI.Image hitSprite;
    public UnityEngine.UI.Text missionTitle;
    public UnityEngine.UI.Text Objective;
    public UnityEngine.UI.Text Target;
    public UnityEngine.UI.Text Intel;
    public UnityEngine.UI.Text WinMsg;
    public UnityEngine.UI.Text FailMsg;
    public UnityEngine.UI.Image TargetImage;

    public UnityEngine.UI.Text txtCash;
    public UnityEngine.UI.Text txtCoin;
    public UnityEngine.UI.Text txtLvl;
    public UnityEngine.UI.Text txtEnemyCount;
    public UnityEngine.UI.Text txtEscapeCount;



    public UnityEngine.UI.Image HealthBar;
    public LevelWinFail levelFailComplete;
    public UnityEngine.UI.Text failReasonText;
    public UnityEngine.UI.Text successText;
    public GameObject hudItems;
    public GameObject gameItems;
    public GameObject zoomButton;
    public GameObject aim;
    public GameObject TutorialPanel;
    public GameObject pausePanel;
    public GameObject zoomScope;
    public GameObject ZoomSlider;
    public Image enemiesKilledBar;
    public Transform MissionDetailsDialog;
    public TextMesh SoundText;

    // This is the sound clip we'll use to make the letter sounds
    public AudioClip typeSound;
    public SlowMotionManager slowMotionManager;
    GameplaySpecialOfferUIHandler specialOfferHandler;

    MouseLook mouseLook;
    public GameObject stickyButton;

    [HideInInspector]
    public bool zoomActionCompleted = true;

    public RectTransform[] _squadButtons;
    public RectTransform[] _squadIcons;
    public GameObject _disabledButton;

    /// <summary>
    /// Ensures the fail counters are advanced only once per HUD instance, even when both OnGameOver
    /// events fire. The panel code in gameOverFunctionality still reruns on each call.
    /// </summary>
    bool gameovercalled = false;

    AudioSource[] sounds;
    /// <summary>
    /// Parallel to sounds. Index i holds the volume that sounds[i] had before onPause muted it.
    /// </summary>
    float[] ActualVolumes;

    void Awake()
    {
        // Mission text is filled only when the selected level number is above 3. The objective is
        // set in full here, and the TextTyper coroutine then clears it and retypes it.
        if (Constants.Selected_Level > 3)
        {
            missionTitle.text = Constants.MissionTitle;
            Objective.text = Constants.Objective;
            StartCoroutine(TextTyper(Constants.Objective, Objective, 0.1f));
            if (Target)
            {
                Target.text = Constants.Target;
            }
            if (Intel)
            {
                Intel.text = Constants.Intel;
            }
            // Constants.TargetImageType must be a valid index into ZombieSprites, or this throws.
            TargetImage.sprite = ZombieSprites[Constants.TargetImageType];
            WinMsg.text = Constants.WinMessage;
            FailMsg.text = Constants.FailMessage;
        }
    }

    //typing effect

    IEnumerator TextTyper(string _sourceText, Text destination, float timeOfTyping)
    {
       

        // Waits 0.1 s, clears the text, pauses 1.3 s, then appends one character every
        // timeOfTyping seconds, with an optional click for each. For "Go" at 0.1, the letters
        // appear about 1.4 s and 1.5 s after start.
        yield return new WaitForSeconds(0.1f);
        destination.text = string.Empty;
        yield return new WaitForSeconds(1.3f);
        int counter = 0;
        Vector3 position = Vector3.zero;

        // The loop ends early once Constants.BeginPressed is set, leaving whatever part has been
        // typed.
        while ((!Constants.BeginPressed) && counter < _sourceText.Length)
        {            
                destination.text += _sourceText[counter].ToString();
            if (typeSound != null)
            {
                AudioSource.PlayClipAtPoint(typeSound, position);
            }
            counter++;
            yield return new WaitForSeconds(timeOfTyping);            
        }             
        
    }
    IEnumerator Start()
    {
       
            // Start is a coroutine. The leaderboard query runs after 1 s and setCurrentSceneValue
            // after 4 s, both through Invoke on scaled time.
            Invoke("GetScoreFromLeaderBoard", 1f);

            if (SoundManager.GetInstance())
            {
                SoundManager.GetInstance().StopSound(SoundManager.Sound.MENU_BG);
                SoundManager.GetInstance().Play(SoundManager.Sound.BG_MUSIC2);
            }
        Constants.isZoomed = false;
        Constants.KillShotActive = false;
        Constants.MenuFromPause = false;
        Constants.LevelFail = false;
        // a few frames are needed for the preferences system to be fully functional
        yield return new WaitForEndOfFrame();
        PreferenceManager.NumberOfTimesGameIsPlayed++;
        Debug.Log("Mopub load request to admanager");
        Invoke("setCurrentSceneValue", 4f);
        SetSoundText();

        Constants.IsFirstBulletFired = false;
        mouseLook = FindObjectOfType<MouseLook>();

        // Hides each squad button whose index is not unlocked in PreferenceManager.getSquad.
        // Buttons are matched to squads by array position.
        for (int i = 0; i < _squadButtons.Length; i++)
        {
            if (!PreferenceManager.getSquad(i))
            {
                _squadButtons[i].gameObject.SetActive(false);
            }
        }

        specialOfferHandler = FindObjectOfType<GameplaySpecialOfferUIHandler>();
        // On boss levels past the first boss, the offer UI is refreshed at the start of the level.
        if(LevelInfoManager.Instance.SelectedLevelType==LevelInfoManager.LevelType.Boss&& LevelInfoManager.Instance.SelectedBossLevel>1)
        {
            specialOfferHandler.UpdateSpecialOfferUI();
        }

        if (FindObjectOfType<EnvironmentPropsHandler>())
        {
            FindObjectOfType<EnvironmentPropsHandler>().disableProps();
        }

    }
    void GetScoreFromLeaderBoard()
    {
        LeaderBoardManager.Instance.GetPlayerScore();
    }
    void enableStickyButton()
    {
        // Selected_Level - 1 == 3 means level 4. On level 4, after the squad-change tutorial, and
        // on the slow-motion tutorial level, after that tutorial, the sticky button tweens to
        // position 0.
        if (Constants.Selected_Level-1 == 3 && Sniper3DTutorialPreferenceManager.GetHasBeenThroughSquadChangeTutorial())
        {
            stickyButton.GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(0, false, 0.1f);
        }
        if (Constants.Selected_Level == Sniper3DGameplayTutorialManager.SlowMoTutorialNum && Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3())
        {
            stickyButton.GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(0, false, 0.1f);
        }
    }

    


    void setCurrentSceneValue()
    {
        Constants.Current_Scene = Constants.Android_Scene.GAMEPLAY;
    }

    public void updateHUD()
    {
        UpdateEnemyCountAndBar();
        updateHealthBar();

    }
    public GameObject CivilianWarning;


    public void ShowCivilianWarning(bool flag)
    {
        CivilianWarning.SetActive(flag);
    }

    public void OnPausePressed()
    {
        Methods.pauseGame();
    }

    public void OnResumePressed()
    {
        Methods.resumeGame();
    }

    public void OnScopeViewActive()
    {
        aim.SetActive(false);
        zoomScope.SetActive(true);

        GameManager.Instance.HideGun();
        zoomActionCompleted = true;
    }


    public void ToggleZoom()
    {
        if (Constants.isZoomed == true)
        {
            // activate Tutorial
            TutorialActivator.Instance.ActivateTutorialOnZoom();

            if (SoundManager.GetInstance())
            {
                SoundManager.GetInstance().Play(SoundManager.Sound.ZOOMOFF);
            }
            
            aim.SetActive(true);
            zoomScope.SetActive(false);

            Constants.isZoomed = false;
            GameManager.Instance.HideGun();

            zoomActionCompleted = true;

        }
        else
        {
            TutorialActivator.Instance.ActivateTutorialOnZoom();
            if (SoundManager.GetInstance())
            {
                SoundManager.GetInstance().Play(SoundManager.Sound.ZOOMON);
            }
            Constants.isZoomed = true;
            // Invoke counts scaled time, so multiplying by timeScale keeps the scope delay near
            // 0.4 real seconds. At timeScale 0.5 the delay is 0.2 scaled seconds, which is still
            // 0.4 s of real time.
            Invoke("OnScopeViewActive", 0.4f * Time.timeScale);

        }

    }

    private void ToggleZoom2() // UN USED
    {
        isZoom = !isZoom;

    }

    void UpdateEnemyCountAndBar()
    {
        if (enemiesKilledBar == null)
        {
            return;
        }
            
        // Shows "killed/total" and a fill ratio. With 3 of 10 killed, the text is "3/10" and the
        // fill is 0.3.
        int totalEnemies = FindObjectOfType<Sniper3DEnemyHandler>().totalEnemies;
        int kiledAmountOfEnemies = Constants.getLevelKP();
        txtEnemyCount.text = kiledAmountOfEnemies+"/"+ totalEnemies;
        float fillAmmount = (float)kiledAmountOfEnemies / (float)totalEnemies;
        
        // Totals above 1000 get an empty bar and a fixed word in place of the total.
        if (totalEnemies >1000)
        {
            fillAmmount =0;
            txtEnemyCount.text = kiledAmountOfEnemies + "/无限";
        }
        enemiesKilledBar.fillAmount = fillAmmount;

    }

    
    public void updateHealthBar()
    {


    }
    void gameOver()
    {
        // Delays the fail panel by 1 s on scaled time.
        Invoke("gameOverFunctionality", 1f);
    }
    void showGameoverAfterDelay2()
    {
        Invoke("gameOverFunctionality", 1f);

    }
    void gameOverFunctionality()
    {
        Constants.isGameOver = true;
        Constants.LevelFail = true;
        hudItems.SetActive(false);
        aim.SetActive(false);
        levelFailComplete.gameObject.SetActive(true);

        // The fail counter picked depends on the level type. Boss levels count in BossFailedTimes
        // and all other levels in LevelFailedTimes.
        if (!gameovercalled)
        {
            if (LevelInfoManager.Instance.SelectedLevelType == LevelInfoManager.LevelType.Boss)
            {
                SmartDiscountManager.Instance.BossFailedTimes++;
            }
            else
            {
                SmartDiscountManager.Instance.LevelFailedTimes++;
            }

            // On the second non-boss failure, the offer is shown and the counter restarts at 0.
            // The check on the boss counter runs only when this one is below 2.
            if (SmartDiscountManager.Instance.LevelFailedTimes >= 2)
            {
                specialOfferHandler.UpdateSpecialOfferUI();
                SmartDiscountManager.Instance.LevelFailedTimes = 0;
            }
            else if (SmartDiscountManager.Instance.BossFailedTimes >= 1)
            {
                // A ShouldShowTryGunScreen value of 1 shows the try-gun offer and keeps
                // BossFailedTimes. Any other value shows the normal offer and resets
                // BossFailedTimes.
                if (SmartDiscountManager.Instance.ShouldShowTryGunScreen == 1)
                {
                    specialOfferHandler.ShowTryGunOffer();
                }
                else
                {
                    specialOfferHandler.UpdateSpecialOfferUI();
                    SmartDiscountManager.Instance.BossFailedTimes = 0;
                }
            }

            gameovercalled = true;
        }

        SoundManager.INSTANCE.StopSound(SoundManager.Sound.PANIC);
        
    }

    void InvokePause()
    {
        Methods.pauseGame();
    }


    public void SetFailReasonText(string failReason)
    {
        if (failReasonText)
        {
            failReasonText.text = failReason;
        }
    }

    public void lvlComplete()
    {
        Invoke("lvlCompleteFunctionality", 2f);
    }

    public void ShowLevelCompleteFailScreen()
    {
        Invoke("lvlCompleteFunctionality", 2f);
    }
    void lvlCompleteFunctionality()
    {
        // isGameOver is false on this path, while gameOverFunctionality sets it to true. That flag
        // is what tells the two outcomes apart.
        Constants.isGameOver = false;
        hudItems.SetActive(false);
        aim.SetActive(false);
        levelFailComplete.gameObject.SetActive(true);
        if (SoundManager.INSTANCE)
        {
            SoundManager.INSTANCE.StopSound(SoundManager.Sound.PANIC);
        }
        
        if (LevelInfoManager.Instance.SelectedLevelType == LevelInfoManager.LevelType.Missions)
        {
            SmartDiscountManager.Instance.NormalMissionCompleteTimes++;

            // The counter must exceed 2, so the third completed mission shows the offer and resets
            // the count. Endless levels use a limit of 1, so every second completion shows it.
            if (SmartDiscountManager.Instance.NormalMissionCompleteTimes > 2)
            {
                SmartDiscountManager.Instance.NormalMissionCompleteTimes = 0;
                specialOfferHandler.UpdateSpecialOfferUI();
            }
        }
        else if (LevelInfoManager.Instance.SelectedLevelType == LevelInfoManager.LevelType.Boss)
        {
            if (SmartDiscountManager.Instance.TryGunOfferActive == 1)
            {
                specialOfferHandler.UpdateSpecialOfferUI();
            }
        }
        else if (LevelInfoManager.Instance.SelectedLevelType==LevelInfoManager.LevelType.Endless)
        {
            SmartDiscountManager.Instance.EndlessMissionCompleteTimes++;

            if (SmartDiscountManager.Instance.EndlessMissionCompleteTimes>1)
            {
                SmartDiscountManager.Instance.EndlessMissionCompleteTimes = 0;
                specialOfferHandler.UpdateSpecialOfferUI();
            }
        }
        // Moves both try-gun flags from 1 to 2 after a completed level. When the offer was active,
        // the offered gun is recorded and its discount is recalculated.
        if (SmartDiscountManager.Instance.ShouldShowTryGunScreen==1)
        {
            SmartDiscountManager.Instance.ShouldShowTryGunScreen = 2;
        }
        if (SmartDiscountManager.Instance.TryGunOfferActive == 1)
        {
            SmartDiscountManager.Instance.TryGunOfferActive = 2;
            SmartDiscountManager.Instance.GunShownInTryOffer=SmartDiscountManager.Instance.RunningOfferObject.GunId;
            SmartDiscountManager.Instance.CalculateDiscountForCurrentGun();
        }

    }
    public void disableLvlComplete()
    {
        levelFailComplete.gameObject.SetActive(false);
        aim.SetActive(true);
    }
    public GameObject headShot;

    public void ShowHeadShot()
    {
       
        headShot.SetActive(true);
        LeanTween.scale(headShot, new Vector2(1.2f, 1.2f), 0.5f).setOnComplete(onHeadTextShowComplete);
    }

    void onHeadTextShowComplete()
    {
        LeanTween.scale(headShot, new Vector2(1f, 1), 0.4f);
        headShot.SetActive(false);
    }

    public void onPause()
    {
        aim.SetActive(false);
        Methods.pauseGame();

        hudItems.SetActive(false);

        // Also stores the manager in TutorialManager for onPauseNo.
        Sniper3DGameplayTutorialManager tutorialManager = TutorialManager = FindObjectOfType<Sniper3DGameplayTutorialManager>();
        if (tutorialManager)
        {
            tutorialManager.gameObject.SetActive(false);
        }



        pausePanel.SetActive(true);

        // Captures every active AudioSource and its volume, then mutes it. onPauseYes and
        // onPauseNo restore the volumes by the same index.
        sounds = FindObjectsOfType<AudioSource>();
        ActualVolumes = new float[sounds.Length];
        for (int i = 0; i < sounds.Length; i++)
        {
            ActualVolumes[i] = sounds[i].volume;
            sounds[i].volume = 0;
        }
    }

    public void OnSound()
    {
        bool Sound = PreferenceManager.getSoundStatus();

        // Flips the stored sound preference and mirrors the new value into Methods.isSoundEnabled
        // and the label. SetSoundText only reads the preference.
        PreferenceManager.setSoundStatus(!Sound);
        Sound = !Sound;
        Methods.isSoundEnabled = Sound;
        if (SoundText)
        {
            if (Sound)
            {
                SoundText.text ="Sound/On";
            }
            else
            {
                SoundText.text = "Sound/Off";
            }
        }
    }
    void SetSoundText()
    {
        bool Sound = PreferenceManager.getSoundStatus();

        if (SoundText)
        {
            if (Sound)
            {
                SoundText.text = "Sound/On";
            }
            else
            {
                SoundText.text = "Sound/Off";
            }
        }
    }


    public void onPauseYes()
    {
        // Restores the volumes muted by onPause before leaving for the menu. The null check skips
        // sources destroyed in the meantime.
        if (sounds != null)
        {
            for (int i = 0; i < sounds.Length; i++)
            {
                if (sounds[i] != null)
                {
                    sounds[i].volume = ActualVolumes[i];
                }
            }
        }

        // Resets level state and marks the return as coming from pause and gameplay before the
        // scene change.
        Constants.reset();
        Constants.MenuFromPause = true;
        Constants.isComingFromGameplay = true;

        if (Constants.shouldShowPromoWeapon && !Constants.hasPlayedWithPromo)
        {
            Constants.hasPlayedWithPromo = true;
        }
        Methods.resumeGame();

        // The loading scene is told to go to the menu through this static target.
        SwitchScreenScript.Target = "Menu";
       
        UnityEngine.SceneManagement.SceneManager.LoadScene("LoadingScene");
        MainMenuManager.Instance.LoadMenuItems();
    }

    public void onPauseNo()
    {
        // Shows the crosshair again only when the scope view is not active, so a zoomed pause
        // resumes in the scope.
        if (!zoomScope.activeSelf)
        {
            aim.SetActive(true);
        }

        Methods.resumeGame();
        hudItems.SetActive(true);
        Sniper3DGameplayTutorialManager tutorialManager = TutorialManager;
        if (tutorialManager)
        {
            tutorialManager.gameObject.SetActive(true);
        }

        pausePanel.SetActive(false);
        // sounds is null when the pause came through OnPausePressed, as in onPauseYes.
        if (sounds != null)
        for (int i = 0; i < sounds.Length; i++)
        {
            if (sounds[i] != null)
            {
                sounds[i].volume = ActualVolumes[i];
            }
        }

    }

    public void Shoot()
    {
        GameManager.Instance.Shoot();

        // Raised after the shot is handed to GameManager, so subscribers see the shot already
        // fired.
        PlayerFire();

        // increment tutorial
        if (Constants.Selected_Level == Sniper3DGameplayTutorialManager.SlowMoTutorialNum && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3())
        {

            if (FindObjectOfType<Sniper3DGameplayTutorialManager>())
            {
                FindObjectOfType<Sniper3DGameplayTutorialManager>().ReInforceZoom();

            }

        }

    }

    public void Zoom()
    {
        // Ignores taps until the previous toggle has set zoomActionCompleted back to true, either
        // at once when zooming out or after the delayed OnScopeViewActive when zooming in.
        if (zoomActionCompleted)
        {
            zoomActionCompleted = false;
            ToggleZoom();
            GameManager.Instance.Zoom();
        }
    }

    public void OnZoomUp()
    {
        GameManager.Instance.OnZoomUp();
    }

    public void OnZoomDown()
    {
        GameManager.Instance.OnZoomDown();
    }


    public void OnBeginPressed()
    {
        beginScreen.SetActive(false);
        hudItems.SetActive(true);
        gameItems.SetActive(true);
        updateHUD();

        // Setting BeginPressed also stops any TextTyper loop still typing.
        Constants.BeginPressed = true;
        GameManager.Instance.OnBeginPressed();


    }

    public void SwitchGun()
    {
        // Forwards to the GunHanddle component on GameManager's input controller object.
        GameManager.Instance.InputController.gameObject.GetComponent<GunHanddle>().SwitchGun();
    }

    /// <summary>
    /// Indexed by Constants.TargetImageType in Awake.
    /// </summary>
    public Sprite[] ZombieSprites;

    public GameObject ShootModeItems;
    public GameObject hoverModeItems;

}
