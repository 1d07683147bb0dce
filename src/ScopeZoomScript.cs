/*
 * Converts the zoom control's local y position into MouseLook's zoom level, playing the zoom-in
 * sound while the level moves and pausing it when the level holds still. On some unfinished
 * tutorial levels it forces the fire button once the control passes a threshold.
 */
using UnityEngine;

public class ScopeZoomScript : MonoBehaviour {

	public float lowZRot;
	public float lowPos;
	public MouseLook look;
	public float topZRot=60.0f;
	private float tempX;
	private float tempY;
	private float topYPos=100.0f;
	public float rotTol=     1.0f;

	public int TimesZoomed = 1;

	public void ButtonUp()
	{
		if(SoundManager.GetInstance())
			SoundManager.GetInstance().StopSound(SoundManager.Sound.ZOOMIN);
	}
	
	public void ButtonDown()
	{

		Constants.ZoomControllerPressed =true;

	}
	
	public bool ZoomInLogged;
	float prevZoomLevel;
	/// <summary>
	/// With this mapping, y 0 gives zoom 1 and y equal to topZRot gives 0; with topZRot 60, y 30
	/// gives 0.5.
	/// </summary>
	public void UpdateZoomLevelStraight()
	{
		
		prevZoomLevel = look.zoomLevel;
		
		look.zoomLevel = 1.0f-this.transform.localPosition.y/topZRot;

		
		
		// The sound plays on any change above 0.0005 in either direction and pauses only when the
		// level is exactly unchanged, so a change of 0.0003 does neither.
		if(SoundManager.GetInstance() && Mathf.Abs(prevZoomLevel - look.zoomLevel) >0.0005f)
		{
			SoundManager.GetInstance().Play(SoundManager.Sound.ZOOMIN);
		}
		else if(Mathf.Abs(prevZoomLevel - look.zoomLevel) ==0 && SoundManager.GetInstance())
		{
			SoundManager.GetInstance().ZoomIn.Pause();
		}

		if(Constants.Selected_Level == Sniper3DGameplayTutorialManager.ZoomInShootTutorialNum && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial2())
		{
			if(this.transform.localPosition.y >= topZRot && !GameObject.FindObjectOfType<Sniper3DGameplayTutorialManager>().FireButton.gameObject.activeInHierarchy)
				GameObject.FindObjectOfType<Sniper3DGameplayTutorialManager>().ForceFireButton();
		}
		else if(Constants.Selected_Level == Sniper3DGameplayTutorialManager.SlowMoTutorialNum && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3())
		{
			if(this.transform.localPosition.y > topZRot/1.5f && !GameObject.FindObjectOfType<Sniper3DGameplayTutorialManager>().FireButton.gameObject.activeInHierarchy)
				GameObject.FindObjectOfType<Sniper3DGameplayTutorialManager>().ForceFireButton();
		}
		
		// && binds tighter than ||, so each level number is paired with its own
		// tutorial-completion flag.
		if(Constants.Selected_Level == Sniper3DGameplayTutorialManager.SlowMoTutorialNum && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3() ||
		   Constants.Selected_Level == Sniper3DGameplayTutorialManager.ZoomInShootTutorialNum  && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial2() ||
		   Constants.Selected_Level == 5 && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughSquadChangeTutorial())
		{
		
			// ZoomInLogged is never cleared in this class, so TimesZoomed rises at most once per
			// instance, from 1 to 2.
			if(!ZoomInLogged)
			{
				TimesZoomed++;
				
				GameObject.FindObjectOfType<MouseLook>().szs = this;
				ZoomInLogged = true;
			}
		}
	}
	
	
	public void UpdateZoomLevel()
	{
		prevZoomLevel = look.zoomLevel;
		
		look.zoomLevel = 		this.transform.localPosition.y/topZRot;

		
		
		// Here the difference is signed, so the sound plays only when the zoom level drops by more
		// than 0.0005.
		if(SoundManager.GetInstance() && prevZoomLevel - look.zoomLevel >0.0005f)
		{
			SoundManager.GetInstance().Play(SoundManager.Sound.ZOOMIN);
		}
		else if(prevZoomLevel - look.zoomLevel ==0 && SoundManager.GetInstance())
		{
			SoundManager.GetInstance().ZoomIn.Pause();
		}
		
		if(Constants.Selected_Level == Sniper3DGameplayTutorialManager.ZoomInShootTutorialNum && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial2())
		{
			// This branch tests rotation z rather than position y and does not check whether the
			// fire button is already active, so it may call ForceFireButton on every update.
			if(this.transform.localRotation.eulerAngles.z < topZRot/2)
			{
				GameObject.FindObjectOfType<Sniper3DGameplayTutorialManager>().ForceFireButton();
			}
		}
	}
}
