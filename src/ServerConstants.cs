using UnityEngine;
using Newtonsoft.Json;
using System.Text;
using System.Text.RegularExpressions;

/// <summary>
/// Server constants.
/// </summary>
public static class ServerConstants
{
	#region Constants
	/// <summary>
	/// The build type.
	/// </summary>
	public const int BuildType = 2;
	
	/// <summary>
	/// The game name. It should be non modifiable
	/// </summary>
	public const string GAME_NAME = "com.minolin.stickman.zombie.sniper";
	public const int AppType = 2600;
	/// <summary>
	/// The type of the market.
	/// </summary>
	public const string MarketGoogle = "google";
	/// <summary>
	/// The verification key.
	/// </summary>
	public const string VerificationKey = "YOUR_VERIFICATION_KEY";
	/// <summary>
	/// The name of the page login.
	/// </summary>
	public const string PageName_Login = "gw3d_login.aspx";
	/// <summary>
	/// The name of the page register.
	/// </summary>
	public const string PageName_Register = "gw3d_register.aspx";
	/// <summary>
	/// The name of the page get weapons.
	/// </summary>
	public const string PageName_GetWeapons = "gw3d_getweaponsList.aspx";
	/// <summary>
	/// The name of the page store.
	/// </summary>
	public const string PageName_Store = "gw3d_store.aspx";
	/// <summary>
	/// The name of the page refill.
	/// </summary>
	public const string PageName_Refill = "gw3d_AvailstatsRefill.aspx";
	/// <summary>
	/// The name of the page sync.
	/// </summary>
	public const string PageName_Sync = "gw3d_sync.aspx";
	/// <summary>
	/// The name of the page mission complete.
	/// </summary>
	public const string PageName_MissionComplete = "gw3d_MissionCompleted.aspx";
	/// <summary>
	/// The name of the page leaderboard.
	/// </summary>
	public const string PageName_Leaderboard = "gw3d_LeadersBoard.aspx";
	/// <summary>
	/// The name of the page inapp gold purchase.
	/// </summary>
	public const string PageName_InappGoldPurchase = "gw3d_inAppServerLogs.aspx";
	/// <summary>
	/// The name of the page item upgrades.
	/// </summary>
	public const string PageName_ItemUpgrades = "gw3d_InappGoldPurchase.aspx";
	#endregion
	#region Response Codes
	/// <summary>
	/// The success response.
	/// </summary>
	public const string responseStatusSuccess = "Success";
	
	/// <summary>
	/// The failure response.
	/// </summary>
	public const string responseStatusFailure = "Failure";
	
	/// <summary>
	/// The type of the refill.
	/// </summary>
	public const int REFILL_TYPE_HEALTH = 1;
	public const int REFILL_TYPE_ENERGY = 2;
	public const int REFILL_TYPE_STAMINA = 3;
	/// <summary>
	/// The type of the lead board.
	/// </summary>
	public const int LEADERBOARD_TYPE_DAILY = 1;
	public const int LEADERBOARD_TYPE_WEEKLY = 2;
	public const int LEADERBOARD_TYPE_MONTHLY = 3;
	public const int SyncMissionStartStatus_SyncOnly = 0;
	public const int SyncMissionStartStatus_DeductEnergy = 1;
	
	/// <summary>
	/// VerifyInappPurchase looks up status.info by (int)code, so these numbers must match the
	/// server's keys. There are no values 15 to 19.
	/// </summary>
	public enum ResponceStatusCodes
	{
		NoResponce = 0,
		Success = 1,
		ForceUpdateBuild = 2,
		UserDoesNotExist = 3,
		ServerBusy = 4,
		DuplicateValues_EMAIL_IMEI_NAME = 5,
		DuplicateEmail = 6,
		StoreNoItemFound = 7,
		StoreNotEnoughCash = 8,
		StoreNotEnoughGold = 9,
		EnergyHealthStatsAlreadyFull = 10,
		NotEnoughEnergy = 11,
		InvalidDatainSync = 12,
		NotEnoughHealth = 13,
		InAppFailed = 14,
		FailToupdate = 20,
	}
	public const string Responce_NoInternetError = "Please connect to internet.";
	/// <summary>
	/// The timed-out and exception messages share the same text.
	/// </summary>
	public const string Responce_ServerTimedOut = "An Error occurred. Please retry.";
	public const string Responce_ExceptionString = "An Error occurred. Please retry.";
	public const string keyGangInfoKey = "Ganginfo";
	public const string keyAppInfoKey = "appInfo";
	public const string keyResponseStatus = "ResponseStatus";
	public const string keygetWeaponCategory = "weaponsList";
	public const string keyWeaponList = "weapons";
	public const string keyLeaderBoard = "LeaderBoard";
	public const string KeyLeaderBoardNews = "LeaderBoardNews";
	public const string KeyInAppPurchase = "InAppPurchase";
	/// <summary>
	/// The session I.
	/// </summary>
	static public string SessionID = "-1";
	#endregion
	
	private const string EncryptionKey = "YOUR_ENCRYPTION_KEY";
	/// <summary>
	/// Converts to json.
	/// </summary>
	/// <returns>The to json.</returns>
	/// <param name="val">Value.</param>
	public static string GetJSONFromObject(object val)
	{
		// Every request body is serialized and then passed through GetEncryptedText.
		return GetEncryptedText(JsonConvert.SerializeObject(val));
	}
	
	/// <summary>
	/// Gets the value from JSO.
	/// </summary>
	/// <returns>The value from JSO.</returns>
	/// <param name="json">Json.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public static T GetValueFromJSON<T>(string json)
	{
		return (JsonConvert.DeserializeObject<T>(json));
	}
	
	/// <summary>
	/// Gets the encrypted text.
	/// </summary>
	/// <returns>The encrypted text.</returns>
	/// <param name="text">Text.</param>
	public static string GetEncryptedText(string text)
	{
		// Each character is XORed with every key character in turn, which equals one XOR with all
		// of them combined. With key chars a and b, ch becomes ch ^ a ^ b. Length is preserved,
		// and empty text gives an empty result.
		StringBuilder strBuilder = new StringBuilder(text);
		StringBuilder encryptionBuilder = new StringBuilder(text.Length);
		for (int i = 0; i < text.Length; i++)
		{
			char ch = strBuilder[i];
			for (int j = 0; j < EncryptionKey.Length; j ++)
			{
				ch ^= EncryptionKey[j];
			}
			encryptionBuilder.Append(ch);
		}
		
		return encryptionBuilder.ToString();
	}
	
	/// <summary>
	/// Gets the decrypted text.
	/// </summary>
	/// <returns>The decrypted text.</returns>
	/// <param name="text">Text.</param>
	public static string GetDecryptedText(string text)
	{
		StringBuilder strBuilder = new StringBuilder(text);
		StringBuilder encryptionBuilder = new StringBuilder(text.Length);
		for (int i = 0; i < text.Length; i++)
		{
			char ch = strBuilder[i];
			// XOR is order-independent, so the reversed loop gives the same result as
			// GetEncryptedText. Applying either method twice restores the text.
			for (int j = EncryptionKey.Length - 1; j  >= 0; j --)
			{
				ch ^= EncryptionKey[j];
			}
			encryptionBuilder.Append(ch);
		}
		
		return encryptionBuilder.ToString();
	}
	
	/// <summary>
	/// Validates the name of the gang.
	/// </summary>
	/// <returns><c>true</c>, if gang name was validated, <c>false</c> otherwise.</returns>
	/// <param name="name">Name.</param>
	public static bool ValidateGangName(string name)
	{
		// Accepts 1 to 20 letters, digits, underscores or hyphens. An empty name fails, and a null
		// name throws.
		Regex regex = new Regex("^[_A-Za-z0-9-]{1,20}$");
		return regex.Match(name).Success;
	}
}
