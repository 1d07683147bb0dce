/*
 * A plain data holder for one leaderboard news entry. Each property only reads or writes its
 * private backing field. LeaderboardViewHandler receives a list of these and shows them one at a
 * time in a reward popup, removing each from the list as it goes.
 */
using UnityEngine;
using System;

public class LeaderBoardNewsBo
{

    private int _id;
    private int _gangid;
    private int _sent;
    private string _news;
    /// <summary>
    /// Holds DateTime.MinValue until it is set.
    /// </summary>
    private DateTime _datetime;
    private int _gold;
    private double _cash;
    private double _newscategory;
    private string _newsTitle;
    private int _itemid;

    public int id { get { return _id; } set { _id = value; } }
    public int gangid { get { return _gangid; } set { _gangid = value; } }
    public int sent { get { return _sent; } set { _sent = value; } }
    public string news { get { return _news; } set { _news = value; } }
    public DateTime datetime { get { return _datetime; } set { _datetime = value; } }
    public int gold { get { return _gold; } set { _gold = value; } }
    public double cash { get { return _cash; } set { _cash = value; } }
    public double newscategory { get { return _newscategory; } set { _newscategory = value; } }
    public string newsTitle { get { return _newsTitle; } set { _newsTitle = value; } }
    public int itemid { get { return _itemid; } set { _itemid = value; } }

}
