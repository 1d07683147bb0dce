using UnityEngine;

/// <summary>
/// Ad calls. No ad network is built in, so nothing is shown; once ads are removed no request is
/// made at all.
/// </summary>
public static class AdManager
{
	public static bool BannerRequested { get; private set; }

	/// <summary>
	/// Asks the Upsight placement in the scene, if any, for its content.
	/// </summary>
	public static void ShowPHContent(string placement)
	{
		if (PreferenceManager.AdsRemoved)
			return;
		UpsightAdmanager upsight = Object.FindObjectOfType<UpsightAdmanager>();
		if (upsight != null)
			upsight.SendContentRequest(placement);
	}

	public static void showAdmob()
	{
		BannerRequested = !PreferenceManager.AdsRemoved;
	}

	public static void hideAdmob()
	{
		BannerRequested = false;
	}
}
