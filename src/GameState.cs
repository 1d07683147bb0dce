/*
 * Persistent bootstrap object for the splash stage. Awake keeps a single instance, logs the splash
 * flow event and schedules SwitchScene after 0.1 s. SwitchScene logs in and requests weapons, and
 * only a successful weapons reply loads the environment loader scene with "Menu" as its target.
 * Update turns an Escape or P release into pause or resume during gameplay. OnDisable saves
 * PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.SceneManagement;

public class GameState : MonoBehaviour
{
	
	private const float INIT_TIME = 25f;
	private bool doneInit = false;
	private bool shownOnce = false;

	static GameState instance;

	void Awake () {
		// A second copy (the scene loaded again) goes, so Escape and P are handled once.
		if (instance != null) { Destroy(gameObject); return; }
		instance = this;
		
		
		Input.multiTouchEnabled = true;
		Invoke("SwitchScene",0.1f);
		
		bool AdsRemoved =PreferenceManager.AdsRemoved;
		

	
		// Kept alive through the scene load in WeaponsLoadedSuccess, so Update goes on handling
		// pause keys in later scenes.
		DontDestroyOnLoad (this.gameObject);

		Constants.EventFlowString2 = "SplashStart";
		Constants.LogGAEvent (Constants.EventFlowString2);
	}

	IEnumerator Start () 
	{
		yield return new WaitForEndOfFrame ();

		AdManager.ShowPHContent ("game_launch");

	} //Start

	void SwitchScene()
	{
		// The login callback is empty, and the weapons request is sent straight after it without
		// waiting for the login reply.
		ServerCallHandler.LoginIMEI(this, delegate { });
		ServerCallHandler.GetWeapons(this, (ServerConstants.ResponceStatusCodes code, string msg) => {
			// Any other status leaves the game on the current scene, since nothing here retries.
			if (code == ServerConstants.ResponceStatusCodes.Success)
			{
				WeaponsLoadedSuccess();
			}
		});
	}

	void WeaponsLoadedSuccess() 
	{
		SwitchScreenScript.Target = "Menu" ;
		SceneManager.LoadScene ("EnvironmentLoader1");
	}

	void OnEnable () {

	}

	void OnDisable () {
		PlayerPrefs.Save();
	}
	
	void onInterstitialFailedEvent () {
		Debug.Log ("Mopub Failed to load interstitial.");
	}
	
	void onAdLoaded (object sender,EventArgs args) {
	}

	
	// Update is called once per frame
	void Update ()
	{
	
		if (Input.GetKeyUp (KeyCode.Escape) || Input.GetKeyUp (KeyCode.P)) {

			// The key is ignored while the player moves, while loading, and before the gameplay
			// tutorial has been completed.
			if (Constants.isPlayerMoving == true) {
				
				return;
			}

			if (Constants.Current_Scene == Constants.Android_Scene.LOADING) {
				return;
			}

			if(Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial() == false)
			{
				return;
			}

			if (Constants.Current_Scene == Constants.Android_Scene.GAMEPLAY) 
			{

				// Even in gameplay, pausing is refused when DontPause is set or Begin has not been
				// pressed yet.
				if (Constants.DontPause == true || Constants.BeginPressed == false) {

					return;
				}



				if (Methods.isPaused () == false) {
					Methods.pauseGame ();
					Constants.getHud ().onPause ();
				} else if (Methods.isPaused () == true) {					
					// Resuming goes through the HUD's pause-no handler rather than a direct
					// unpause call.
					FindObjectOfType<HudScript>().onPauseNo ();
				}
			}
		}




	}
}
