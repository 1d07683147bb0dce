/*
 * Orbits this object around the object tagged "Cube" on the given axis and pulls it back toward a
 * fixed distance from that center every frame.
 */
using UnityEngine;

public class PlaneAroundScript : MonoBehaviour {

	public Vector3 axis = Vector3.up;
    public float radius = 2.0f;
    public float radiusSpeed = 0.5f;
    public float rotationSpeed = 80.0f;
    public Transform center;
    public Vector3 desiredPosition;

    void Start()
    {
        cube = GameObject.FindWithTag("Cube");
        center = cube.transform;
        // This snap uses the Inspector radius; radius is then forced to 2, and that is the value
        // the per-frame pull uses.
        transform.position = (transform.position - center.position).normalized * radius + center.position;
        radius = 2;
    }

    void Update()

    {
        transform.RotateAround(center.position, axis, rotationSpeed * Time.deltaTime);
        Vector3 s = transform.localEulerAngles;
        transform.localEulerAngles = new Vector3(s.x, s.y + rotationSpeed * Time.deltaTime / 360, s.z);
        desiredPosition = (transform.position - center.position).normalized * radius + center.position;
        // MoveTowards limits the radial correction to radiusSpeed units per second, 0.5 at the
        // default, so distance changes ease in.
        transform.position = Vector3.MoveTowards(transform.position, desiredPosition, Time.deltaTime * radiusSpeed);

    }

    private GameObject cube;
}
