/*
 * Drives the RectTransform's localScale between from and to, on the same plan as the
 * anchored-position tween. start or Start sets currentParam_, t_ and dir_. startTransition sets
 * isRunning_ at once or after Invoke's delay. Update advances t_, eases the scale, and at either
 * end applies type and fires completeAction.
 */
using UnityEngine;
using UnityEngine.Events;

public class TransitionScale : BaseTween
{
	public float duration = 1.0f;
	public bool runOnStart = true;
	public bool oneTime = true;
	public Vector3 from;
	public Vector3 to;
	public float delay;
	public TweenType type;
	public EaseType easing;
	public UnityEvent completeAction;
	public TransitionParams[] transitionParams;

	private bool isRunning_ = false;
	private RectTransform transform_;
	private float t_;
	private int dir_ = 1;
	private TransitionParams currentParam_;

	void Awake()
	{
		transform_ = transform.GetComponent<RectTransform>();;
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
		transform_.localScale = Easing.changeVector3(from, to, t_, currentParam_.duration, currentParam_.easing);

		// Reverse runs count t_ down from duration, so they end at 0 rather than at duration. The
		// scale is snapped to from or to so no overshoot remains.
		if ( (dir_ == 1 && t_ >= currentParam_.duration) || (dir_ == -1 && t_ <= 0.0f) ) {
			transform_.localScale = (dir_ == 1) ? to : from;

			switch ( type ) {
				case TweenType.Once:
					isRunning_ = false;
					
					completeAction.Invoke();
					completeAction.RemoveAllListeners();

					break;
				case TweenType.Loop:
					// Loop restarts from the starting end and its scale, keeping dir_ unchanged.
					t_ = (dir_ == 1) ? 0 : currentParam_.duration;
					transform_.localScale = (dir_ == 1) ? from : to; // Reset

					completeAction.Invoke();
					break;
				case TweenType.PingPong:
					// PingPong holds t_ at the end reached and flips dir_, so the next frames run
					// back toward the other end.
					t_ = (dir_ == 1) ? currentParam_.duration : 0;
					dir_ = dir_ * (-1);

					completeAction.Invoke();
					break;
			}

			// oneTime removes this component after the first end, even for Loop or PingPong.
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
		// With the default trIndex of -1, the inspector duration, delay and easing are copied into
		// a fresh TransitionParams.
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
		transform_.localScale = from;
	}

	public void resetPositionToEnd()
	{
		transform_.localScale = to;
	}
}
