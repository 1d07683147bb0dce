/*
 * Moves this RectTransform's anchoredPosition between from and to, easing it each frame in Update.
 * start chooses the timing values, either the inspector duration, delay and easing or one entry of
 * transitionParams. It sets t_ and dir_, and startTransition begins at once or after the delay
 * through Invoke. When t_ reaches an end, type chooses whether to stop, restart or reverse, and
 * completeAction fires each time.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
public class TransitionMove : BaseTween
{
	public float duration = 1.0f;
	public bool runOnStart = true;
	public bool oneTime = true;
	public Vector2 from;
	public Vector2 to;
	public float delay;
	public TweenType type;
	public EaseType easing;
	public UnityEvent completeAction;
	public TransitionParams[] transitionParams;

	private bool isRunning_ = false;
	private RectTransform rectTransform_;
	private float t_;
	private int dir_ = 1;
	private TransitionParams currentParam_;

	void Awake()
	{
		rectTransform_ = GetComponent<RectTransform>();
	}

	void Start()
	{
		if ( runOnStart ) {
			currentParam_ = new TransitionParams();
			currentParam_.duration = duration;
			currentParam_.delay = delay;
			currentParam_.easing = easing;

			startTransition();
		}
	}

	void Update()
	{
		if ( isRunning_ == false ) return;

		t_ = t_ + Time.deltaTime * dir_;

		// Easing
		rectTransform_.anchoredPosition = Easing.changeVector2(from, to, t_, currentParam_.duration, currentParam_.easing);

		// The end check depends on direction: forward ends at t_ >= duration, reverse at t_ <= 0.
		// The position is then snapped to the exact endpoint, so the last frame's overshoot never
		// shows.
		if ( (dir_ == 1 && t_ >= currentParam_.duration) || (dir_ == -1 && t_ <= 0.0f) ) {
			rectTransform_.anchoredPosition = (dir_ == 1) ? to : from;

			switch ( type ) {
				case TweenType.Once:
					isRunning_ = false;
					
					completeAction.Invoke();
					// Once drops all listeners after firing them, so a later run fires none unless
					// they are added again.
					completeAction.RemoveAllListeners();
					break;
				case TweenType.Loop:
					// Loop jumps back to the starting end, e.g. forward with duration 1 restarts
					// at t_ 0 and at from.
					t_ = (dir_ == 1) ? 0 : currentParam_.duration;
					rectTransform_.anchoredPosition = (dir_ == 1) ? from : to; // Reset

					completeAction.Invoke();
					break;
				case TweenType.PingPong:
					// PingPong keeps t_ at the end it reached and flips dir_. Forward with
					// duration 1 stops near t_ 1, then counts down to 0.
					t_ = (dir_ == 1) ? currentParam_.duration : 0;
					dir_ = dir_ * (-1);

					completeAction.Invoke();
					break;
			}

			// With oneTime set, the component destroys itself at the first end reached, whatever
			// type is.
			if ( oneTime == true ) {
				Destroy(this);
			}
		}
	}

	// Transition
	private void delayStart()
	{
		isRunning_ = true;
	}

	private void startTransition()
	{
		if ( currentParam_.delay <= 0.0f ) {
			currentParam_.delay = 0;

			isRunning_ = true;
		}
		else {
			Invoke("delayStart", currentParam_.delay);
		}
	}

	// Public functions
	public void playForward()
	{
		start(true);
	}

	public void playReverse()
	{
		start(false);
	}

	public void start(bool forward = true, int trIndex = -1)
	{
		// An index of -1, or one past the array end, falls back to the inspector values. A valid
		// index uses the array entry itself, so the delay clamp in startTransition writes into
		// that entry.
		if ( trIndex == -1 || trIndex >= transitionParams.Length ) {
			currentParam_ = new TransitionParams();
			currentParam_.duration = duration;
			currentParam_.delay = delay;
			currentParam_.easing = easing;
		}
		else {
			currentParam_ = transitionParams[trIndex];
		}

		t_ = forward == false ? currentParam_.duration : 0.0f;
		dir_ = forward == false ? -1 : 1;

		startTransition();
	}
	 
	public void resetPositionToBegin()
	{
		rectTransform_.anchoredPosition = from;
	}

	public void resetPositionToEnd()
	{
		rectTransform_.anchoredPosition = to;
	}
}

[System.Serializable]
public class TransitionParams {
	public float duration;
	public float delay;
	public EaseType easing;
}
