/*
 * Draws a fixed box centred on screen and changes its caption when cubePos projects inside it.
 */
using UnityEngine;

public class RectScript : MonoBehaviour {

	private Rect aimRect;
	public float width, height;
    public GameObject cubePos;

    public Vector3 newPos;

	// Use this for initialization
	void Start () 
	{
		aimRect = new Rect(Screen.width/2 - width/2, Screen.height/2 - height/2, width, height);
	}
  	void OnGUI()
	{
		Vector3 screenPos = Camera.main.WorldToScreenPoint(cubePos.transform.position);
		// GUI coordinates run top-down while WorldToScreenPoint runs bottom-up, so y is flipped
		// before the test.
		screenPos.y = Screen.height - screenPos.y;
		if(aimRect.Contains(screenPos))
		{
			GUI.Box(aimRect, "Box In Rect");
		}
		else
		{
			GUI.Box(aimRect, "This is a title");
		}
	}
		
}
