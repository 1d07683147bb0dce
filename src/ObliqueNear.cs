/*
 * Each frame, before culling, replaces the camera's near clipping plane with the horizontal plane
 * through the plane Transform. OnPreCull builds that plane in camera space, and
 * CalculateObliqueMatrix rewrites the projection for it.
 */
using UnityEngine;
using UnityEngine.Rendering;
 
[System.Serializable]
public class ObliqueNear : MonoBehaviour {
    public Transform plane;
 
    public virtual Matrix4x4 CalculateObliqueMatrix(Matrix4x4 projection, Vector4 clipPlane) {
        Vector4 q = projection.inverse * new Vector4(
            Mathf.Sign(clipPlane.x),
            Mathf.Sign(clipPlane.y),
            1.0f,
            1.0f
        );
        // Scales the plane so the clip-space corner q maps onto the far plane.
        Vector4 c = clipPlane * (2.0F / (Vector4.Dot(clipPlane, q)));
        
        // Indices 2, 6, 10 and 14 form the third row of the column-major matrix, and each is set
        // to c minus the fourth row.
        projection[2] = c.x - projection[3];
        projection[6] = c.y - projection[7];
        projection[10] = c.z - projection[11];
        projection[14] = c.w - projection[15];

        return projection;
    }
 
    public virtual void OnPreCull() {
        Matrix4x4 projection = GetComponent<Camera>().projectionMatrix;
        Matrix4x4 worldToCameraMatrix = GetComponent<Camera>().worldToCameraMatrix;

        Vector3 n = worldToCameraMatrix.MultiplyPoint(plane.position);
        Vector3 cpn = worldToCameraMatrix.MultiplyVector(-Vector3.up);
        cpn.Normalize();
        
        Vector4 cp = cpn;
        // w makes the plane pass through n: w = -dot(normal, point).
        cp.w = -Vector3.Dot(cpn, n); // don't use -n, because normal is reversed compared to plane
        
        Matrix4x4 oblique = CalculateObliqueMatrix(projection, cp);
        GetComponent<Camera>().projectionMatrix = oblique;
    }
 
    public virtual void Main() {}
}
