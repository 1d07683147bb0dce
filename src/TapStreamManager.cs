/*
 * Keeps this object alive across scene loads and, on non-Amazon builds, initialises the Tapstream
 * SDK with a default config.
 */
using UnityEngine;

public class TapStreamManager : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad(this);
    }

    void Start()
    {
        if (!Constants.isAmazonBuild)
        {
            Tapstream.Config config = new Tapstream.Config();
            Tapstream.Create("Brilaro", "YOUR_TAPSTREAM_SDK_SECRET", config);
        }
    }
}
