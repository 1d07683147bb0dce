using UnityEngine;

public class Sniper3DDismissScript : MonoBehaviour {

	public Transform ObjectToDismiss;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0))
		{
		    // Any left-click anywhere hides the object; the click is not checked against its
		    // bounds.
		    ObjectToDismiss.gameObject.SetActive(false);		
		}
	}
}
