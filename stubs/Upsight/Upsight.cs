// Stand-in for the Upsight SDK: records the calls, shows nothing.
using System.Collections.Generic;

public static class Upsight
{
    public static string AppToken;
    public static int AppOpens;
    public static List<string> ContentRequests = new List<string>();

    public static void init(string appToken, string appSecret, string gcmProjectNumber = null)
    {
        AppToken = appToken;
    }

    public static void requestAppOpen()
    {
        AppOpens++;
    }

    /// <summary>
    /// Only the placement ID is recorded. The overlay and animation flags and the dimensions are
    /// ignored, and no content is fetched or shown, unlike the SDK, which requests content for the
    /// placement.
    /// </summary>
    public static void sendContentRequest(string placementID, bool showsOverlayImmediately, bool shouldAnimate, Dictionary<string, object> dimensions = null)
    {
        ContentRequests.Add(placementID);
    }
}
