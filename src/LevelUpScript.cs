using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LevelUpScript : MonoBehaviour {

	public AudioSource levelUpSound;

	MainMenuManager _menu;
	public Text _LevelNo;
	public Text levelUpReward;

	/// <summary>
	/// Waits half a second before taking the menu manager, so the panel's methods need it set
	/// first; then shows the level-up screen if a mission raised the level.
	/// </summary>
	IEnumerator Start()
	{
		yield return new WaitForSeconds (0.5f);
		_menu = SingeltonBase<MainMenuManager>.Instance;
		_menu.LevelUp = GetComponent<AnimateTweenUsingPositionArray> ();
		GetLevelUpPanel ();

	}

	public void GetLevelUpPanel ()
	{  
		// The flag is cleared before showing, so each level-up gives its screen and coin once.
		if (Constants.ShouldShowLevelUp) {
			Constants.ShouldShowLevelUp = false;
			ShowLevelUpScreen (PreferenceManager.getXP_LEVEL ());
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void ShowLevelUpScreen (int level)
	{
		_menu.OnLevelUpScreen ();
		_LevelNo.text = level.ToString ();
		levelUpReward.text = "1";
		// The single coin shown on screen is added to the player's total here.
		Constants.incrementPlayerCoins (1);
		if (TopBarScript.Instance != null) {
			TopBarScript.Instance.UpdateLevelUpInTopBar ();
			TopBarScript.Instance.UpdatePlayerCoinsInTopBar ();
		}
	    Methods.playSound(levelUpSound);
	}

	public void OnProceed ()
	{
		_menu.OnBackButtonPressed ();
	}
}
