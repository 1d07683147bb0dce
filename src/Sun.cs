using System;
using UnityEngine;

[Serializable]
public class Sun : MonoBehaviour
{

    public Transform relativeCamera;
    Vector3 initialOffset;

    // Start is called before the first frame update
    public virtual void Start()
    {
        // The offset is captured once. Update keeps it fixed, so the sun moves with the camera but
        // ignores the camera's rotation.
        initialOffset = transform.position - relativeCamera.position;
    }

    // Update is called once per frame
    public virtual void Update()
    {
        transform.position = relativeCamera.position + initialOffset;
    }

    public virtual void Main()
    {
    }
}
