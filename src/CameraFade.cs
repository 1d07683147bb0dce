using System.Collections;
using UnityEngine;

/// <summary>
/// Full-screen fade drawn over this camera's view: alpha 0 is clear, 1 fully covered by
/// fadeTexture tinted with fadeColor.
/// </summary>
public class CameraFade : MonoBehaviour
{
	public Texture2D fadeTexture;
	public Color fadeColor = Color.black;
	// Seconds each half of Fade takes.
	public float fadeTime = 0.5f;
	public float alpha;

	/// <summary>
	/// Fades out and back in, fadeTime seconds each way.
	/// </summary>
	public void Fade()
	{
		StopAllCoroutines();
		StartCoroutine(FadeOutIn());
	}

	public void FadeIn(float time)
	{
		StopAllCoroutines();
		StartCoroutine(FadeTo(0f, time));
	}

	public void FadeOut(float time)
	{
		StopAllCoroutines();
		StartCoroutine(FadeTo(1f, time));
	}

	IEnumerator FadeOutIn()
	{
		yield return StartCoroutine(FadeTo(1f, fadeTime));
		yield return StartCoroutine(FadeTo(0f, fadeTime));
	}

	// Moves alpha linearly to target in time seconds; zero time jumps straight there.
	IEnumerator FadeTo(float target, float time)
	{
		float start = alpha;
		float elapsed = 0f;
		while (elapsed < time)
		{
			elapsed += Time.deltaTime;
			alpha = Mathf.Lerp(start, target, elapsed / time);
			yield return null;
		}
		alpha = target;
	}

	void OnGUI()
	{
		if (fadeTexture && alpha > 0f)
		{
			GUI.color = new Color(fadeColor.r, fadeColor.g, fadeColor.b, alpha);
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeTexture);
		}
	}
}
