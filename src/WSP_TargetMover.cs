using UnityEngine;

/// <summary>
/// Moves this object back and forth along its own forward axis while its world z stays between -10
/// and 10.
/// </summary>
public class WSP_TargetMover : MonoBehaviour {
    public float MoveSpeed = 2.0f;
    public bool MovingForward = true;
    private Transform myTransform; //pre cached own transform

    // Use this for initialization
    void Start()
    {
        myTransform = gameObject.transform; //cache transform for performance
    }

    // Update is called once per frame
    void Update()
    {
        if (MovingForward == true)
        {
            if (myTransform.position.z < 10)
            {
                myTransform.Translate(Vector3.forward * MoveSpeed * Time.deltaTime);
            }
            else
            {
                // The direction flips on the frame after the limit is reached, so z can pass the
                // limit by one frame's step.
                MovingForward = false;
            }
        }
        else
        {
            if (myTransform.position.z > -10)
            {
                myTransform.Translate(-Vector3.forward * MoveSpeed * Time.deltaTime);
            }
            else
            {
                MovingForward = true;
            }
        }
    }

}
