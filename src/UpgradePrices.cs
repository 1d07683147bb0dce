/*
 * Holds per-level cash costs for four gun upgrades in inspector-set arrays. Each getter indexes
 * its array directly, so level must lie between 0 and that array's length minus one.
 */
using UnityEngine;

public class UpgradePrices : MonoBehaviour {

    public int[] GunDamageCashCost;
    public int[] GunStabilityCashCost;
    public int[] GunZoomCashCost;

    public int[] GunClipSizeCashCost;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public int GetDamageCost(int level) {
        return GunDamageCashCost[level];
    }

    public int GetStabilityCost(int level) {
        return GunStabilityCashCost[level];
    }

    public int GetZoomCost(int level) {
        return GunZoomCashCost[level];
    }

    public int GetClipSizeCost(int level) {
        return GunClipSizeCashCost[level];
    }
}
