using UnityEngine;
using System;

[System.Serializable]
public class ScrollUV : MonoBehaviour {
	
	/// <summary>
	/// The scroll speed_ x.
	/// </summary>
	public float scrollSpeed_X;
	
	
	/// <summary>
	/// The scroll speed_ y.
	/// </summary>
	public float scrollSpeed_Y;
	
	/// <summary>
	/// Initializes a new instance of the <see cref="ScrollUV"/> class.
	/// </summary>
	public ScrollUV()
	{
		scrollSpeed_X = 0.5f;
		scrollSpeed_Y = 0.5f;
	}
	
	// Update is called once per frame
	//To work around AOT, expose update as a virtual function in custom classes.
	/// <summary>
	/// Update this instance.
	/// </summary>
	public virtual void  Update (){
		// The offset comes from total elapsed time rather than being summed per frame. For
		// example, at 4 s with speed 0.5 the offset is 2.
		float offset_X = Time.time * scrollSpeed_X;
		float offset_Y = Time.time * scrollSpeed_Y;
		// Reading .material gives this renderer its own material instance.
		GetComponent<Renderer> ().material.mainTextureOffset = new Vector2(offset_X,offset_Y);
	}

    /// <summary>
    /// Main this instance.
    /// </summary>
    public virtual void Main()
    {
    }
}
