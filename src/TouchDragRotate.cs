using UnityEngine;

/// <summary>
/// Touch Drag Example.
/// </summary>
public class TouchDragRotate : TouchHandler {
	
	private float idleRotation = -8f;
	
	protected Vector3 orignalPosition = Vector3.zero;
	protected bool isClicked = false;
	public Rigidbody targetRigidBody;
	
	// Update is called once per frame
	void Update () {
		// A constant idle torque about Y is applied every frame, touched or not. The sign sets the
		// spin direction.
		targetRigidBody.AddTorque(0.0f, idleRotation * Time.deltaTime, 0.0f, ForceMode.Force);
	}
	
	/// <summary>
	/// Raises the touch start event.
	/// </summary>
	/// <param name="tapPositon">Tap positon.</param>
	/// <param name="touchType">Touch type.</param>
	protected override void OnTouchStart(Vector3 tapPositon, ScreenTouchType touchType) {
		Ray cameraRay = cam.ScreenPointToRay (tapPositon);
		RaycastHit hit;
		// Only a press that hits this object's own collider starts a drag.
		if(GetComponent<Collider>().Raycast(cameraRay, out hit, 100000000)){
			orignalPosition = transform.position;
			isClicked = true;
			
			// Stays disabled until OnTouchEnd; isClicked ensures only a drag started here
			// re-enables it.
			this.GetComponent<Collider>().enabled = false;
		}
	}

	/// <summary>
	/// Raises the touch moved event.
	/// </summary>
	/// <param name="tapPosition">Tap position.</param>
	/// <param name="deltaMove">Delta move.</param>
	/// <param name="duration">Duration.</param>
	/// <param name="touchType">Touch type.</param>
	protected override void OnTouchMoved(Vector3 tapPosition, Vector3 deltaMove, float duration, ScreenTouchType touchType) {
		if(isClicked){
			// Horizontal drag in pixels becomes Y torque and is not scaled by frame time. A 12 px
			// move right gives -12, the same direction as the idle spin.
			targetRigidBody.AddTorque(0.0f, deltaMove.x * -1f, 0.0f, ForceMode.Force);
		}
	}
	
	/// <summary>
	/// Raises the touch end event.
	/// </summary>
	/// <param name="tapPosition">Tap position.</param>
	/// <param name="duration">Duration.</param>
	/// <param name="touchType">Touch type.</param>
	protected override void OnTouchEnd(Vector3 tapPosition, float duration, ScreenTouchType touchType) {
		if(isClicked){
			isClicked = false;		
			this.GetComponent<Collider>().enabled = true;;
		}
	}
}
