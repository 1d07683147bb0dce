/*
 * Draws a text label in screen space that follows this object, offset in world units and in
 * pixels, as seen through relativeCamera.
 */
using UnityEngine;

[System.Serializable]
public class LabelTransform : MonoBehaviour {
	
	public Transform relativeCamera;
	public Vector3 offsetWorld;
	public Vector2 offsetScreen;
	public string text;
	private Rect position;
	private Vector3 worldToViewportPoint;
	private Camera relativeCamComponent;

	
	public virtual void  Start (){
        relativeCamComponent = (Camera)relativeCamera.GetComponent(typeof(Camera));
	}

	public virtual void  OnGUI (){
		worldToViewportPoint = relativeCamComponent.WorldToViewportPoint(this.transform.position + offsetWorld) ;

		position.x = (worldToViewportPoint.x * Screen.width) + offsetScreen.x;
		// Viewport y grows upward but GUI y grows downward, so 0.75 on a 1000-pixel screen becomes
		// 250.
		position.y = ((1f - worldToViewportPoint.y) * Screen.height) + offsetScreen.y;
        position.width = 300; position.height = 100;
		GUI.Label(position, text );   
	}
	
	public virtual void  Main (){
	}
}
