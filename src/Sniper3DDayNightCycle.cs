/*
 * Applies skyColor as the skybox material's _Tint and lightColor as the ambient light, once, at
 * start.
 */
using UnityEngine;

public class Sniper3DDayNightCycle : MonoBehaviour
{
	public Color skyColor = Color.white;
	public Color lightColor = Color.white;
	public bool editorTestMode;

	// Use this for initialization
	void Start () 
	{
		RenderSettings.skybox.SetColor("_Tint", skyColor);
		RenderSettings.ambientLight = lightColor;
	}
}
