/*
 * Animates a one-shot flash frame by frame, scaling its object and any attached Light's intensity,
 * then destroys the object once NowAnm passes 1.
 */
using UnityEngine;

public class Flash : MonoBehaviour
{
	public float MaxSize = 1.0f;
	public float AnimationSpd = 0.1f;
	private float NowAnm = 0.0f; 
	private float t = 0;
	private Light pl;

	void Start () {
		Vector3 scale = new Vector3(0.0f, 0.0f, 0.0f);
		this.transform.localScale = scale;

		pl = this.gameObject.GetComponent<Light>();
	}

	void Update () {
		// Lerp clamps its factor, so with t rising 0.25 a frame, scale climbs to MaxSize at t 1
		// and eases to half by t 2, while NowAnm drags it toward zero.
		float scale = Mathf.Lerp(0.0f, this.MaxSize, Mathf.Min(t, 1.0f));
		scale = Mathf.Lerp(scale, this.MaxSize / 2.0f, Mathf.Min(t - 1.0f, 1.0f));
		scale = Mathf.Lerp(scale, 0.0f, this.NowAnm);
		t += 0.25f;
		Vector3 n_scale = new Vector3(scale, scale, scale);
		this.transform.localScale = n_scale;

		if (pl != null)
			pl.intensity = scale * 0.1f;

		NowAnm += AnimationSpd;
		if (NowAnm > 1.0f)
			Object.Destroy(this.gameObject);
	}
}
