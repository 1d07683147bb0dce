/*
 * Holds one squad member's menu text, model object and stat bar objects, and whether it costs
 * gold.
 */
using UnityEngine;

[System.Serializable]
public class SquadMemberMenuData {
    public string Name;
    public string Speciality;
    public string BIO;
    public GameObject SquadMember;
    public GameObject HealthBar;
    public GameObject AccuracyBar;
    public GameObject SpeedBar;
    public bool isCostGold = true;
}
