/*
 * Spins the object each frame about its x axis at angleX degrees per second, e.g. 45 gives a full
 * turn in 8 seconds.
 */
using UnityEngine;
using System;

[Serializable]
public class TurnAndMove : MonoBehaviour
{

    public float angleX;
    public float angleY;
    public float angleZ;

    public TurnAndMove()
    {
        angleX = 45f;
        angleY = 45f;
        angleZ = 45f;
    }

    // Update is called once per frame
    public virtual void Update()
    {
        transform.Rotate(Vector3.right * angleX * Time.deltaTime);
    }

    public virtual void Main()
    {
    

    }
}
