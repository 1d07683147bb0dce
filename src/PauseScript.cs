using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PauseScript : MonoBehaviour {

	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Resuming itself is done by Methods.resumeGame.
	/// </summary>
	public void OnResume(){
		Methods.resumeGame ();
	}

	public void OnBack(){
	}
}
