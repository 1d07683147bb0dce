/*
 * Moves this object in local space to one of several preset positions chosen by index. A call with
 * no delay and no callback tweens at once, with LeanTween on its RectTransform or, when the object
 * should be deactivated afterwards, with iTween. Any delay or callback goes through a coroutine
 * that first stops this object's iTween tweens and runs the callback once the move's time has
 * passed.
 */
using UnityEngine;
using System.Collections;

public class AnimateTweenUsingPositionArray : MonoBehaviour
{

    public float time = 0.7f;

    public iTween.EaseType easetype = iTween.EaseType.linear;
    public Vector3[] positionTarget;

    //Helper Methods

    public void InAnimation()
    {
        // InAnimation and OutAnimation use the array's first and second entries.
        MoveToPostion(0);
    }

    public void OutAnimation()
    {
        MoveToPostion(1);
    }

    public void MoveToPostion(int i)
    {
        MoveToPostion(i, false, 0);
    }

    public void MoveToPostion(int i, bool shouldDisableAfterFinish, float delay)
    {
        // An index at or past the array's length does nothing.
        if (i < positionTarget.Length)
        {
            // Only an exact zero delay tweens immediately; otherwise the coroutine gets an empty
            // callback, so its final call always has a delegate.
            if (delay == 0f)
                startWithoutDelay(i, shouldDisableAfterFinish);
            else
                StartCoroutine(startAfterDelay(i, shouldDisableAfterFinish, delay, delegate() {
                }));
        }
    }

    public void MoveToPostion(int i, bool shouldDisableAfterFinish, float delay, System.Action onComplete)
    {
        if (i < positionTarget.Length)
        {
            // This overload always uses the coroutine, even with a zero delay, so the callback
            // fires only after the move's time.
            StartCoroutine(startAfterDelay(i, shouldDisableAfterFinish, delay, onComplete));
        }
    }

    IEnumerator startAfterDelay(int i, bool shouldDisable, float delay, System.Action onComplete)
    {
        yield return new WaitForSeconds(delay);
        iTween.Stop(this.gameObject);
        yield return new WaitForFixedUpdate();
        iTween.MoveTo(this.gameObject, iTween.Hash("position", positionTarget[i], "time", time, "islocal", true, "easetype", easetype));
        yield return new WaitForSeconds(time);
        // The callback and deactivation follow a wait of the move's duration rather than iTween's
        // own completion event.
        onComplete();
        if (shouldDisable)
            this.gameObject.SetActive(false);
    }

    void startWithoutDelay(int i, bool shouldDisable)
    {
        // iTween's "oncomplete" names disable below, which iTween calls on this object when the
        // move ends.
        if (shouldDisable)
            iTween.MoveTo(this.gameObject, iTween.Hash("position", positionTarget[i], "time", time, "islocal", true, "easetype", easetype, "oncomplete", "disable"));
        else
            LeanTween.move(this.gameObject.GetComponent<RectTransform>(), positionTarget[i], time).setEaseInOutCirc();
    }

    void disable()
    {
        gameObject.SetActive(false);
    }
}
