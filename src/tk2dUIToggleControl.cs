using UnityEngine;

/// <summary>
/// Extension of the buton class with a description text mesh which
/// gets swapped around.
/// </summary>
[AddComponentMenu("2D Toolkit/UI/tk2dUIToggleControl")]
public class tk2dUIToggleControl : tk2dUIToggleButton
{
	/// <summary>
	/// Description label kept alongside the toggle; this class adds no behaviour of its own.
	/// </summary>
	public tk2dTextMesh descriptionTextMesh;
}
