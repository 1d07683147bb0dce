/*
 * Keeps two environment objects across scene loads and shows exactly one of them, hiding the other
 * before showing the chosen one.
 */
using UnityEngine;

public class EnvironmentManager : MonoBehaviour {

    public GameObject Env1;
    public Transform environmentPosition;
    public GameObject EnvParent;

    public GameObject Env2;
	void Start () {
		DontDestroyOnLoad (this.gameObject);
	}
	/// <summary>
	/// Unity calls this after each scene load, so the object stays alive and the currently empty
	/// activation hook runs every time.
	/// </summary>
	void OnLevelWasLoaded(int level){
		OnEnvironmentActivated ();
	}
    public void OnEnvironmentActivated()
    {
    }
	public void TurnOnEnvironment1()
	{
		Env2.SetActive (false);
		Env1.SetActive (true);
	}
	public void TurnOnEnvironment2()
	{
        Env1.SetActive(false);
        Env2.SetActive (true);
    }
}
