/*
 * Builds and drives the level-select panel for one episode. GenerateLevelsPanelForEpisode marks
 * each level of the episode locked, unlocked or selected from the stored latest level. It then
 * replaces the level windows under this object with fresh prefab instances and has each one draw
 * itself from the episode data. A window click writes Constants.Selected_Level and calls back into
 * OnLevelWindowClicked, which moves the selection and redraws every window. The LevelSelected
 * overloads copy the chosen level's data into static Constants fields, and Play hands control to
 * MainMenuManager by message.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Sniper3DLevelManager : MonoBehaviour
{
	[Tooltip("Is Level Panel Grid or Scroll")]
	public bool							isScrollablePanel;

	[Tooltip("Level Button Object to be created in LevelButtonContainer")]
	public GameObject					LevelButtonPrefab;

    [Tooltip("The Parent Container of LevelButtons")]
    public GameObject					LevelButtonContainer;

	[Tooltip("Level Info For All Episodes")]
	public Sniper3dEpisodeInfo			_EpisodeInfo;

	private MainMenuManager 			MenuScript;
	public AnimateTweenUsingPositionArray IAPScreen;

	private int 						SelectedGunID;
	private int 						OtherGunID;
	/// <summary>
	/// One-based global level number, equal to the level's index within the episode plus
	/// LevelToUnlockEpisode plus one.
	/// </summary>
	private int 						CurrentLevel;
	private bool						IsStart;
	private int      					TrainingLevelsPlayed=0;
	/// <summary>
	/// Zero-based index into _EpisodeData, set from the one-based episode number; every per-episode
	/// lookup in this class uses it.
	/// </summary>
	private int							EpisodeNum = 0;

	#region Public Methods

	/// <summary>
	/// Level windows under this object in hierarchy order; null until a panel is generated, and
	/// OnLevelWindowClicked and DisableTutorial iterate it.
	/// </summary>
	private Sniper3DLevelWindow[] windows;
	public Transform ContentWindow;

	public IEnumerator Start()
	{
		//First delay the script until all other
		yield return new WaitForSeconds(0.2f);

			// Reading the singleton only after the wait leaves time for MainMenuManager to set
			// Instance.
			MenuScript = MainMenuManager.Instance;

			MenuScript.LevelsEpisode = GetComponent<AnimateTweenUsingPositionArray>();
	}

	public void GenerateLevelsPanelForEpisode(int _episodeNum)
	{
        // Episode numbers are one-based; zero or a negative number leaves the panel and all state
        // untouched.
        if (_episodeNum < 1)
            return;

		EpisodeNum = _episodeNum-1;
		IsStart = true;
		CurrentLevel = GetLatestLevel ();
		
			// Lock rule: level i is open when the stored latest level reaches i +
			// LevelToUnlockEpisode, and the level equal to it is selected. With
			// LevelToUnlockEpisode 10 and latest level 12, levels 0 to 2 are open, level 2 is
			// selected and Selected_Level becomes 13.
			int levelIndex = PreferenceManager.getLatestLevel();
            for (int i = 0; i < _EpisodeInfo._EpisodeData[EpisodeNum]._LevelData.Length; i++)
			 {
				//Set Level Lock Status
				if (levelIndex >= (i + _EpisodeInfo._EpisodeData[EpisodeNum].LevelToUnlockEpisode))
					 _EpisodeInfo._EpisodeData[EpisodeNum]._LevelData[i].IsLocked = false;
				else
					 _EpisodeInfo._EpisodeData[EpisodeNum]._LevelData[i].IsLocked = true;

				//Set Selected Level
				if ((i + _EpisodeInfo._EpisodeData[EpisodeNum].LevelToUnlockEpisode) == levelIndex)
				{
					// Play starts the selected level, as if its window had been clicked.
					_EpisodeInfo._EpisodeData[EpisodeNum]._LevelData[i].IsSelected = true;
					Constants.Selected_Level = levelIndex + 1;
					Constants.LevelType = Sniper3DLevelWindow.LevelType.Level.ToString();
					LevelSelected(_EpisodeInfo._EpisodeData[EpisodeNum]._LevelData[i]);
				}
				else
					 _EpisodeInfo._EpisodeData[EpisodeNum]._LevelData[i].IsSelected = false;
			 }

			windows = GetComponentsInChildren<Sniper3DLevelWindow>();

			if (windows != null && windows.Length != 0)
			{
				foreach (Sniper3DLevelWindow win in windows)
				{
					// Old windows are detached before Destroy because Destroy only takes effect
					// later in the frame; once detached they are not returned by the second
					// GetComponentsInChildren below, so window indices match the new buttons.
					win.transform.parent = null;
					GameObject.Destroy(win.gameObject);
				}

			}

            for (int i = 0; i < _EpisodeInfo._EpisodeData[EpisodeNum]._LevelData.Length; i++)
            {
                GameObject newObject = GameObject.Instantiate(LevelButtonPrefab);
                // Setting parent keeps world scale, so local scale is reset to one afterwards.
                newObject.transform.parent = LevelButtonContainer.transform;
                newObject.transform.localScale = new Vector3(1, 1, 1);
            }

            windows = null;
			//Get All Windows
			windows = GetComponentsInChildren<Sniper3DLevelWindow>();

			//Set Window Parameters
			int levelBtnLocalID = 0;
			// Hierarchy order gives each window its local index, so the i-th window shows the i-th
			// level of the episode.
			foreach (Sniper3DLevelWindow window in windows)
			{
				window.SetWindow (_EpisodeInfo._EpisodeData[EpisodeNum], levelBtnLocalID);
				levelBtnLocalID++;
			}

		if (isScrollablePanel)
			ScrollToCurrent();
	}

	/// <summary>
	/// Shifts the content left so the current level is in view, only from level 3 up. CurrentLevel
	/// 5 gives ((5 - 3) % 27) * 250 + 300 = 800 units; the modulo wraps every 27 levels, so level
	/// 30 gives 300 again.
	/// </summary>
	public void ScrollToCurrent()
	{
		if (CurrentLevel >= 3) {
			// Resetting x first makes the shift absolute, so repeated calls do not pile up.
			ContentWindow.localPosition = new Vector3 (0, ContentWindow.localPosition.y, ContentWindow.localPosition.z);
			ContentWindow.localPosition += Vector3.left * (((CurrentLevel - 3) % 27)*250 + 300);
		}
	}

	/// <summary>
	/// Clamps CurrentLevel to the stored latest level when it is more than one past it, then logs
	/// the zero-based mission number. Latest 5 and CurrentLevel 7 gives 5; CurrentLevel 6 is left
	/// as it is.
	/// </summary>
	public void AvoidLockedLevelShow()
	{
		if ((CurrentLevel-1) > GetLatestLevel())
			CurrentLevel = GetLatestLevel();

		Constants.AppendIfContainsAndLog (ref Constants.EventFlowString2, ":Missions" + (CurrentLevel - 1), ":Play");

	}

    /// <summary>
    /// Zero-based form of CurrentLevel, the same number AvoidLockedLevelShow logs.
    /// </summary>
    public int ReturnLevelForGA()
    {
        return (CurrentLevel-1);
    }
	#endregion


	#region Private Methods
	void Update()
    {  
    }

    private void OnPlayButtonPressed()
    {
		GunBuyStoreTutorial storeTutorial = FindObjectOfType<GunBuyStoreTutorial> ();
		if (storeTutorial)
			LeanTween.cancel (storeTutorial.StartButtonEp1.gameObject);
        
		Constants.Selected_Level = CurrentLevel;

        // Global levels 16 and above use the second environment; level 15 gives 14 > 14, which is
        // false, so environment 1.
        if (Constants.Selected_Level - 1 > 14)
        {
            FindObjectOfType<EnvironmentManager>().TurnOnEnvironment2();
        }
        else
        {
            FindObjectOfType<EnvironmentManager>().TurnOnEnvironment1();
        }

		Constants.LevelType = Sniper3DLevelWindow.LevelType.Level.ToString();
		// The episode-local index is CurrentLevel - 1 - LevelToUnlockEpisode, so CurrentLevel 13
		// with LevelToUnlockEpisode 10 reads index 2. CurrentLevel must belong to the current
		// episode, or the index is out of range.
		LevelSelected(_EpisodeInfo._EpisodeData [EpisodeNum]._LevelData[CurrentLevel-1-_EpisodeInfo._EpisodeData [EpisodeNum].LevelToUnlockEpisode]); 
		Play();
	}

    private void Play()
    {
        // SendMessage finds the method by name at runtime, so renaming it on MainMenuManager is not
        // caught by the compiler.
        FindObjectOfType<MainMenuManager>().SendMessage("OnPlayButtonPressed");
    }

    /// <summary>
    /// Called by a level window after it has set Constants.Selected_Level, and needs a generated
    /// panel because it walks windows. It moves IsSelected to the clicked level, redraws every
    /// window so only that one is highlighted, and loads the level's data.
    /// </summary>
    public void OnLevelWindowClicked()
	{
		CurrentLevel = Constants.Selected_Level;

		for (int i = 0; i < _EpisodeInfo._EpisodeData[EpisodeNum]._LevelData.Length; i++) 
		{
			if (i == CurrentLevel-1-_EpisodeInfo._EpisodeData[EpisodeNum].LevelToUnlockEpisode) 
				_EpisodeInfo._EpisodeData[EpisodeNum]._LevelData[i].IsSelected = true;
			else
				_EpisodeInfo._EpisodeData[EpisodeNum]._LevelData[i].IsSelected = false;
		}

		//Re-Set Window Parameters
		int levelBtnLocalID = 0;
		foreach (Sniper3DLevelWindow window in windows) 
		{
			window.SetWindow(_EpisodeInfo._EpisodeData[EpisodeNum], levelBtnLocalID);
			levelBtnLocalID++;
		}

		LevelSelected(_EpisodeInfo._EpisodeData [EpisodeNum]._LevelData[CurrentLevel-1-_EpisodeInfo._EpisodeData [EpisodeNum].LevelToUnlockEpisode]); 
	}

	public void setLevelInfoInConstants()
	{
		// Selected_Level is the one-based global level; its episode is the last one it lies past.
		int ep = 0;
		// With LevelToUnlockEpisode values 0 and 10, Selected_Level 13 lands in episode 1 at index
		// 13 - 1 - 10 = 2, while Selected_Level 10 stays in episode 0 at index 9.
		while (ep + 1 < _EpisodeInfo._EpisodeData.Length && Constants.Selected_Level > _EpisodeInfo._EpisodeData [ep + 1].LevelToUnlockEpisode)
			ep++;
		LevelSelected(_EpisodeInfo._EpisodeData [ep]._LevelData [Constants.Selected_Level - 1 - _EpisodeInfo._EpisodeData [ep].LevelToUnlockEpisode]);
	}

	/// <summary>
	/// Copies the level's display text and rewards into static Constants fields; the int overload
	/// copies only the rewards.
	/// </summary>
	public void LevelSelected(Sniper3DLevelData data)
	{
		Constants.MissionTitle = data.Title;
		Constants.Objective = data.Objective;
		Constants.Target = data.Target;
		Constants.Intel = data.Intel;
		Constants.WinMessage = data.WinCaseMessage;
		Constants.FailMessage = data.FailCaseMessage;
		Constants.TargetImageType = (int)data.imageType;

		Constants.CashReward = data.CashCost;
		Constants.Level_Message = data.Message1;
		Constants.Level_XP = data.MinimumXP;
	}

	public void OpenSurvivalLevel()
	{
		FindObjectOfType<MainMenuManager>().SendMessage("OnPlayButtonPressed");
	}

	/// <summary>
	/// Copies only the reward fields, then sets Selected_Level to the one-based global level of the
	/// index and marks the level as needing a sniper.
	/// </summary>
	public void LevelSelected(int index)
	{
		Sniper3DLevelData data=_EpisodeInfo._EpisodeData [EpisodeNum]._LevelData[index];
		Constants.CashReward = data.CashCost;
		Constants.Level_Message = data.Message1;
		Constants.Level_XP = data.MinimumXP;
		// Example: LevelToUnlockEpisode 10 and index 2 give Selected_Level 13.
		Constants.Selected_Level = index + 1 + _EpisodeInfo._EpisodeData [EpisodeNum].LevelToUnlockEpisode;
		Constants.CurrentLevelRequiresSniper=true;
	}
	 
	public void SetLatestLevel()
	{
		CurrentLevel = GetLatestLevel ();
	}

    /// <summary>
    /// Returns 1 until the gameplay tutorial is marked done, so a player who has not finished it
    /// lands on the first level; after that it returns the stored latest level from
    /// PreferenceManager.
    /// </summary>
    public int GetLatestLevel ()
	{
		if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial ()) {
			return 1;
		} 
		else {
			int levelIndex = PreferenceManager.getLatestLevel ();
			for (int i=0; i < _EpisodeInfo._EpisodeData[EpisodeNum]._LevelData.Length; i++) 
			{
			}

			return levelIndex;
		}
	}

    /// <summary>
    /// Hides the first window whose LevelID is 0 and nudges the content one unit left.
    /// </summary>
    private void DisableTutorial()
    {
        foreach(Sniper3DLevelWindow window in windows)
        {
            if (window.LevelID == 0)
            {
                window.gameObject.SetActive(false);
                ContentWindow.localPosition += Vector3.left;
                break;
            }
        }
        return;
    }
	#endregion
}
