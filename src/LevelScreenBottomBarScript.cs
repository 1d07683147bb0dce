/*
 * Gives this object's tween animator to the main menu manager and passes store presses on to it.
 */
using UnityEngine;

public class LevelScreenBottomBarScript : MonoBehaviour {

	void Start () {
		SingeltonBase<MainMenuManager>.Instance.LevelScreenBottomBar = GetComponent<AnimateTweenUsingPositionArray>();
	}
	
	void Update () {
		
	}

	public void OnStoreButton(){
		SingeltonBase<MainMenuManager>.Instance.OnStoreButtonPressed();
	}
}
