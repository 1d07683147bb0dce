using UnityEngine;

public class ScreenshotScript : MonoBehaviour {
	private int count = 0;
	// Use this for initialization
	void Start () {
	}
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Space))
		{
			// The counter starts at zero on every run, so file names repeat from one run to the
			// next.
			ScreenCapture.CaptureScreenshot("screenshot"+(count++)+".png");
		}
	}
}
