// Stand-in for the FPS kit's MoverMissile: flies forward, turning toward its target if it has one.
using UnityEngine;

public class MoverMissile : MonoBehaviour
{
    public GameObject target;
    public float Speed = 80f;
    public float Damping = 3f;

    void Update()
    {
        if (target != null)
        {
            Vector3 to = target.transform.position - transform.position;
            if (to.sqrMagnitude > 0f)
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(to), Time.deltaTime * Damping);
        }
        transform.position = transform.position + transform.forward * (Speed * Time.deltaTime);
    }
}
