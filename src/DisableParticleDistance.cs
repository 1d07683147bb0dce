/*
 * Plays the particle system while the camera is nearer than distance and stops it otherwise.
 */
using System;
using UnityEngine;

[Serializable]
public class DisableParticleDistance : MonoBehaviour
{
    public Transform relativeCamera;

    public float distance;

    private bool play;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (relativeCamera == null)
        {
            // Looked up each frame while unset; throws if no object is tagged MainCamera.
            relativeCamera = GameObject.FindGameObjectWithTag("MainCamera").transform;
        }

        bool inRange = Vector3.Distance(transform.position, relativeCamera.position) < distance;
        // The play flag means Play is called only on entering range, while Stop repeats every
        // frame out of range.
        if (inRange && !play)
        {
            GetComponent<ParticleSystem>().Play();
            play = true;
        }
        else if (!inRange)
        {
            GetComponent<ParticleSystem>().Stop();
            play = false;
        }
    }

    public virtual void Main()
    {
    }
}
