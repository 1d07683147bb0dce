using UnityEngine;

public class EnvironmentEnabler : MonoBehaviour
{

	public GameObject Env;
    public GameObject Env1;
	/// <summary>
	/// Both environment roots are switched on at start, whatever their saved state.
	/// </summary>
	void Start () {
		Env.SetActive(true);
        Env1.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
