using UnityEngine;

/// <summary>
/// Carries only a stay time, zero by default, and has no behaviour of its own.
/// </summary>
public class HeliTarget : MonoBehaviour {


    public float stayTime = 0f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
