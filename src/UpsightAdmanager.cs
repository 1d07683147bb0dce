using UnityEngine;

public class UpsightAdmanager : MonoBehaviour
{
	
	// The app token for this project
	public string androidAppToken;
	// The app secret for this project
	public string androidAppSecret;
	// The app token for this project
	public string iosAppToken;
	// The app secret for this project
	public string iosAppSecret;
	
	/// <summary>
	/// Only the Android token and secret reach Upsight.init here; the iOS fields are never read in
	/// this class.
	/// </summary>
	void Start ()
	{
		// Allows the Upsight GameObject to persist between scenes
        Object.DontDestroyOnLoad(gameObject);
		// Initialize the Upsight module
		Upsight.init(androidAppToken, androidAppSecret, null);
		// Wake the Upsight module
		Upsight.requestAppOpen();
	}

    /// <summary>
    /// Passes the placement name unchanged and logs it on every call.
    /// </summary>
    public void SendContentRequest(string placement){
        Upsight.sendContentRequest (placement, true, true, null);
        Debug.Log("+++++++++++++++++++++++++++++++++++++ showing UpSight Placement : "+placement);
    }
	
	void OnApplicationPause (bool pauseStatus)
	{
		// Check if we've resumed the app
		if (pauseStatus == false) {
			// Wake the module
			Upsight.requestAppOpen ();
		}
	}
}
