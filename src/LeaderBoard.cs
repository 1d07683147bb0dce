/*
 * Holds one leaderboard's data as plain get/set properties over backing fields, with no checks:
 * name and sizes, the user's position and total count, gang entries, remaining seconds for the
 * daily, weekly and monthly periods, reward lists for each period and the top-percent values.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class LeaderBoard {
    /// <summary>
    /// Both LimitSize and Type default to 0 and are not checked against anything here.
    /// </summary>
    private int _limitSize = 0;
    private int _type = 0;
    /// <summary>
    /// Starts null, unlike ListGang, which starts as an empty list.
    /// </summary>
    private System.Collections.ArrayList _arrListOfGangBO = null;
    private int _leaderBoardCategory;
    private string _name;
    private int _count ;
    /// <summary>
    /// An int, while the total user count is a double.
    /// </summary>
    private int _UserPosition;
    private double _totalUserCount = 0;

    /// <summary>
    /// The getter returns this same list instance, so callers that add to it change this
    /// leaderboard.
    /// </summary>
    private List<gangBO> _listGang = new List<gangBO>();
    /// <summary>
    /// All three remaining-second counters start at 0 until set.
    /// </summary>
    private double _WeeklyRemainingSeconds = 0;
    private double _dailyRemainingSeconds = 0;
    private double _MonthlyRemainingSeconds = 0;



    private List<LeaderboarRewardBO> _dilyRewardLeaderBoard;
    private List<LeaderboarRewardBO> _WeeklyRewardLeaderBoard;
    private List<LeaderboarRewardBO> _MonthlyRewardLeaderBoard;

    /// <summary>
    /// Creates the three reward lists so they are empty rather than null until a setter replaces
    /// them.
    /// </summary>
    public LeaderBoard()
    {
        WeeklyRewardLeaderBoard = new List<LeaderboarRewardBO>();
        dilyRewardLeaderBoard = new List<LeaderboarRewardBO>();
        MonthlyRewardLeaderBoard = new List<LeaderboarRewardBO>();
    }

    public int leaderBoardCategory
    {
        get { return _leaderBoardCategory; }
        set { _leaderBoardCategory = value; }
    }

    public string name
    {
        get { return _name; }
        set { _name = value; }
    }

    public int count
    {
        get { return _count; }
        set { _count = value; }
    }
    public int UserPosition
    {
        get { return _UserPosition; }
        set { _UserPosition = value; }
    }
    public double TotalUserCount
    {
        get { return _totalUserCount; }
        set { _totalUserCount = value; }
    }
    public List<gangBO> ListGang
    {
        get { return _listGang; }
        set { _listGang = value; }
    }
    public int LimitSize
    {
        get { return _limitSize; }
        set { _limitSize = value; }
    }
    public int Type
    {
        get { return _type; }
        set { _type = value; }
    }
    public System.Collections.ArrayList ArrListOfGangBO
    {
        get { return _arrListOfGangBO; }
        set { _arrListOfGangBO = value; }
    }
    public double WeeklyRemainingSeconds
    {
        get { return _WeeklyRemainingSeconds; }
        set { _WeeklyRemainingSeconds = value; }
    }

    public double dailyRemainingSeconds
    {
        get { return _dailyRemainingSeconds; }
        set { _dailyRemainingSeconds = value; }
    }
    public double MonthlyRemainingSeconds
    {
        get { return _MonthlyRemainingSeconds; }
        set { _MonthlyRemainingSeconds = value; }
    }
    /// <summary>
    /// The setters accept any value, including null, replacing the list created in the constructor.
    /// </summary>
    public List<LeaderboarRewardBO> dilyRewardLeaderBoard
    {
        get { return _dilyRewardLeaderBoard; }
        set { _dilyRewardLeaderBoard = value; }
    } 
    public List<LeaderboarRewardBO> WeeklyRewardLeaderBoard
    {
        get { return _WeeklyRewardLeaderBoard; }
        set { _WeeklyRewardLeaderBoard = value; }
    }
    public List<LeaderboarRewardBO> MonthlyRewardLeaderBoard
    {
        get { return _MonthlyRewardLeaderBoard; }
        set { _MonthlyRewardLeaderBoard = value; }
    }

    /// <summary>
    /// Start at 0; nothing here keeps the four values in any order relative to each other.
    /// </summary>
    private long _Top1Percent = 0;
    private long _Top5Percent = 0;
    private long _Top20Percent = 0;
    private long _Top50Percent = 0;

    public long Top1Percent
    {
        get { return _Top1Percent; }
        set { _Top1Percent = value; }
    }
    public long Top5Percent
    {
        get { return _Top5Percent; }
        set { _Top5Percent = value; }
    }
    public long Top20Percent
    {
        get { return _Top20Percent; }
        set { _Top20Percent = value; }
    }
    public long Top50Percent
    {
        get { return _Top50Percent; }
        set { _Top50Percent = value; }
    }


}
