using UnityEngine;

public class Sniper3dEpisodeInfo : MonoBehaviour {

	/// <summary>
	/// Level data for one episode, filled in the inspector.
	/// </summary>
	public Sniper3DLevelInfo [] _EpisodeData;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{	
	}
}
