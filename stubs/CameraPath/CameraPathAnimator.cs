// Stand-in for Camera Path Animator (path animation plug-in): while enabled, moves its object along the path points.
using UnityEngine;

public class CameraPathAnimator : MonoBehaviour
{
    // The object moved along the path; this object when unset.
    public Transform animationObject;
    public Transform[] points;
    // Units per second.
    public float pathSpeed = 10f;

    int next;

    void Update()
    {
        Transform obj = animationObject != null ? animationObject : transform;
        if (points == null || next >= points.Length) return;
        Vector3 target = points[next].position;
        obj.position = Vector3.MoveTowards(obj.position, target, pathSpeed * Time.deltaTime);
        if (obj.position == target) next++;
    }
}
