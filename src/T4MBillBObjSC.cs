using UnityEngine;

/// <summary>
/// Holds renderer and transform references, hidden from the Inspector and assigned from code.
/// </summary>
public class T4MBillBObjSC : MonoBehaviour 
{
	[HideInInspector]
	public	Renderer		Render;							//the renderer
	[HideInInspector]
	public	Transform		Transf;							//the transform
}
