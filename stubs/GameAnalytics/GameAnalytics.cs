// Stand-in for the GameAnalytics SDK: keeps the design events in memory, sends nothing.
using System.Collections.Generic;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static List<string> DesignEvents = new List<string>();

        public static void NewDesignEvent(string eventName) => DesignEvents.Add(eventName);
    }
}
