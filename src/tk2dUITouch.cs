/*
 * Holds a read-only snapshot of one touch sample: its phase, finger id, screen position, movement
 * since the previous sample and elapsed time. It is built either from explicit values or by
 * copying each field from a Unity Touch.
 */
using UnityEngine;

public struct tk2dUITouch 
{
    public const int MOUSE_POINTER_FINGER_ID = 9999;
	
    public tk2dUITouch(TouchPhase _phase, int _fingerId, Vector2 _position, Vector2 _deltaPosition, float _deltaTime)
	{
	    phase = _phase;
	    fingerId = _fingerId;
	    position = _position;
	    deltaPosition = _deltaPosition;
	    deltaTime = _deltaTime;
	}
	
	public tk2dUITouch(Touch touch)
	{
	    phase = touch.phase;
	    fingerId = touch.fingerId;
	    position = touch.position;
	    deltaPosition = touch.deltaPosition;
	    deltaTime = touch.deltaTime;
	}
	
	public TouchPhase phase {get; private set;}
	public int fingerId {get; private set;}
	public Vector2 position {get; private set;}
	public Vector2 deltaPosition {get; private set;}
    public float deltaTime {get; private set;}

	public override string ToString()
	{
		// Joins the five values with commas in constructor order, for example Began,0,(10.0,
		// 20.0),(0.0, 0.0),0.
		return phase.ToString() + "," + fingerId + "," + position + "," + deltaPosition + "," + deltaTime;
	}
}
