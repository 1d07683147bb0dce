/*
 * Drives the menu's top bar, showing coins, cash, XP level progress and energy, and toggling the
 * rewarded-ad and more-games buttons. Start registers this object as the static Instance, hands
 * its tween component to MainMenuManager, then fills every display once. Purchase and energy
 * events refresh parts of the bar later, while Update polls energy, ad availability and, on
 * Android, a native flag every frame. A watched rewarded video adds GemReward coins and requests
 * another ad.
 */
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;

public class TopBarScript : MonoBehaviour
{
    public static TopBarScript Instance;

	public GameObject MoreGameSbtn;

	/// <summary>
	/// TopBar 能量条
	/// </summary>
	public Image _EnergyBar;

	/// <summary>
	/// TopBar 等级条
	/// </summary>
	public Image _LevelupBar;

	/// <summary>
	/// TopBar 等级数值
	/// </summary>
	public Text _LevelupValue;

	/// <summary>
	/// TopBar 钻石数值
	/// </summary>
	public Text _PlayerCash;

	/// <summary>
	/// TopBar 金币数值
	/// </summary>
	public Text _PlayerCoins;

	/// <summary>
	/// 顶部广告按钮
	/// </summary>
	public GameObject rewardedADBtn;

	private void OnEnable()
	{
		// Each subscription is removed in OnDisable, so the static events do not call into a
		// disabled or destroyed bar.
		InAppHandler.CashPurchased += updateCash;
		//添加能量官网耗损的回调
		EnergyManager.onEnergyUpdate += SetEnergyInTopBar;

	}


	private void OnDisable()
	{
		InAppHandler.CashPurchased -= updateCash;
		EnergyManager.onEnergyUpdate -= SetEnergyInTopBar;
	}

	// Use this for initialization
	void Start()
	{
        TopBarScript.Instance = this;
		MainMenuManager.Instance.TopBar = GetComponent<AnimateTweenUsingPositionArray>();

		UpdatePlayerCashInTopBar();
		UpdatePlayerCoinsInTopBar();
		UpdateLevelUpInTopBar();

		SetEnergyInTopBar(EnergyManager.EnergyPercentage);

		if (SoundManager.GetInstance())
		{
			SoundManager.GetInstance().Play(SoundManager.Sound.MENU_BG);
		}
	}


	#region TopBar 钻石

	private void updateCash(int c)
	{
		print("Coins bought" + c);
		reloadCash();
	}

	/// <summary>
	/// 更新钻石
	/// </summary>
	public void reloadCash()
	{
		// Refreshes coins as well as cash; prefixing string.Empty turns each number into text.
		this._PlayerCoins.text = string.Empty+ Constants.getPlayerCoins();
		this._PlayerCash.text = string.Empty+Constants.getPlayerCash();
	}
	#endregion


	void Update()
	{
		// Energy also refills with time, so the bar follows it every frame.
		_EnergyBar.fillAmount = EnergyManager.EnergyPercentage;

		// The ad button is visible only while an ad is loaded, so this is rechecked every frame.
		if(!TapdaqManager.IsRewardedAdLoaded)
		{
			rewardedADBtn.SetActive(false);
		}
		else
		{
			rewardedADBtn.SetActive(true);
		}

		if(Application.platform == RuntimePlatform.Android)
		{
			SDK.GetInstence();
			// The Java activity is queried every frame. A result of 0 hides the button and any
			// other value shows it; on other platforms the button is always shown.
			int isShow = SDK.currActivity.Call<int>("MoreGamesControl");
			if(isShow == 0)
			{
				MoreGameSbtn.SetActive(false);

			}
			else
			{
				MoreGameSbtn.SetActive(true);
			}
		}
		else
		{
			
			MoreGameSbtn.SetActive(true);

		}
	}

	public void MoreGame()
	{
		SDK.ShowAD(ADType.AD_MoreGame);
	}

	#region TopBar 等级/钻石/能量接口
	/// <summary>
	/// 更新TopBar 金币数值
	/// </summary>
	public void UpdatePlayerCoinsInTopBar()
    {
		this._PlayerCoins.text = string.Empty + Constants.getPlayerCoins();
    }
	/// <summary>
	/// 更新TopBar 钻石数值
	/// </summary>
	public void UpdatePlayerCashInTopBar()
    {
        this._PlayerCash.text = string.Empty + Constants.getPlayerCash();
    }

	/// <summary>
	/// 更新TopBar 等级数值
	/// </summary>
	public void UpdateLevelUpInTopBar()
	{
		int currlevel = 1;
		int maxLevel = 1;
		// getXP_LEVEL fills both ref values and returns the level shown. The bar is their ratio,
		// so 30 and 120 give a quarter-filled bar. Starting both at 1 gives a full bar if they are
		// left unchanged.
		_LevelupValue.text = PreferenceManager.getXP_LEVEL(ref currlevel, ref maxLevel).ToString();
		_LevelupBar.fillAmount = (float)currlevel / (float)maxLevel;
    }
	/// <summary>
	/// Coins granted by AddReward for each completed rewarded video.
	/// </summary>
	private int GemReward=1;
	/// <summary>
	/// 减少能量
	/// </summary>
	public void ReduceEnergyInTopBar()
    {
        EnergyManager.UseEnergy();
		Methods.playSound(energyConsumedSound);
		_EnergyBar.fillAmount = EnergyManager.EnergyPercentage;

    }

	/// <summary>
	/// 设置TopBar 能量数值
	/// </summary>
	/// <param name="EnergyValue">能量数值</param>
	public void SetEnergyInTopBar(float EnergyValue)
	{
		_EnergyBar.fillAmount = EnergyValue;//比例
		// This also runs from Start and on every onEnergyUpdate event, so the sound plays then
		// too.
		Methods.playSound(energyConsumedSound);
    }

	/// <summary>
	/// 按下Student Energy 实体按键 - 生命按键
	/// </summary>
	public void OnEnergyPressed()
    {
        MainMenuManager.Instance.OnEnergyPressed();
    }

	/// <summary>
	/// 按下奖券按键
	/// </summary>
	public void OnAddCoinsButtonPressed()
	{
		MainMenuManager.Instance.OnAdCoinsPressed();
	}


#endregion

	#region Rewarded 视频页面存在的函数
	public AudioSource energyConsumedSound;

	public void OnRewardedVideoButton()
	{
		SingeltonBase<TapdaqManager>.Instance.ShowRewardedVideo(AddReward);
	}

	private void AddReward(Tapdaq.TDVideoReward type)
	{
		// The reward type is not checked. Any completed video grants the coins, and the next
		// rewarded ad is then loaded so the button can reappear.
		Constants.incrementPlayerCoins(GemReward);

		UpdatePlayerCoinsInTopBar();
		SingeltonBase<TapdaqManager>.Instance.LoadAd(AdTypes.Rewarded);
	}
	#endregion
}
