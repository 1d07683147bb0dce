/*
 * Gathers this object's own Transform and all its child Transforms into one static array shared by
 * every instance, in Awake and again on each gizmo draw. It then marks each one with a solid
 * sphere and a larger wire sphere.
 */
using UnityEngine;

public class WaypointCam : MonoBehaviour
{

    public Color WaypointsColor = new Color(1, 0, 0, 1);
    public bool draw = true;
    public static Transform[] waypoints;

    void Awake()
    {
        waypoints = gameObject.GetComponentsInChildren<Transform>();
    }

    void OnDrawGizmos()
    {
        if (draw)
        {
            waypoints = gameObject.GetComponentsInChildren<Transform>();
            foreach (Transform waypoint in waypoints)
            {
                Gizmos.color = WaypointsColor;
                Gizmos.DrawSphere(waypoint.position, 1f);

                Gizmos.color = WaypointsColor;

                Gizmos.DrawWireSphere(waypoint.position, 6f);
            }
        }
    }

}
