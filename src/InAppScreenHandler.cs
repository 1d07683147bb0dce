/*
 * Shows the coin or cash purchase panel with the player's current balances. It initializes
 * InAppHandler on Start and listens to its ad-status and cash-purchase events only while enabled.
 * When closed, it deactivates itself and calls AdManager.showAdmob.
 */
using UnityEngine;

public class InAppResponseBO
{
	public long gangId;
	public string status;
	public int gold;
    public double CashInHand;

}

public class InAppScreenHandler : MonoBehaviour {
    public TextMesh coinCurrency;
    public TextMesh cashCurrency;
    public GameObject CoinsPanel;
    public GameObject CashPanel;


	// Use this for initialization
	void Start ()
	{
	    InAppHandler.initialize();

        reloadCash();
	}


    /// <summary>
    /// Unity calls OnEnable before Start, so on the first activation the panel choice from
    /// Constants.CashSelected and the subscriptions happen before InAppHandler.initialize.
    /// </summary>
    void OnEnable()
    {
        Debug.Log(Constants.CashSelected);
        if (Constants.CashSelected)
        {
            CashPanel.SetActive(true);
            CoinsPanel.SetActive(false);
        }
        else
        {
            CoinsPanel.SetActive(true);
            CashPanel.SetActive(false);
        }
        LeanTween.moveLocalY(this.gameObject, 20, 1).setEase(LeanTweenType.easeInBack);

        InAppHandler.AdStatusRecieved += AdStatus;
        InAppHandler.CashPurchased += updateCash;
    }

	/// <summary>
	/// Removing the same handlers that OnEnable added keeps repeated enable and disable cycles from
	/// stacking duplicate subscriptions.
	/// </summary>
	void OnDisable(){
        InAppHandler.AdStatusRecieved -= AdStatus;
        InAppHandler.CashPurchased -= updateCash;
    }

	/// <summary>
	/// The purchased amount is only printed; the labels are refreshed from Constants instead.
	/// </summary>
	private void updateCash(int c){
		print ("Coins bought" + c);
		reloadCash ();
	}
	
	void reloadCash(){
		coinCurrency.text = ""+Constants.getPlayerCoins ();
		cashCurrency.text = ""+Constants.getPlayerCash ();
	}

    private void AdStatus(bool status)
    {
        print("Ad Status = " + status);
        // Only a true status records the removal and hides the ad; false leaves everything as it
        // is.
        if (status)
        {
            PreferenceManager.AdsRemoved = true;

            AdManager.hideAdmob();
        }
    }


    void removeAdsSelected()
    {
        InAppHandler.Purchase_AdRemoval();
    }

    void restoreSelected()
    {
        InAppHandler.RestorePurchases();
    }

    void RemoveAds()
    {

    }
	
	public void OnClosePressed()
	{
        LeanTween.moveLocalY(this.gameObject, 500, 1).setEase(LeanTweenType.easeSpring);

        this.gameObject.SetActive(false);

        AdManager.showAdmob();
	}


}
