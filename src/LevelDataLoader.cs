using UnityEngine;
using Newtonsoft.Json;

public class LevelDataLoader : MonoBehaviour {

	public LevelData[] ep1;
	public LevelData[] ep2;
	public static LevelDataLoader Instance {get; private set;}

	/// <summary>
	/// The first Awake sets Instance; a later copy goes. DontDestroyOnLoad keeps this loader alive
	/// across scene loads.
	/// </summary>
	void Awake()
	{
		if (Instance != null) { Destroy(gameObject); return; }
		Instance = this;
		DontDestroyOnLoad(this);
	}

	/// <summary>
	/// Any episode other than 2 falls back to ep1. lvl is 0-based and throws when out of range.
	/// </summary>
	public LevelData getLevelData(int ep, int lvl)
	{
		if(ep==1)return ep1[lvl];
		else if(ep==2)return ep2[lvl];
	
		return ep1[lvl];
	}
}
