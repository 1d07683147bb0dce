/*
 * Saves and reads the player's progress, shop upgrades and settings in Unity's PlayerPrefs through
 * static get/set pairs, each tied to a string key from the constants here, often with a gun, squad
 * or level index appended. When a key is missing, the getters return a default from the BASE_
 * constants, the STATCONSTANTS tables or a literal, so a fresh install reads as starting values.
 * Upgrade methods read the current value, add a delta and write it back; the per-gun stat versions
 * check a STATCONSTANTS maximum or a level cap of 10 first. Two lookups go beyond storage:
 * getSelectedGun checks the scene for a HudScript and an active SmartDiscountManager offer, and
 * getXP_LEVEL maps the XP from Constants.getPlayerXp onto a level.
 */
using UnityEngine;

/// <summary>
/// Holds no instance state; almost every member is static. upgradeAirGunRate and
/// upgradeGrenadeGunRate are instance methods and need an object to call them.
/// </summary>
public class PreferenceManager : object
{
    private const string K_GUN_FOR_SQUAD = "GunForSquad";//We will append squad num here, "GunForSquad1" =1/2/3/4 //Gun number with magazine attachements. Choose any gun number less than total gun.
    private const string K_GUN_FOR_SQUAD1 = "GunForSquad1"; //Gun number with magazine attachements. Choose any gun number less than total gun.
    private const string K_GUN_FOR_SQUAD2 = "GunForSquad2"; //Gun number with magazine attachements. Choose any gun number less than total gun.
    private const string K_GUN_FOR_SQUAD3 = "GunForSquad3"; //Gun number with magazine attachements. Choose any gun number less than total gun.
    private const string K_GUN_FOR_SQUAD4 = "GunForSquad4"; //Gun number with magazine attachements. Choose any gun number less than total gun.

    /// <summary>
    /// Prefix for the squad-ownership keys; setSquad and getSquad append Id + 1, so they build the
    /// same strings as K_HAS_SQUAD1 to K_HAS_SQUAD4.
    /// </summary>
    private const string K_HAS_SQUAD = "HasSquad";
    private const string K_HAS_SQUAD1 = "HasSquad1";  //Squad Has Been unlocked or not
    private const string K_HAS_SQUAD2 = "HasSquad2"; //Squad Has Been unlocked or not
    private const string K_HAS_SQUAD3 = "HasSquad3"; //Squad Has Been unlocked or not
    private const string K_HAS_SQUAD4 = "HasSquad4"; //Squad Has Been unlocked or not

    /// <summary>
    /// Prefix for the per-gun unlock keys; unlike the squad keys, the gun id is appended as given,
    /// without adding 1.
    /// </summary>
    private const string Gun_Unlocked = "Gun_Unlocked";

    public const int RATE_US_COINS = 30;
    private const string K_XP = "experience";
    private const string K_XP_Prev_Max = "experiencePrevAfter99";//KEEP COUNT OF ALL PREVIOUS EXXPERIENCE THAT WAS REQUIRED FOR LAST LEVEL, can be used later to call prestrige
    private const string K_XP_LEVEL = "experienceLEVEL";

    private const string K_Level = "Level";
    private const string Latest_Level = "Latest_Level";
    private const string K_Hunts = "Hunts";
    private const string K_Random_Level = "RandomLevel";
    private const string K_Special_Level = "SpecialLevel";

    // Config

    private const string K_AirGunRate1 = "AirGunRate1";
    private const string K_AirGunRate2 = "AirGunRate2";
    private const string K_AirGunRate3 = "AirGunRate3";
    private const string K_AirGunRate4 = "AirGunRate4";
    private const string K_AirGunRate5 = "AirGunRate5";

    private const string K_AirGunCapacity = "AirGunCapacity";
    private const string K_AirGunReloadTime = "AirGunReloadTime";
    private const string K_AirGunZoom = "AirGunZoom";
    private const string K_AirGunStability = "AirGunStability";
    private const string K_AirGunDamage = "AirGunDamage";

    private const string K_AirGunCapacityLevel = "AirGunCapacityLevel";
    private const string K_AirGunZoomLevel = "AirGunZoomLevel";
    private const string K_AirGunStabilityLevel = "AirGunStabilityLevel";
    private const string K_AirGunDamageLevel = "AirGunDamageLevel";

    private const string K_LeaderBoardScore = "LeaderBoardScoreData";

    private const string K_GrenadeGunRate = "GrenadeGunRate";
    private const string K_GrenadeGunAttack = "GrenadeGunAttack";

    private const string K_HeadShot = "HeadShot";
    private const string K_KillShots = "KillShots";
    private const string K_DistanceShot = "DistanceShot";
    private const string K_UnTouchable = "Untouchable";

    private const string K_MinesLevel = "MinesLevel";
    private const string K_Atillary = "AtillaryLevel";
    private const string K_AirStrike = "AirStrikeLevel";
    private const string K_Invisiability = "InvisiabilityLevel";

    private const string K_PlayerCash = "PlayerCash";
    private const string K_PlayerCoins = "PlayerCoins";
    private const string K_PlayerHealth = "PlayerHealth";
    private const string K_PlayerPower = "PlayerPower";

    private const string K_SelectedGun = "SelectedGun";

    private const string K_GunLockStatus = "GunLocked";
    private const string K_GunUpGrading = "GunUpgrading";

    private const string K_GameTutorial = "GameTutorial";
    private const string K_Level3Tutorial = "Level3Tutorial";
    private const string K_Level5Tutorial = "Level5Tutorial";
    private const string K_StoreTutorial = "StoreTutorial";

    public const string Has_LogIn = "Has_LogIn";
    public const string ADS_REMOVED = "Ads_Removed";
    public static string Has_Rated_Us = "Has_Rated_Us";

    public const int BASE_AIR_GUN_ATTACK_1 = 5;

    public const int BASE_AIR_GUN_ATTACK_2 = 7;

    public const int BASE_AIR_GUN_ATTACK_3 = 10;

    public const int BASE_AIR_GUN_ATTACK_4 = 14;

    /// <summary>
    /// These five rates are the defaults that getAirGunRate1 to getAirGunRate5 return when their
    /// key has not been written yet.
    /// </summary>
    public const int BASE_AIR_GUN_RATE_1 = 70;

    public const int BASE_AIR_GUN_RATE_2 = 120;

    public const int BASE_AIR_GUN_RATE_3 = 200;

    public const int BASE_AIR_GUN_RATE_4 = 300;

    public const int BASE_AIR_GUN_RATE_5 = 450;

    public const int BASE_AIR_GUN_CAPACITY_1 = 40;

    public const int BASE_AIR_GUN_CAPACITY_2 = 55;

    public const int BASE_AIR_GUN_CAPACITY_3 = 75;

    public const int BASE_AIR_GUN_CAPACITY_4 = 100;

    public const int BASE_AIR_GUN_CAPACITY_5 = 130;

    public const float BASE_AIR_GUN_RELOAD_TIME_1 = 5.0f;

    public const float BASE_AIR_GUN_RELOAD_TIME_2 = 4.5f;

    public const float BASE_AIR_GUN_RELOAD_TIME_3 = 4.0f;

    public const float BASE_AIR_GUN_RELOAD_TIME_4 = 3.5f;

    public const float BASE_AIR_GUN_RELOAD_TIME_5 = 3.0f;

    public const float STEP_RELOAD_UPDATE = 0.1f;

    public const int BASE_GRENADE_GUN_ATTACK = 40;

    public const int BASE_GRENADE_GUN_RATE = 10;

    public const int BASE_CASH = 1200;

    public const int BASE_COINS = 24;

    public const int BASE_HEALTH = 100;

    public const int BASE_POWER = 100;

    public const int BASE_InvisiabilityLevel = 1;

    public const int BASE_AirStrikeLevel = 1;

    public const int BASE_AtillaryLevel = 1;

    public const int BASE_MinesLevel = 1;

    public const int BASE_HeadShot = 0;

    public const int BASE_KillShot = 0;

    public const int BASE_DistanceShot = 0;

    public const int BASE_Untouchable = 0;

    private const string K_Num_Played = "K_Num_Played";
    private const string K_Promo = "PromoWeapon";
    private const string K_Promo_Twice = "PromoWeaponTwice";
    private const string SOUND = "sound";
    private const string MUSIC = "music";
    private const string NOTIFICATION = "NOTIFICATION";

    private const string LEADERBOARDCOUNT = "LEADERBOARDCOUNT";
    /// <summary>
    /// ShouldShowLeaderboard returns true while its saved call count is below this value.
    /// </summary>
    private const int leaderboardShowCount = 5;

    private const string GAME_CLOSE_TIME = "gameclosetime";
    private const string Fuel_VALUE_TAG = "adrenalineValue";

    private const string Promo_Timer_Tag = "promotimertag";

    private const string TIMES_PLAYED = "timesplayed";

    // Saved, so the first-run intro stays played after a restart.
    public static int NumberOfTimesGameIsPlayed
    {
        // Returns 0 until the first write.
        get { return PlayerPrefs.GetInt(TIMES_PLAYED, 0); }
        set { PlayerPrefs.SetInt(TIMES_PLAYED, value); }
    }

    /// <summary>
    /// Id is zero-based and the key suffix is one-based: Id 0 writes "GunForSquad1" and Id 3 writes
    /// "GunForSquad4".
    /// </summary>
    public static void setGunForSquad(int Id, int GunId)
    {
        PlayerPrefs.SetInt(K_GUN_FOR_SQUAD + (Id + 1).ToString(), GunId);
    }

    /// <summary>
    /// Uses the PlayerPrefs overload without a default, so a squad that has never been given a gun
    /// reads as 0.
    /// </summary>
    public static int getGunForSquad(int Id)
    {
        return PlayerPrefs.GetInt(K_GUN_FOR_SQUAD + (Id + 1).ToString());
    }

    /// <summary>
    /// Stores ownership as 1 or 0 under the same Id + 1 key scheme that setGunForSquad uses.
    /// </summary>
    public static void setSquad(int Id, bool Has_Owned)
    {
        if (Has_Owned)
            PlayerPrefs.SetInt(K_HAS_SQUAD + (Id + 1).ToString(), 1);
        else
            PlayerPrefs.SetInt(K_HAS_SQUAD + (Id + 1).ToString(), 0);
    }

    /// <summary>
    /// Any stored value above 0 counts as owned, and a missing key counts as not owned.
    /// </summary>
    public static bool getSquad(int Id)
    {
        return (PlayerPrefs.GetInt(K_HAS_SQUAD + (Id + 1).ToString(), 0) > 0);
    }

    /// <summary>
    /// Set is stored unchanged; getGunUnlock treats any value above 0 as unlocked, so 1 and 5 both
    /// read as true.
    /// </summary>
    public static void setGunUnlock(int Id, int Set)
    {
        PlayerPrefs.SetInt(Gun_Unlocked + Id.ToString(), Set);
    }

    public static bool getGunUnlock(int Id)
    {
        return (PlayerPrefs.GetInt(Gun_Unlocked + Id.ToString(), 0) > 0);
    }



    public static void setLevelNumber(int pLevelNumber)
    {
        PlayerPrefs.SetInt(K_Level, pLevelNumber);
    }

    /// <summary>
    /// This getter and the other level and hunt getters below default to 1, so a new player starts
    /// on level 1 rather than 0.
    /// </summary>
    public static int getLevelNumber()
    {
        return PlayerPrefs.GetInt(K_Level, 1);
    }

    public static void setLatestLevel(int LevelNumber)
    {
        PlayerPrefs.SetInt(Latest_Level, LevelNumber);
    }

    public static int getLatestLevel()
    {
        return PlayerPrefs.GetInt(Latest_Level, 1);
    }

    public static void setHuntsNumber(int pHuntsNumber)
    {
        PlayerPrefs.SetInt(K_Hunts, pHuntsNumber);
    }

    public static int getHuntsNumber()
    {
        return PlayerPrefs.GetInt(K_Hunts, 1);
    }

    public static void setRandomLevelNumber(int pRandomLevelNumber)
    {
        PlayerPrefs.SetInt(K_Random_Level, pRandomLevelNumber);
    }

    public static int getRandomLevelNumber()
    {
        return PlayerPrefs.GetInt(K_Random_Level, 1);
    }

    public static void setSpecialLevelNumber(int pSpecialLevelNumber)
    {
        PlayerPrefs.SetInt(K_Special_Level, pSpecialLevelNumber);
    }

    public static int getSpecialLevelNumber()
    {
        return PlayerPrefs.GetInt(K_Special_Level, 1);
    }

    /// <summary>
    /// gunRateName is used directly as the PlayerPrefs key, so callers can pass K-style names or
    /// any key of their own.
    /// </summary>
    public static void setAirGunRate(string gunRateName, int pLevel)
    {
        PlayerPrefs.SetInt(gunRateName, pLevel);
    }

    /// <summary>
    /// Every key read this way defaults to BASE_AIR_GUN_RATE_1 (70), whatever gun the name refers
    /// to.
    /// </summary>
    public static int getAirGunRate(string gunRateName)
    {
        return PlayerPrefs.GetInt(gunRateName, BASE_AIR_GUN_RATE_1);
    }

    /// <summary>
    /// Read-add-write: a stored 70 with pRate 30 becomes 100. A negative pRate lowers the rate.
    /// </summary>
    public void upgradeAirGunRate(string gunRateName, int pRate)
    {
        setAirGunRate(gunRateName, (getAirGunRate(gunRateName) + pRate));
    }

    public static void setAirGunRate1(int pLevel)
    {
        PlayerPrefs.SetInt(K_AirGunRate1, pLevel);
    }

    public static int getAirGunRate1()
    {
        return PlayerPrefs.GetInt(K_AirGunRate1, BASE_AIR_GUN_RATE_1);
    }

    /// <summary>
    /// Writes through the generic setter with K_AirGunRate1, the same key getAirGunRate1 reads, so
    /// 70 + 20 stores 90. The four methods below do the same for their own keys.
    /// </summary>
    public static void upgradeAirGunRate1(int pRate)
    {
        setAirGunRate(K_AirGunRate1, (getAirGunRate1() + pRate));
    }

    public static void setAirGunRate2(int pLevel)
    {
        PlayerPrefs.SetInt(K_AirGunRate2, pLevel);
    }

    public static int getAirGunRate2()
    {
        return PlayerPrefs.GetInt(K_AirGunRate2, BASE_AIR_GUN_RATE_2);
    }

    public static void upgradeAirGunRate2(int pRate)
    {
        setAirGunRate(K_AirGunRate2, (getAirGunRate2() + pRate));
    }

    public static void setAirGunRate3(int pLevel)
    {
        PlayerPrefs.SetInt(K_AirGunRate3, pLevel);
    }

    public static int getAirGunRate3()
    {
        return PlayerPrefs.GetInt(K_AirGunRate3, BASE_AIR_GUN_RATE_3);
    }

    public static void upgradeAirGunRate3(int pRate)
    {
        setAirGunRate(K_AirGunRate3, (getAirGunRate3() + pRate));
    }

    public static void setAirGunRate4(int pLevel)
    {
        PlayerPrefs.SetInt(K_AirGunRate4, pLevel);
    }

    public static int getAirGunRate4()
    {
        return PlayerPrefs.GetInt(K_AirGunRate4, BASE_AIR_GUN_RATE_4);
    }

    public static void upgradeAirGunRate4(int pRate)
    {
        setAirGunRate(K_AirGunRate4, (getAirGunRate4() + pRate));
    }

    public static void setAirGunRate5(int pLevel)
    {
        PlayerPrefs.SetInt(K_AirGunRate5, pLevel);
    }

    public static int getAirGunRate5()
    {
        return PlayerPrefs.GetInt(K_AirGunRate5, BASE_AIR_GUN_RATE_5);
    }

    public static void upgradeAirGunRate5(int pRate)
    {
        setAirGunRate(K_AirGunRate5, (getAirGunRate5() + pRate));
    }



    // STATS

    public static void setAirGunCapacity(int index, int pCapacity)
    {
        PlayerPrefs.SetInt(K_AirGunCapacity + index.ToString(), pCapacity);
    }

    /// <summary>
    /// index selects both the key suffix ("AirGunCapacity0", "AirGunCapacity1", …) and the
    /// STATCONSTANTS entry used as the default. index must therefore be valid for GunMinCapacity,
    /// or the lookup fails.
    /// </summary>
    public static int getAirGunCapacity(int index)
    {
        return PlayerPrefs.GetInt(K_AirGunCapacity + index.ToString(), STATCONSTANTS.GunMinCapacity[index]);
    }

    /// <summary>
    /// The upgrade is applied only when the result stays strictly below GunMaxCapacity[index].
    /// Otherwise nothing is written and no error is reported. Example: with max 100, 90 + 5 stores
    /// 95, while 95 + 5 leaves 95 because 100 is not below 100.
    /// </summary>
    public static void upgradeAirGunCapacity(int index, int pCapacity)
    {
        if (getAirGunCapacity(index) + pCapacity < STATCONSTANTS.GunMaxCapacity[index])
        {
            setAirGunCapacity(index, (getAirGunCapacity(index) + pCapacity));
        }
    }

    public static void setAirGunCapacityLevel(int index, int pLevel)
    {
        PlayerPrefs.SetInt(K_AirGunCapacityLevel + index.ToString(), pLevel);
    }

    /// <summary>
    /// Upgrade levels start at 0 for every gun.
    /// </summary>
    public static int getAirGunCapacityLevel(int index)
    {
        return PlayerPrefs.GetInt(K_AirGunCapacityLevel + index.ToString(), 0);
    }

    /// <summary>
    /// The cap tests the current level, not the result. Levels 0 to 9 accept the step and 10 or
    /// more do not, so with pLevel 1 the level stops at 10. The zoom, stability and damage level
    /// methods below follow the same rule.
    /// </summary>
    public static void upgradeAirGunCapacityLevel(int index, int pLevel)
    {
        if (getAirGunCapacityLevel(index) < 10)
        {
            setAirGunCapacityLevel(index, (getAirGunCapacityLevel(index) + pLevel));
        }
    }


    public static void setLeaderBoardScore(int score)
    {
        PlayerPrefs.SetInt(K_LeaderBoardScore, score);
    }

    public static int getLeaderBoardScore()
    {
        return PlayerPrefs.GetInt(K_LeaderBoardScore, 0);
    }

    public static void setAirGunZoom(int index, float pZoom)
    {
        PlayerPrefs.SetFloat(K_AirGunZoom + index.ToString(), pZoom);
    }

    /// <summary>
    /// Same key-plus-index scheme as capacity, but stored as a float, with
    /// STATCONSTANTS.GunMinZoom[index] as the default.
    /// </summary>
    public static float getAirGunZoom(int index)
    {
        return PlayerPrefs.GetFloat(K_AirGunZoom + index.ToString(), STATCONSTANTS.GunMinZoom[index]);
    }

    /// <summary>
    /// Reads the STATCONSTANTS table only and is never saved, so upgrades cannot change rate of
    /// fire through this class.
    /// </summary>
    public static float getAirGunRateOfFire(int index)
    {
        return STATCONSTANTS.GunRateOfFire[index];
    }

    /// <summary>
    /// Same strict-below-maximum check as capacity, against GunMaxZoom[index]. A step that would
    /// reach or pass the maximum is dropped entirely, not clamped.
    /// </summary>
    public static void upgradeAirGunZoom(int index, float pZoom)
    {
        if (getAirGunZoom(index) + pZoom < STATCONSTANTS.GunMaxZoom[index])
        {
            setAirGunZoom(index, (getAirGunZoom(index) + pZoom));
        }
    }

    public static void setAirGunZoomLevel(int index, int pLevel)
    {
        PlayerPrefs.SetInt(K_AirGunZoomLevel + index.ToString(), pLevel);
    }

    public static int getAirGunZoomLevel(int index)
    {
        return PlayerPrefs.GetInt(K_AirGunZoomLevel + index.ToString(), 0);
    }

    public static void upgradeAirGunZoomLevel(int index, int pLevel)
    {
        if (getAirGunZoomLevel(index) < 10)
        {
            setAirGunZoomLevel(index, (getAirGunZoomLevel(index) + pLevel));
        }
    }


    public static void setAirGunStability(int index, float pStability)
    {
        PlayerPrefs.SetFloat(K_AirGunStability + index.ToString(), pStability);
    }

    public static float getAirGunStability(int index)
    {
        return PlayerPrefs.GetFloat(K_AirGunStability + index.ToString(), STATCONSTANTS.GunMinStability[index]);
    }


    /// <summary>
    /// Float version of the capped upgrade, checked against GunMaxStability[index].
    /// </summary>
    public static void upgradeAirGunStability(int index, float pStability)
    {
        if (getAirGunStability(index) + pStability < STATCONSTANTS.GunMaxStability[index])
        {
            setAirGunStability(index, (getAirGunStability(index) + pStability));
        }
    }

    public static void setAirGunStabilityLevel(int index, int pLevel)
    {
        PlayerPrefs.SetInt(K_AirGunStabilityLevel + index.ToString(), pLevel);
    }

    public static int getAirGunStabilityLevel(int index)
    {
        return PlayerPrefs.GetInt(K_AirGunStabilityLevel + index.ToString(), 0);
    }

    public static void upgradeAirGunStabilityLevel(int index, int pLevel)
    {
        if (getAirGunStabilityLevel(index) < 10)
        {
            setAirGunStabilityLevel(index, (getAirGunStabilityLevel(index) + pLevel));
        }
    }

    public static void setAirGunDamage(int index, float pDamage)
    {
        PlayerPrefs.SetFloat(K_AirGunDamage + index.ToString(), pDamage);
    }

    public static float getAirGunDamage(int index)
    {
        return PlayerPrefs.GetFloat(K_AirGunDamage + index.ToString(), STATCONSTANTS.GunMinDamage[index]);
    }

    /// <summary>
    /// pDamage is an int added to the stored float. The step is skipped when the sum would reach
    /// GunMaxDamage[index], and the log line runs only when a write happens.
    /// </summary>
    public static void upgradeAirGunDamage(int index, int pDamage)
    {
        if (getAirGunDamage(index) + pDamage < STATCONSTANTS.GunMaxDamage[index])
        {
            Debug.Log("Upgrading++++++++");
            setAirGunDamage(index, (getAirGunDamage(index) + pDamage));
        }
    }

    public static void setAirGunDamageLevel(int index, int pLevel)
    {
        PlayerPrefs.SetInt(K_AirGunDamageLevel + index.ToString(), pLevel);
    }

    public static int getAirGunDamageLevel(int index)
    {
        return PlayerPrefs.GetInt(K_AirGunDamageLevel + index.ToString(), 0);
    }

    public static void upgradeAirGunDamageLevel(int index, int pLevel)
    {
        if (getAirGunDamageLevel(index) < 10)
        {
            setAirGunDamageLevel(index, (getAirGunDamageLevel(index) + pLevel));
        }
    }

    public static void setGunUpgrading(int index, int Flag)
    {
        PlayerPrefs.SetInt(K_GunUpGrading + index.ToString(), Flag);
    }

    /// <summary>
    /// Only a stored 1 reads as true; a Flag of 2 saved by setGunUpgrading reads back as false.
    /// </summary>
    public static bool getGunUpgrading(int index)
    {
        return PlayerPrefs.GetInt(K_GunUpGrading + index.ToString(), 0) == 1 ? true : false;
    }

    public static void setGrenadeGunRate(int pLevel)
    {
        PlayerPrefs.SetInt(K_GrenadeGunRate, pLevel);
    }

    public static int getGrenadeGunRate()
    {
        // Defaults to BASE_GRENADE_GUN_RATE (10).
        return PlayerPrefs.GetInt(K_GrenadeGunRate, BASE_GRENADE_GUN_RATE);
    }

    public void upgradeGrenadeGunRate(int pRate)
    {
        setGrenadeGunRate(getGrenadeGunRate() + pRate);
    }

    public static void setAirGunAttack(string GunName, int pAirGunAttack)
    {
        PlayerPrefs.SetInt(GunName, pAirGunAttack);
    }

    public static void upgradeAirGunAttack(string GunName, int pAttack)
    {
        setAirGunAttack(GunName, (getAirGunAttack(GunName) + pAttack));
    }

    /// <summary>
    /// GunName is the key itself, and every name falls back to BASE_AIR_GUN_ATTACK_1 (5) until it
    /// is written. upgradeAirGunAttack above adds to this value, so the first upgrade of 3 stores
    /// 8.
    /// </summary>
    public static int getAirGunAttack(string GunName)
    {
        return PlayerPrefs.GetInt(GunName, BASE_AIR_GUN_ATTACK_1);
    }

    public static void setSelectedGun(int gunId)
    {
        PlayerPrefs.SetInt(K_SelectedGun, gunId);
    }

    /// <summary>
    /// The saved selection is the last of three choices. Inside a scene with a HudScript, levels 3
    /// and below always get gun 3. Above level 3, an active trial offer wins. Outside such a scene,
    /// only the saved value counts.
    /// </summary>
    public static int getSelectedGun()
    {
        // Constants.Selected_Level is tested first, so on levels 1 to 3 the offer check below is
        // never reached.
        if ((Constants.Selected_Level <= 3) && (GameObject.FindObjectOfType<HudScript>() != null))
            return 3;
        // While the in-game offer's trial runs, gameplay takes the offered gun (its id is GunId + 1).
        if (GameObject.FindObjectOfType<HudScript>() != null && SingeltonBase<SmartDiscountManager>.Instance.TryGunOfferActive == 1)
            return SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject.GunId + 1;
        PlayerPrefs.GetInt(K_SelectedGun, 1);
        // Returns 1 when no gun has been selected, the same value ResetGunSelection writes.
        return PlayerPrefs.GetInt(K_SelectedGun, 1);
    }

    public static void ResetGunSelection()
    {
        PlayerPrefs.SetInt(K_SelectedGun, 1);
    }

    public static void setMinesLevel(int pMinesLevel)
    {
        PlayerPrefs.SetInt(K_MinesLevel, pMinesLevel);
    }

    /// <summary>
    /// Adds pLevel with no upper limit, unlike the per-gun stat levels. The artillery, invisibility
    /// and air strike methods below work the same way from a default of 1.
    /// </summary>
    public static void upgradeMinesLevel(int pLevel)
    {
        setMinesLevel(getMinesLevel() + pLevel);
    }

    public static int getMinesLevel()
    {
        return PlayerPrefs.GetInt(K_MinesLevel, BASE_MinesLevel);
    }

    public static void setAtillaryLevel(int pAtillaryLevel)
    {
        PlayerPrefs.SetInt(K_Atillary, pAtillaryLevel);
    }

    public static void upgradeAtillaryLevel(int pLevel)
    {
        setAtillaryLevel(getAtillaryLevel() + pLevel);
    }

    public static int getAtillaryLevel()
    {
        return PlayerPrefs.GetInt(K_Atillary, BASE_AtillaryLevel);
    }

    public static void setInvisiabilityLevel(int pInvisiabilityLevel)
    {
        PlayerPrefs.SetInt(K_Invisiability, pInvisiabilityLevel);
    }

    public static void upgradeInvisiabilityLevel(int pLevel)
    {
        setInvisiabilityLevel(getInvisiabilityLevel() + pLevel);
    }

    public static int getInvisiabilityLevel()
    {
        return PlayerPrefs.GetInt(K_Invisiability, BASE_InvisiabilityLevel);
    }

    public static void setAirStrikeLevel(int pAirStrikeLevel)
    {
        PlayerPrefs.SetInt(K_AirStrike, pAirStrikeLevel);
    }

    public static void upgradeAirStrikeLevel(int pLevel)
    {
        setAirStrikeLevel(getAirStrikeLevel() + pLevel);
    }

    public static int getAirStrikeLevel()
    {
        return PlayerPrefs.GetInt(K_AirStrike, BASE_AirStrikeLevel);
    }

    public static void setPlayerHealth(int pHealth)
    {
        PlayerPrefs.SetInt(K_PlayerHealth, pHealth);
    }

    public static int getPlayeHealth()
    {
        return PlayerPrefs.GetInt(K_PlayerHealth, BASE_HEALTH);
    }

    /// <summary>
    /// Adds pHealth to the stored health (default 100) without clamping, so -30 on a fresh install
    /// stores 70 and large negatives can go below 0. UpdatePlayerPower below behaves the same.
    /// </summary>
    public static void UpdatePlayerHealth(int pHealth)
    {
        setPlayerHealth(getPlayeHealth() + pHealth);
    }

    public static void setPlayerPower(int pPower)
    {
        PlayerPrefs.SetInt(K_PlayerPower, pPower);
    }

    public static int getPlayePower()
    {
        return PlayerPrefs.GetInt(K_PlayerPower, BASE_POWER);
    }

    public static void UpdatePlayerPower(int pPower)
    {
        setPlayerPower(getPlayePower() + pPower);
    }


    //TUTORIAL CHECKS

    public static bool getGameTutorialShowin()
    {
        // Returns true without reading K_GameTutorial. The three tutorial getters below do the
        // same with their keys, so their setters change no value these getters report.
        return true;
    }

    public static void setGameTutorialShown()
    {
        PlayerPrefs.SetInt(K_GameTutorial, 1);
    }

    public static bool getLevel3TutorialShowin()
    {
        return true;
    }

    public static void setLevel3TutorialShown()
    {
        PlayerPrefs.SetInt(K_Level3Tutorial, 1);
    }

    public static bool getLevel5TutorialShowin()
    {
        return true;
    }

    public static void setLevel5TutorialShown()
    {
        PlayerPrefs.SetInt(K_Level5Tutorial, 1);
    }

    public static bool getStoreTutorialShown()
    {
        return true;
    }

    public static void setStoreTutorialShowin()
    {
        PlayerPrefs.SetInt(K_StoreTutorial, 1);
    }




    /// <summary>
    /// Only a stored 1 counts as shown; resetIsPromoShown writes 0 so the check reads false again.
    /// </summary>
    public static bool getIsPromoShown()
    {
        return PlayerPrefs.GetInt(K_Promo, 0) == 1 ? true : false;
    }

    public static void setIsPromoShown()
    {
        PlayerPrefs.SetInt(K_Promo, 1);
    }

    public static void resetIsPromoShown()
    {
        PlayerPrefs.SetInt(K_Promo, 0);
    }

    public static bool getIsPromoShownTwice()
    {
        return PlayerPrefs.GetInt(K_Promo_Twice, 0) == 1 ? true : false;
    }

    public static void setIsPromoShownTwice()
    {
        PlayerPrefs.SetInt(K_Promo_Twice, 1);
    }


    public static bool HasRatedUs
    {
        get
        {
            return PlayerPrefs.GetInt(Has_Rated_Us, 0) == 1 ? true : false;
        }
        // Stores 1 for any assigned value, so assigning false leaves the flag true; HasLogIn below
        // does the same. AdsRemoved further down stores the assigned value.
        set
        {
            PlayerPrefs.SetInt(Has_Rated_Us, 1);
        }
    }

    public static bool HasLogIn
    {
        get
        {
            return PlayerPrefs.GetInt(Has_LogIn, 0) == 1 ? true : false;
        }
        set
        {
            PlayerPrefs.SetInt(Has_LogIn, 1);
        }
    }

    public static bool AdsRemoved
    {
        get
        {
            return PlayerPrefs.GetInt(ADS_REMOVED, 0) == 1 ? true : false;
        }
        set
        {
            PlayerPrefs.SetInt(ADS_REMOVED, value ? 1 : 0);
        }
    }

    /// <summary>
    /// Sound, music and notifications default to 1, so they read as on until the player turns them
    /// off.
    /// </summary>
    public static bool getSoundStatus()
    {
        return PlayerPrefs.GetInt(SOUND, 1) == 1 ? true : false;
    }

    public static void setSoundStatus(bool flag)
    {
        PlayerPrefs.SetInt(SOUND, flag == true ? 1 : 0);
    }

    public static bool getMusicStatus()
    {
        return PlayerPrefs.GetInt(MUSIC, 1) == 1 ? true : false;
    }

    public static void setMusicStatus(bool flag)
    {
        PlayerPrefs.SetInt(MUSIC, flag == true ? 1 : 0);
    }

    public static bool getNotificationStatus()
    {
        return PlayerPrefs.GetInt(NOTIFICATION, 1) == 1 ? true : false;
    }

    public static void setNotificationStatus(bool flag)
    {
        PlayerPrefs.SetInt(NOTIFICATION, flag == true ? 1 : 0);
    }

    /// <summary>
    /// Counts every call, whether or not the leaderboard is then shown: calls 1 to 5 see counts 0
    /// to 4 and get true, and the sixth call onward gets false.
    /// </summary>
    public static bool ShouldShowLeaderboard()
    {
        int timesAsked = PlayerPrefs.GetInt(LEADERBOARDCOUNT, 0);
        // The count is written before the comparison, so even a false result raises the stored
        // count.
        PlayerPrefs.SetInt(LEADERBOARDCOUNT, timesAsked + 1);
        return timesAsked < leaderboardShowCount;
    }


    public static void setKillShot(int pKIllShot)
    {
        PlayerPrefs.SetInt(K_KillShots, pKIllShot);
    }

    public static void upgradeKillShots(int pKillshot)
    {
        setKillShot(getKillShots() + pKillshot);
    }

    public static int getKillShots()
    {
        return PlayerPrefs.GetInt(K_KillShots, BASE_KillShot);
    }


    public static int x;

    private static void setXP(int xp)
    {
        PlayerPrefs.SetInt(K_XP, xp);
    }

    public static int getXP()
    {
        return PlayerPrefs.GetInt(K_XP, 0);
    }

    private static void setXP_LEVEL(int lvl)
    {
        PlayerPrefs.SetInt(K_XP_LEVEL, lvl);
    }

    /// <summary>
    /// Throwaway ref values let callers get only the level; the overload overwrites both without
    /// reading them.
    /// </summary>
    public static int getXP_LEVEL()
    {
        int xp = 1;
        int xpLim = 1;
        return getXP_LEVEL(ref xp, ref xpLim);
    }

    /// <summary>
    /// Works from Constants.getPlayerXp(), not from the K_XP key that setXP writes. xp is set to
    /// that value, and xpLim receives the threshold the player must stay below to remain at the
    /// returned level.
    /// </summary>
    public static int getXP_LEVEL(ref int xp, ref int xpLim)
    {
        xp = Constants.getPlayerXp();
        // The first threshold the XP is below gives the level. Example: xp 10 is not below -1, 5
        // or 9 but is below 12 at index 3, so the level is 3 and xpLim is 12. xp 0 stops at index
        // 1, giving level 1 with limit 5.
        for (int i = 0; i < MAX_XP_VALS.Length; i++)
        {
            // Strictly below: XP exactly equal to a threshold moves on to the next index, so xp 12
            // gives level 4 with limit 17.
            if (xp < MAX_XP_VALS[i])
            {
                xpLim = MAX_XP_VALS[i];
                return i;
            }
        }

        // Reached only when XP is at or above the last of the table's 100 entries, so levels from
        // here on start at 100.
        int limit = MAX_XP_VALS[MAX_XP_VALS.Length - 1];
        int prevLimit = MAX_XP_VALS[MAX_XP_VALS.Length - 2];
        int step = limit - prevLimit;
        int stepIncrease = 1152;
        int level = 100;
        // Each further gap is the previous gap plus stepIncrease. Example: from 2127234 with prior
        // 2062362 the gap is 64872, so the next limit is 2127234 + 64872 + 1152 = 2193258. XP
        // above 2127234 and up to 2193258 returns 101 with that limit, and XP of exactly 2127234
        // returns 100.
        while (xp > limit)
        {
            prevLimit = limit;
            limit = prevLimit + step + stepIncrease;
            step = limit - prevLimit;
            level++;
        }
        xpLim = limit;
        return level;
    }

    /// <summary>
    /// Thresholds must stay in ascending order, and the last two entries seed the step used past
    /// the table. The table holds 100 entries, indices 0 to 99, matching the level 100 start of the
    /// overflow loop.
    /// </summary>
    static int[] MAX_XP_VALS =  {-1, 5, 9, 12, 17, 22, 32, 36, 42, 59, 79, 85, 90, 95, 100, 110, 120,
                                      8274, 9786, 11442, 13242, 15186, 17274, 19650, 22314, 25266, 28506, 32034, 35850, 39954, 44346, 49026, 53994, 59250, 65082, 71490, 78474, 86034, 94170, 102882, 112170, 122034, 132474, 143490, 155082, 167250, 179994, 193314, 207210, 221682, 236730, 252354, 268842, 286194, 304410, 323490, 343434, 364242, 385914, 408450, 431850, 456114, 481242, 507234, 534090, 561810, 590394, 619842, 650154, 681330, 713370, 746274, 780042, 814962, 851034, 888258, 926634, 966162, 1006842, 1048674, 1091658, 1135794, 1181082, 1227522, 1275114,
                                      1323858, 1373754, 1424802, 1477002, 1530354, 1584858, 1640514, 1697322, 1755282, 1814394, 1874658, 1936074, 1998642, 2062362, 2127234
                                     };

    /// <summary>
    /// Holds the same three values getXP_LEVEL produces: the level, the XP read, and the limit for
    /// that level.
    /// </summary>
    public struct XP_DETAILS
    {
        public int level;
        public int xp;
        public int xpLimit;
    }


    private static void setXP_Prev(int lvl)
    {
        PlayerPrefs.SetInt(K_XP_Prev_Max, lvl);
    }

    /// <summary>
    /// Returns -1 until setXP_Prev has stored a value.
    /// </summary>
    public static int getXP_Prev()
    {
        return PlayerPrefs.GetInt(K_XP_Prev_Max, -1);
    }

    /// <summary>
    /// DateTime.ToString uses the current culture's format, and getPromoTimer parses with the same
    /// culture-dependent DateTime.Parse.
    /// </summary>
    public static void setPromoTimer(System.DateTime t)
    {
        PlayerPrefs.SetString(Promo_Timer_Tag, t.ToString());
    }

    /// <summary>
    /// An unset key gives DateTime.MinValue. A stored string that DateTime.Parse cannot read throws
    /// FormatException, which is not caught here.
    /// </summary>
    public static System.DateTime getPromoTimer()
    {
        string sTemp = PlayerPrefs.GetString(Promo_Timer_Tag, string.Empty);
        if (sTemp == string.Empty)
            return System.DateTime.MinValue;
        else
            return System.DateTime.Parse(sTemp);
    }


    //   GAME TIMER TIME STARTER

    public static void setGameCloseTime()
    {
        // Records local time from DateTime.Now. getGameCloseTime reads it back with the same
        // empty-means-MinValue rule as the promo timer.
        PlayerPrefs.SetString(GAME_CLOSE_TIME, System.DateTime.Now.ToString());
    }

    public static System.DateTime getGameCloseTime()
    {
        string sTemp = PlayerPrefs.GetString(GAME_CLOSE_TIME, string.Empty);
        if (sTemp == string.Empty)
            return System.DateTime.MinValue;
        else
            return System.DateTime.Parse(sTemp);
    }

    // Energy Timer Managment

    public static void setEnergyValue(float value)
    {
        PlayerPrefs.SetFloat(Fuel_VALUE_TAG, value);
    }

    /// <summary>
    /// Defaults to 1 when no value has been saved.
    /// </summary>
    public static float getEnergyValue()
    {
        return PlayerPrefs.GetFloat(Fuel_VALUE_TAG, 1);
    }

    // Generic TIMER Managment

    public static void setGenericTimerValue(string id, float value)
    {
        // Each id gets its own key under the energy tag: id "Boost" uses
        // "adrenalineValueGenericBoost". The getter defaults to 0, not to the energy default of 1.
        PlayerPrefs.SetFloat(Fuel_VALUE_TAG + "Generic" + id, value);
    }

    public static float getGenericTimerValue(string id)
    {
        return PlayerPrefs.GetFloat(Fuel_VALUE_TAG + "Generic" + id, 0);
    }





    public const string SNIPER_3D_LEVEL_PLAYED = "SNIPER_3D_LEVEL_PLAYED"; // to keep track of level played

    /// <summary>
    /// The key is the constant with the level number appended, e.g. level 4 adds "4". Any nonzero
    /// value counts as finished, and a missing key reads as 0, so unplayed levels return false.
    /// </summary>
    public static bool GetHasFinishedLevel(int level)
    {
        return PlayerPrefs.GetInt(SNIPER_3D_LEVEL_PLAYED + level) == 0 ? false : true;
    }

    /// <summary>
    /// Stores 1 or 0, so passing false clears a level that was finished before.
    /// </summary>
    public static void SetHasFinishedLevel(int level, bool flag)
    {
        if (flag)
            PlayerPrefs.SetInt(SNIPER_3D_LEVEL_PLAYED + level, 1);
        else
            PlayerPrefs.SetInt(SNIPER_3D_LEVEL_PLAYED + level, 0);
    }
}
