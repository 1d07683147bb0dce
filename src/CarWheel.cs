using UnityEngine;

public class CarWheel : MonoBehaviour {

    public float radius = 1.0f;

    Vector3 LastPosition;
    public Vector3 WheelForwardVector;
    public Vector3 WheelRotationVector;
    public bool LocalSpace;

    float distTravelled = 0.0f;
    float Speed;
    Space ReferenceFrame;

    // Use this for initialization
    void Start() {
        LastPosition = transform.position + new Vector3(0, 0, 0);
        if (LocalSpace) {
            ReferenceFrame = Space.Self;
        }
        else {
            ReferenceFrame = Space.World;
        }
    }

    // Update is called once per frame
    void Update() {
        Speed = Vector3.Distance(transform.position, LastPosition);
        // The normalized offset's squared length is 1 when the wheel moved and 0 when still, so it
        // gates the turn. The turn is WheelRotationVector times the frame's distance over radius.
        transform.Rotate((WheelRotationVector * Speed / radius) * (transform.position - LastPosition).normalized.sqrMagnitude, ReferenceFrame);
        LastPosition = transform.position + new Vector3(0, 0, 0);
    }
}
