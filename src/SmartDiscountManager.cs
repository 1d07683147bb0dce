/*
 * Keeps one time-limited gun discount offer, and the counters around it, in PlayerPrefs. Start
 * loads the gold pack table and, once the stored end time has passed, computes a new offer and
 * pushes the end time OfferDays ahead. CalculateDiscountForCurrentGun prices the offer from the
 * player's coins plus one gold pack, picks a gun with selectGunForDiscount, and stores the result
 * through RunningOfferObject as a colon-separated string. Each persisted property writes a default
 * the first time its key is missing, then reads the key back, so its backing field only mirrors
 * the stored value.
 */
using UnityEngine;
using System.Collections;

public class SmartDiscountManager : SingeltonBase<SmartDiscountManager> {

	/// <summary>
	/// Snapshot of one offer: the chosen gun, its full and discounted price, the offered gold pack,
	/// and the player's coins at calculation time.
	/// </summary>
	public struct DiscountedGunData
	{
		public int GunId; 
		public int OriginalPrice;
		public int DiscountedPrice;
		public int DiscountPercentage;
		public int inappValueOffered;
		public string inappString;
		public int PlayerCurrentRealMoney;
		public string GunName;
		public int gunModelIndex;
	};

	private DiscountedGunData discountedGunData;
	private int [] GoldIAPsValue;
	private string[] GoldIAPsStrings;
	[HideInInspector]
	public double OfferDays = 3;

	private int lastIAPClaimed;
	
	private int lastGunBought;
	
	[HideInInspector]
	public System.DateTime offerEndTime;
	
	private int levelFailedTimes;
	
	private int bossFailedTimes;
	private int normalMissionCompleteTimes;
	private int bossMissionCompleteTimes;
	private int endlessMissionCompleteTimes;
	private int gunFound;
	private DiscountedGunData runningOfferObject;
	private int tryGunOfferActive;
	private int shouldShowTryGunScreen;
	private int gunShownInTryOffer;

	// Use this for initialization
	IEnumerator Start () 
	{
		GetGoldIAPsData();
		// On a first run the OfferEndTime getter seeds a time OfferDays ahead, so this check fails
		// and the offer is computed lazily by the RunningOfferObject getter instead.
		yield return new WaitForSeconds(1);
		if((OfferEndTime-System.DateTime.Now).TotalSeconds<=0)
		{
			CalculateDiscountForCurrentGun();
			OfferEndTime = System.DateTime.Now;
			OfferEndTime=OfferEndTime.AddDays(OfferDays);
			
		}
			
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void GetGoldIAPsData()
	{
		// Both arrays are filled from the same index, so one index picks a pack's amount and its
		// ID.
		GoldIAPsValue = new int[8];
		GoldIAPsStrings = new string[8];
		for(int i=0;i<8;i++)
		{
			GoldIAPsValue[i] = InAppHandler.GoldQuantities[i];
			GoldIAPsStrings[i] = InAppHandler.InAppIDsGold[i];
		}
	}

	// Variable to be used for when the offer ends
	public System.DateTime OfferEndTime
	{
		get
		{
			if(!PlayerPrefs.HasKey("offer_end_time"))
			{
				// The DateTime is stored as its ToBinary long in text form and is rebuilt with
				// FromBinary on every read.
				PlayerPrefs.SetString("offer_end_time",System.DateTime.Now.AddDays(OfferDays).ToBinary().ToString());
			}
			offerEndTime = System.DateTime.FromBinary(long.Parse(PlayerPrefs.GetString("offer_end_time")));
			return offerEndTime;
		}
		set
		{
			offerEndTime = value;
			PlayerPrefs.SetString("offer_end_time",offerEndTime.ToBinary().ToString());
		}
	}
	//Last IAP Claimed variable save
	public int LastIAPClaimed
	{
		get
		{
			if(!PlayerPrefs.HasKey("last_IAP_Claimed"))
			{
				PlayerPrefs.SetInt("last_IAP_Claimed",0);
			}
			lastIAPClaimed = PlayerPrefs.GetInt("last_IAP_Claimed");
			return lastIAPClaimed;
		}
		set
		{
			// Only the upper end is bounded: a value past the last gold pack becomes the last
			// index.
			lastIAPClaimed = Mathf.Min(value, InAppHandler.GoldQuantities.Length - 1);
			PlayerPrefs.SetInt("last_IAP_Claimed",lastIAPClaimed);
		}
	}
	// variable save for Level Failed Times
	public int LevelFailedTimes
	{
		get
		{
			if(!PlayerPrefs.HasKey("level_failed_times"))
			{
				PlayerPrefs.SetInt("level_failed_times",0);
			}
			levelFailedTimes = PlayerPrefs.GetInt("level_failed_times");
			return levelFailedTimes;
		}
		set
		{
			levelFailedTimes = value;
			PlayerPrefs.SetInt("level_failed_times",levelFailedTimes);
		}
	}
	
	public int BossFailedTimes
	{
		get
		{
			if(!PlayerPrefs.HasKey("boss_failed_times"))
			{
				PlayerPrefs.SetInt("boss_failed_times",0);
			}
			bossFailedTimes = PlayerPrefs.GetInt("boss_failed_times");
			return bossFailedTimes;
		}
		set
		{
			bossFailedTimes = value;
			PlayerPrefs.SetInt("boss_failed_times",bossFailedTimes);
		}
	}
	
	public int NormalMissionCompleteTimes
	{
		get
		{
			if(!PlayerPrefs.HasKey("normal_complete_times"))
			{
				// This counter starts at -3, where the other counters start at 0.
				PlayerPrefs.SetInt("normal_complete_times",-3);
			}
			normalMissionCompleteTimes = PlayerPrefs.GetInt("normal_complete_times");
			return normalMissionCompleteTimes;
		}
		set
		{
			normalMissionCompleteTimes= value;
			PlayerPrefs.SetInt("normal_complete_times",normalMissionCompleteTimes);
		}
	}
	
	public int BossMissionCompleteTimes
	{
		get
		{
			if(!PlayerPrefs.HasKey("boss_complete_times"))
			{
				PlayerPrefs.SetInt("boss_complete_times",0);
			}
			bossMissionCompleteTimes = PlayerPrefs.GetInt("boss_complete_times");
			return bossMissionCompleteTimes;
		}
		set
		{
			bossMissionCompleteTimes= value;
			PlayerPrefs.SetInt("boss_complete_times",bossMissionCompleteTimes);
		}
	}
	
	public int EndlessMissionCompleteTimes
	{
		get
		{
			if(!PlayerPrefs.HasKey("endless_complete_times"))
			{
				PlayerPrefs.SetInt("endless_complete_times",0);
			}
			endlessMissionCompleteTimes = PlayerPrefs.GetInt("endless_complete_times");
			return endlessMissionCompleteTimes;
		}
		set
		{
			endlessMissionCompleteTimes= value;
			PlayerPrefs.SetInt("endless_complete_times",endlessMissionCompleteTimes);
		}
	}
	//last gun bought
	public int LastGunBought
	{
		get
		{
			if(!PlayerPrefs.HasKey("last_Gun_Bought"))
			{
				PlayerPrefs.SetInt("last_Gun_Bought",0);
			}
			lastGunBought = PlayerPrefs.GetInt("last_Gun_Bought");
			return lastGunBought;
		}
		set
		{
			lastGunBought = value;
			PlayerPrefs.SetInt("last_Gun_Bought",lastGunBought);
		}
	}
	
	public int GunFound
	{
		get
		{
			if(!PlayerPrefs.HasKey("gun_found"))
			{
				PlayerPrefs.SetInt("gun_found",0);
			}
			gunFound = PlayerPrefs.GetInt("gun_found");
			return gunFound;
		}
		set
		{
			gunFound = value;
			PlayerPrefs.SetInt("gun_found",gunFound);
		}
	}
	
	public void selectGunForDiscount()//select the gun for discount
	{
		
		// The last seven entries of GunDataList are never considered; with seven or fewer entries
		// the loop does not run and no gun is chosen.
		for(int i=0;i<(SingeltonBase<LoadGunData>.Instance.GunDataList.Count-7);i++)
		{
			// A candidate is priced in currency 2, costs more than the discounted price, and is
			// not unlocked, where the unlock check is passed i+1 rather than i.
			if(SingeltonBase<LoadGunData>.Instance.GunDataList[i].currency==2&&(SingeltonBase<LoadGunData>.Instance.GunDataList[i].price>discountedGunData.DiscountedPrice)&&(!Constants.getIsGunUnLocked(i+1)))
			{
				// When ShouldShowTryGunScreen is 2, the gun last shown in the try offer is
				// skipped; the first remaining match wins and sets GunFound to 1.
				if(SingeltonBase<SmartDiscountManager>.Instance.ShouldShowTryGunScreen!=2||(SingeltonBase<SmartDiscountManager>.Instance.ShouldShowTryGunScreen==2&&i!=GunShownInTryOffer))
				{
					discountedGunData.GunId = i;
					GunFound = 1;
					return;
				}
			}
		}
	}
	//Find the remaining time for offer
	public System.TimeSpan RemainingOfferTime()
	{
		System.TimeSpan remainingOfferTime = OfferEndTime - System.DateTime.Now;
		// Once the end time has passed, the result is clamped to zero rather than going negative.
		if(remainingOfferTime.TotalSeconds<=0)
		{
			remainingOfferTime = new System.TimeSpan(0,0,0,0);
		}
		return remainingOfferTime;
	}
	public void CalculateDiscountForCurrentGun()
	{
		try
		{
			// LastIAPClaimed stays between 0 and 7 (its setter stops at the last gold pack).
			if(GoldIAPsValue==null) GetGoldIAPsData();
			discountedGunData.inappValueOffered = GoldIAPsValue[LastIAPClaimed];
			discountedGunData.inappString = GoldIAPsStrings[LastIAPClaimed];
			
			// DiscountedPrice is what the player could pay after buying the offered pack;
			// selectGunForDiscount needs it set first.
			discountedGunData.DiscountedPrice = Constants.getPlayerCoins()+discountedGunData.inappValueOffered;
			GunFound = 0;
			// If no gun matches, GunId keeps its previous value (0 on a fresh struct) and GunFound
			// stays 0.
			selectGunForDiscount();
			discountedGunData.OriginalPrice = (SingeltonBase<LoadGunData>.Instance.GunDataList[discountedGunData.GunId].price);
			discountedGunData.PlayerCurrentRealMoney = Constants.getPlayerCoins();
			// Example: 300 coins, a 200 gold pack and a 1000 price give 100 - 500/1000*100 = 50;
			// the int cast truncates any fraction.
			discountedGunData.DiscountPercentage =(int)(100- ((float)discountedGunData.PlayerCurrentRealMoney+discountedGunData.inappValueOffered)/discountedGunData.OriginalPrice *100);
			discountedGunData.GunName = SingeltonBase<LoadGunData>.Instance.GunDataList[discountedGunData.GunId].name;
			discountedGunData.gunModelIndex= discountedGunData.GunId;
			
			RunningOfferObject = discountedGunData;
		}
		catch(System.Exception e)
		{
			// Any failure is only logged, and RunningOfferObject is then left unchanged.
			Debug.Log("Exception is "+e);
		}
	}
	
	
	// variable to save the offer gun data
	public DiscountedGunData RunningOfferObject
	{
		get
		{
			if(!PlayerPrefs.HasKey("running_offer_object"))
			{
				PlayerPrefs.SetString("running_offer_object",string.Empty);
				// The empty string is written first, so if the calculation fails, the read below
				// parses it into a default DiscountedGunData.
				CalculateDiscountForCurrentGun();
			}
			runningOfferObject = stringToDiscountedGunData(PlayerPrefs.GetString("running_offer_object"));
			return runningOfferObject;
		}
		set
		{
			runningOfferObject = value;
			PlayerPrefs.SetString("running_offer_object",DiscountedGunDataToString(runningOfferObject));
		}
	}
	
	private string DiscountedGunDataToString(DiscountedGunData gunDataObj)
	{
		// The nine fields are joined in struct order; stringToDiscountedGunData reads them back by
		// the same positions, so the two must change together.
		return string.Format("{0}:{1}:{2}:{3}:{4}:{5}:{6}:{7}:{8}",
			gunDataObj.GunId,
			gunDataObj.OriginalPrice,
			gunDataObj.DiscountedPrice,
			gunDataObj.DiscountPercentage,
			gunDataObj.inappValueOffered,
			gunDataObj.inappString,
			gunDataObj.PlayerCurrentRealMoney,
			gunDataObj.GunName,
		    gunDataObj.gunModelIndex);
		
	}
	
	private DiscountedGunData stringToDiscountedGunData(string dataString)
	{
		DiscountedGunData returnDataObj = new DiscountedGunData();
		
		// An empty string yields a zeroed struct with null strings.
		if(dataString!=string.Empty)
		{
			
			string[] dataArray = dataString.Split(':');
			returnDataObj.GunId = int.Parse(dataArray[0]);
			returnDataObj.OriginalPrice = int.Parse(dataArray[1]);
			returnDataObj.DiscountedPrice = int.Parse(dataArray[2]);
			returnDataObj.DiscountPercentage = int.Parse(dataArray[3]);
			returnDataObj.inappValueOffered = int.Parse(dataArray[4]);
			returnDataObj.inappString = dataArray[5];
			returnDataObj.PlayerCurrentRealMoney =int.Parse(dataArray[6]);
			returnDataObj.GunName = dataArray[7];
			returnDataObj.gunModelIndex = int.Parse(dataArray[8]);
		}
		return returnDataObj;
		
	}
	
	//variable to save try  offer active status
	public int TryGunOfferActive
	{
		get
		{
			if(!PlayerPrefs.HasKey("try_gun_offer"))
			{
				PlayerPrefs.SetInt("try_gun_offer",0);
			}
			tryGunOfferActive = PlayerPrefs.GetInt("try_gun_offer");
			return tryGunOfferActive;
		}
		set
		{
			tryGunOfferActive = value;
			PlayerPrefs.SetInt("try_gun_offer",tryGunOfferActive);
		}
	}
	
	//variable used to show the try gun screen if user has clicked try button displaying the time out prompt
	public int ShouldShowTryGunScreen
	{
		get
		{
			if(!PlayerPrefs.HasKey("show_try_gun"))
			{
				PlayerPrefs.SetInt("show_try_gun",0);
			}
			shouldShowTryGunScreen = PlayerPrefs.GetInt("show_try_gun");
			return shouldShowTryGunScreen;
		}
		set
		{
			shouldShowTryGunScreen = value;
			PlayerPrefs.SetInt("show_try_gun",shouldShowTryGunScreen);
		}
	}
	
	public int GunShownInTryOffer
	{
		get
		{
			if(!PlayerPrefs.HasKey("gun_shown"))
			{
				// The default -1 matches no gun index, so selectGunForDiscount skips nothing until
				// a gun is recorded.
				PlayerPrefs.SetInt("gun_shown",-1);
			}
			gunShownInTryOffer = PlayerPrefs.GetInt("gun_shown");
			return gunShownInTryOffer;
		}
		set
		{
			gunShownInTryOffer = value;
			PlayerPrefs.SetInt("gun_shown",gunShownInTryOffer);
		}
	}
}
