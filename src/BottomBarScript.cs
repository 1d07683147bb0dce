/*
 * Registers this bar's tween animator with MainMenuManager, and handles the play button. Players
 * who haven't finished the gameplay tutorial go straight to level index 0 through the loading
 * scene, with an analytics event and an ad. Everyone else gets the normal play flow.
 */
using UnityEngine;
using UnityEngine.SceneManagement;



public class BottomBarScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		SingeltonBase<MainMenuManager>.Instance.MainMenuBottomBar = GetComponent<AnimateTweenUsingPositionArray>();

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void onPlay()
	{
		if(Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial() == false)
		{
			// The shared event string accumulates each step, so what gets logged is the whole tap
			// path so far.
			Constants.EventTutorialString = Constants.EventTutorialString + ":TapPlay";
			Constants.LogGAEvent(Constants.EventTutorialString);

			Constants.LevelType = Sniper3DLevelWindow.LevelType.Level.ToString();
			SwitchScreenScript.Target = "Level0";
			FindObjectOfType<Sniper3DLevelManager>().LevelSelected(0);
			Constants.Selected_Level = 1;
			SceneManager.LoadScene("LoadingScene");
			Debug.Log("00000");
			SDK.ShowAD(ADType.AD_Screen_Play);
		}
		else
		{
			SingeltonBase<MainMenuManager>.Instance.OnPlayNew();
			Debug.Log("11111");
		}


	}
}
