/*
 * Holds maxTime, 3 by default, and time as inspector data; it defines no Unity callbacks.
 */
using System;
using UnityEngine;

[Serializable]
public class DestroyRubble : MonoBehaviour
{
    public float maxTime;

    public float time;

    public DestroyRubble()
    {
        maxTime = 3f;
    }

    public virtual void Main()
    {
    }
}
