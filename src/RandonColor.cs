using UnityEngine;

public class RandonColor : MonoBehaviour {

	//need to reference the material we want to change
	public Material _mat;
	
	// Use this for initialization
	void Start () 
	{
		//give the color a delay when it first starts
		InvokeRepeating("ColorChange", 1, Random.Range(1.0f, 3.0f));
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	/// <summary>
	/// Each channel, alpha included, falls between 0.5 and 1, so colors stay light and at least
	/// half opaque.
	/// </summary>
	void ColorChange()
	{
		//If we have reference to the mateial (err we should) we want to 
		//give it our color.
		if(_mat)
		{
			//You need r, g, b and alpha
			_mat.color = new Color(Random.Range(0.5f, 1f),Random.Range(0.5f, 1f),
			                          Random.Range(0.5f, 1f),Random.Range(0.5f, 1f));
		}
	}
}
