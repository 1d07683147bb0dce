/// <summary>
/// Kinds of ad a placement can be: interstitial, video, rewarded or banner.
/// </summary>
public enum AdTypes
{
	Interstitial,
	Video,
	Rewarded,
	Banner
}
