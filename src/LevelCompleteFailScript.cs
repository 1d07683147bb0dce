/*
 * Runs the end-of-level screen each time its object is enabled. It marks the scene, silences
 * enemies, animates the stat sections and buttons in, picks a medal from the level time, and fills
 * in the win or fail text, the medal and the kill counts. Its buttons then reload through the
 * loading scene, return to the menu, open level selection, or raise OnContinuePressed and hide the
 * panel. Tweens use estimated time, so they play on real time rather than on scaled game time.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelCompleteFailScript : MonoBehaviour 
{
    public HudScript hud;
    public PlayerScript player;
    public AudioSource failSound;
    public AudioSource completeSound;
    private EnemySpawnManager spawnManager;
    public TextMesh CashText;
    public TextMesh CoinsText;
    public TextMesh PlayerHealthText;
    public TextMesh Plane1KillCount;
    public TextMesh Plane2KillCount;
    public TextMesh Plane3KillCount;
    public TextMesh Plane4KillCount;
    public TextMesh Plane5KillCount;
    public TextMesh Plane6KillCount;

    public GameObject WinText;
    public GameObject FailText;

    public GameObject btnRetry;
    public GameObject btnContinue;
    public GameObject MedalsRoot;
    public GameObject GoldMedal;
    public GameObject SilverMedal;
    public GameObject BrawnsMedal;
    /// <summary>
    /// Written in OnEnable before setValues reads it to choose which medal to show.
    /// </summary>
    private Constants.Medals MEDAL;

    bool IslevelFail = true;

    int Cash = 200;
    int Coins = 3;
    int PlayerHealth = 100;

    int EnemyScore = 20;
    int TankScore = 3;
    int HelicopterScore = 2;
    public float tweenTime = 0.5f;
    public static event System.Action OnContinuePressed;

    /// <summary>
    /// Index of the next stat section whose scale-up tween has finished; OnEnable resets it to 0.
    /// </summary>
    int counter = 0;

    public tk2dCamera CameraLevelWinFail;

    public GameObject medalParent;
    public GameObject LevelSelectionPanel;
    public GameObject OtherRoot;

    public GameObject[] DestroySections;
    public GameObject[] DestroyText;

    public GameObject Home_Btn,Continue_Btn,Retry_Button;
    void Start()
    {
    }

    void OnEnable()
    {
        Constants.Current_Scene = Constants.Android_Scene.LEVELFAILCOMPLETE;
        stopAllEnemySounds();
        counter = 0;
        // calculateMedals must run before setValues, because the medal shown depends on MEDAL.
        animateStats();
        // calculateMedals reads totalEnemies, so it runs before this reset.
        MEDAL = calculateMedals(Time.timeSinceLevelLoad);
        Constants.totalEnemies = 0;
        Constants.totalSpawn = 0;
        AdManager.ShowPHContent("level_complete");
        setValues();
    }

    Constants.Medals calculateMedals(float levelTime)
    {
        // Gold needs the level finished within half of totalEnemies * TIME_PER_KILL and silver
        // within 80%, both rounded up. If that product is 25, gold allows at most 13 seconds and
        // silver at most 20, so 16 seconds gives SILVER. With no enemies both limits are 0, so any
        // time above zero gives BRONZE.
        float timeForHighestMedal = Constants.totalEnemies * Constants.TIME_PER_KILL;
        float highBreakpoint = Mathf.Ceil(timeForHighestMedal * .5f);
        float medBreakpoint = Mathf.Ceil(timeForHighestMedal * .8f);
        if (levelTime <= highBreakpoint)
        {
            return Constants.Medals.GOLD;
        }
        else if (levelTime <= medBreakpoint)
        {
            return Constants.Medals.SILVER;
        }

        return Constants.Medals.BRONZE;
    }

    void animateStats()
    {
        for (int i = 0; i < DestroySections.Length; i++)
        {
            // Section i grows to 1.2 after i * 0.5 seconds, and every tween lasts 0.3 seconds.
            // They therefore finish in index order, which lets animDone use a single counter.
            // DestroyText needs at least as many entries as DestroySections.
            LeanTween.scale(DestroySections[i].gameObject, new Vector3(1.2f, 1.2f, 1), .3f).setUseEstimatedTime(true).setDelay(i * .5f).setOnComplete(animDone);
        }

        LeanTween.moveLocalX(Continue_Btn, 109, 0.5f).setEase(LeanTweenType.easeOutBack).setUseEstimatedTime(true);
        LeanTween.moveLocalX(Retry_Button, 109, 0.5f).setEase(LeanTweenType.easeOutBack).setUseEstimatedTime(true);
        LeanTween.moveLocalX(Home_Btn, -222, 0.5f).setEase(LeanTweenType.easeOutBack).setUseEstimatedTime(true);


    }

    void animDone()
    {
        // counter ties this callback to the section that just finished: it shows that section's
        // text, shrinks it back to scale 1 over 0.1 seconds, then moves on to the next index.
        DestroyText[counter].SetActive(true);
        LeanTween.scale(DestroySections[counter].gameObject, new Vector3(1, 1, 1), .1f).setUseEstimatedTime(true);
        counter++;

    }

    void ShowMopub()
    {
        Debug.Log("****************Mopub");
    }
    void setValues()
    {
        float playerHealth = player.getHealth();
        // Requires an object tagged SpawnManager that carries an EnemySpawnManager component.
        spawnManager = GameObject.FindGameObjectWithTag("SpawnManager").GetComponent<EnemySpawnManager>();

        int cash = 0;
        int coins = 0;

        CashText.text = cash+"";
        CoinsText.text = coins+"";


        // isGameOver selects the fail layout with only Retry shown; otherwise the win layout shows
        // Continue and the one medal that matches MEDAL.
        if (Constants.isGameOver)
        {
            coins = 0;
            WinText.gameObject.SetActive(false);
            btnRetry.SetActive(true);
            btnContinue.SetActive(false);
            
            FailText.gameObject.SetActive(true);
            WinText.gameObject.SetActive(false);
            CoinsText.text = coins+"";
        }
        else
        {
            WinText.gameObject.SetActive(true);
            FailText.gameObject.SetActive(false);
            btnRetry.SetActive(false);

            btnContinue.SetActive(true);

            MedalsRoot.gameObject.SetActive(true);

            if (MEDAL == Constants.Medals.BRONZE)
            {
                BrawnsMedal.gameObject.SetActive(true);
                GoldMedal.gameObject.SetActive(false);
                SilverMedal.gameObject.SetActive(false);
            }
            else if (MEDAL == Constants.Medals.GOLD)
            {
                GoldMedal.gameObject.SetActive(true);
                BrawnsMedal.gameObject.SetActive(false);
                SilverMedal.gameObject.SetActive(false);
            }
            else if (MEDAL == Constants.Medals.SILVER)
            {
                SilverMedal.gameObject.SetActive(true);
                GoldMedal.gameObject.SetActive(false);
                BrawnsMedal.gameObject.SetActive(false);
            }

         // After a one-second delay the medal group eases to y -70; OnRetry, OnHome and OnNext
         // move it back to 240.
         LeanTween.moveY(medalParent, -70,1).setEase(LeanTweenType.easeInBack).setDelay(1).setUseEstimatedTime(true);
    
        }

        Constants.incrementPlayerCoins(coins);
        Constants.incrementPlayerCash(cash);

        Plane1KillCount.text = Constants.kill_count_classic1.ToString();
        Plane2KillCount.text = Constants.kill_count_classic2.ToString();
        Plane3KillCount.text = Constants.kill_count_planeMg.ToString();
        Plane4KillCount.text = Constants.kill_count_planeRocket.ToString();
        Plane5KillCount.text = Constants.kill_count_copter.ToString();
        Plane6KillCount.text = Constants.kill_count_bomberMirage.ToString();
    }

    public void OnRetry()
    {
        // Slides the buttons back out past the positions animateStats gave them (x 109 and -222)
        // before the scene is replaced.
        LeanTween.moveLocalX(Continue_Btn, 525, 0.5f).setEase(LeanTweenType.easeOutBack).setUseEstimatedTime(true);
        LeanTween.moveLocalX(Retry_Button, 525, 0.5f).setEase(LeanTweenType.easeOutBack).setUseEstimatedTime(true);
        LeanTween.moveLocalX(Home_Btn, -570, 0.5f).setEase(LeanTweenType.easeOutBack).setUseEstimatedTime(true);

        LeanTween.moveY(medalParent, 240,.1f).setEase(LeanTweenType.easeOutBack).setDelay(.1f).setUseEstimatedTime(true);


        Constants.isGotHit = false;
        // Unlike OnHome, this clears run state through Constants.reset before reloading through
        // the loading scene.
        Constants.reset();
        Methods.resumeGame();
        Constants.Current_Scene = Constants.Android_Scene.LOADING;
        SceneManager.LoadScene("LoadingScene");
    }

    public void OnHome()
    {
        LeanTween.moveY(medalParent, 240, .1f).setEase(LeanTweenType.easeOutBack).setDelay(.1f).setUseEstimatedTime(true);

        Constants.isGotHit = false;
        Methods.resumeGame();
        Constants.Current_Scene = Constants.Android_Scene.MENU;
        SceneManager.LoadScene("Menu");
    }

    public void onLevelSelection()
    {
        LeanTween.moveLocalX(Continue_Btn, 525, 0.5f).setEase(LeanTweenType.easeOutBack).setUseEstimatedTime(true);
        LeanTween.moveLocalX(Retry_Button, 525, 0.5f).setEase(LeanTweenType.easeOutBack).setUseEstimatedTime(true);
        LeanTween.moveLocalX(Home_Btn, -570, 0.5f).setEase(LeanTweenType.easeOutBack).setUseEstimatedTime(true);

        // Stays in this scene: the level selection panel replaces the other UI root, and
        // LevelSwitchFromMenu is cleared.
        Constants.LevelSwitchFromMenu = false;
        LevelSelectionPanel.SetActive(true);
        OtherRoot.SetActive(false);
    }

    public void OnNext()
    {
        LeanTween.moveY(medalParent, 240, .1f).setEase(LeanTweenType.easeOutBack).setDelay(.1f).setUseEstimatedTime(true);

        Constants.isGotHit = false;
        // With no subscribers, the scene marker is not switched to GAMEPLAY, but the sound still
        // stops and the panel still hides.
        if (OnContinuePressed != null)
        {
            Constants.Current_Scene = Constants.Android_Scene.GAMEPLAY;
            OnContinuePressed();
        }
        Methods.stopSound(completeSound);
        // Deactivating the object means the next SetActive(true) runs OnEnable again, with a fresh
        // counter and medal.
        gameObject.SetActive(false);
    }

    void animateText(TextMesh txt,float val)
    {
    }

    /// <summary>
    /// obj must be a TextMesh; the value is truncated toward zero, so 12.9 shows "12".
    /// </summary>
    void valueChanged(float val,System.Object obj)
    {
        ((TextMesh)obj).text = ((int)val).ToString();
    }

    void stopAllEnemySounds()
    {
        GameObject[] allEnemies = GameObject.FindGameObjectsWithTag("enemy");
        foreach (GameObject g in allEnemies)
        {
            // Only AudioSources on the tagged objects themselves are stopped, not those on their
            // children.
            AudioSource[] srcs = g.GetComponents<AudioSource>();
            foreach (AudioSource ac in srcs)
            {
                Methods.stopSound(ac);
            }
        }
    }
}
