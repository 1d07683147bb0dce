/*
 * Drives a periodic leaderboard screen: a countdown, a bar chart placing the user among percentile
 * thresholds, reward screens, and daily, weekly and monthly tabs. SetupLeaderboard takes the board
 * data, stores the three period timers in Constants, picks the user's band and lays out the bars.
 * It also chooses which tab reopens when the countdown ends. Update counts down the shown timer
 * and all three Constants timers every frame, and fires timerEnded once each time the shown timer
 * reaches zero. A coroutine refreshes the clock text every minute. News items are shown as a chain
 * of popups.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class LeaderboardViewHandler : MonoBehaviour
{

    [SerializeField]
    private Transform[] positionBars;
    [SerializeField]
    private TextMesh timer;

    [SerializeField]
    private TextMesh participants;

    /// <summary>
    /// Threshold per band: index 0 is the top 1%, then 5%, 20% and 50%, and the last is a floor of
    /// zero.
    /// </summary>
    private long[] killValues = new long[] { 4000, 3000, 2000, 1000, 0 };

    /// <summary>
    /// Placeholder values until SetupLeaderboard replaces them.
    /// </summary>
    private long userPoints = 9999;

    private double remaningSecs = 9999;
    /// <summary>
    /// Starts as a no-op, so Update can invoke it safely before Start assigns a real handler.
    /// </summary>
    System.Action timerEnded = () => { };
    /// <summary>
    /// A latch so timerEnded fires once per countdown end. It re-arms only when remaningSecs is
    /// positive again.
    /// </summary>
    bool waitingForTimerEnd = true;

    [SerializeField]
    private string defaultSprite;

    [SerializeField]
    private string selectedSprite;

    [SerializeField]
    private tk2dSprite[] buttons;

    [SerializeField]
    private MainMenuManager mainMenu;

    [SerializeField]
    private ErrorScreenHandler errorScreen;

    [SerializeField]
    private GameObject[] rewardScreens;

    [SerializeField]
    private RewardPopupHandler rewardPopUp;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(timerUpdate());
        timerEnded = OnDailyPressed;
    }

    void Update()
    {
        remaningSecs -= Time.deltaTime;
        // These keep counting down while another tab is shown, so switching tabs shows the current
        // remaining time.
        Constants.DailyTimer -= Time.deltaTime;
        Constants.WeeklyTimer -= Time.deltaTime;
        Constants.MonthlyTimer -= Time.deltaTime;
        if (remaningSecs <= 0)
        {
            remaningSecs = 0;
            if (waitingForTimerEnd)
            {
                waitingForTimerEnd = false;
                // If the reopened board's timer has also run out, remaningSecs stays at 0 and the
                // latch stays off, so the handler does not fire every frame.
                timerEnded.Invoke();
            }
        }
        else
        {
            waitingForTimerEnd = true;
        }
    }

    IEnumerator timerUpdate()
    {
        while (true)
        {
            SetupClock();
            // The text has minute resolution, so a refresh each minute is enough.
            yield return new WaitForSeconds(60);
        }
    }

    void SetupClock()
    {
        if (remaningSecs < 0)
            remaningSecs = 0;
        // For example, 90061 seconds gives 1 day, 1 hour and 1 minute, shown as "1 DAYS, 1 HOURS,
        // 1 MINUTES REMAINING.". Zero days or hours are left out, leftover seconds are dropped,
        // and 45 seconds shows "0 MINUTES REMAINING.".
        TimeSpan ts = TimeSpan.FromSeconds(remaningSecs);
        string val = string.Empty;
        if (ts.Days > 0)
        {
            val += ts.Days.ToString() + " DAYS, ";
        }
        if (ts.Hours > 0)
        {
            val += ts.Hours.ToString() + " HOURS, ";
        }
        val += ts.Minutes.ToString() + " MINUTES";
        timer.text = val + " REMAINING.";
    }

    void SetUpbars(int pos)
    {
        // The first and last bars are fixed anchors, and range is the vertical distance between
        // them. With a range of 100, big is 17.5 and small is 30: the bars sit 17.5 apart, except
        // the user's bar, which sits 30 below the one above it.
        float range = positionBars[0].localPosition.y - positionBars[positionBars.Length - 1].localPosition.y;
        float big = range / 4 * 0.7f;
        float small = range * 0.3f;

        float sumBig = big;
        int i = 1;
        for (; i < positionBars.Length - 1; i++)
        {
            positionBars[i].Find("Self").gameObject.SetActive(false);
            positionBars[i].Find("Other").gameObject.SetActive(false);
            // Each middle bar is reset to bar 0's position before it is moved, so repeated calls
            // do not pile up offsets.
            positionBars[i].transform.localPosition = positionBars[0].transform.localPosition;
        }
        // The last bar is never moved; only its label is switched.
        positionBars[i].Find("Self").gameObject.SetActive(false);
        positionBars[i].Find("Other").gameObject.SetActive(false);

        i = 1;
        for (; i < positionBars.Length - 1; i++)
        {
            if (i == pos)
            {
                sumBig += (small - big);
                Transform selfBar = positionBars[i].Find("Self");
                selfBar.gameObject.SetActive(true);
                selfBar.Find("KillVal").GetComponent<TextMesh>().text = userPoints.ToString("N0");
            }
            else
            {
                Transform otherBar = positionBars[i].Find("Other");
                otherBar.gameObject.SetActive(true);
                otherBar.Find("KillVal").GetComponent<TextMesh>().text = killValues[i - 1].ToString("N0");
            }
            positionBars[i].Translate(0, -sumBig, 0);
            sumBig += big;
        }
        // After the loop, i is the last index.
        if (i == pos)
        {
            Transform selfBar = positionBars[i].Find("Self");
            selfBar.gameObject.SetActive(true);
            selfBar.Find("KillVal").GetComponent<TextMesh>().text = userPoints.ToString("N0");
        }
        else
        {
            Transform otherBar = positionBars[i].Find("Other");
            otherBar.gameObject.SetActive(true);
            otherBar.Find("KillVal").GetComponent<TextMesh>().text = killValues[i - 1].ToString("N0");
        }

    }

    public void SetupLeaderboard(LeaderBoard board, double secs, List<LeaderboarRewardBO> rewards, int type, List<LeaderBoardNewsBo> news)
    {
        Constants.DailyTimer = (float)board.dailyRemainingSeconds;
        Constants.WeeklyTimer = (float)board.WeeklyRemainingSeconds;
        Constants.MonthlyTimer = (float)board.MonthlyRemainingSeconds;
        userPoints = board.count;
        remaningSecs = secs;
        SetupClock();

        participants.text = board.TotalUserCount.ToString("N0") + " PARTICIPANTS";
        killValues[0] = board.Top1Percent;
        killValues[1] = board.Top5Percent;
        killValues[2] = board.Top20Percent;
        killValues[3] = board.Top50Percent;
        killValues[4] = 0;

        int position;

        // Ties go to the higher band. With thresholds 4000, 3000, 2000 and 1000, a user with 2500
        // points fails the first two checks, passes ≥2000 and gets position 3.
        if (userPoints >= board.Top1Percent)
        {
            position = 1;
        }
        else if (userPoints >= board.Top5Percent)
        {
            position = 2;
        }
        else if (userPoints >= board.Top20Percent)
        {
            position = 3;
        }
        else if (userPoints >= board.Top50Percent)
        {
            position = 4;
        }
        else
        {
            position = 5;
        }

        SetUpbars(position);
        SetupRewards(rewards, type);
        // Type 3 reopens monthly, type 2 weekly, and any other value daily.
        if (type == 3)
        {
            timerEnded = OnMonthlyPressed;
        }
        else if (type == 2)
        {
            timerEnded = OnWeeklyPressed;
        }
        else
        {
            timerEnded = OnDailyPressed;
        }
        if (news.Count > 0)
        {
            ShowRewardNews(news);
        }
    }

    /// <summary>
    /// Consumes the list: the first entry is removed and shown, and the popup's callback shows the
    /// next one until none remain. The caller's list ends up empty.
    /// </summary>
    private void ShowRewardNews(List<LeaderBoardNewsBo> news)
    {
        if (news.Count > 0)
        {
            LeaderBoardNewsBo val = news[0];
            news.RemoveAt(0);
            rewardPopUp.SetUp(val, () => { ShowRewardNews(news); });
        }
    }

    void SetupRewards(List<LeaderboarRewardBO> rewards, int type)
    {
        for (int i = 0; i < rewardScreens.Length; i++)
        {
            rewardScreens[i].SetActive(false);
        }
        // The type is 1-based: type 1 shows rewardScreens[0].
        rewardScreens[type - 1].SetActive(true);

    }

    void ResetSprites()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].SetSprite(defaultSprite);
            buttons[i].GetComponent<Collider>().enabled = true;
        }
    }

    public void OnDailyPressed()
    {
        ShowBoard(1, Constants.DailyTimer);
    }
    public void OnWeeklyPressed()
    {
        ShowBoard(2, Constants.WeeklyTimer);
    }
    public void OnMonthlyPressed()
    {
        ShowBoard(3, Constants.MonthlyTimer);
    }

    /// <summary>
    /// Shows one board (type 1 daily, 2 weekly, 3 monthly): its button selected, its reward
    /// screen and its countdown.
    /// </summary>
    void ShowBoard(int type, float secs)
    {
        ResetSprites();
        buttons[type - 1].SetSprite(selectedSprite);
        // The current tab's collider is turned off so pressing it again does nothing. ResetSprites
        // turns it back on.
        buttons[type - 1].GetComponent<Collider>().enabled = false;
        SetupRewards(null, type);
        // The Constants timer may already be below zero. SetupClock clamps it to 0, and Update
        // then treats it as ended.
        remaningSecs = secs;
        SetupClock();
    }

    #region GW Leaderboard
    private void OnGWPlacementPressed()
    {
    }

    #endregion
}
