/*
 * Runs one firing-range target. A moving dummy patrols between two local x limits in a coroutine.
 * A hit passed to OnHit knocks it flat, updates the level's shared counters, logs an analytics
 * event and raises the static OnDummyHit event. The IsDead flag set by Die blocks further hits and
 * is the patrol loop's exit condition.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class FiringRangeDummy : MonoBehaviour
{
    public static Action OnDummyHit;

    public float Left;
    public float Right;
    public bool IsHeadOnly;
    public bool IsMoving;
    bool IsDead;

    public float Speed=10;
    // Use this for initialization
    void Start ()
    {
        if (IsMoving)
            StartCoroutine("MovementRoutine");
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    /// <summary>
    /// Each leg's tween duration is distance over Speed: with the dummy at x 5, Left at -5 and
    /// Speed 10, the move takes 1 second, and the wait adds the Random.Range term on top before the
    /// leg toward Right starts.
    /// </summary>
    IEnumerator MovementRoutine ()
    {
        while(!IsDead)
        {
            float distance = Vector3.Distance(transform.localPosition, new Vector3(Left, transform.localPosition.y, transform.localPosition.z));
            MoveLeft(distance / Speed);
            yield return new WaitForSeconds((distance / Speed)+UnityEngine.Random.Range(1,2));

            distance = Vector3.Distance(transform.localPosition, new Vector3(Right, transform.localPosition.y, transform.localPosition.z));
            MoveRight(distance / Speed);
            yield return new WaitForSeconds((distance / Speed)+UnityEngine.Random.Range(1,2));
        }
    }

    void Rise()
    {
        LeanTween.rotateLocal(gameObject, Vector3.zero, .2f);
    }

    void Fall()
    {
        LeanTween.rotateLocal(gameObject, Vector3.right * 90, .2f);
    }

    /// <summary>
    /// Tips the dummy back 90 degrees about its local x axis over 0.2 seconds, the same pose Fall
    /// uses.
    /// </summary>
    void Die ()
    {
        LeanTween.rotateLocal(gameObject, Vector3.right * 90, .2f);
        LMC.g_enemyUnitsRemaining--;
        Constants.kill_count_soldier++;
        IsDead = true;
        // The event names the level type, then the mission index as Selected_Level minus one (left
        // empty in Survival levels), then the running soldier kill count.
        Constants.LogGAEvent(string.Format("{0}:Mission{1}:EnemyKilled{2}", Constants.LevelType, (Constants.LevelType.Equals(Sniper3DLevelWindow.LevelType.Survival.ToString()) ? string.Empty : (Constants.Selected_Level - 1).ToString()), Constants.kill_count_soldier));
    }


    void MoveLeft(float duration)
    {
        LeanTween.moveLocalX(gameObject, Left, duration);
    }

    void MoveRight(float duration)
    {
        LeanTween.moveLocalX(gameObject, Right, duration);
    }

    public void OnHit(string tag)
    {
        // A dummy already down ignores any hit; a head-only dummy ignores any hit whose collider tag
        // is not "DummyHead".
        if (IsDead || IsHeadOnly && !tag.Equals("DummyHead"))
            return;
        Die();
        OnDummyHit();
    }
}
