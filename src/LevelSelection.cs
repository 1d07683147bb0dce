/*
 * Shows a page of twelve level buttons, highlighting the saved level and locking the rest, and
 * slides the page in and out with LeanTween. Constants.LevelSwitchFromMenu decides where the page
 * slides and what the level button does. When set, the button loads the loading scene; otherwise
 * it returns to the level complete screen.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSelection : MonoBehaviour {

	//list of levels
	public GameObject[] levels;
	public float tweenTime;
	private int currentLevel;

	public LevelCompleteFailScript LevelScript;
	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
		
	}

	void OnEnable(){
		if (Constants.LevelSwitchFromMenu) {
			LeanTween.moveLocalY(this.gameObject,0,tweenTime).setEase (LeanTweenType.easeOutBack);
		} else {
			LeanTween.moveLocalY(this.gameObject,-270,tweenTime).setEase (LeanTweenType.easeOutBack);
		}
		currentLevel = PreferenceManager.getLevelNumber();
		for (int i = 0; i < 12; i++) {
			// Slot (level - 1) % 12 holds the current level, so level 14 uses slot 1. Earlier
			// slots show sprite 2 and later slots sprite 5; both are disabled and left blank.
			if(i < (currentLevel - 1) % 12){
				levels [i].GetComponent<Collider>().enabled = false;
				levels[i].gameObject.GetComponent<tk2dSprite>().SetSprite(2);
				levels [i].gameObject.GetComponentInChildren<TextMesh>().text = string.Empty;
				LeanTween.cancel (levels[i]);
			}
			else if(i == (currentLevel - 1) % 12){
				levels [i].GetComponent<Collider>().enabled = true;
				levels[i].gameObject.GetComponent<tk2dSprite>().SetSprite(0);
				levels [i].gameObject.GetComponentInChildren<TextMesh>().text = currentLevel.ToString();
				// Only the current button pulses, scaling to 1.2 and back over 0.3 seconds. The
				// other slots cancel their tweens so that an old pulse stops.
				LeanTween.scale (levels [i].gameObject, new Vector3 (1.2f, 1.2f, 1), 0.3f).setLoopPingPong ();
			}
			else if(i > (currentLevel - 1) % 12){
				levels [i].GetComponent<Collider>().enabled = false;
				levels[i].gameObject.GetComponent<tk2dSprite>().SetSprite(5);
				levels [i].gameObject.GetComponentInChildren<TextMesh>().text = string.Empty;
				LeanTween.cancel (levels [i]);
			}
		}
	}

	public void onBack(){
		this.gameObject.SetActive (false);
		if (Constants.LevelSwitchFromMenu) {
			LeanTween.moveLocalY(this.gameObject,538.4f,tweenTime).setEase (LeanTweenType.easeOutBack);
		} else {
			LeanTween.moveLocalY(this.gameObject,270.4f,tweenTime).setEase (LeanTweenType.easeOutBack);
		}
	}

	public void onLevelButton(){
		if (Constants.LevelSwitchFromMenu) {
			Constants.Current_Scene = Constants.Android_Scene.LOADING;
			SceneManager.LoadScene("LoadingScene");
		} else {
			LeanTween.moveLocalY(this.gameObject,270.4f,tweenTime).setEase (LeanTweenType.easeOutBack);
			LevelScript.OnNext ();
			LevelScript.OtherRoot.SetActive(true);
			this.gameObject.SetActive (false);
		}
	}
}
