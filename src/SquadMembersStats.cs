/*
 * Keeps per-member stat tables in static arrays indexed by SquadMember order, so SHARPSHOOTER3
 * (index 2) reads accuracy 90, health 150 and max FOV 50. getInstance returns the object only
 * after its Start has run, so earlier callers get null. Start seeds and loads each member's gun
 * through PreferenceManager, and the object outlives scene loads.
 */
using UnityEngine;

public class SquadMembersStats : MonoBehaviour {

    public enum SquadMember { SHARPSHOOTER1, SHARPSHOOTER2 , SHARPSHOOTER3 , SHARPSHOOTER4 }

    static SquadMembersStats instance = null;

    /// <summary>
    /// Indexed by the raw int ID, 0 to 3; any other ID throws IndexOutOfRangeException.
    /// </summary>
    static int[] PriceCash = { 10, 20, 30, 40 };
    static int[] PriceGold = { 1, 2, 3, 4 };
    /// <summary>
    /// Static, so it is changed only by setSelectedGun and Start; setSelectedGun alone does not
    /// save to PreferenceManager.
    /// </summary>
    static int[] SquadMembersGun = { 1, 2, 3 ,4 };
    static float[] SquadMembersAccuracy = { 60f, 75f, 90f, 100f };
    static float[] SquadMembersHealth = { 100f, 120f, 150f,200f };
    static float[] SquadMembersMaxFOV = { 65f, 60f, 50f, 40f };

    public Material[] SquadMemberMaterial;

    public static SquadMembersStats getInstance()
    {
        if (instance != null)
        {
            return instance;
        }
        return null;
    }

    public float getSquadMembersPriceCash(int ID)
    {
        // The int is widened to float on return, so ID 1 gives 20.
        return PriceCash[ID];
    }

    public float getSquadMembersPriceGold(int ID)
    {
        return PriceGold[ID];
    }
    
    public float getSquadMembersMaxFOV(SquadMember squadMemberID)
    {
        return SquadMembersMaxFOV[(int)squadMemberID];
    }

    public float getSquadMembersAccuracy(SquadMember squadMemberID)
    {
        return SquadMembersAccuracy[(int)squadMemberID];
    }
    public float getSquadMembersHealth(SquadMember squadMemberID)
    {
        return SquadMembersHealth[(int)squadMemberID];       
    }

    /// <summary>
    /// The member's own gun id (1-based), as setSelectedGun or the saved GunForSquad keys left it.
    /// </summary>
    public int getSelectedGun(SquadMember squadMemberID)
    {
        return SquadMembersGun[(int)squadMemberID];
    }

    public void setSelectedGun(SquadMember squadMemberID,int selectedGun)
    {
        SquadMembersGun[(int)squadMemberID] = selectedGun;
    }

    /// <summary>
    /// SquadMemberMaterial needs one entry for each member, in enum order.
    /// </summary>
    public Material getMaterial(SquadMember squadMemberID)
    {
        return SquadMemberMaterial[(int)squadMemberID];
    }

    // Use this for initialization
    void Start () {
        // A second copy (the menu scene loaded again) goes; the first keeps its table.
        if (instance != null) { Destroy(gameObject); return; }
        // With no saved guns yet, gun index + 1 is saved for every member (SHARPSHOOTER1 gets 1,
        // SHARPSHOOTER4 gets 4) before reading back.
        if (PreferenceManager.getGunForSquad(0) == 0)
        {
            PreferenceManager.setGunForSquad((int)SquadMember.SHARPSHOOTER1, (int)SquadMember.SHARPSHOOTER1 + 1);
            PreferenceManager.setGunForSquad((int)SquadMember.SHARPSHOOTER2, (int)SquadMember.SHARPSHOOTER2 + 1);
            PreferenceManager.setGunForSquad((int)SquadMember.SHARPSHOOTER3, (int)SquadMember.SHARPSHOOTER3 + 1);
            PreferenceManager.setGunForSquad((int)SquadMember.SHARPSHOOTER4, (int)SquadMember.SHARPSHOOTER4 + 1);
        }

        // Reads the saved ids back over the defaults {1, 2, 3, 4}, so the table follows earlier
        // picks.
        if (PreferenceManager.getGunForSquad(0) != 0)
        {
            SquadMembersGun[(int)SquadMember.SHARPSHOOTER1] = PreferenceManager.getGunForSquad((int)SquadMember.SHARPSHOOTER1);
            SquadMembersGun[(int)SquadMember.SHARPSHOOTER2] = PreferenceManager.getGunForSquad((int)SquadMember.SHARPSHOOTER2);
            SquadMembersGun[(int)SquadMember.SHARPSHOOTER3] = PreferenceManager.getGunForSquad((int)SquadMember.SHARPSHOOTER3);
            SquadMembersGun[(int)SquadMember.SHARPSHOOTER4] = PreferenceManager.getGunForSquad((int)SquadMember.SHARPSHOOTER4);
        }


        // Set last, after the table is loaded, so callers that get the instance see the saved
        // guns.
        instance = this;
        DontDestroyOnLoad(gameObject);
	}
}
