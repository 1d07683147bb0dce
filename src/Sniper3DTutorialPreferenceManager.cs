/*
 * Static wrapper over PlayerPrefs that records which tutorials have been completed, with one
 * integer key per tutorial. Each getter reads its key with a default of 0, so a key that was never
 * written reads as not done, and any non-zero value reads as done; each setter writes 1 or 0.
 * Nothing here calls PlayerPrefs.Save, so writes reach disk only when Unity saves the preferences.
 * The movement-tutorial getter ignores its key.
 */
using UnityEngine;

public class Sniper3DTutorialPreferenceManager
{
    /// <summary>
    /// These strings are the stored PlayerPrefs names; changing one makes existing players read
    /// that tutorial as not done.
    /// </summary>
    const string SNIPER3D_GAMEPLAY_TUTORIAL = "SNIPER3D_GAMEPLAY_TUTORIAL";
    const string SNIPER3D_GAMEPLAY_TUTORIAL2 = "SNIPER3D_GAMEPLAY_TUTORIAL2";
    const string SNIPER3D_GAMEPLAY_TUTORIAL3 = "SNIPER3D_GAMEPLAY_TUTORIAL3";

    const string SNIPER3D_MENU_TUTORIAL = "SNIPER3D_MENU_TUTORIAL";
    
    /// <summary>
    /// The store tutorial has three separate flags: the overall one, and one each for buying a gun
    /// and for hiring a squad.
    /// </summary>
    const string SNIPER3D_STORE_TUTORIAL = "SNIPER3D_STORE_TUTORIAL";
    const string SNIPER3D_STORE_TUTORIAL_BUY_GUN = "SNIPER3D_STORE_TUTORIAL_BUY_GUN";
    const string SNIPER3D_STORE_TUTORIAL_HIRE_SQUAD = "SNIPER3D_STORE_TUTORIAL_HIRE_SQUAD";

    const string SNIPER3D_GAMEPLAY_STICKYBOMB_TUTORIAL = "SNIPER3D_GAMEPLAY_STICKYBOMB_TUTORIAL";
	const string SNIPER3D_GAMEPLAY_MOVEMENTTUTORIAL = "SNIPER3D_GAMEPLAY_MOVEMENTTUTORIAL";
    const string SNIPER3D_ENDLESS_TUTORIAL = "SNIPER3D_ENDLESS_TUTORIAL";


    /// <summary>
    /// Read by Sniper3DLevelManager.GetLatestLevel, where false pins the latest level to 1.
    /// </summary>
    public static bool GetHasBeenThroughGamePlayTutorial ()
    {
        return PlayerPrefs.GetInt (SNIPER3D_GAMEPLAY_TUTORIAL, 0) != 0;
    }
    /// <summary>
    /// Passing false writes 0 instead of deleting the key, which reads the same as a missing key.
    /// </summary>
    public static void SetHasBeenThroughGamePlayTutorial (bool flag)
    {
        if (flag) 
		{
            PlayerPrefs.SetInt (SNIPER3D_GAMEPLAY_TUTORIAL, 1);
        } else {
            PlayerPrefs.SetInt (SNIPER3D_GAMEPLAY_TUTORIAL, 0);
        }
    }

    public static bool GetHasBeenThroughGamePlayTutorial2 ()
    {
        return PlayerPrefs.GetInt (SNIPER3D_GAMEPLAY_TUTORIAL2, 0) != 0;
    }
    public static void SetHasBeenThroughGamePlayTutorial2 (bool flag)
    {
        if (flag) 
		{
            PlayerPrefs.SetInt (SNIPER3D_GAMEPLAY_TUTORIAL2, 1);
        } else {
            PlayerPrefs.SetInt (SNIPER3D_GAMEPLAY_TUTORIAL2, 0);
        }
    }
    public static bool GetHasBeenThroughGamePlayTutorial3 ()
    {
        return PlayerPrefs.GetInt (SNIPER3D_GAMEPLAY_TUTORIAL3, 0) != 0;
    }
    public static void SetHasBeenThroughGamePlayTutorial3 (bool flag)
    {
        if (flag) 
		{
            PlayerPrefs.SetInt (SNIPER3D_GAMEPLAY_TUTORIAL3, 1);
        } else {
            PlayerPrefs.SetInt (SNIPER3D_GAMEPLAY_TUTORIAL3, 0);
        }
    }

    /// <summary>
    /// Sniper3DMenuTutorialManager starts its first step when this returns false.
    /// </summary>
    public static bool GetHasBeenThroughMenuTutorial ()
    {
        return PlayerPrefs.GetInt (SNIPER3D_MENU_TUTORIAL, 0) != 0;
    }

    public static void SetHasBeenThroughMenuTutorial (bool flag)
    {
        if (flag) {
            PlayerPrefs.SetInt (SNIPER3D_MENU_TUTORIAL,1);
        } else {
            PlayerPrefs.SetInt (SNIPER3D_MENU_TUTORIAL,  0);
        }
    }

    public static bool GetHasBeenThroughStoreTutorial ()
    {
        return PlayerPrefs.GetInt (SNIPER3D_STORE_TUTORIAL, 0) != 0;
    }

    /// <summary>
    /// Sniper3DMenuTutorialManager sets this to true two seconds after its weapon-swipe step
    /// starts.
    /// </summary>
    public static void SetHasBeenThroughStoreTutorial (bool flag)
    {
        if (flag) {
            PlayerPrefs.SetInt (SNIPER3D_STORE_TUTORIAL,1);
        } else {
            PlayerPrefs.SetInt (SNIPER3D_STORE_TUTORIAL, 0);
        }
    }

    public static bool GetHasBeenThroughStoreTutorialBuyGun()
    {
        return PlayerPrefs.GetInt(SNIPER3D_STORE_TUTORIAL_BUY_GUN, 0) != 0;
    }

    public static void SetHasBeenThroughStoreTutorialBuyGun(bool flag)
    {
        if (flag)
        {
            PlayerPrefs.SetInt(SNIPER3D_STORE_TUTORIAL_BUY_GUN, 1);
        }
        else
        {
            PlayerPrefs.SetInt(SNIPER3D_STORE_TUTORIAL_BUY_GUN, 0);
        }
    }

    public static bool GetHasBeenThroughStoreTutorialHireSquad()
    {
        return PlayerPrefs.GetInt(SNIPER3D_STORE_TUTORIAL_HIRE_SQUAD, 0) != 0;
    }

    public static void SetHasBeenThroughStoreTutorialHireSquad(bool flag)
    {
        if (flag)
        {
            PlayerPrefs.SetInt(SNIPER3D_STORE_TUTORIAL_HIRE_SQUAD, 1);
        }
        else
        {
            PlayerPrefs.SetInt(SNIPER3D_STORE_TUTORIAL_HIRE_SQUAD, 0);
        }
    }


    /// <summary>
    /// The squad-change flag is stored under SNIPER3D_GAMEPLAY_STICKYBOMB_TUTORIAL.
    /// </summary>
    public static bool GetHasBeenThroughSquadChangeTutorial()
    {
        return PlayerPrefs.GetInt(SNIPER3D_GAMEPLAY_STICKYBOMB_TUTORIAL, 0) != 0;
    }

    public static void SetHasBeenThroughSquadChangeTutorial(bool flag)
    {
        if (flag)
        {
            PlayerPrefs.SetInt(SNIPER3D_GAMEPLAY_STICKYBOMB_TUTORIAL, 1);
        }
        else
        {
            PlayerPrefs.SetInt(SNIPER3D_GAMEPLAY_STICKYBOMB_TUTORIAL, 0);
        }
    }


	/// <summary>
	/// Reports done whatever the stored key holds; the setter below still writes the key.
	/// </summary>
	public static bool GetHasBeenThroughGamePlayMovementTutorial()
	{
		return true;
	}

	public static void SetHasBeenThroughGamePlayMovementTutorial(bool flag)
	{
		if (flag)
		{
			PlayerPrefs.SetInt(SNIPER3D_GAMEPLAY_MOVEMENTTUTORIAL, 1);
		}
		else
		{
			PlayerPrefs.SetInt(SNIPER3D_GAMEPLAY_MOVEMENTTUTORIAL, 0);
		}
	}


    public static bool GetHasBeenThroughEndlessTutorial()
    {
        return PlayerPrefs.GetInt(SNIPER3D_ENDLESS_TUTORIAL, 0) != 0;
    }

    public static void SetHasBeenThroughEndlessTutorial(bool flag)
    {
        if (flag)
        {
            PlayerPrefs.SetInt(SNIPER3D_ENDLESS_TUTORIAL, 1);
        }
        else
        {
            PlayerPrefs.SetInt(SNIPER3D_ENDLESS_TUTORIAL, 0);
        }
    }
	
}
