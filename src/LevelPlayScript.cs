/*
 * Starts a level from the menu when there is enough energy. It spends the energy, plays a reload
 * sound, records either the chosen level or the highest unlocked level, and loads the loading
 * scene. Without enough energy it opens the energy screen instead.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelPlayScript : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		
	}

	public void OnLevelPlay(){
		if (EnergyManager.HasEnoughEnergyToPlay()) {
			EnergyManager.UseEnergy();
			if(SoundManager.GetInstance())
			{
				SoundManager.GetInstance().Play(SoundManager.Sound.GUNRELOAD);
			}
			if(Constants.IsLevelSelected) {
				Constants.Selected_Level	= SingeltonBase<LevelInfoManager>.Instance.SelectedSniperLevel;
				setLevelInfo ();
				// The target scene is numbered one below the level, so level 1 maps to Level0.
				SwitchScreenScript.Target	= "Level" + (SingeltonBase<LevelInfoManager>.Instance.SelectedSniperLevel - 1);
			}
			else {
				Constants.Selected_Level	= SingeltonBase<LevelInfoManager>.Instance.UnlockedSniperLevel;
				setLevelInfo ();
				SwitchScreenScript.Target	= "Level" + (SingeltonBase<LevelInfoManager>.Instance.UnlockedSniperLevel - 1);
			}
			SceneManager.LoadScene("LoadingScene");
		} else {
			SingeltonBase<MainMenuManager>.Instance.OnEnergyPressed();
		}
	}

	private void setLevelInfo() {
		Sniper3DLevelManager levelManager = (Sniper3DLevelManager)GameObject.FindObjectOfType(typeof(Sniper3DLevelManager));
		levelManager.setLevelInfoInConstants();
	}
}
