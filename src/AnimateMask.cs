/*
 * Starts one looping LeanTween. Without a ScalingObject it slides depthMask to targetPosition with
 * a random duration and start delay; otherwise it ping-pongs ScalingObject's x scale.
 */
using UnityEngine;
using System.Collections;

public class AnimateMask : MonoBehaviour {


    public GameObject depthMask;
    public Vector3 targetPosition;
    public float shineAnimTime = 2.0f;
    public GameObject ScalingObject;
    public float scaleX = 9f;
    public float scaleTime = 3f;
    private float delayTime;
    public bool is_custom_time;
    public bool IsPingPong;
    // Use this for initialization
    void Start ()
    {
        if (ScalingObject == null)
        {
            if (is_custom_time)
            {
                // A custom time becomes a random float between the set value and 2 more; with the
                // default of 2 this gives 2 to 4 seconds.
                shineAnimTime = Random.Range(shineAnimTime, shineAnimTime + 2f);
            }
            else
            {
                // The integer overload of Random.Range excludes its maximum, so this gives 3 or 4
                // seconds, and the delay below is a whole 4 to 7 seconds.
                shineAnimTime = Random.Range(3, 5);
            }
            delayTime = Random.Range(4, 8);

            if (IsPingPong)
            {
                LeanTween.moveLocal(depthMask, targetPosition, shineAnimTime).setLoopPingPong().setEase(LeanTweenType.easeInOutExpo).setDelay(delayTime);
            }
            else
            {
                // Clamp looping replays the slide from its start each time instead of reversing
                // it.
                LeanTween.moveLocal(depthMask, targetPosition, shineAnimTime).setLoopClamp().setEase(LeanTweenType.easeInOutExpo).setDelay(delayTime);
            }
            
        }
        else
	    {
            // The scale reaches scaleX and returns, each way taking scaleTime seconds, after a
            // fixed 1 second delay.
            LeanTween.scaleX(ScalingObject, scaleX, scaleTime).setLoopPingPong().setEase(LeanTweenType.easeInOutExpo).setDelay(1);
	    }
	}
	
	// Update is called once per frame
	void Update ()
    {
        StartCoroutine(randomizeValues());
	}

    IEnumerator randomizeValues()
    {
        yield return new WaitForSeconds(3f);
        shineAnimTime = Random.Range(3, 6);
        delayTime = Random.Range(4, 8);
    }
}
