/*
 * Fills a fixed set of rank rows from the LeaderBoardManager singleton once it reports ready, and
 * shows an animated loading label until then. WaitForLeaderBoardLoad starts the waiting coroutine,
 * and the isWaiting flag keeps only one running at a time. The coroutine hides the board body
 * while the data is not ready and polls readiness once a second. When ready, it shows the body and
 * calls setDataFromLeaderBoardManager. That method writes the top users into rows by rank, then
 * writes the player's entry flagged as the player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LeaderBoardData : MonoBehaviour
{

    public RankData[] dataRows;
    public Text LoadingLB;
    public GameObject LeaderBoardBody;
    private bool isWaiting = false;

    /// <summary>
    /// Rank is 1-based, so rank 3 writes dataRows[2]. Ranks above the row count are dropped.
    /// </summary>
    public void setUserData(int rank, string name, int score)
    {
        if (rank <= dataRows.Length)
        {
            this.dataRows[rank-1].SetRankData(rank, name, score, false);

        }
    }
    /// <summary>
    /// A player ranked past the visible rows still appears, in the last row, with their real rank:
    /// with 5 rows and rank 12, dataRows[4] shows rank 12.
    /// </summary>
    public void setPlayerDataInRow(int rank, string name, int score)
    {
        if(rank <= 0)
        {
            // Ignore
        } else if(rank >= dataRows.Length)
        {
            this.dataRows[dataRows.Length - 1].SetRankData(rank, name, score, true);
        } else
        {
            this.dataRows[rank-1].SetRankData(rank, name, score, true);
        }
    }

    public void setDataFromLeaderBoardManager()
    {
        List<UserData> usersData = SingeltonBase<LeaderBoardManager>.Instance.getUsersData();
        UserData playerData = SingeltonBase<LeaderBoardManager>.Instance.getPlayerData();

        // Users are written first so the player call can overwrite the row that matches the
        // player's rank.
        for (int i = 0; i < usersData.Count; i++)
        {
            this.setUserData(usersData[i].rank, usersData[i].name, usersData[i].score);
        }
        if(playerData != null)
        {
            this.setPlayerDataInRow(playerData.rank, playerData.name, playerData.score);
        }
    }

    public void WaitForLeaderBoardLoad()
    {
        // Without this guard, repeated calls would start parallel pollers that fill the rows more
        // than once.
        if(!isWaiting)
            StartCoroutine(this.WaitingLeaderboard());
    }

    private IEnumerator WaitingLeaderboard()
    {
        isWaiting = true;
        this.LoadingLB.text = string.Empty;
        if (!SingeltonBase<LeaderBoardManager>.Instance.isLeaderBoardReady)
        {
            this.LeaderBoardBody.SetActive(false);
        }

        int count = 0;
        // The first readiness check in the loop happens only after one second.
        yield return new WaitForSeconds(1f);
        while (!SingeltonBase<LeaderBoardManager>.Instance.isLeaderBoardReady)
        {
            if (count == 0)
            {
                this.LoadingLB.text = "Loading.";
            }
            else if (count == 1)
            {
                this.LoadingLB.text = "Loading..";
            }
            else
            {
                this.LoadingLB.text = "Loading...";
            }
            count++;
            // count cycles 0, 1, 2, so the label shows one, two and three dots in turn, then
            // repeats.
            count %= 3;
            yield return new WaitForSeconds(1f);
        }
        this.LoadingLB.text = string.Empty;
        this.LeaderBoardBody.SetActive(true);

        this.setDataFromLeaderBoardManager();
        // isWaiting stays set for a short moment after the rows are filled, so a call made right
        // then does not restart the wait.
        yield return new WaitForSeconds(0.1f);
        this.isWaiting = false;
    }


}
