using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class ResetLevel : MonoBehaviour {

	public KeyCode resetKey;

	// Use this for initialization
	public virtual void  Start () {
	
	}
	
	// Update is called once per frame
	public virtual void  Update () {
		// Pressing resetKey loads the scene at build index 0, not the scene that is currently
		// open.
		if(Input.GetKeyDown(resetKey))
		{
			SceneManager.LoadScene(0);
		}
	}
	public virtual void  Main (){}
}
