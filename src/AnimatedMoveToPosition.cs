/*
 * Tweens this object from its local position at Awake to positionTarget each time it is enabled,
 * after a delay, once or ping-ponging forever. With shouldResetOnDisable it is put back at the
 * starting position on disable, so the next enable starts the move from there again.
 */
using UnityEngine;
using System.Collections;

public class AnimatedMoveToPosition : MonoBehaviour
{

    public float time = 1f;
    public float delay = 0.1f;

    public bool shouldAnimate = true;
    public iTween.EaseType easetype = iTween.EaseType.linear;
    public Vector3 positionTarget;

    private Vector3 positionOrignal;
    public bool shouldResetOnDisable = false;

    public bool shouldLoop = false;

    // Use this for initialization
    void Awake()
    {
        // Recorded once in Awake, so later moves never change the position restored on disable.
        positionOrignal = transform.localPosition;
    }

    void OnEnable()
    {
        if (shouldAnimate)
        {
            StartCoroutine(startAfterDelay());
        }
        else
        {
            // With animation off, the reset flag makes enabling jump straight to the target
            // instead.
            if (shouldResetOnDisable)
            {
                this.transform.localPosition = positionTarget;
            }

        }

    }

    void OnDisable()
    {
        if (shouldResetOnDisable)
        {
            this.transform.localPosition = positionOrignal;
        }
    }

    IEnumerator startAfterDelay()
    {
        // WaitForSeconds counts scaled time, so the delay follows Time.timeScale.
        yield return new WaitForSeconds(delay);
        if (shouldLoop == false)
        {
            iTween.MoveTo(this.gameObject, iTween.Hash("position", positionTarget, "time", time, "islocal", true, "easetype", easetype));
        }
        else
        {
            iTween.MoveTo(this.gameObject, iTween.Hash("position", positionTarget, "time", time, "islocal", true, "easetype", easetype, "looptype", iTween.LoopType.pingPong));
        }

    }

}
