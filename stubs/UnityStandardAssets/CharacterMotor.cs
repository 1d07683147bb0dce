// Stand-in for the Standard Assets CharacterMotor (Unity 4 character controller): walks along inputMoveDirection.
using UnityEngine;

public class CharacterMotor : MonoBehaviour
{
    // The wanted move direction in world space, length 0..1; it stays until changed.
    public Vector3 inputMoveDirection = Vector3.zero;
    public float maxForwardSpeed = 10f;

    void Update()
    {
        transform.position = transform.position + inputMoveDirection * (maxForwardSpeed * Time.deltaTime);
    }
}
