/*
 * Builds one clickable panel per episode in a scrolling content area and sends a tapped episode to
 * both the level manager and the main menu. Start waits 0.2 s, fetches the menu manager singleton,
 * gives it this object's tween component, then runs Initializer. Initializer sizes and fills the
 * content area from the level manager's episode data. It then unlocks each panel whose required
 * level is at or below the saved latest level.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class GameModes : MonoBehaviour {

	public UnityEngine.Object EpisodePanelPrefab;
	public GameObject ContentPanel;

	public int numOfEpisodes = 1;

	public int panelSizeForContent = 320 ;
	Sniper3DLevelManager _LevelScreenManager;


	IEnumerator Start( ){

		yield return new WaitForSeconds(0.2f);
		menuScript = SingeltonBase<MainMenuManager>.Instance;
		menuScript.LevelModes = GetComponent<AnimateTweenUsingPositionArray>();
		Initializer();
	}
	public int Modes;
	public void Initializer()
	{
		
		_LevelScreenManager = FindObjectOfType<Sniper3DLevelManager>();
		numOfEpisodes = _LevelScreenManager._EpisodeInfo._EpisodeData.Length;

		for (int i = 1; i <= numOfEpisodes; i++) {
			// Each pass widens the content by 320 and keeps its height, so three episodes add 960
			// to the starting width.
			ContentPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(ContentPanel.GetComponent<RectTransform>().rect.width + 320, ContentPanel.GetComponent<RectTransform>().rect.height);
			GameObject panel = (GameObject)Instantiate(EpisodePanelPrefab,Vector3.one,Quaternion.identity);
			panel.transform.parent = ContentPanel.transform;
			panel.GetComponent<RectTransform>().localScale = Vector3.one;
			// j is a fresh copy per pass, so each listener keeps its own episode number; capturing
			// i would give every button the value left after the loop.
			int j = i;
			panel.GetComponentInChildren<Button>().onClick.AddListener(() => { OnEpisode(j); });
			panel.GetComponent<EpisodePanelData>().initialize(j);
		}

		int LatestLevel = PreferenceManager.getLatestLevel() ;
		EpisodePanelData[] eps = GetComponentsInChildren<EpisodePanelData>();
		for (int i = 0; i < eps.Length; i++) {
			// Panels are matched to episode data by position, so this relies on child order
			// matching creation order.
			if ( _LevelScreenManager._EpisodeInfo._EpisodeData[i].LevelToUnlockEpisode <= LatestLevel )  {
				eps[i].UnlockEpisode();
			}
		}
	}
	

	void Update ()
	{	
	
	}	

	public void OnTraining()
	{
	}

	public void OnCampaign()
	{
	} 

	public void OnSurvival()
	{
	}

	public void OnEpisode1()
	{

	}

	public void OnEpisode()
	{
	}
	MainMenuManager menuScript;
	public void OnEpisode(int EpNum)
	{
		_LevelScreenManager.GenerateLevelsPanelForEpisode(EpNum);
		menuScript.OnEpisode(EpNum);
	}
}
