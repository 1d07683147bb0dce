/*
 * Animates a water mesh by raising or lowering each vertex with a sum of four cosine waves over
 * world x, z and Time.time, but only while the object tagged MainCamera is within distance. Start
 * caches the mesh and its rest vertices. Each FixedUpdate rebuilds from that rest copy, so offsets
 * never pile up, then writes the result back.
 */
using UnityEngine;

[System.Serializable()]
public class WaterWave : MonoBehaviour
{
    private Mesh mesh;
    private Vector3[] defaultVertices;
    private Transform relativeCamera;
    public float distance = 40;

    public virtual void Start()
    {
        mesh = (GetComponent(typeof(MeshFilter)) as MeshFilter).mesh;
        // The rest shape is kept apart so every step displaces from it rather than from the last
        // frame's result.
        defaultVertices = (mesh.vertices.Clone() as Vector3[]);
    }

    public virtual void FixedUpdate()
    {
        if (relativeCamera == null)
        {
            // Looked up on the first physics step and cached after that.
            relativeCamera = GameObject.FindGameObjectWithTag("MainCamera").transform;
        }
        if ((Vector3.Distance(transform.position, relativeCamera.position) < distance))
        {
            Matrix4x4 localToWorld = transform.localToWorldMatrix;
            Matrix4x4 worldToLocal = transform.worldToLocalMatrix;
            Vector3[] updatedVertices = (defaultVertices.Clone() as Vector3[]);
            for (int i = 0; i < updatedVertices.Length; i++)
            {
                // The vertex is taken to world space, so the height is computed from world x and z
                // and neighbouring tiles line up, then mapped back to local space.
                Vector3 v = localToWorld.MultiplyPoint3x4(updatedVertices[i]);
                // The amplitudes add up to 0.03 + 0.01 + 0.01 + 0.01 = 0.06, so a vertex stays
                // within 0.06 world units of its rest height.
                v += new Vector3(0, (((Mathf.Cos(v.x * 0.3f + Time.time * 3) * 0.03f) - (Mathf.Cos(v.z * 1.5f + Time.time * 3) * 0.01f)) + (Mathf.Cos(v.x * 0.5f + Time.time * 5) * 0.01f)) - (Mathf.Cos(v.z * 0.6f + Time.time * 5) * 0.01f), 0);
                updatedVertices[i] = worldToLocal.MultiplyPoint3x4(v);
            }
            mesh.vertices = updatedVertices;
            // Normals and bounds are recomputed so lighting and culling follow the displaced
            // shape.
            mesh.RecalculateNormals();
            mesh.RecalculateBounds();
        }
    }

    public virtual void Main()
    {
    }
}
