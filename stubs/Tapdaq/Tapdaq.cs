// Stand-in for the Tapdaq ad SDK: no ad ever loads, so nothing is shown or rewarded, unless the host supplies ads (AdManager.HostFill).
using System;
using System.Collections.Generic;

namespace Tapdaq
{
    public class TDVideoReward
    {
        public string Tag;
        public bool RewardValid;
    }

    public static class TDCallbacks
    {
        public static Action<TDVideoReward> RewardVideoValidated;
    }

    // Use as Tapdaq.AdManager: the game has its own global AdManager.
    public static class AdManager
    {
        static List<string> loaded = new List<string>();

        // Host side: while set, ad requests load an ad.
        public static bool HostFill;

        public static void Init() { }

        public static void LoadRewardedVideo(string tag)
        {
            if (HostFill && !loaded.Contains(tag)) loaded.Add(tag);
        }

        public static bool IsRewardedVideoReady(string tag) => loaded.Contains(tag);

        // Shows a loaded ad, watched to the end: its reward is validated.
        public static void ShowRewardVideo(string tag)
        {
            if (loaded.Remove(tag)) TDCallbacks.RewardVideoValidated?.Invoke(new TDVideoReward { Tag = tag, RewardValid = true });
        }
    }
}
