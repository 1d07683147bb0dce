/*
 * Toggles the attached Light every blinkTime seconds in an endless coroutine started from Start,
 * and plays LightSound at the world origin each time the light comes back on.
 */
using UnityEngine;
using System.Collections;
public class BlinkingLight : MonoBehaviour {

	public float blinkTime = 0.1f;
	Light _bullet_light;
	public AudioClip LightSound;

	// Use this for initialization
	void Start () {
		_bullet_light = gameObject.GetComponent<Light>();
		StartCoroutine(LightOnOff());
	}
	
	// Update is called once per frame
	void Update () {

	}

	IEnumerator LightOnOff() {
		while(true) {
			yield return new WaitForSeconds(blinkTime);
			if(_bullet_light.enabled){
				_bullet_light.enabled = false;
			}
			else{
				_bullet_light.enabled = true;
				if(LightSound){
					AudioSource.PlayClipAtPoint (LightSound, Vector3.zero);
				}
			}
		}
	}
}
