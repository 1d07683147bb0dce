/// <summary>
/// One weapon of the shop: the server's weapon info plus its STATCONSTANTS stats.
/// </summary>
public class GunData
{
	public int id;
	public string name;
	public int price;
	// A price type: 1 cash, 2 gold (PurchaseCurrency).
	public int currency;
	public bool isUnlocked;

	public int GunDamage, maxGunDamage;
	public float GunStability, maxGunStability;
	public float GunZoom, maxGunZoom;
	public int GunClipSize, maxGunClipSize;
	public float GunRateOfFire;
}
