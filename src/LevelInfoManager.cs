using UnityEngine;

/// <summary>
/// Every property reads through to PlayerPrefs and writes its default first when the key is
/// missing. The private fields only cache the last value. Changes are flushed when Unity quits or
/// PlayerPrefs.Save is called. Key strings must stay exactly the same, including case, or saved
/// progress is lost.
/// </summary>
public class LevelInfoManager : SingeltonBase<LevelInfoManager>
{
	private const int baseEnemyHealth = 28;

	private int unlockBossAt = 31;// The level in which we can unlock the boss mode.
	private int unlockEndlessAt = 31; // The sniper level in which we can unlock the endless mode.
	private LevelType selectedLevelType; // The selected sub level.
	private int prefSetForOldPlayers;
	private int unlockBossFirstTime; // Was this the first time we played a boss level.
	private int unlockEndlessFirstTime; // Was this the first time we played a endless level.
	private int selectedSniperLevel; // The selected sniper level.
	private int unlockedSniperLevel; // The sniper level we have unlocked.
	private int unlockedBossLevel;
	private int bossLevelsCompleted;
	private int selectedBossLevel; // The selected boss level.
	private int timesPlayedEndlessLevel; // How many times this endless level has been played.
	private int prevBossMissionStatus; // Specifies if the previous boss mission was completed or not.
	private int prevEndlessMissionStatus; // Specifies if the previous endless mission was completed or not.
	private int numOfBossesUnlocked; // Specifies how many boss levels are unlocked.

	/// <summary>
	/// Stored as ints in PlayerPrefs, so renumbering these members changes the meaning of existing
	/// saves.
	/// </summary>
	public enum LevelType{Missions = 1, Boss = 2, Endless = 3, SpecialOffer = 4};

	private void Start()
	{
	}

	private void Update()
	{

	}

	public int UnlockBossAt
	{
		get { return unlockBossAt; }
	}

	public int UnlockEndlessAt
	{
		get { return unlockEndlessAt; }
	}

	public int NumOfBossesUnlocked
	{
		get
		{
			if(!PlayerPrefs.HasKey("num_bosses_unlocked"))
			{
				PlayerPrefs.SetInt("num_bosses_unlocked", 0);
			}
			numOfBossesUnlocked = PlayerPrefs.GetInt("num_bosses_unlocked");
			return numOfBossesUnlocked;
		}
		set
		{
			numOfBossesUnlocked = value;
			PlayerPrefs.SetInt("num_bosses_unlocked", numOfBossesUnlocked);
		}
	}

	public int UnlockBossFirstTime
	{
		get
		{
			if(!PlayerPrefs.HasKey("unlock_boss_first_time"))
			{
				PlayerPrefs.SetInt("unlock_boss_first_time", 0);
			}
			unlockBossFirstTime = PlayerPrefs.GetInt("unlock_boss_first_time");
			return unlockBossFirstTime;
		}
		set
		{
			unlockBossFirstTime = value;
			PlayerPrefs.SetInt("unlock_boss_first_time", unlockBossFirstTime);
		}
	}

	public int UnlockEndlessFirstTime
	{
		get
		{
			if(!PlayerPrefs.HasKey("unlock_endless_first_time"))
			{
				PlayerPrefs.SetInt("unlock_endless_first_time", 0);
			}
			unlockEndlessFirstTime = PlayerPrefs.GetInt("unlock_endless_first_time");
			return unlockEndlessFirstTime;
		}
		set
		{
			unlockEndlessFirstTime = value;
			PlayerPrefs.SetInt("unlock_endless_first_time", unlockEndlessFirstTime);
		}
	}

	public LevelType SelectedLevelType
	{
		get
		{
			if(!PlayerPrefs.HasKey("selected_level_type"))
			{
				PlayerPrefs.SetInt("selected_level_type", (int)LevelType.Missions);
			}
			selectedLevelType = (LevelType)PlayerPrefs.GetInt("selected_level_type");
			return selectedLevelType;
		}
		set
		{
			selectedLevelType = value;
			PlayerPrefs.SetInt("selected_level_type", (int)selectedLevelType);
		}
	}

	/// <summary>
	/// Clamped to 30 on read, and the corrected value is written back. This matches the 30-mission
	/// cap in IncrementSelectedLevel.
	/// </summary>
	public int SelectedSniperLevel
	{
		get
		{
			if(!PlayerPrefs.HasKey("selected_sniper_level"))
			{
				PlayerPrefs.SetInt("selected_sniper_level", 1);
			}
			selectedSniperLevel = PlayerPrefs.GetInt("selected_sniper_level");
			if(selectedSniperLevel > 30)
			{
				selectedSniperLevel = 30;
				PlayerPrefs.SetInt("selected_sniper_level", selectedSniperLevel);
			}
			return selectedSniperLevel;
		}
		set
		{
			selectedSniperLevel = value;
			PlayerPrefs.SetInt("selected_sniper_level", selectedSniperLevel);
		}
	}

	/// <summary>
	/// Defaults to 1, so the first mission is unlocked on a fresh install.
	/// </summary>
	public int UnlockedSniperLevel
	{
		get
		{
			if(!PlayerPrefs.HasKey("unlocked_sniper_level"))
			{
				PlayerPrefs.SetInt("unlocked_sniper_level", 1);
			}
			unlockedSniperLevel = PlayerPrefs.GetInt("unlocked_sniper_level");
			return unlockedSniperLevel;
		}
		set
		{
			unlockedSniperLevel = value;
			PlayerPrefs.SetInt("unlocked_sniper_level", unlockedSniperLevel);
		}
	}
	
	public int UnlockedBossLevel
	{
		get
		{
			if(!PlayerPrefs.HasKey("unlocked_boss_level"))
			{
                PlayerPrefs.SetInt("unlocked_boss_level", 1);
            }
            unlockedBossLevel = PlayerPrefs.GetInt("unlocked_boss_level");
            return unlockedBossLevel;
        }
        set
        {
            unlockedBossLevel = value;
            PlayerPrefs.SetInt("unlocked_boss_level", unlockedBossLevel);
        }
    }

    public int BossLevelsCompleted
    {
        get
        {
            if(!PlayerPrefs.HasKey("boss_levels_completed"))
            {
                PlayerPrefs.SetInt("boss_levels_completed", 0);
            }
            bossLevelsCompleted = PlayerPrefs.GetInt("boss_levels_completed");
            return bossLevelsCompleted;
        }
        set
        {
            bossLevelsCompleted = value;
            PlayerPrefs.SetInt("boss_levels_completed", bossLevelsCompleted);
        }
    }
	
	public int TimesPlayedEndlessLevel
	{
		get
		{
			if(!PlayerPrefs.HasKey("Times_Played_endless_level"))
			{
				PlayerPrefs.SetInt("Times_Played_endless_level", 0);
			}
			timesPlayedEndlessLevel = PlayerPrefs.GetInt("Times_Played_endless_level");
			return timesPlayedEndlessLevel;
		}
		set
		{
			timesPlayedEndlessLevel = value;
			PlayerPrefs.SetInt("Times_Played_endless_level", timesPlayedEndlessLevel);
		}
	}

	public int SelectedBossLevel
	{
		get
		{
			if(!PlayerPrefs.HasKey("selected_boss_level"))
			{
				PlayerPrefs.SetInt("selected_boss_level", 1);
			}
			selectedBossLevel = PlayerPrefs.GetInt("selected_boss_level");
			return selectedBossLevel;
		}
		set
		{
			selectedBossLevel = value;
			PlayerPrefs.SetInt("selected_boss_level", selectedBossLevel);
		}
	}

	public int SetPreferenceForOldPlayers
	{
		get
		{
			if(!PlayerPrefs.HasKey("Preference_for_Old_Players"))
			{
				PlayerPrefs.SetInt("Preference_for_Old_Players", 0);
			}
			prefSetForOldPlayers = PlayerPrefs.GetInt("Preference_for_Old_Players");
			return prefSetForOldPlayers;
		}
		set
		{
			prefSetForOldPlayers = value;
			PlayerPrefs.SetInt("Preference_for_Old_Players", prefSetForOldPlayers);
		}
	}

	public int PrevBossMissionStatus
	{
		get
		{
			if(!PlayerPrefs.HasKey("prev_boss_status"))
			{
				PlayerPrefs.SetInt("prev_boss_status", 0);
			}
			prevBossMissionStatus = PlayerPrefs.GetInt("prev_boss_status");
			return prevBossMissionStatus;
		}
		set
		{
			prevBossMissionStatus = value;
			PlayerPrefs.SetInt("prev_boss_status", prevBossMissionStatus);
		}
	}

	public int PrevEndlessMissionStatus
	{
		get
		{
			if(!PlayerPrefs.HasKey("prev_endless_status"))
			{
				PlayerPrefs.SetInt("prev_endless_status", 0);
			}
			prevEndlessMissionStatus = PlayerPrefs.GetInt("prev_endless_status");
			return prevEndlessMissionStatus;
		}
		set
		{
			prevEndlessMissionStatus = value;
			PlayerPrefs.SetInt("prev_endless_status", prevEndlessMissionStatus);
		}
	}

	/// <summary>
	/// Rises by 3 per endless play. For example, after 4 plays it is 28 + 12 = 40.
	/// </summary>
	public int GetBaseEnemyHealth()
	{
		return baseEnemyHealth + 3 * this.TimesPlayedEndlessLevel;
	}

	/// <summary>
	/// Advances the selection after a level. A new level is unlocked only when the player was on
	/// the furthest unlocked one. For example, with 5 unlocked and 3 selected, selected becomes 4
	/// and unlocked stays 5. Winning mission 30 unlocks 31, which opens the boss and endless tabs;
	/// beyond that (30 selected, 31 unlocked, 5 bosses) nothing changes. SpecialOffer has no case
	/// and is left untouched.
	/// </summary>
	public void IncrementSelectedLevel()
	{
		switch(this.SelectedLevelType)
		{
			case LevelType.Missions:
			// The unlock check must run before the selection is incremented, because the equality
			// test compares against the current selection.
			if(this.UnlockedSniperLevel == this.SelectedSniperLevel && this.UnlockedSniperLevel + 1 <= 31)
			{
				this.UnlockedSniperLevel++;
			}
			if(this.SelectedSniperLevel + 1 <= 30)
			{
				this.SelectedSniperLevel += 1;
			}
			break;
			case LevelType.Boss:
			if(this.UnlockedBossLevel == this.SelectedBossLevel && this.UnlockedBossLevel + 1 <= 5)
			{
				this.UnlockedBossLevel++;
				// The missions screen's boss bar shows this count.
				this.BossLevelsCompleted++;
			}
			if(this.SelectedBossLevel + 1 <= 5)
			{
				this.SelectedBossLevel += 1;
			}
			break;
			case LevelType.Endless:
			this.TimesPlayedEndlessLevel++;
			break;
		}
	}
}
