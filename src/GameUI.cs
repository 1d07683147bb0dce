/*
 * Base Unity UI behaviour: Escape calls an empty, overridable PauseGame, and ShowMessage passes
 * timed centered text to a LabelText that Start looks for on the same GameObject.
 */
using UnityEngine;

[System.Serializable]
public class GameUI : MonoBehaviour {
public GUISkin skin;
	private object showmainmenu;
	public LabelText TextLabel;
	public AudioClip menuSound;

	public virtual void Start () {
		if(GetComponent(typeof(LabelText))){
			TextLabel = (LabelText)GetComponent(typeof(LabelText));
		}
	}

	public virtual void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) 
			PauseGame();	
	}
	
	public virtual void PauseGame(){}

	public virtual void OnGUI(){
	
	}
	
	/// <summary>
	/// Relies on TextLabel being assigned, either in the Inspector or by Start.
	/// </summary>
	public virtual void ShowMessage(string text , float time){
		TextLabel.DrawTextCenterScreen(text,time);
	}
	
	public virtual void Main(){}
}
