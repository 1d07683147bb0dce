using UnityEngine;

/// <summary>
/// Singleton health pool that refills with time: healthValue is a 0 to 1 fraction and secondsPlayed
/// is the elapsed refill time behind it.
/// </summary>
public class HealthManager : MonoBehaviour {

    private static HealthManager instance;

    private static float healthValue;

    private static float healthValuePreviousSession=0f;

    public float maxSecToRefillHealth = 6000;

    public float maxHealth = 100;
    private float secondsPlayed;
    private bool isReady=false;
    private bool waitingForSync=true;

    public static float HealthValue
    {
        get
        {
            if (instance)
            {
                // Scales the fraction to points, e.g. 0.4 with maxHealth 100 gives 40; reads 0
                // before an instance exists.
                return healthValue * instance.maxHealth;
            }
            else
            {
                return 0;
            }
        }
    }

    public static float HealthValueMax
    {
        get
        {
            // Needs a live instance, unlike HealthValue.
            return instance.maxHealth;
        }
    }

    public static float HealthPercentage
    {
        get
        {
                return healthValue;
          
           
        }
    }

    public static float RemainingSeconds
    {
        get
        {
            // E.g. 6000 s to refill and health at 0.75 leaves 1500 s.
            return (1 - healthValue) * instance.maxSecToRefillHealth;
        }
    }

	// Use this for initialization
	void Awake () {

        if (Application.platform == RuntimePlatform.Android)
        {
            print("Hook for android");
        }
        if (instance == null) instance = this;


	}

    /// <summary>
    /// Later copies destroy themselves, so the first instance (set in its Awake) survives scene
    /// loads and keeps its values.
    /// </summary>
    void Start () {

        if(instance != this)
        {
            Destroy(gameObject);
            return;
        }

        instance = this;
        DontDestroyOnLoad(gameObject);

        // The pool starts from the health in the profile the boot loaded, at its refill rate.
        gangBO profile = Constants.CachedServerData_GangBO;
        if (profile != null)
        {
            SetHealthLocal(profile.CurrentHealth, profile.MaxHealth, maxSecToRefillHealth / maxHealth);
        }
		
	}
	
	// Update is called once per frame
	void Update () {

        secondsPlayed += Time.deltaTime;

        // Refill is clamped at full; waitingForSync clears only once full and ready, and is set
        // again whenever health drops below full.
        if (secondsPlayed >= maxSecToRefillHealth)
        {
            secondsPlayed = maxSecToRefillHealth;

            if(waitingForSync && isReady)
            {
                waitingForSync = false;
            }
        }else
        {
            waitingForSync = true;
        }
        
        healthValue = secondsPlayed / maxSecToRefillHealth;


    }

    void FillHealthLocal()
    {
        secondsPlayed = maxSecToRefillHealth;
        healthValue = secondsPlayed / maxSecToRefillHealth;
    }

    /// <summary>
    /// E.g. curH 40, maxH 100, 60 s per point gives 2400 s of 6000 s, so health is 0.4.
    /// </summary>
    void SetHealthLocal(float curH,float maxH, float timeToFillOne)
    {
        secondsPlayed = curH * (timeToFillOne);
        maxHealth = maxH;
        maxSecToRefillHealth = maxH * timeToFillOne;
        healthValue = secondsPlayed / maxSecToRefillHealth;
        isReady=true;

        // 0.99 or above counts as full for sync.
        if (healthValue >= 0.99f)
        {
            waitingForSync = false;
        }
        
    }

    void SetHealthLocal(float curH)
    {
        secondsPlayed = curH * (maxSecToRefillHealth /maxHealth);
        healthValue = secondsPlayed / maxSecToRefillHealth;
        isReady = true;

        if (healthValue >= 0.99f)
        {
            waitingForSync = false;
        }

    }


    /// <summary>
    /// Refills the health completely.
    /// </summary>
    public static void FillHealth()
    {
        instance.FillHealthLocal();
    }

    public static void SetHealthValues(float curH, float maxH, float timeToFillOne)
    {
        instance.SetHealthLocal(curH, maxH, timeToFillOne);
    }

    public static void SetHealthValues(float curH)
    {
        instance.SetHealthLocal(curH);
    }

    /// <summary>
    /// Returns true only when health goes below zero, clamped to 0. The timer is moved back so
    /// refill resumes from the new level, e.g. 25 damage of 100 takes off 0.25.
    /// </summary>
    bool DeductHealthLocal(float val)
    {
        healthValue -= val / maxHealth;

        if(healthValue < 0)
        {
            healthValue = 0;
            secondsPlayed = 0;
            return true;
        }
        else
        {
            secondsPlayed = maxSecToRefillHealth * healthValue;
            return false;
        }
    }
    public static bool DeductHealth(float val)
    {
       return instance.DeductHealthLocal(val);
    }
}
