/*
 * Moves this object along a fixed curve in local space, looping back and forth forever.
 */
using UnityEngine;

public class AnimateHandInCurve : MonoBehaviour
{
    void Start()
    {
        LTBezierPath path = new LTBezierPath(new Vector3[] { new Vector3(201.7f, 106.3f, 0f), 
                                                    new Vector3(268.24f, -45.1f, 0f),
                                                    new Vector3(268.24f, -45.1f, 0f),
                                                    new Vector3(207.53f, -184.5f, 0f) });
        // Each leg of the path takes 4 seconds with quadratic easing in and out, after a 1 second
        // delay.
        LeanTween.moveLocal(gameObject, path.pts, 4).setDelay(1).setEase(LeanTweenType.easeInOutQuad).setLoopPingPong();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
