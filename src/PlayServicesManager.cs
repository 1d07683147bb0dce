/*
 * Reports scores to three leaderboards and unlocks achievements through Unity's Social API. Every
 * report checks Social.localUser.authenticated first. If the user is not signed in, the method
 * returns silently and nothing is queued, so a value reported before sign-in is lost. Results
 * arrive later in callbacks that only log the success flag. Callers pass one of the public
 * achievement constants to UnlockAchievement. The private leaderboard IDs are never passed in;
 * each is chosen by which submit method the caller uses.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;


public class PlayServicesManager
{
    /// <summary>
    /// Each leaderboard ID is bound to exactly one submit method, so adding a leaderboard means
    /// adding both a constant and a method.
    /// </summary>
    private const string LEADERBOARD_ID_XP = "YOUR_LEADERBOARD_ID_XP";
    private const string LEADERBOARD_ID_HUNTS = "YOUR_LEADERBOARD_ID_HUNTS";
    private const string LEADERBOARD_ID_KILLS = "YOUR_LEADERBOARD_ID_KILLS";

    /// <summary>
    /// The trailing numbers on these constants are never read in this class, and UnlockAchievement
    /// treats every ID the same way.
    /// </summary>
    public const string A_FIRST_HUNT = "YOUR_ACHIEVEMENT_ID_FIRST_HUNT"; //1
    public const string A_FIVE_HUNT = "YOUR_ACHIEVEMENT_ID_FIVE_HUNT"; //5
    public const string A_TEN_HUNT = "YOUR_ACHIEVEMENT_ID_TEN_HUNT"; //10
    public const string A_TWENTY_HUNT = "YOUR_ACHIEVEMENT_ID_TWENTY_HUNT"; //20
    public const string A_FIFTY_HUNT = "YOUR_ACHIEVEMENT_ID_FIFTY_HUNT"; //50
    public const string A_HUNDRED_HUNT = "YOUR_ACHIEVEMENT_ID_HUNDRED_HUNT"; //100
    public const string A_TWO_FIFTY_HUNT = "YOUR_ACHIEVEMENT_ID_TWO_FIFTY_HUNT"; //250
    public const string A_FIVE_HUNRDRED_HUNT = "YOUR_ACHIEVEMENT_ID_FIVE_HUNDRED_HUNT"; //500  incre
    public const string A_FIRST_ROAST = "YOUR_ACHIEVEMENT_ID_FIRST_ROAST"; //1 incre
    public const string A_JUST_STARTED = "YOUR_ACHIEVEMENT_ID_JUST_STARTED"; //1

    public const string A_JOB_WELL_DONE = "YOUR_ACHIEVEMENT_ID_JOB_WELL_DONE"; //2
    public const string A_HALF_WAY_DONE = "YOUR_ACHIEVEMENT_ID_HALF_WAY_DONE"; //4   incre
    public const string A_THREAT_ELIMINATED = "YOUR_ACHIEVEMENT_ID_THREAT_ELIMINATED"; //8

    public const string A_NEW_IN_BUSSINESS = "YOUR_ACHIEVEMENT_ID_NEW_IN_BUSINESS"; //1

    public const string A_GETTING_USE_TO = "YOUR_ACHIEVEMENT_ID_GETTING_USE_TO"; //2
    public const string A_CONTRACT_HUNTER = "YOUR_ACHIEVEMENT_ID_CONTRACT_HUNTER"; //3

    public const string A_BEAST_HUNTER = "YOUR_ACHIEVEMENT_ID_BEAST_HUNTER"; //1

    public const string A_DRAGON_EATER = "YOUR_ACHIEVEMENT_ID_DRAGON_EATER"; //1
    public const string A_TASTE_OF_FINER_LIFE = "YOUR_ACHIEVEMENT_ID_TASTE_OF_FINER_LIFE"; //2
    public const string A_CLASSY_HUNTER = "YOUR_ACHIEVEMENT_ID_CLASSY_HUNTER"; //3
    public const string A_STYLISH_DRAGON_KILLER = "YOUR_ACHIEVEMENT_ID_STYLISH_DRAGON_KILLER"; //4

    public const string A_FIRST_UPGRADE = "YOUR_ACHIEVEMENT_ID_FIRST_UPGRADE"; //1
    public const string A_SUPER_CHARGED = "YOUR_ACHIEVEMENT_ID_SUPER_CHARGED"; //2

    public const string A_RIFLE_MAN = "YOUR_ACHIEVEMENT_ID_RIFLE_MAN"; //1
    public const string A_MACHINE_GUNNER = "YOUR_ACHIEVEMENT_ID_MACHINE_GUNNER"; //2

    public const string A_EXOTIC_COLLECTOR = "YOUR_ACHIEVEMENT_ID_EXOTIC_COLLECTOR"; //1
    public const string A_GUNS_COLLECTOR = "YOUR_ACHIEVEMENT_ID_GUNS_COLLECTOR"; //3
    public const string A_Exquisite_GUN_COLLECTOR = "YOUR_ACHIEVEMENT_ID_EXQUISITE_GUN_COLLECTOR"; //5

    public const string A_UNTOUCHABLE1 = "YOUR_ACHIEVEMENT_ID_UNTOUCHABLE1"; //1
    public const string A_UNTOUCHABLE5 = "YOUR_ACHIEVEMENT_ID_UNTOUCHABLE5"; //5
    public const string A_UNTOUCHABLE10 = "YOUR_ACHIEVEMENT_ID_UNTOUCHABLE10"; //10
    public const string A_UNTOUCHABLE50 = "YOUR_ACHIEVEMENT_ID_UNTOUCHABLE50"; //50


    /// <summary>
    /// ReportScore takes a long score, so the int widens without loss; negative values are passed
    /// through as they are.
    /// </summary>
    public static void SubmitScoreXP(int XP)
    {

        if (Social.localUser.authenticated)
        {
            Social.ReportScore(XP, LEADERBOARD_ID_XP, OnSubmitScore);
        }
    }

    public static void SubmitScoreHUNTS(int HUNTS)
    {

        if (Social.localUser.authenticated)
        {
            Social.ReportScore(HUNTS, LEADERBOARD_ID_HUNTS, OnSubmitScore);
        }
    }

    public static void SubmitScoreKILLS(int KIllS)
    {

        if (Social.localUser.authenticated)
        {
            Social.ReportScore(KIllS, LEADERBOARD_ID_KILLS, OnSubmitScore);
        }

    }

    /// <summary>
    /// This is the shared completion callback for all three leaderboard submits. A false result is
    /// only logged and is never retried.
    /// </summary>
    private static void OnSubmitScore(bool result)
    {

        Debug.Log("GPGUI: OnSubmitScore: " + result);


    }

    public static void ShowLeaderboard()
    {
    }

    /// <summary>
    /// Reporting 100.0 progress completes the achievement in a single call, so whatever ID is
    /// passed in is reported as fully done, never as partial progress.
    /// </summary>
    public static void UnlockAchievement(string achievementId)
    {

        if (Social.localUser.authenticated)
        {
            Social.ReportProgress(achievementId, 100.0, OnUnlockAC);
        }

    }

    /// <summary>
    /// Only logs whether the platform accepted the unlock; no game state changes on either outcome.
    /// </summary>
    public static void OnUnlockAC(bool result)
    {
        Debug.Log("OnUnlockAC " + result);
    }

    public static void ShowAchievement()
    {
    }
}
