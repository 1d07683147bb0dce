/*
 * Fills a timer ratio from 0 to 1 over maxSecToCompleteTimer seconds and stores it per id through
 * PreferenceManager. Update adds frame time and clamps the total at the maximum. On pause the
 * ratio is saved. On resume it is reloaded, and the time since the stored close time is added, so
 * the timer keeps filling while the app is away.
 */
using UnityEngine;
using System;

public class GenericTimer : MonoBehaviour
{

    public float maxSecToCompleteTimer = 600, maxTimerValue = 100;
    public string id = "null";

    public string ID
    {
        get { return id; }
        set{ id = value;}
    }
    /// <summary>
    /// Scales the ratio to 0..maxTimerValue; a ratio of 0.25 with the default 100 gives 25.
    /// </summary>
    public float TimerValue
    {
        get { return timerValue * maxTimerValue; }
    }
    public float TimerValueMax
    {
        get { return maxTimerValue; }
    }
    public float TimerPercentage
    {
        get { return timerValue; }
    }
    /// <summary>
    /// A ratio of 0.25 with the default 600 seconds leaves 450 seconds.
    /// </summary>
    public float RemainingSeconds
    {
        get { return (1 - timerValue) * maxSecToCompleteTimer; }
    }

    private float timerValue;
    private float timerValuePreviousSession;
    private float secondsPlayed;

    private void Awake()
    {
        // On Android, Awake runs the resume path so the saved value and the time away are loaded
        // at startup.
        if (Application.platform == RuntimePlatform.Android)
        {
            print("Hook for android");
            OnApplicationPause(false);
        }

    }

    void Start()
    {
        // One timer per id is kept across scenes: a second copy goes.
        foreach (GenericTimer t in FindObjectsOfType<GenericTimer>())
            if (t != this && t.id == id) { Destroy(gameObject); return; }
        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {
        secondsPlayed += Time.deltaTime;

        if (secondsPlayed > maxSecToCompleteTimer)
        {
            secondsPlayed = maxSecToCompleteTimer;
        }

        timerValue = secondsPlayed / maxSecToCompleteTimer;
    }


    void OnApplicationPause(bool pauseStatus)
    {

        if (pauseStatus)//pause
        {
            PreferenceManager.setGenericTimerValue(id,timerValue);
        }
        else//unpause
        {
            print("OnApplicationResume");
            timerValuePreviousSession = PreferenceManager.getGenericTimerValue(id);
            // For example, a saved 0.5 of 600 gives 300 seconds. Closed 400 seconds ago, that
            // becomes 700, clamped to 600, so the ratio is 1.
            secondsPlayed = maxSecToCompleteTimer * timerValuePreviousSession;

            //check if time is elapsed since closed
            DateTime closeTime = PreferenceManager.getGameCloseTime();
            // When getGameCloseTime returns DateTime.MinValue, no time away is added.
            if (closeTime != DateTime.MinValue)
            {

                secondsPlayed += (float)(DateTime.Now - closeTime).TotalSeconds;
            }

            if (secondsPlayed > maxSecToCompleteTimer)
            {
                secondsPlayed = maxSecToCompleteTimer;
            }

            timerValue = secondsPlayed / maxSecToCompleteTimer;

        }

    }

    /// <summary>
    /// Completes the timer at once and saves the full ratio under this id.
    /// </summary>
    void FillTimerLocal()
    {
        secondsPlayed = maxSecToCompleteTimer;

        timerValue = secondsPlayed / maxSecToCompleteTimer;

        PreferenceManager.setGenericTimerValue(id,timerValue);
    }

    public void FillTimer()
    {   
        FillTimerLocal();
    }

    void OnApplicationQuit()
    {
        PreferenceManager.setGenericTimerValue(id,timerValue);
    }



}
