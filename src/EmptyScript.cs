using UnityEngine;
using System.Collections;

public class EmptyScript : MonoBehaviour 
{
	public GameObject objectToEnable;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	/// <summary>
	/// Every trigger entry enables objectToEnable after 3 seconds.
	/// </summary>
	IEnumerator OnTriggerEnter()
	{
		yield return new WaitForSeconds(3);
		objectToEnable.SetActive(true);
	}
}
