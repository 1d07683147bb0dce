using System;

/// <summary>
/// Loads and shows rewarded videos through the Tapdaq SDK, under one placement tag.
/// </summary>
public class TapdaqManager : SingeltonBase<TapdaqManager>
{
	public const string RewardedTag = "default";

	private Action<Tapdaq.TDVideoReward> pendingReward;

	public static bool IsRewardedAdLoaded
	{
		get { return Tapdaq.AdManager.IsRewardedVideoReady(RewardedTag); }
	}

	public override void Awake()
	{
		base.Awake();
		Tapdaq.AdManager.Init();
	}

	void OnEnable()
	{
		Tapdaq.TDCallbacks.RewardVideoValidated += OnRewardVideoValidated;
	}

	void OnDisable()
	{
		Tapdaq.TDCallbacks.RewardVideoValidated -= OnRewardVideoValidated;
	}

	public void LoadAd(AdTypes adType)
	{
		if (adType == AdTypes.Rewarded)
			Tapdaq.AdManager.LoadRewardedVideo(RewardedTag);
	}

	/// <summary>
	/// Shows the loaded video; onReward runs once the SDK validates its reward. Without a loaded
	/// video nothing happens.
	/// </summary>
	public void ShowRewardedVideo(Action<Tapdaq.TDVideoReward> onReward)
	{
		if (!IsRewardedAdLoaded)
			return;
		pendingReward = onReward;
		Tapdaq.AdManager.ShowRewardVideo(RewardedTag);
	}

	void OnRewardVideoValidated(Tapdaq.TDVideoReward reward)
	{
		Action<Tapdaq.TDVideoReward> callback = pendingReward;
		pendingReward = null;
		if (callback != null && reward.RewardValid)
			callback(reward);
	}
}
