using System.Collections;
using UnityEngine;

// Weird Unity bug where playing partcicle effect with trail will not show trail in certain orientations
public class TrailRendererHelper : MonoBehaviour {
	protected TrailRenderer mTrail;
	protected float mTime;

	void Awake() {
		mTrail = gameObject.GetComponent<TrailRenderer>();
		if (null == mTrail) {
			return;
		}
		mTime = mTrail.time;
	}

	void OnEnable() {
		if (null == mTrail) {
			return;
		}
		StartCoroutine(ResetTrails());
	}

	/// <summary>
	/// Zero the trail time for one frame, then restore the cached value so the trail rebuilds.
	/// </summary>
	private IEnumerator ResetTrails() {
		mTrail.time = 0.0f;
		yield return new WaitForEndOfFrame();
		mTrail.time = mTime;
	}
}
