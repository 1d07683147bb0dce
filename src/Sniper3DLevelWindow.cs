/*
 * One level button in the level-select panel. SetWindow fills its texts and its lock and selection
 * state from episode data. A click records the chosen level in Constants and, for story levels,
 * has Sniper3DLevelManager move the selection and redraw the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class Sniper3DLevelWindow : MonoBehaviour
{
	public enum LevelType : int
	{
		Level,
		TrainingLevel,
		Survival
	}

	public LevelType selectedLevelType;

	public Text CashReward;
	public Text EnergyRequired;
	public Text LevelMessage;
	public Text LevelTitle;

	public int LevelID;
	public bool IsActive;
	public bool IsSelected;
	
	public Button _LevelButton;

	#region Private Methods

	void Start()
	{

	}

	void Update ()
    {
	}

	#endregion

	#region Public Methods

	public void SetWindow(Sniper3DLevelInfo levelInfo, int localIndex)
	{
		// LevelID is the zero-based global level; the click handler stores LevelID + 1 as the
		// one-based Selected_Level.
		LevelID = localIndex+levelInfo.LevelToUnlockEpisode;
		// The text fields are optional and skipped when unassigned; _LevelButton must be assigned.
		if(CashReward)
		{
			CashReward.text = levelInfo._LevelData[localIndex].CashCost.ToString();
		}

		if(EnergyRequired)
		{
			EnergyRequired.text = levelInfo._LevelData[localIndex].EnergyCost.ToString();
		}

		if(LevelMessage)
		{
			LevelMessage.text = levelInfo._LevelData[localIndex].Message1;
		}

		if(LevelTitle)
		{
			LevelTitle.text = levelInfo._LevelData[localIndex].Title;
		}


		// Locked takes priority over selected, so a locked level is never shown as selected.
		if (levelInfo._LevelData[localIndex].IsLocked)
			{
				_LevelButton.interactable = false;
			IsActive = false;
			IsSelected = false;
		}
		else if (!levelInfo._LevelData[localIndex].IsSelected) 
		{
				_LevelButton.interactable = true;
			IsActive = true;
			IsSelected = false;
			}
		else 
		{
				// Select gives the selected level's button UI focus.
				_LevelButton.Select ();
				_LevelButton.interactable = true;
			IsActive = true;
			IsSelected = true;
		}
	}

	public void OnLevelWindowClicked()
	{
		Constants.IsLevelSelected = true;

		if (SoundManager.GetInstance ()) {
			SoundManager.GetInstance ().Play (SoundManager.Sound.ButtonPress);
		}

		Constants.Selected_Level = LevelID+1;
		Constants.LevelType = selectedLevelType.ToString ();

		// Only Level windows call back into the manager; other types only set Constants.
		if (selectedLevelType.ToString () == Sniper3DLevelWindow.LevelType.Level.ToString ()) {
			FindObjectOfType<Sniper3DLevelManager> ().OnLevelWindowClicked ();
		}
		
	}
	#endregion
}
