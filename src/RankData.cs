/*
 * Fills one leaderboard row with a rank, name and score, and highlights the player's own row in
 * playerColor. Awake records the name text's starting colour so other rows can be reset to it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class RankData : MonoBehaviour
{
    public Text RankNumber;
    public Text Name;
    public Text Score;
    public Color playerColor;
    private Color otherColor;

    void Awake()
    {
        otherColor = Name.color;
    }

    public void SetRankData(int rank, string name, int score, bool is_player)
    {
        // A rank of -1 leaves the rank and score cells blank while still showing the name.
        if (rank != -1)
        {
            RankNumber.text = rank + ".";
        }
        else
        {
            RankNumber.text = String.Empty;
        }
        
        Name.text = name;

        if (rank != -1)
        {
            Score.text = score.ToString();
        }
        else
        {
            Score.text = String.Empty;
        }

        if (is_player)
        {
            Name.color = playerColor;
            Score.color = playerColor;
        }
        else
        {
            // A reused row goes back to the other rows' colour.
            Name.color = otherColor;
            Score.color = otherColor;
        }
    }
}
