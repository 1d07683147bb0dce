using UnityEngine;
using System;

[System.Serializable]
public class SelfDamageView : MonoBehaviour {
	
	/// <summary>
	/// The texture damage.
	/// </summary>
	public Texture2D TextureDamage;
	
	/// <summary>
	/// The hitalpha.
	/// </summary>
	float hitalpha= 0;
	
	// Use this for initialization
	//To work around AOT, expose Start() as virtual function in custom classes.
	/// <summary>
	/// Start this instance.
	/// </summary>
	public virtual void  Start (){
	}
	
	// Update is called once per frame
	//To work around AOT, expose Update() as virtual function in custom classes.
	/// <summary>
	/// Update this instance.
	/// </summary>
	public virtual void  Update (){
		
	}

	/// <summary>
	/// Damage this instance.
	/// </summary>
	public virtual void  Damage (){
		
		if(gameObject.GetComponent(typeof(MouseLooking)))
			((MouseLooking)gameObject.GetComponent(typeof(MouseLooking))).Stun(10.0f);
		
		// A hit restarts the overlay at full opacity. The stun only happens when a MouseLooking is
		// on the same object.
		hitalpha = 1;
	}

	/// <summary>
	/// Raises the GU event.
	/// </summary>
	public virtual void  OnGUI (){

		// fade the texture to 0 alpha slowly when the player is not being hit
		hitalpha += (0-hitalpha)/100;
		// hitalpha has just lost a hundredth of itself, so it approaches zero but never reaches
		// it. OnGUI can run several times per frame, so the fade speed depends on how many GUI
		// events arrive.
		GUI.color = new Color(1,1,1,hitalpha);

		// show the texture if it is not null
		if(TextureDamage)
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), TextureDamage);
	}

	/// <summary>
	/// Main this instance.
	/// </summary>
	public virtual void  Main (){}
}
