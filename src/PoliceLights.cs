/*
 * Animates a red and a blue light as opposing sawtooth ranges, stepping every 0.1 seconds in a
 * coroutine started from Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PoliceLights : MonoBehaviour {


	public Light redLight; 

	public Light blueLight; 
	private float light_counter;
	// Use this for initialization
	void Start () {
		StartCoroutine (LightIlluminator ());
	}
	
	// Update is called once per frame
	void Update () {
		
	}


	IEnumerator LightIlluminator() 
	{
		while (true) {
			light_counter += 0.1f;
			// The two ranges always sum to 0.5. At a counter of 0.2, red is 0.3 and blue is 0.2;
			// as the counter wraps past each multiple of 0.5, blue falls back near zero.
			redLight.range = 0.5f - (light_counter % 0.5f);
			blueLight.range = light_counter % 0.5f;
			yield return new WaitForSeconds (0.1f);
		}
	}
}
