/*
 * Mirrors another Animation: each frame copies Source's clip onto this object's Animation and
 * plays it while Source plays. Nothing happens if either is missing.
 */
using UnityEngine;

public class AnimationClone : MonoBehaviour
{

    public Animation Source;

    // Use this for initialization
    void Start()
    {
        if (GetComponent<Animation>() && Source)
        {
            GetComponent<Animation>().clip = Source.clip;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (GetComponent<Animation>() && Source)
        {
            GetComponent<Animation>().clip = Source.clip;

            if (Source.isPlaying)
            {
                // Play is called again on every frame that Source is playing.
                GetComponent<Animation>().Play();
            }
        }
    }
}
