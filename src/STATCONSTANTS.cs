/// <summary>
/// Per-gun stats, indexed by gun id - 1 (29 guns, the order of the server's weapon list). Snipers
/// zoom far and fire slowly, autos fire fast with large clips, specials hit hardest.
/// </summary>
public static class STATCONSTANTS
{
	//                                      1     2     3     4     5     6     7     8     9    10    11    12    13    14    15    16    17    18    19    20    21    22    23    24    25    26    27    28    29
	public static int[] GunMinDamage    = { 45,   55,   40,   50,   15,   18,   22,   25,  120,   60,   80,   30,   60,   65,   75,   90,   28,   32,   35,   40,  100,  110,   45,  200,   50,  100,  110,  120,  130 };
	/// <summary>
	/// Upper ends of the damage ranges. LoadGunData puts GunMinDamage[i] into GunDamage and this
	/// entry into maxGunDamage, so gun 9 (index 8) spans 120 to 250. In every min and max pair of
	/// tables here, each max entry is at least its min entry.
	/// </summary>
	public static int[] GunMaxDamage    = { 100,  120,  90,   110,  40,   45,   50,   55,  250,  140,  170,  70,   130,  140,  160,  200,  60,   70,   75,   85,  220,  240,  95,   400,  100,  220,  230,  240,  250 };
	/// <summary>
	/// LoadGunData copies this entry into GunStability and GunMaxStability into maxGunStability.
	/// Gun 29 has the widest top, 75 to 98.
	/// </summary>
	public static float[] GunMinStability = { 40,  45,   35,   40,   30,   35,   40,   45,   40,   40,   45,   35,   50,   50,   55,   60,   45,   50,   55,   60,   50,   55,   45,   55,   65,   65,   60,   70,   75 };
	public static float[] GunMaxStability = { 80,  85,   75,   80,   60,   65,   70,   75,   75,   70,   75,   65,   85,   85,   90,   95,   75,   80,   85,   90,   80,   85,   75,   85,   95,   95,   90,   95,   98 };
	/// <summary>
	/// The lower zoom goes into GunZoom and GunMaxZoom into maxGunZoom. Gun 1, for example, goes
	/// from 3 to 6.
	/// </summary>
	public static float[] GunMinZoom    = { 3f,   3.5f, 2.5f, 3f,   2f,   2f,   2f,   2.5f, 2f,   2f,   2f,   2f,   4f,   4f,   4.5f, 5f,   2f,   2.5f, 2.5f, 3f,   2.5f, 2.5f, 2f,   2.5f, 3f,   5f,   4f,   5.5f, 6f };
	public static float[] GunMaxZoom    = { 6f,   6.5f, 5f,   6f,   3f,   3.5f, 4f,   4f,   4f,   3.5f, 3.5f, 3f,   7f,   7f,   8f,   8f,   4f,   4f,   4.5f, 5f,   4f,   4f,   3f,   4f,   5f,   8f,   7f,   8f,   8f };
	/// <summary>
	/// Clip sizes, copied into GunClipSize, with GunMaxCapacity copied into maxGunClipSize. Gun 23
	/// holds 300 to 600 rounds, and at 0.04 seconds a shot it empties a minimum clip in about 12
	/// seconds.
	/// </summary>
	public static int[] GunMinCapacity  = { 5,    5,    5,    8,    30,   30,   30,   100,  3,    20,   10,   150,  5,    5,    5,    5,    30,   30,   30,   30,   20,   25,   300,  3,    100,  5,    6,    5,    5 };
	public static int[] GunMaxCapacity  = { 10,   10,   10,   15,   60,   60,   70,   200,  6,    40,   20,   300,  10,   12,   10,   10,   60,   60,   70,   80,   40,   50,   600,  6,    200,  10,   12,   10,   10 };
	// Seconds between shots.
	public static float[] GunRateOfFire = { 1.2f, 1.2f, 1.3f, 0.8f, 0.15f,0.15f,0.12f,0.1f, 1.5f, 0.3f, 0.5f, 0.05f,1.2f, 1.1f, 1.2f, 1.3f, 0.1f, 0.1f, 0.1f, 0.08f,0.4f, 0.35f,0.04f,1.5f, 0.08f,1.2f, 1f,   1.2f, 1.2f };
	// 1 cash, 2 gold (PurchaseCurrency).
	public static int[] gunPurchasePriceType = { 1, 2, 1, 2, 1, 1, 2, 1, 2, 2, 2, 2, 1, 2, 1, 2, 2, 1, 2, 2, 2, 2, 2, 2, 1, 1, 1, 1, 1 };
	/// <summary>
	/// Each amount is in the currency at the same index of gunPurchasePriceType. Gun 1 costs 1750
	/// cash (type 1), while gun 2 costs 20 gold (type 2).
	/// </summary>
	public static int[] gunCashGoldPrice = { 1750, 20, 750, 45, 1000, 2500, 130, 10000, 500, 1250, 2000, 2700, 7500, 80, 18750, 350, 1000, 100000, 2500, 5000, 3400, 4000, 4800, 5500, 250000, 250000, 250000, 250000, 250000 };
}
