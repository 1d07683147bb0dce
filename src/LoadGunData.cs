using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The shop's guns 1..29, gun id - 1 being the index: FakeServer's weapon list, read through the
/// same parsing path as a server response, with the stats of STATCONSTANTS.
/// </summary>
public class LoadGunData : SingeltonBase<LoadGunData>
{
	private List<GunData> gunDataList;

	/// <summary>
	/// Built on first access.
	/// </summary>
	public List<GunData> GunDataList
	{
		get
		{
			if (gunDataList == null)
				gunDataList = BuildGunData();
			return gunDataList;
		}
	}

	static List<GunData> BuildGunData()
	{
		WeaponCategory category = ServerConstants.GetValueFromJSON<WeaponCategory>(FakeServer.WeaponResponse);
		List<GunData> list = new List<GunData>();
		foreach (WeaponInfo info in category.weaponList[ServerConstants.keyWeaponList])
		{
			int i = (int)info.id - 1;
			GunData gun = new GunData();
			gun.id = (int)info.id;
			gun.name = info.name;
			gun.price = (int)info.buyingAmount;
			gun.currency = info.cash_god;
			gun.isUnlocked = ServerPreference.GetIsWeaponPurchased(gun.id);
			gun.GunDamage = STATCONSTANTS.GunMinDamage[i];
			gun.maxGunDamage = STATCONSTANTS.GunMaxDamage[i];
			gun.GunStability = STATCONSTANTS.GunMinStability[i];
			gun.maxGunStability = STATCONSTANTS.GunMaxStability[i];
			gun.GunZoom = STATCONSTANTS.GunMinZoom[i];
			gun.maxGunZoom = STATCONSTANTS.GunMaxZoom[i];
			gun.GunClipSize = STATCONSTANTS.GunMinCapacity[i];
			gun.maxGunClipSize = STATCONSTANTS.GunMaxCapacity[i];
			gun.GunRateOfFire = STATCONSTANTS.GunRateOfFire[i];
			list.Add(gun);
			if (info.discount > 0) Constants.discountedWeaponInfo = info;
		}
		list.Sort((a, b) => a.id.CompareTo(b.id));
		return list;
	}
}
