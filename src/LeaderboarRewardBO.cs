/*
 * A plain data holder for one leaderboard reward. Each property only reads or writes its private
 * field. LeaderboardViewHandler.SetupLeaderboard accepts a list of these, but SetupRewards chooses
 * the screen from the type alone.
 */
using UnityEngine;

public class LeaderboarRewardBO
{

    private int _id;
    private int _leaderboardType;
    private int _Category;
    private int _gold;
    private int _position;
    private string _discription;
    /// <summary>
    /// Cash is a double, while gold is an int.
    /// </summary>
    private double _cash;
    private int _itemid;

    public int id { get { return _id; } set { _id = value; } }
    public int leaderboardType { get { return _leaderboardType; } set { _leaderboardType = value; } }
    public int Category { get { return _Category; } set { _Category = value; } }
    public int gold { get { return _gold; } set { _gold = value; } }
    public int position { get { return _position; } set { _position = value; } }
    public string discription { get { return _discription; } set { _discription = value; } }
    public double cash { get { return _cash; } set { _cash = value; } }
    public int itemid { get { return _itemid; } set { _itemid = value; } }
}
