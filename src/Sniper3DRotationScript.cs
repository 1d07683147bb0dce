using UnityEngine;

public class Sniper3DRotationScript : MonoBehaviour
{

    public float Speed;
    public Vector3 Axis;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Speed is in degrees per second around the local Axis. Scaling by deltaTime keeps the
        // rate independent of frame rate.
        transform.Rotate(Axis, Speed * Time.deltaTime);
    }
}
