/*
 * Runs the in-app purchase screen opened from the main menu. After a short delay it binds to the
 * shared MainMenuManager, registers its own tween component as the menu's IAP screen and fills
 * price labels from Constants.InApp_PriceList. Button handlers either forward to MainMenuManager,
 * slide the screen and one currency panel into place, or pass an offer index to InAppHandler. Most
 * of them also append a marker to Constants.EventFlowString and report it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class IAPScreenManager : MonoBehaviour
{
    public AnimateTweenUsingPositionArray CoinsPanel;
    public AnimateTweenUsingPositionArray CashPanel;
    public AnimateTweenUsingPositionArray CoinsButton;
    public AnimateTweenUsingPositionArray CashButton;
    public AnimateTweenUsingPositionArray IAPScreen;


    private int Scene;
    MainMenuManager MenuScript;

    [Serializable]
    public class InappProduct
    {
        public string productId;
        public GameObject priceText;
    }

    /// <summary>
    /// Pairs each store product id with the object whose TextMesh shows its price; every priceText
    /// must carry a TextMesh, or getLocalPrices throws when it reaches that entry.
    /// </summary>
    public InappProduct[] inAppPrices;


    /// <summary>
    /// MenuScript stays null until the 0.2 second wait ends, so any handler below that uses it
    /// throws if a button is pressed before then.
    /// </summary>
    IEnumerator Start()
    {
        yield return new WaitForSeconds(0.2f);
        MenuScript = MainMenuManager.Instance;
        MenuScript.IAPScreen = gameObject.GetComponent<AnimateTweenUsingPositionArray>();
        getLocalPrices();
    }


    // Update is called once per frame
    void Update()
    {

    }

    public void onGetCoins()
    {
        MenuScript.OnIAPGetCoins();
        Constants.EventFlowString += ":AddGold";
        Constants.ReportEventFlowString();               
        Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":AddGold", ":Play");

    }
    public void onGetCoins(bool noLogs)
    {
        MenuScript.OnIAPGetCoins();
        Constants.EventFlowString += ":AddGold";
        Constants.ReportEventFlowString();
        Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":AddGold", ":Play");
    }
    public void onGetCash()
    {
        MenuScript.OnIAPGetCash();
        Constants.EventFlowString += ":AddCash";
        Constants.ReportEventFlowString();
        Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":AddCash", ":Play");
    }

	public void onDirectCoins()
	{
		Scene = 2;
		MenuScript.isIAPView = true;

		// The other panel and both buttons take index 1 with 0 as the last argument, while the
		// screen and the coin panel take index 0 with 0.2f; onDirectCash follows the same pattern
		// with the two panels swapped.
		CashPanel.MoveToPostion(1, false, 0);
		CoinsButton.MoveToPostion(1, false, 0);
		CashButton.MoveToPostion(1, false, 0);
		IAPScreen.MoveToPostion(0, false, 0.2f);
		CoinsPanel.MoveToPostion(0, false, 0.2f);
		Constants.EventFlowString += ":AddGold";
        Constants.ReportEventFlowString();
        Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":AddGold", ":Play");
	}
    public void onDirectCoins(bool nolog)
    {
        // Makes the same screen and panel moves as onDirectCoins, but appends and reports no
        // event-flow marker.
        Scene = 2;
        MenuScript.isIAPView = true;

        CashPanel.MoveToPostion(1, false, 0);
        CoinsButton.MoveToPostion(1, false, 0);
        CashButton.MoveToPostion(1, false, 0);
        IAPScreen.MoveToPostion(0, false, 0.2f);
        CoinsPanel.MoveToPostion(0, false, 0.2f);
    }
	public void onDirectCash()
	{
		Scene = 2;
		MenuScript.isIAPView = true;

		CoinsPanel.MoveToPostion(1, false, 0);
		CoinsButton.MoveToPostion(1, false, 0);
		CashButton.MoveToPostion(1, false, 0);
		IAPScreen.MoveToPostion(0, false, 0.2f);
		CashPanel.MoveToPostion(0, false, 0.2f);
		Constants.EventFlowString += ":AddCash";
        Constants.ReportEventFlowString();
        Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":AddCash", ":Play");
	}

    public void onBACK()
    {
        MenuScript.OnBackButtonPressed();
    }

    public void GoldOfferSelected(int id)
    {
        // The id is passed through unchanged; which offer it selects is up to InAppHandler.
        InAppHandler.Purchase_Gold(id);
    }

    public void CashOfferSelected(int id)
    {
        InAppHandler.Purchase_Cash(id);
    }

    void removeAdsSelected()
    {
        InAppHandler.Purchase_AdRemoval();
    }
    public void getLocalPrices()
    {
        // An empty price list changes nothing, so labels keep whatever text they already have. Ids
        // missing from the list are also left alone: if only the first product's id is present,
        // only inAppPrices[0] is updated.
        if (Constants.InApp_PriceList.Count > 0)
        {
            for (int i = 0; i < inAppPrices.Length; i++)
            {
                if (Constants.InApp_PriceList.ContainsKey(inAppPrices[i].productId))
                {
                    inAppPrices[i].priceText.GetComponent<TextMesh>().text =
                        Constants.InApp_PriceList[inAppPrices[i].productId];
                }
            }
        }
    }
}
