/*
 * Tints this sprite and light with the root BeamParam color at start and multiplies the light's
 * range by Scale.
 */
using UnityEngine;

public class GetColor_Flash : MonoBehaviour {
	void Start () 
	{
		BeamParam bp=transform.root.GetComponent<BeamParam>();
		
		gameObject.GetComponent<SpriteRenderer>().color=bp.BeamColor;
		
		Light lt=gameObject.GetComponent<Light>();
		lt.color=bp.BeamColor;
		lt.range=lt.range*bp.Scale;
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
