using UnityEngine;

/// <summary>
/// Marker type. ParachutLanding finds the parachute child by this component and hides it.
/// </summary>
public class ParachutModel : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
