/*
 * Keeps the player's cash, gold, TP, KP, XP and per-weapon purchase flags in PlayerPrefs, each
 * under a fixed key constant. Getters fall back to the matching DEFAULT_ constant when the key is
 * unset, so a new player starts with 1950 cash and 5 gold. Add methods read the value, add to it
 * and write it back; setters overwrite it.
 */
using UnityEngine;

public class ServerPreference
{

	public const string SERVER_PURCAHSED_WEAPON_ID = "SERVER_PURCAHSED_WEAPON_ID";

	public static bool GetIsWeaponPurchased(int weaponId)
	{
		// Each weapon has its own key, the prefix plus the id: weapon 4 reads
		// SERVER_PURCAHSED_WEAPON_ID4. An unset key reads 0, which means false.
		return PlayerPrefs.GetInt(SERVER_PURCAHSED_WEAPON_ID + weaponId, 0) > 0;
	}

	public static void SetIsWeaponPurchased(int weaponId, bool flag)
	{
		if (flag)
		{
			PlayerPrefs.SetInt(SERVER_PURCAHSED_WEAPON_ID + weaponId, 1);
		} else
		{
			PlayerPrefs.SetInt(SERVER_PURCAHSED_WEAPON_ID + weaponId, 0);
		}
	}
	
	public const int DEFAULT_CASH = 1950;
	public const string SERVER_CASH_AMOUNT = "SERVER_CASH_AMOUNT";

	public static int GetCash()
	{
		return PlayerPrefs.GetInt(SERVER_CASH_AMOUNT, DEFAULT_CASH);
	}

	public static void SetCash(int cash)
	{
		PlayerPrefs.SetInt(SERVER_CASH_AMOUNT, cash);
	}

	public static void AddCash(int cash)
	{
		// There is no clamping: starting from the default 1950 cash, AddCash(-2000) stores -50.
		// Nothing here calls PlayerPrefs.Save.
		PlayerPrefs.SetInt(SERVER_CASH_AMOUNT, GetCash() + cash);
	}
	public const int DEFAULT_GOLD = 5;
	public const string SERVER_GOLD_AMOUNT = "SERVER_GOLD_AMOUNT";

	public static int GetGold()
	{
		return PlayerPrefs.GetInt(SERVER_GOLD_AMOUNT, DEFAULT_GOLD);
	}

	public static void SetGold(int gold)
	{
		PlayerPrefs.SetInt(SERVER_GOLD_AMOUNT, gold);
	}

	public static void AddGold(int gold)
	{
		// On an unset key this starts from DEFAULT_GOLD, 5, and stores the sum, so the default
		// becomes a saved value.
		PlayerPrefs.SetInt(SERVER_GOLD_AMOUNT, GetGold() + gold);
	}
	
	public const int DEFAULT_TP = 2;
	public const string SERVER_TP_AMOUNT = "SERVER_TP_AMOUNT";

	public static int GetTP()
	{
		return PlayerPrefs.GetInt(SERVER_TP_AMOUNT, DEFAULT_TP);
	}

	public static void SetTP(int Tp)
	{
		PlayerPrefs.SetInt(SERVER_TP_AMOUNT, Tp);
	}

	public static void AddTP(int Tp)
	{
		PlayerPrefs.SetInt(SERVER_TP_AMOUNT, GetTP() + Tp);
	}
	
	public const int DEFAULT_KP = 0;
	public const string SERVER_KP_AMOUNT = "SERVER_KP_AMOUNT";

	public static int GetKP()
	{
		return PlayerPrefs.GetInt(SERVER_KP_AMOUNT, DEFAULT_KP);
	}

	public static void SetKP(int kp)
	{
		PlayerPrefs.SetInt(SERVER_KP_AMOUNT, kp);
	}

	public static void AddKP(int kp)
	{
		PlayerPrefs.SetInt(SERVER_KP_AMOUNT, GetKP() + kp);
	}
	
	public const int DEFAULT_XP = 0;
	public const string SERVER_XP_AMOUNT = "SERVER_XP_AMOUNT";

	public static int GetXP()
	{
		return PlayerPrefs.GetInt(SERVER_XP_AMOUNT, DEFAULT_XP);
	}

	public static void SetXP(int xp)
	{
		PlayerPrefs.SetInt(SERVER_XP_AMOUNT, xp);
	}

	public static void AddXP(int xp)
	{
		PlayerPrefs.SetInt(SERVER_XP_AMOUNT, GetXP() + xp);
	}
}
