using UnityEngine;

public class WaitScene : MonoBehaviour {
    // Use this for initialization
    void Start () {
        // Loads EnvironmentLoader1 after 1 s of scaled time; that scene must be in the build.
        Invoke ("loadPlayScene", 1);
	}

    // Update is called once per frame
    void Update () {
	
	}

    void loadPlayScene()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene ("EnvironmentLoader1");
    }
}
