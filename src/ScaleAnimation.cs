/*
 * Pulses the x and y scale between 1 - limit and 1 + limit at intensity units per second,
 * reversing at each bound. It starts by shrinking from the current x scale and resets to scale 1
 * when disabled.
 */
using UnityEngine;

public class ScaleAnimation : MonoBehaviour {
	
	float offset = -1f;
	public float intensity = 1f;
	public float limit = 1f;
	private float sc;

	void Start ()
	{
		sc = transform.localScale.x;
	}
	
	// Update is called once per frame
	void Update () 
	{
		sc += (offset*intensity) * Time.deltaTime;
		
		if(sc > (1f + limit))
		{
			sc = (1f + limit);
			offset = -1f;
		}
		else if(sc < (1f - limit))
		{
			sc = (1f - limit);
			offset = 1f;
		}
		
		// z stays 1, so only x and y pulse.
		transform.localScale = new Vector3(sc,sc,1f);
	}
	
	void OnDisable()
	{
		transform.localScale = new Vector3(1f,1f,1f);
	}
}
