/*
 * Every physics step, makes this camera mirror Source: its culling mask, its world and local
 * position and rotation, and its field of view when CopyFOV is set.
 */
using UnityEngine;

public class CameraClone : MonoBehaviour {

	public Camera			Source;
	public bool				CopyFOV;

	// Use this for initialization
	void Start () {
		if(GetComponent<Camera>())
		{
			float[] distances = new float[32];
			// Only layer 10 is culled beyond 15 units. The zero entries make every other layer use
			// the far clip plane.
			distances[10] = 15.0f;
			GetComponent<Camera>().layerCullDistances = distances;
		}
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		if(Source && GetComponent<Camera>())
		{
			if(CopyFOV)
			{
				GetComponent<Camera>().fieldOfView = Source.fieldOfView;
			}
			GetComponent<Camera>().cullingMask = Source.cullingMask;
			GetComponent<Camera>().transform.position = Source.transform.position;
			GetComponent<Camera>().transform.rotation = Source.transform.rotation;
			GetComponent<Camera>().transform.localRotation = Source.transform.localRotation;
			GetComponent<Camera>().transform.localPosition = Source.transform.localPosition;
		}
	}
}
