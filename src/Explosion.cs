/*
 * Shrinks an object from full size over duration seconds using the curve, then returns it to its
 * pool with Recycle.
 */
using UnityEngine;
using System.Collections;

public class Explosion : MonoBehaviour
{
    public AnimationCurve animationCurve;
    public float duration;

    void OnEnable()
    {
        // Runs each time the object is enabled, so a recycled instance plays again.
        StartCoroutine(Shrink());					
    }

    IEnumerator Shrink()
    {
        // Resets the scale first, since a reused instance comes back at its shrunk size. Scale is
        // 1 minus the curve at elapsed/duration: with a duration of 2, at 1 s it is 1 −
        // curve(0.5). A duration of 0 or less recycles at once.
        transform.localScale = Vector3.one;
        float elapsed = 0;
        while (elapsed < duration)
        {
            float currentSize = 1-animationCurve.Evaluate(elapsed / duration);
            transform.localScale = new Vector3(currentSize, currentSize, currentSize);
            elapsed += Time.deltaTime;
            yield return null;
        }
        this.Recycle<Explosion>();       
    }
}
