using UnityEngine;
using UnityEngine.UI;

public class UGUISpriteGlowAnimation : MonoBehaviour 
{
	public float Animationtime =2;
	private Image _image;

	public bool is_initialized = false;
	private float summation = 0.0f;

	// Use this for initialization
	void Start () 
	{
		_image = GetComponent<Image>();
		is_initialized = true;
	}
	
	// Update is called once per frame
	void Update () 
	{		
		if (!is_initialized) { return; }

		// Alpha follows |sin(summation)|, so it stays from 0 to 1. deltaTime already carries
		// timeScale, so at timeScale 0.5 the glow runs at quarter speed.
		float alpha_val = Mathf.Abs(Mathf.Sin(summation));
		summation += (Time.deltaTime * Animationtime * Time.timeScale);
		_image.color = new Color(1,1,1,alpha_val);
	}
}
