/*
 * Sets this particle system's start color from the root BeamParam and multiplies its start size by
 * Scale at start.
 */
using UnityEngine;

public class GetColor_Particle : MonoBehaviour {
	void Start () 
	{
		ParticleSystem ps=gameObject.GetComponent<ParticleSystem>();
		
		ps.startColor=transform.root.GetComponent<BeamParam>().BeamColor;
		
		ps.startSize=ps.startSize*transform.root.GetComponent<BeamParam>().Scale;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
