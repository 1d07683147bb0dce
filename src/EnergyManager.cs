/*
 * Refills energy linearly from secondsPlayed: energyValue is that time divided by
 * maxSecToRefillEnergy, capped at 1. The value is saved through PreferenceManager on every change
 * and on pause or quit. On resume it adds the wall-clock time since close. Static methods forward
 * to the first instance and raise onEnergyUpdate; they need that instance to exist.
 */
using UnityEngine;
using System;


public class EnergyManager : MonoBehaviour {

    private static EnergyManager instance;

    private static float energyValue = 0f;
    private static float energyValuePreviousSession = 0.0f;
    public float maxSecToRefillEnergy = 600;
    public float maxEnergy = 100f;
    public float energyPerLevel = 10;
    public static System.Action<float> onEnergyUpdate;

    #region Properties
    public static float EnergyValue   // property
    {
        get
        {
            // Converts the 0-1 fraction to energy units, e.g. 0.5 with maxEnergy 100 gives 50, and
            // gives 0 while no instance exists.
            return (instance ? (energyValue * instance.maxEnergy) : 0);
        }
    }

    public static float TimeTillNextEnergy   // property
    {
        get
        {
            return 1000;
        }
    }

    public static float EnergyValueMax   // property
    {
        get
        {
            return instance.maxEnergy;
        }
    }
    public static float EnergyPercentage   // property
    {
        get
        {
            return energyValue;
        }
    }

    public static float RemainingSeconds   // property
    {
        get
        {
            // Seconds until full, e.g. energyValue 0.25 with a 600-second refill leaves 450.
            return (1 - energyValue) * instance.maxSecToRefillEnergy;
        }
    }

    #endregion
    private void Awake()
    {
        print("Hook for android");
        // Loads saved energy and catches up on offline time before the instance is chosen; only
        // the first object to wake becomes it.
        OnApplicationPause(false);
        if (instance == null) instance = this;
    }

    public static bool IsEnergyFull()
    {
        // True once energyValue reaches 1. Update clamps secondsPlayed to the exact maximum, so
        // that value is reached.
        return (energyValue * 10) >= 10;
    }

    void Start ()
    {
        // Only the first instance survives; it is the instance from its Awake on.
        if (instance != this)
        {
            Destroy(gameObject);
            return;
        }

        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    private float secondsPlayed = 0;
    void Update()
    {
        secondsPlayed += Time.deltaTime;

        if(secondsPlayed > maxSecToRefillEnergy)
        {
            secondsPlayed = maxSecToRefillEnergy;
        }
        energyValue = secondsPlayed / maxSecToRefillEnergy;
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            PreferenceManager.setGameCloseTime();
            PreferenceManager.setEnergyValue(energyValue);
        }
        else
        {
            print("OnApplicationResume");
            energyValuePreviousSession = PreferenceManager.getEnergyValue();

            // For example, a saved 0.5 with a 600-second refill restores 300 seconds. Closing 200
            // seconds ago raises that to 500, or about 0.83.
            secondsPlayed = (maxSecToRefillEnergy) * energyValuePreviousSession;

            DateTime oldTime = PreferenceManager.getGameCloseTime();

            // Fill fuel from old time
            if (oldTime != DateTime.MinValue)
            {
                DateTime now = DateTime.Now;
                secondsPlayed += (float)(now - oldTime).TotalSeconds;
            }

            if (secondsPlayed > maxSecToRefillEnergy)
            {
                secondsPlayed = maxSecToRefillEnergy;
            }
            energyValue = secondsPlayed / maxSecToRefillEnergy;
            if (onEnergyUpdate != null)
            {
                onEnergyUpdate(EnergyPercentage);
            }
        }   
    }


    void FillEnergyLocal()
    {
        secondsPlayed = maxSecToRefillEnergy;
        energyValue = secondsPlayed / maxSecToRefillEnergy;
        
        PreferenceManager.setEnergyValue(energyValue);
    }

    public static void FillEnergy()
    {
        instance.FillEnergyLocal ();
        if (onEnergyUpdate != null)
        {
            onEnergyUpdate(EnergyPercentage);
        }
    }

    public static void SetEnergyValues(float curE, float maxE, float timeToFillOne)
    {
        instance.SetEnergyLocal(curE,maxE,timeToFillOne);
    }
    
    public static void SetEnergyValues(float curE)
    {
        instance.SetEnergyLocal(curE);
    }

    void UseEnergyLocal()
    {
        //Decrease energy value by the mentioned amount by dividing with the maxEnergy
        energyValue -= (energyPerLevel / (maxEnergy));
        
        //In case energyValue becomes less than zero
        if (energyValue < 0)
		{
			energyValue = 0;
		}
        

        //This calculates the correct "secondsPlayed" value to be set
        //So that you don't need to wait for the game to restart
        //and the value of "energyValue is loaded from the phone.
        //This is done to reflect the changes instantly when you is running 
        //repeated games.
        secondsPlayed = maxSecToRefillEnergy * energyValue;
        
        PreferenceManager.setEnergyValue(energyValue);
    }
    
    void SetEnergyLocal(float curE, float maxE, float timeToFillOne)
    {
        // curE is in energy units: curE 50, maxE 100 and 6 seconds per unit give 300 of 600
        // seconds, or 0.5.
        secondsPlayed = curE * timeToFillOne;
        maxEnergy = maxE;
        maxSecToRefillEnergy = maxE * timeToFillOne;

        energyValue = secondsPlayed / maxSecToRefillEnergy;

        PreferenceManager.setEnergyValue(energyValue);
    }

    void SetEnergyLocal(float curE)
    {
        // Converts units using seconds per unit, maxSecToRefillEnergy divided by maxEnergy.
        secondsPlayed = curE * (maxSecToRefillEnergy/maxEnergy);
        energyValue = secondsPlayed / maxSecToRefillEnergy;

        PreferenceManager.setEnergyValue(energyValue);
    }

    public static void UseEnergy()
    {
        instance.UseEnergyLocal();
        if (onEnergyUpdate != null)
        {
            onEnergyUpdate(EnergyPercentage);
        }
    }

    public static bool HasEnoughEnergyToPlay()
    {
        // Strictly greater, so with 10 per level exactly 10 energy is not enough.
        return EnergyValue > instance.energyPerLevel;
    }
    public static bool isInitalized()
    {
        return instance != null;
    }
    void OnApplicationQuit()
    {
        PreferenceManager.setGameCloseTime();
        PreferenceManager.setEnergyValue(energyValue);
    }
}
