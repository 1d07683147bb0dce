/*
 * Waits timeout seconds of real time, unaffected by time scale. If LeanTest has not marked its
 * tests finished by then, logs a timed-out message and prints LeanTest's overview.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class LeanTester : MonoBehaviour
{
	public float timeout = 15.0f;

	public void Start(){
		StartCoroutine(timeoutCheck());
	}

	private IEnumerator timeoutCheck(){
		float pauseEndTime = Time.realtimeSinceStartup + timeout;
		while(Time.realtimeSinceStartup < pauseEndTime){
			yield return 0;
		}
		if(!LeanTest.testsFinished){
			Debug.Log(LeanTest.formatB("Tests timed out!"));
			LeanTest.overview();
		}
	}


}
