/*
 * Holds a MouseLook reference set from the Inspector; Start, Update and EnableFire contain no
 * statements.
 */
using UnityEngine;

public class FireEnable : MonoBehaviour
{
    public MouseLook Controller;
    void Start()
    {
        
    }

    
    void Update()
    {
        
    }

    void EnableFire()
    {

    }
}
