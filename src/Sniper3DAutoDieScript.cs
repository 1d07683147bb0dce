using UnityEngine;
using System.Collections;

public class Sniper3DAutoDieScript : MonoBehaviour {

    public int DieAfterSeconds;
	// Use this for initialization
	IEnumerator Start () 
    {
		while(!Constants.BeginPressed)
		{
			yield return null;
		}
		// The death timer starts only after Begin is pressed, not at spawn.
		GetComponent<EnemyScript>().DieAfter(DieAfterSeconds);
	}
	
	// Update is called once per frame
	void Update () 
    {
	}
}
