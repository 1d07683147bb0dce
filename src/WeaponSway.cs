/*
 * Eases the local rotation toward a target built from the game manager's drag axis plus fixed
 * defaultRotations offsets. It uses speed times deltaTime as the Slerp fraction on each frame.
 */
using UnityEngine;

public class WeaponSway : MonoBehaviour
{
    public float speed = 3f;

    public Vector3 defaultRotations;

    Quaternion rotationSpeed;
    Vector2 rotationAxis;
    void Start()
    {
    }

    void Update()
    {
        rotationAxis = SingeltonBase<GameManager>.Instance.GetDragAxis();

        rotationSpeed = Quaternion.Euler(rotationAxis.x + defaultRotations.x, rotationAxis.y + defaultRotations.y, defaultRotations.z);
        transform.localRotation = Quaternion.Slerp(transform.localRotation, rotationSpeed, speed * Time.deltaTime);
    }
}
