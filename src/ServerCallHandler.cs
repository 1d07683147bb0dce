/*
 * Runs the game's account, store, mission and purchase-verification calls. Most methods finish at
 * once against local balances kept by ServerPreference, copy the new totals into Constants, and
 * call the caller's callback before returning. VerifyInappPurchase alone goes over the network,
 * through SendCallToServer, which posts a request encoded by ServerConstants.GetJSONFromObject;
 * WaitForRequest decodes the reply with GetDecryptedText. LoadUserDataFromLoginBO sets
 * ServerConstants.SessionID, which later requests carry as a header; before login runs, the header
 * holds that field's initial value.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using Newtonsoft.Json;
using ResponceStatusCodes = ServerConstants.ResponceStatusCodes;

/// <summary>
/// Server call handler. 
/// </summary>
public class ServerCallHandler :  MonoBehaviour
{
	/// <summary>
	/// The live.
	/// </summary>
	private const string _CONTROLLER_URL_LIVE = "http://203.0.113.10:9090/client/controllerPage.aspx";
	// The setting GAME_SERVER_URL gives the server's address; the live one is not called.
	public static string CONTROLLER_URL
	{
		// The variable is read on every access, so a changed value applies to the next call, and
		// an unset variable yields an empty string rather than null.
		get { return System.Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? string.Empty; }
	}
	/// <summary>
	/// The verification key alias.
	/// </summary>
	public const string VerificationKeyAlias = "VerificationKey";
	
	/// <summary>
	/// The session ID alias.
	/// </summary>
	public const string SessionIDAlias = "deviceid";

	void Awake()
	{
	}
	
	/// <summary>
	/// Prints the message in log.
	/// </summary>
	/// <param name="message">Message.</param>
	public static void PrintMessageInLog(string message)
	{
	}
	
	/// <summary>
	/// Sends the call to server.
	/// </summary>
	/// <returns>The call to server.</returns>
	/// <param name="obj">Object.</param>
	/// <param name="url">URL.</param>
	/// <param name="paramsVal">Parameters value.</param>
	/// <param name="onComplete">On complete.</param>
	public static WWW SendCallToServer(MonoBehaviour obj, string url, string paramsVal, System.Action<bool, string> onComplete  )
	{
		// The encoded request travels as the single form field callParams, and form.data supplies
		// the url-encoded body that the Content-Type header declares.
		WWWForm form = new WWWForm();
		form.AddField("callParams", paramsVal);
		
		Dictionary<string, string> headers = new Dictionary<string,string>();
		headers.Add("Content-Type", "application/x-www-form-urlencoded");
		// The verification key and the session id are sent as custom headers on every request,
		// under the two alias constants.
		headers.Add(VerificationKeyAlias, ServerConstants.VerificationKey);
		headers.Add(SessionIDAlias,ServerConstants.SessionID);
		WWW request=new WWW(url, form.data, headers);;
		// The coroutine belongs to obj, so if obj's GameObject is deactivated or destroyed before
		// the reply arrives, onComplete never runs. The WWW is also returned so the caller can
		// poll it.
		obj.StartCoroutine(WaitForRequest(request, onComplete));
		return request;
	}
	
	/// <summary>
	/// Waits for request.
	/// </summary>
	/// <returns>The for request.</returns>
	/// <param name="www">Www.</param>
	/// <param name="onComplete">On complete.</param>
	private static IEnumerator WaitForRequest(WWW www, System.Action<bool, string > onComplete)
	{
		// Yielding the WWW suspends until it finishes, so onComplete always runs on a later frame
		// and never inside SendCallToServer.
		yield return www; // wait for the download to complete
		
		// check for errors
		if (www.error == null)
		{
			// A successful reply is passed on after GetDecryptedText. A failure passes the raw WWW
			// error text, which is not decoded.
			onComplete(true, ServerConstants.GetDecryptedText(www.text));
		} else
		{
			onComplete(false,www.error);
		}    
	}
	
	
	//region ITS_IMEI Login Call
	public static void LoginIMEI(MonoBehaviour obj, System.Action<ResponceStatusCodes, string> loginStatusCallback)
	{
		// No request is sent. The gang record is parsed from FakeServer.GangInfo, overwritten from
		// local storage by LoadUserDataFromLoginBO, and then reported as Success.
		string requestToSend = ServerConstants.GetJSONFromObject(RequestBuilder.GetLoginRequestObject());

		AppInfo resp = new AppInfo ();
		LoadUserDataFromLoginBO(ServerConstants.GetValueFromJSON<gangBO>(FakeServer.GangInfo), resp);
		loginStatusCallback(ResponceStatusCodes.Success, "success");
	}

	/// <summary>
	/// Reports Success at once for any email and gang name, without storing or validating either.
	/// </summary>
	public static void RegisterUser(MonoBehaviour obj, string email, string gangName, System.Action<ResponceStatusCodes, string> registerStatusCallback)
	{
		AppInfo resp = new AppInfo();
		registerStatusCallback (ResponceStatusCodes.Success, "Success");
	}
	
	public static void GetWeapons(MonoBehaviour obj, System.Action<ResponceStatusCodes, string> weaponsLoadedStatusCallback)
	{
		// Constants.CachedServerData_Weapons now refers to the same list LoadGunData holds, so the
		// unlock flags that LoadWeaponsInfoFromBO writes are visible through both.
		Constants.CachedServerData_Weapons=SingeltonBase<LoadGunData>.Instance.GunDataList;
		LoadWeaponsInfoFromBO(Constants.CachedServerData_Weapons);
		weaponsLoadedStatusCallback (ResponceStatusCodes.Success, "Success");
	}
	
	/// <summary>
	/// Full-price store purchase: passes discounted as 0 to the four-argument overload.
	/// </summary>
	public static void BuyWeapon(MonoBehaviour obj, int itemID,  System.Action<ResponceStatusCodes, string, int > weaponsPurchaseStatusCallback)
	{
		BuyWeapon (obj, itemID, 0, weaponsPurchaseStatusCallback);
	}
	/// <summary>
	/// Gameplay purchase: the prices come from STATCONSTANTS and the running offer instead of
	/// LoadGunData.
	/// </summary>
	public static void BuyWeaponFromGameplay(MonoBehaviour obj, int itemID,  System.Action<ResponceStatusCodes, string, int > weaponsPurchaseStatusCallback)
	{
		BuyWeaponGameplayCall(obj, itemID, 0, weaponsPurchaseStatusCallback);
	}
	
	public static void BuyWeapon(MonoBehaviour obj, int itemID, int discounted,  System.Action<ResponceStatusCodes, string, int > weaponsPurchaseStatusCallback)
	{
		// Item ids are 1-based, so itemID 3 reads GunDataList[2]. An id of 0, or one past the end
		// of the list, throws before any callback.
		if(SingeltonBase<LoadGunData>.Instance.GunDataList[itemID - 1].currency == PurchaseCurrency.CashCurrency)
		{
			double weaponCost=SingeltonBase<LoadGunData>.Instance.GunDataList[itemID - 1].price;

			// Only discounted == 1 replaces the list price with
			// Constants.discountedWeaponInfo.discountedbuyingAmount. Any other value keeps the
			// list price.
			if(discounted==1)
			{
				weaponCost= Constants.discountedWeaponInfo.discountedbuyingAmount;
			}

			// This CashCurrency branch spends gold. The check compares against the double cost,
			// but the deduction truncates: a cost of 49.9 needs 50 gold on hand and removes 49.
			if (ServerPreference.GetGold() >= weaponCost)
			{
				ServerPreference.AddGold(-(int)weaponCost);											
				Constants.setPlayerCoins(ServerPreference.GetGold());
				// The balance, the value copied into Constants and the purchase flag are all
				// written before the callback, so the callback already sees the new state.
				ServerPreference.SetIsWeaponPurchased(itemID, true);
				weaponsPurchaseStatusCallback(ResponceStatusCodes.Success,  "Success", itemID);	
			}else
			{
				weaponsPurchaseStatusCallback(ResponceStatusCodes.StoreNotEnoughGold, "Not Enough Gold", itemID);		
			}

		}
		else
		{

			double weaponCost=SingeltonBase<LoadGunData>.Instance.GunDataList[itemID - 1].price;

			if(discounted==1)
			{
				weaponCost= Constants.discountedWeaponInfo.discountedbuyingAmount;
			}

			// Every other currency spends cash, with the same comparison, truncating deduction and
			// order of writes as the gold branch.
			if (ServerPreference.GetCash()>= weaponCost)
			{
				ServerPreference.AddCash(-(int)weaponCost);											
				Constants.setPlayerCash(ServerPreference.GetCash());
				ServerPreference.SetIsWeaponPurchased(itemID, true);
				weaponsPurchaseStatusCallback(ResponceStatusCodes.Success,   "Success", itemID);	
			}else
			{
				weaponsPurchaseStatusCallback(ResponceStatusCodes.StoreNotEnoughCash,"Not Enough Cash", itemID);	
			}
		}
	}
	
	public static void BuyWeaponGameplayCall(MonoBehaviour obj, int itemID, int discounted,  System.Action<ResponceStatusCodes, string, int > weaponsPurchaseStatusCallback)
	{
		string requestToSend = ServerConstants.GetJSONFromObject(RequestBuilder.GetWeaponsPurchaseRequestObject(itemID, discounted));

		// The STATCONSTANTS arrays use the same 1-based mapping, indexed at itemID - 1.
		if(STATCONSTANTS.gunPurchasePriceType[itemID - 1] == PurchaseCurrency.CashCurrency)
		{
			// The running offer stores a 0-based GunId, hence the +1: GunId 2 matches itemID 3,
			// and its DiscountedPrice replaces the table price. The discounted argument is not
			// consulted in this branch.
			double weaponCost=itemID == SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject.GunId + 1 ? SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject.DiscountedPrice : STATCONSTANTS.gunCashGoldPrice[itemID - 1];
			
			if (ServerPreference.GetGold()>= weaponCost)
			{
				ServerPreference.AddGold(-(int)weaponCost);											
				Constants.setPlayerCoins(ServerPreference.GetGold());
				ServerPreference.SetIsWeaponPurchased(itemID, true);
				weaponsPurchaseStatusCallback(ResponceStatusCodes.Success,   "Success", itemID);	
			}else
			{
				weaponsPurchaseStatusCallback(ResponceStatusCodes.StoreNotEnoughGold,"Not Enough Gold", itemID);	
			}

		}
		else
		{

			double weaponCost=STATCONSTANTS.gunCashGoldPrice[itemID - 1];
			
			// In the cash branch the running offer is ignored; only discounted == 1 swaps in the
			// stored discounted amount.
			if(discounted==1)
			{
				weaponCost= Constants.discountedWeaponInfo.discountedbuyingAmount;
			}
			
			if (ServerPreference.GetCash()>= weaponCost)
			{
				ServerPreference.AddCash(-(int)weaponCost);											
				Constants.setPlayerCash(ServerPreference.GetCash());
				ServerPreference.SetIsWeaponPurchased(itemID, true);
				weaponsPurchaseStatusCallback(ResponceStatusCodes.Success,  "Success", itemID);	
			}else
			{
				weaponsPurchaseStatusCallback(ResponceStatusCodes.StoreNotEnoughCash, "Not Enough Cash", itemID);		
			}
		}
	}
	
	//region Refill
	public static void BuyRefill(MonoBehaviour obj, int refillType, System.Action<ResponceStatusCodes, string, int > refillPurchaseStatusCallback)
	{
		string requestToSend = ServerConstants.GetJSONFromObject(RequestBuilder.GetRefillPurchaseRequestObject(refillType));
	    // Every refill costs a flat 10 gold whatever refillType is, and refillType is only echoed
	    // back through the callback. Gold of exactly 10 passes and drops to 0.
	    if (ServerPreference.GetGold() >= 10)
	    {
	        ServerPreference.AddGold(-10);
	        Constants.setPlayerCoins(ServerPreference.GetGold());
	        refillPurchaseStatusCallback(ResponceStatusCodes.Success,  "Success", refillType);	
        }
	    else
	    {
	        refillPurchaseStatusCallback(ResponceStatusCodes.StoreNotEnoughGold, "Not Enough Gold", refillType);	
        }
	}
	
	public static void SyncMissionStart(MonoBehaviour obj, float energy, float health, float stamina, 
	                                    int missionType, int missionID, System.Action<ResponceStatusCodes, string> missionStartStatusCallback)
	{
	    // The result rests only on EnergyManager.HasEnoughEnergyToPlay, and no balance is changed
	    // here.
	    if (EnergyManager.HasEnoughEnergyToPlay())
	    {
	        missionStartStatusCallback(ResponceStatusCodes.Success,  "SUCCESS");	
	    }
	    else
	    {
	        missionStartStatusCallback(ResponceStatusCodes.NotEnoughEnergy, "Not Enough Energy");
        }
	}
	
	//region SyncMissionComplete
	public static void SyncMissionComplete(MonoBehaviour obj, float energy, float health, float stamina,
	                                       int killPoints, int xp, int gold, int cash, 
	                                       int missionType, int missionID, System.Action<ResponceStatusCodes, string> missionStartStatusCallback)
		
	{
		// Cash and gold are added whatever the other arguments are; negative values subtract, with
		// no floor at zero.
		ServerPreference.AddCash(cash);
		ServerPreference.AddGold(gold);
		// killPoints picks the counter: 0 calls AddKP with 0, 1 adds 1 to TP, and any other value
		// touches neither.
		if (killPoints == 0)
		{
			ServerPreference.AddKP(killPoints);
		}
		else if (killPoints == 1)
		{
			ServerPreference.AddTP(killPoints);
		}
		
		
		// The level is read before and after the XP change so that crossing a level threshold can
		// be detected.
		int oldXpLevel = PreferenceManager.getXP_LEVEL();
		// XP is credited only when killPoints is 0; for example, killPoints 1 with xp 50 leaves XP
		// unchanged.
		if (killPoints == 0)
		{
			ServerPreference.AddXP(xp);
		}
		int newLevel = PreferenceManager.getXP_LEVEL();
		Constants.setPlayerCoins(ServerPreference.GetGold());
		Constants.setPlayerCash(ServerPreference.GetCash());
		// The flag is cleared first so that a true left from an earlier mission does not carry
		// over.
		Constants.ShouldShowLevelUp = false;
		if (oldXpLevel != newLevel)
		{
			Constants.ShouldShowLevelUp = true;
		}

	    missionStartStatusCallback(ResponceStatusCodes.Success, "SUCCESS");
	}
	
	//region InAppVerification
	public static void VerifyInappPurchase(MonoBehaviour obj, string purchaseData, string signature, 
	                                       System.Action<ResponceStatusCodes, string, string> inAppVerifyCallback)
	{
		// These are set before parsing so that the failure callback and the request built later
		// both have defined values.
		string inAppId = string.Empty;
		int purchasedState = 0;
		bool hasError = false;
		string sku = string.Empty;
		try
		{
			// A malformed purchase string throws here. The catch reports NoResponce, and the
			// hasError flag then ends the method before any request is sent.
			Purchase p = ServerConstants.GetValueFromJSON<Purchase>(purchaseData);
			
			purchasedState = p.purchaseState;
			inAppId = p.orderId;
			sku = p.productId;
		} catch(System.Exception)
		{
			inAppVerifyCallback(ResponceStatusCodes.NoResponce, "Invalid responce from Google.",sku);
			hasError = true;
		}
		
		if (hasError)
			return;
		string requestToSend = ServerConstants.GetJSONFromObject(RequestBuilder.GetInAppVerifyRequestObject(purchasedState, purchaseData, signature, inAppId));
		
		// The reply is handled in this callback on a later frame. Every path ends in a call to
		// inAppVerifyCallback, which also gets the sku back.
		SendCallToServer(obj, CONTROLLER_URL, requestToSend,
		                 (bool success, string responce) =>
		{
			if (success)
			{
				try
				{
					PrintMessageInLog("Done_VerifyInappPurchase: " + responce);
					
					// The reply is parsed in two layers: Response maps keys to strings, and its
					// ResponseStatus entry is itself JSON that is parsed again.
					FinalServerResponse resp = ServerConstants.GetValueFromJSON<FinalServerResponse>(responce);
					
					PrintMessageInLog("ResponseStatus: " + resp.ServerResponse.Response[ServerConstants.keyResponseStatus]);
					
					ResponseStatus status = ServerConstants.GetValueFromJSON<ResponseStatus>(resp.ServerResponse.Response[ServerConstants.keyResponseStatus]);

					ResponceStatusCodes code = ResponceStatusCodes.Success;
					// Verification counts as successful only when status.info has an entry under
					// the Success code 1, whose text becomes the message. A parse failure anywhere
					// here ends in the catch with Responce_ExceptionString.
					if (status.info.ContainsKey((int)code))
					{
						InAppResponseBO inAppResp = ServerConstants.GetValueFromJSON<InAppResponseBO>(resp.ServerResponse.Response["InAppPurchase"]);
						inAppVerifyCallback(code, status.info[(int)code],sku);
						
					}
					else
					{
						PrintMessageInLog("VerifyInappPurchase Failed.");
						inAppVerifyCallback(ResponceStatusCodes.NoResponce, ServerConstants.Responce_ServerTimedOut,sku);
					}
					
				} catch(System.Exception e)
				{
					Debug.LogError(e.ToString());
					PrintMessageInLog("VerifyInappPurchase Failed.");
					inAppVerifyCallback(ResponceStatusCodes.NoResponce, ServerConstants.Responce_ExceptionString,sku);
				}
			} else
			{
				PrintMessageInLog("VerifyInappPurchase Failed.");
				// A transport error becomes Responce_NoInternetError; the WWW error text is not
				// passed on.
				inAppVerifyCallback(ResponceStatusCodes.NoResponce, ServerConstants.Responce_NoInternetError,sku);
			}
		});
	}
	
	/// <summary>
	/// Loads the user data from login BO.
	/// </summary>
	/// <param name="gang">Gang.</param>
	/// <param name="resp">App info.</param>
	public static void LoadUserDataFromLoginBO(gangBO gang, AppInfo resp)
	{
		 // The parsed values are overwritten with local balances, so local storage, not the JSON,
		 // decides cash, gold, XP and kill points.
		 gang.CashInHand = ServerPreference.GetCash();
		 gang.gold = ServerPreference.GetGold();
		 gang.experiencePoints = ServerPreference.GetXP();
		 gang.killPoints = ServerPreference.GetKP();
		// GangId and Sessionid are fixed values. The "1" becomes ServerConstants.SessionID and so
		// the deviceid header of later requests.
		gang.GangId = 1;
		gang.Sessionid = "1";

		Constants.CachedServerData_GangBO = gang;
		Constants.setPlayerCoins(gang.gold);
		Constants.setPlayerCash((int)gang.CashInHand);
		Constants.GangName = gang.name;
		ServerConstants.SessionID = gang.Sessionid;
		// This method only ever sets the flag. At 10 XP it is left as it was; at 11 it turns on if
		// the promo has not been shown.
		if (gang.experiencePoints >= 11 && !PreferenceManager.getIsPromoShown())
		{
			Constants.shouldShowPromoWeapon = true;
		}
	}

	/// <summary>
	/// Loads the weapons info from the list.
	/// </summary>
	/// <param name="list">Weapons list.</param>
	public static void LoadWeaponsInfoFromBO(List<GunData> list)
	{
		// Each gun's isUnlocked is rewritten from the purchase flag stored under its id, so an old
		// true value is cleared as well.
		for (int i = 0; i < list.Count; i ++)
		{
			if(ServerPreference.GetIsWeaponPurchased(list[i].id))
			{
				list[i].isUnlocked=true;
			}
			else
			{
				list[i].isUnlocked=false;
			}
		}


		// This check runs after the loop. If the saved selection reports as locked,
		// PreferenceManager resets it.
		if (!Constants.getIsGunUnLocked(PreferenceManager.getSelectedGun()))
		{
			PreferenceManager.ResetGunSelection();
		}
	}
}
