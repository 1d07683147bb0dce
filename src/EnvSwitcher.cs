/*
 * Picks which of the scene's two environments is shown, once at start: with isNightEnv set it
 * turns on the second environment, otherwise the first, through the scene's EnvironmentManager.
 */
using UnityEngine;

public class EnvSwitcher : MonoBehaviour {
    public bool isNightEnv;
    // Use this for initialization
    void Start()
    {
        
        if (isNightEnv)
        {
            EnvironmentManager env;
            // FindObjectOfType searches the whole scene for an active EnvironmentManager; if none
            // exists, env is null and the call below throws.
            env=(EnvironmentManager)FindObjectOfType(typeof(EnvironmentManager));
            env.TurnOnEnvironment2();
        }
        else
        {
            EnvironmentManager env;
            env = (EnvironmentManager)FindObjectOfType(typeof(EnvironmentManager));
            env.TurnOnEnvironment1();
        }
    }
    // Update is called once per frame
    void Update () {
	
	}
}
