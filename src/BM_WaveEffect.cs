/*
 * Every frame, rewrites the attached mesh's vertices as a ring. Even-indexed vertices form an
 * inner circle at height zero, and each following odd vertex sits on an outer circle of radius
 * OutSize, raised to Height. Because i + 1 is read, the mesh needs an even vertex count.
 */
using UnityEngine;

public class BM_WaveEffect : MonoBehaviour
{

	public float InSize;
	public float OutSize = 1;
	public float Height;

	// Use this for initialization
	void Start ()
	{

	}

	// Update is called once per frame
	void Update ()
	{

		Mesh mesh = GetComponent<MeshFilter> ().mesh;

		Vector3[] vertices = mesh.vertices;

		for (int i = 0; i < vertices.Length; i += 2) {
			float ang = (float)i / vertices.Length * 4 * Mathf.PI;

			// Lerp clamps InSize to 0..1, so it scales the inner radius as a fraction of OutSize.
			// For example, OutSize 2 and InSize 0.5 give radius 1.
			vertices [i].x = Mathf.Cos (ang) * Mathf.Lerp (0, OutSize, InSize);
			vertices [i].y = 0;
			vertices [i].z = Mathf.Sin (ang) * Mathf.Lerp (0, OutSize, InSize);

			vertices [i + 1].x = Mathf.Cos (ang) * OutSize;
			vertices [i + 1].y = Height;
			vertices [i + 1].z = Mathf.Sin (ang) * OutSize;
		}
		mesh.vertices = vertices;
	}
}
