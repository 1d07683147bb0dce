using UnityEngine;

/// <summary>
/// Handles the touch of 3D GameObject with a collider.
/// </summary>
public abstract class TouchHandler : MonoBehaviour {
	
	/// <summary>
	/// The ScreenTouchType: Touch long or Touch normal.
	/// </summary>
	public enum ScreenTouchType{
		TouchNormal,
		TouchLong
	}

	private Vector3 initialMousePos = Vector3.zero;
	private Vector3 currMousePos = Vector3.zero;
	private Vector3 prevMousePos = Vector3.zero;
	
	private Vector3 deltaMove = Vector3.zero;
	
	private bool touchStarted = false;
	private bool touchIsMoving = false;
	private bool touchEnded = false;
	private float touchStartTime;
	private float duration;

	/// <summary>
	/// Gets or sets a value indicating whether this instance is touch moved constantly called.
	/// </summary>
	/// <value><c>true</c> if this instance is touch moved constantly called; otherwise, <c>false</c>.</value>
	public bool isTouchMovedConstantlyCalled = false;
	private ScreenTouchType touchType = ScreenTouchType.TouchNormal;
	
	/// <summary>
	/// The camera which will be used to raycast to find the game objects.
	/// </summary>
	[SerializeField] protected Camera cam;
	/// <summary>
	/// The touch long sensitivity.
	/// If the difference between firstTouch and secondTouch does not exceed TouchLongSensitivity value, it is considered as TouchLong
	/// </summary>
	[SerializeField] protected float touchLongSensitivity = 20;
	/// <summary>
	/// The touch long trigg time.
	/// The time period which should finish for a touch to be considered as a Long touch.
	/// </summary>
	[SerializeField] protected float touchLongTriggTime;
	
	private bool touchLongIsDone = false;
	
	/// <summary>
	/// Raises the touch start event.
	/// </summary>
	/// <param name="tapPositon">Tap positon.</param>
	/// <param name="touchType">Touch type.</param>
	protected abstract void OnTouchStart(Vector3 tapPositon, ScreenTouchType touchType);
	/// <summary>
	/// Raises the touch moved event.
	/// </summary>
	/// <param name="tapPosition">Tap position.</param>
	/// <param name="deltaMove">Delta move.</param>
	/// <param name="duration">Duration.</param>
	/// <param name="touchType">Touch type.</param>
	protected abstract void OnTouchMoved(Vector3 tapPosition, Vector3 deltaMove, float duration, ScreenTouchType touchType);
	/// <summary>
	/// Raises the touch end event.
	/// </summary>
	/// <param name="tapPosition">Tap position.</param>
	/// <param name="duration">Duration.</param>
	/// <param name="touchType">Touch type.</param>
	protected abstract void OnTouchEnd(Vector3 tapPosition, float duration, ScreenTouchType touchType);
	
	/// <summary>
	/// Raises the event touch long event.
	/// This method is called when the TouchLong has been reached.
	/// TouchLong is determined by action of keeping a finger on the same place for a certain duration.
	/// </summary>
	protected virtual void OnTouchLong() {}
	
	/// <summary>
	/// Converts the 2D screen touch coordinates to world coordinates by using the camera.
	/// </summary>
	/// <returns>The screen to world.</returns>
	/// <param name="tapPosition">Tap position.</param>
	public Vector3 ConvertScreenToWorld(Vector3 tapPosition)
	{
		// Unity uses tapPosition.z as the distance from the camera. Input.mousePosition has z 0,
		// so a perspective camera returns its own position unless z is set.
		return cam.ScreenToWorldPoint(tapPosition);
	}
	
	/// <summary>
	/// Gets the touched game object by raycasting from the _cam.
	/// </summary>
	/// <returns>The touched game object.</returns>
	/// <param name="tapPosition">Tap position.</param>
	public GameObject GetTouchedGameObj(Vector3 tapPosition)
	{
		if(cam != null)
		{
			Ray ray = cam.ScreenPointToRay(tapPosition);
			RaycastHit rchit;
			
			// The ray is limited to the camera's far clip distance, and only the nearest hit is
			// returned. The result is null with no camera or no hit.
			if(Physics.Raycast(ray, out rchit, cam.farClipPlane))
			{
				return rchit.transform.gameObject;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Gets the touched game objects by raycasting from the _cam.
	/// </summary>
	/// <returns>The touched game object.</returns>
	/// <param name="tapPosition">Tap position.</param>
	public GameObject[] GetTouchedGameObjs(Vector3 tapPosition)
	{
		if(cam != null)
		{
			RaycastHit[] hits = Physics.RaycastAll(cam.ScreenPointToRay(tapPosition), cam.farClipPlane);
			// Returns null rather than an empty array when nothing is hit or no camera is set.
			if(hits.Length != 0 )
			{
				GameObject[] taps = new GameObject[hits.Length];
				for(int i=0; i < hits.Length; i++)
				{
					taps[i] = hits[i].transform.gameObject;
				}
				return taps;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Polls mouse button 0 each frame. The first held frame raises OnTouchStart, every later held
	/// frame goes through the moving branch, and the first released frame raises OnTouchEnd.
	/// </summary>
	void LateUpdate()
	{
		currMousePos =  Input.mousePosition;
		duration = Time.time - touchStartTime;
		// Only used in the moving branch. There prevMousePos holds last frame's position, so
		// (100,50) then (112,50) gives (12,0,0).
		deltaMove = currMousePos - prevMousePos;
		
		//touch start
		if(Input.GetMouseButton(0) && touchStarted == false)
		{
			currMousePos =  Input.mousePosition;
			touchStarted = true;
			prevMousePos = currMousePos;
			initialMousePos = currMousePos;
			
			touchStartTime = Time.time;
			OnTouchStart(currMousePos, touchType);	
		}
		
		//touch is moving
		else if(Input.GetMouseButton(0) && touchStarted == true)
		{
			touchIsMoving = true;
			// The long-press check runs before OnTouchMoved, so the move on the triggering frame
			// already reports TouchLong.
			SetTouchTypeAndTriggerEvent();
			
			// Updated after deltaMove is taken, so the next frame's delta is frame-to-frame, not
			// from the press point.
			prevMousePos = currMousePos;
			
			if(isTouchMovedConstantlyCalled == true)
				OnTouchMoved(currMousePos, deltaMove, duration, touchType);
			else
			{
				// When constant calls are off, frames where the pointer did not move raise no move
				// event.
				if(deltaMove != Vector3.zero)
					OnTouchMoved(currMousePos, deltaMove, duration, touchType);
			}
		}
		
		//touch end
		else if(Input.GetMouseButton(0) == false && (touchStarted || touchIsMoving))
		{
			OnTouchEnd(currMousePos, duration, touchType);
			ResetAllVarOnTouchEnd();
		}
	}
	
	
	
	private void SetTouchTypeAndTriggerEvent()
	{
		// Distance is in screen pixels from the press point. With sensitivity 20 and trigger time
		// 0.5, a hold of 0.6 s that drifted 15 px fires. At 25 px it waits, and can still fire if
		// the pointer comes back within 20 px.
		float dist = Vector3.Distance(initialMousePos, currMousePos);
		
		//touch long event
		if(touchLongIsDone == false && dist <= touchLongSensitivity && duration >= touchLongTriggTime)
		{
			touchType = ScreenTouchType.TouchLong;
			
			OnTouchLong();
			
			// Ensures one long press per press; cleared again on release.
			touchLongIsDone = true;
		}
	}
	
	private void ResetAllVarOnTouchEnd()
	{
		touchStarted = false; 
		touchIsMoving = false;
		touchLongIsDone = false;
		touchType = ScreenTouchType.TouchNormal;
		
		prevMousePos = Vector3.zero;
		initialMousePos = Vector3.zero;
	}
	
	#region Properties
	/// <summary>
	/// Gets or sets the type of the touch.
	/// </summary>
	/// <value>The type of the touch.</value>
	public ScreenTouchType TouchType{
		get{
			return touchType;
		}
		set{
			touchType = value;
		}
	}
	
	/// <summary>
	/// Gets or sets the camera.
	/// </summary>
	/// <value>The camera.</value>
	public Camera Cam{
		get{
			return cam;
		}
		set{
			cam = value;
		}
	}
	
	/// <summary>
	/// Gets or sets a value indicating whether this instance is touch moved constantly called.
	/// </summary>
	/// <value><c>true</c> if this instance is touch moved constantly called; otherwise, <c>false</c>.</value>
	public bool IsTouchMovedConstantlyCalled{
		get{
			return isTouchMovedConstantlyCalled;
		}
		set{
			isTouchMovedConstantlyCalled = value;
		}
	}
	#endregion
}
