/*
 * Serializable record of one level's text, cash and energy cost, recommended gun, minimum XP and
 * image type. IsLocked and IsSelected are auto-properties, which Unity does not serialize, so they
 * are not kept with the serialized data.
 */
using UnityEngine;

[System.Serializable]
public class Sniper3DLevelData
{
    public string Title;
    public string Message1;
    public string Objective;
    public string Target;
    public string Intel;
    public string Message2;
    public string WinCaseMessage;
    public string FailCaseMessage;
    public int CashCost;
    public int EnergyCost;

    public bool IsLocked { get; set; }
    public bool IsSelected { get; set; }
    public int RecommendedGunId;
    public int MinimumXP;

    public enum ImageType
    {
        SimpleZombie,
        GreenZombie,
        BossZombie
    }
    public ImageType imageType;
}
