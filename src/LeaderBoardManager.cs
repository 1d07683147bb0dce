/*
 * Wraps Unity's Social API: it signs the local user in one second after Start, reports scores, and
 * loads the top scores plus the player's own entry. GetPlayerScore clears the ready flags, records
 * the local user id, tells any LeaderBoardData in the scene to start waiting, and starts
 * TopScores_fn. One second later TopScores_fn loads the scores, copies the first top_numbers into
 * users and finds the player's rank. It then loads profiles for those ids plus the player's to
 * fill in names. Last, it sets isLeaderBoardReady, which LeaderBoardData polls. The users list and
 * player object are handed out as the same instances this class fills.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SceneManagement;

public class LeaderBoardManager : SingeltonBase<LeaderBoardManager>
{
    /// <summary>
    /// Number of leading scores copied into users.
    /// </summary>
    public int top_numbers = 5;
    /// <summary>
    /// Cleared by GetPlayerScore and set only at the end of the profile callback.
    /// </summary>
    public bool isLeaderBoardReady;
    public string leaderboard = "YOUR_LEADERBOARD_ID";

    private List<UserData> users = new List<UserData>();
    private UserData player = new UserData();
    private string[] userIds;
    private bool isPlayerLoaded = false;

    void Start()
    {
        users = new List<UserData>();
        player = new UserData();
        Debug.Log("LB Call for Login");
            Debug.Log("LB Into android group");
        
           // Keeps this object alive across scene loads, so the loaded data outlives the scene
           // that requested it.
           DontDestroyOnLoad(gameObject);
        // Calls LoginLeaderBoard by name after a one-second delay.
        Invoke("LoginLeaderBoard", 1f);
    }

    #region LeaderBoared methods

    public void OnAddScoreToLeaderBorad(long val)
    {
        // When not signed in, the score is not sent and nothing is logged.
        if (Social.localUser.authenticated)
        {
            Debug.Log("LB Add score local user id:" + Social.localUser.id);
            Social.ReportScore(val, leaderboard, (bool success) =>
            {
                if (success)
                {
                    Debug.Log(("LB Update Score Success: " + val));
                }
                else
                {
                    Debug.Log("LB Update Score Fail");
                }
            });
        }
    }

    public void OnShowLeaderBoard()
    {
        Debug.Log("LB Call to leaderboard");
    }

    private void getUserIds()
    {
        Debug.Log("LB getuserNamesFuntion");      
        // The array is one slot longer than users: with 5 users, slots 0 to 4 hold their ids and
        // slot 5 holds the player's id.
        this.userIds = new string[users.Count + 1];
        for (int i = 0; i < userIds.Length - 1; i++)
        {
            this.userIds[i] = users[i].id;
        }
        userIds[userIds.Length - 1] = player.id;
    }

    public void TopScores()
    {
        StartCoroutine(TopScores_fn());
    }

    IEnumerator TopScores_fn()
    {
        yield return new WaitForSeconds(1);        
        // The list is cleared before loading, so a repeat call does not append to the old list.
        users.Clear();
        
            bool signedIn = Social.localUser.authenticated;
        // Signed out, the board stays unready and the view keeps waiting.
        if (signedIn)
        {
            Social.LoadScores(leaderboard, (IScore[] scores) =>
            {
                for (int i = 0; i < scores.Length; i++)
                {
                    if (i < top_numbers)
                    {
                        // Rank comes from the array position, so scores[0] gets rank 1. The score
                        // value is a long cast to int.
                        users.Add(new UserData { id = scores[i].userID, score = (int)scores[i].value, rank = i + 1 });
                    }
                    // The player is searched for over every returned score, not only the top ones,
                    // so index 9 gives the player rank 10.
                    if (scores[i].userID == player.id)
                    {
                        player.score = (int)scores[i].value;
                        player.rank = i + 1;
                    }
                }
                getUserIds();
                Social.LoadUsers(this.userIds, (IUserProfile[] profiles) =>
                {
                    foreach (IUserProfile profile in profiles)
                    {
                        foreach (UserData user in users)
                        {
                            if (user.id == profile.id)
                                user.name = profile.userName;
                        }
                        if (player.id == profile.id)
                            player.name = profile.userName;
                    }
                    isPlayerLoaded = true;
                    // The ready flag is set only after the names are filled, so a poller never
                    // reads entries whose names are still missing.
                    isLeaderBoardReady = true;
                });
            });
        }
    }
    #endregion

    public List<UserData> getUsersData()
    {
        // Returns the live list that TopScores_fn clears and refills, not a copy.
        return users;
    }

    public UserData getPlayerData()
    {
        return player;
    }

    public void GetPlayerScore()
    {
        // Both flags are reset before loading, so the waiting view hides the old rows until the
        // new load completes.
        isLeaderBoardReady = false;
        isPlayerLoaded = false;
        player.id = Social.localUser.id;
        Debug.Log("LB GetPlayerScore");
        // The gameplay scene holds no LeaderBoardData; then only the scores are loaded.
        LeaderBoardData lbd = GameObject.FindObjectOfType<LeaderBoardData>();
        if (lbd != null)
            lbd.WaitForLeaderBoardLoad();
        Debug.Log("LB Calling Top Score");
        TopScores();
    }

    private void LoginLeaderBoard()
    {
        Debug.Log("LB Login Call");

        // The result is only logged; a failed sign-in is not retried here.
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                Debug.Log(("LB Login Sucess"));
            }
            else
            {
                Debug.Log("LB Login failed");
            }
        });

    }

    void Update()
    {

    }
}
