/*
 * Each frame, sets this object _shadowLenght units from its starting local position, in a
 * direction that turns with its yaw minus the yaw of the object tagged AbsoluteShadowDirection.
 */
using UnityEngine;

public class CarShadow : MonoBehaviour {

    public float _shadowLenght = 5f;
    private Transform FollowShadowRotation;
    private Vector3 initialPosition;
    private bool is_initialized = false;

    private float shadowX;
    private float shadowZ;


    void Start() {
        FollowShadowRotation = GameObject.FindGameObjectWithTag("AbsoluteShadowDirection").transform;
        initialPosition = Vector3.zero + transform.localPosition;

        is_initialized = true;
    }

    // Update is called once per frame
    void Update() {
        if(is_initialized) {
            // Degrees become radians; with length 5, equal yaws give an offset of (0, 5) in x and
            // z, and a 90 degree difference gives (-5, 0).
            shadowX = initialPosition.x - _shadowLenght * Mathf.Sin((transform.eulerAngles.y - FollowShadowRotation.transform.eulerAngles.y) / 180 * Mathf.PI);
            shadowZ = initialPosition.z + _shadowLenght * Mathf.Cos((transform.eulerAngles.y - FollowShadowRotation.transform.eulerAngles.y) / 180 * Mathf.PI);


            transform.localPosition = new Vector3(shadowX, transform.localPosition.y, shadowZ);
        }
    }
}
