/*
 * Draws a game-over screen with Unity's immediate-mode GUI on every OnGUI pass. It frees the
 * cursor, applies the optional skin, and shows a banner, two buttons and a credit label. Each
 * button plays the menu clip at the world origin, then loads a scene by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class FinalScoreMenu : MonoBehaviour {
	public GUISkin skin;
	public Texture2D logoGame;
	public AudioClip menuSound;
	
	public virtual void  Start (){
	}
	
	public virtual void  OnGUI (){
		Screen.lockCursor = false; // unclock the cursor
		if (skin) { // skin exist? use it !
			GUI.skin = skin;
		}
		
		if (skin) skin.label.alignment = TextAnchor.MiddleCenter;		
		// On a 1080-pixel-tall screen the box spans y 420 to 640, so the buttons at 660 and 710
		// sit just under it.
		GUI.Box (new Rect (0, Screen.height / 2 - 120, Screen.width, 220), "GAME OVER");
		if (skin) skin.label.fontSize = 25;
		
		if (GUI.Button (new Rect (Screen.width / 2 - 150, Screen.height / 2 + 120, 300, 40), "TRY AGAIN")) { // retart to first level
			AudioSource.PlayClipAtPoint (menuSound, Vector3.zero);
            SceneManager.LoadScene("Demo");
		}
		
		if (GUI.Button (new Rect (Screen.width / 2 - 150, Screen.height / 2 + 170, 300, 40), "MAIN MENU")) { // goto main menu		
			AudioSource.PlayClipAtPoint (menuSound, Vector3.zero);				
			SceneManager.LoadScene("Mainmenu");
		}		
		
		if (skin) skin.label.fontSize = 14;
		GUI.Label(new Rect(Screen.width/2 - 250, Screen.height - 55, 500, 50), "Insect The Alien Shooter Starter Kit \n By Prilenia Talrorio. www.solvodex.example");
	}
	
	public virtual void  Main (){
	}
}
