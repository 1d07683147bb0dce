using UnityEngine;

public class SetNightTimeMaterial : MonoBehaviour {

	public Material[] NightMats;
	public Material[] mats;
	// Use this for initialization
	void Start () {
		// The current materials are kept in mats before night materials may replace them. This
		// throws if no EnvSwitcher exists.
		mats = GetComponent<SkinnedMeshRenderer>().materials;
		if(FindObjectOfType<EnvSwitcher>().isNightEnv){
			GetComponent<SkinnedMeshRenderer>().materials= NightMats;
		}

	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
