using System;
using UnityEngine;

/// <summary>
/// Render settings CameraWaterFog applies above or below the water.
/// </summary>
[Serializable]
public class CameraFogState
{
	public Color ambientLight = Color.white;
	public Color fogcolor = Color.white;
	public float fogStartDistance;
	public float fogEndDistance = 300f;
}
