using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SwitchScreenScript : MonoBehaviour {

    public TextMesh loading;

    /// <summary>
    /// Static, so the previous scene can set the scene to load before switching here. Defaults to
    /// "Menu".
    /// </summary>
    public static string Target = "Menu";
	// Use this for initialization
	void Start () {

        Constants.Current_Scene = Constants.Android_Scene.LOADING;

        // Destory the game manager instance object
        Destroy(GameManager.Instance.gameObject);
        Resources.UnloadUnusedAssets();
        // Load the target scene
        Application.LoadLevelAsync(Target);
        StartCoroutine(LoadingAnim());
    }


    /// <summary>
    /// Cycles one to three dots, one step per second. The loop ends only when this object is
    /// destroyed with the scene.
    /// </summary>
    IEnumerator LoadingAnim()
    {
        while (true)
        {
            loading.text = "Loading.";
            yield return new WaitForSeconds(1f);
            loading.text = "Loading..";
            yield return new WaitForSeconds(1f);
            loading.text = "Loading...";
            yield return new WaitForSeconds(1f);
        }
    }
	
	// Update is called once per frame
	void Update () {
	}
}
