/*
 * Serializable episode record: its name, its levels, and LevelToUnlockEpisode, which defaults to
 * 10.
 */
using System;

[Serializable]
public class Sniper3DLevelInfo
{
    public string EpisodeName;
    public Sniper3DLevelData[] _LevelData;
    public int LevelToUnlockEpisode = 10;
}
