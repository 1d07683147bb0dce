/*
 * Loads an environment scene additively on Start. When run as a coroutine, setEnvirontment waits
 * one fixed update and then copies this object's position, scale and rotation onto the object
 * named "Environment".
 */
using UnityEngine;
using System.Collections;

public class GamePlayEnvirontmentLoader : MonoBehaviour {


	void Start () 
	{
		Application.LoadLevelAdditive("Dragon_simulator_New_Day");

	} // Start


	IEnumerator setEnvirontment () {
	
		yield return new WaitForFixedUpdate();

		Transform env = GameObject.Find("Environment").transform;

		env.transform.position = this.gameObject.transform.position;

		env.transform.localScale = this.gameObject.transform.localScale;

		env.transform.rotation = this.gameObject.transform.rotation;



	} // coromotune set env

	
	// Update is called once per frame
	void Update () {
	
	}// Update
}
