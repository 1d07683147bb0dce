// Stand-in for the Tapstream tracking SDK: records in memory, sends nothing.
using System.Collections.Generic;

public static class Tapstream
{
    public class Config
    {
    }

    public static string AccountName;
    public static List<string> Events = new List<string>();

    // Creating the tracker records its app-open event, as the SDK fires one on start.
    public static void Create(string accountName, string developerSecret, Config config)
    {
        AccountName = accountName;
        Events.Add("open");
    }
}
