/*
 * Keeps the start position and each frame places the object there plus a sine offset on y.
 */
using UnityEngine;

/// <summary>
/// Makes the object bob up and down.
/// </summary>
public class Floater : MonoBehaviour
{
    public float degreesPerSecond = 15.0f;
    public float amplitude = 0.5f;
    public float frequency = 1f;

    private Vector3 posOffset;
    private Vector3 tempPos;

    void Start()
    {        
        posOffset = transform.position;
    }

    void Update()
    {
        tempPos = posOffset;
        // The offset ranges over plus or minus amplitude and repeats every 2 / frequency seconds,
        // so 2 seconds at the default frequency of 1.
        tempPos.y += Mathf.Sin(Time.fixedTime * Mathf.PI * frequency) * amplitude;

        transform.position = tempPos;
    }
}
