using UnityEngine;

public class Sniper3DSplashScript : MonoBehaviour
{
    public bool ClearPreference;

    // Use this for initialization
    void Awake()
    {
        // Wipes every saved value, including tutorial flags and progress, and writes the wipe to
        // disk at once.
        if (ClearPreference)
        {
        PlayerPrefs.DeleteAll();
            PlayerPrefs.Save ();
        }

        // Preloads a rewarded ad so it is ready later.
        TapdaqManager.Instance.LoadAd(AdTypes.Rewarded);
    }

    // Update is called once per frame
    void Update()
    {
    }
}
