/*
 * Draws bg stretched over the whole screen through OnGUI. Its alpha eases toward AlphaTo, giving a
 * fade in to clear or a fade out to opaque.
 */
using UnityEngine;
using System;

[Serializable]
public class Fadein:MonoBehaviour
{
	public Texture2D bg;
	public float alpha;
	public float AlphaTo;


	public Fadein ()
	{
		alpha = 1f;
	}
	public virtual void Start ()
	{
		// A positive AlphaTo set beforehand starts the overlay clear so it fades out; otherwise it
		// starts opaque from the constructor.
		if (AlphaTo > 0) {
			alpha = 0f;
		}
	}
	public virtual void FadeIn ()
	{
		AlphaTo = 0f;
		alpha = 1;
	}
	public virtual void FadeOut ()
	{
		AlphaTo = 1f;
		alpha = 0;
	}
	public virtual void OnGUI ()
	{
		if (bg) {
			// Each OnGUI call closes 1% of the remaining gap, so the step depends on how often
			// OnGUI runs: from 1 toward 0 it goes 0.99, then 0.9801.
			alpha += (AlphaTo - alpha) / 100;
			GUI.color = new Color (1, 1, 1, alpha);
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), bg);
		}
	}
	public virtual void Main ()
	{
	}
}
