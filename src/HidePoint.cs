using UnityEngine;

/// <summary>
/// Cover point data: how long to stay, 3 by default, and which pose to use there.
/// </summary>
public class HidePoint : MonoBehaviour {
    public float stayTime = 3f;
    public Type animType;

    public enum Type
    {
        IDLE,
		DUCK,
        CROUCHAIM,
        STANDAIM
    }
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
