/*
 * Moves a game object through the children of source, either by chained iTween moves from point to
 * point or by sliding it along all children as one path. In point-by-point mode, each MoveTo calls
 * Move again on completion, so i advances one child per leg, with delay seconds between legs. In
 * path mode, Update advances a 0–1 percentage and flips the x scale at the halfway point. When a
 * non-looping route ends, the copter starts firing if it is set.
 */
using UnityEngine;
using System.Collections;

#pragma warning disable 168
#pragma warning disable 414
public class RandomMovement : MonoBehaviour
{
    public GameObject source;

    public float time = 3;
    public float delay = 1f;
    public bool isFirstTime = true;
    public bool started = true;
    public iTween.EaseType EaseType = iTween.EaseType.linear;
    public bool loop = false;
    public int i = 0;
    public bool useSourceAsPath = false;
    public bool rotateWithPath = false;
    public bool startFromFirstPoint = true;
    public float rotationTolerance = 180;
    public float rotationOffset = 0;

    private bool isOnPath = false;
    private float currentPathPercentage = 0;
    private Transform[] path;
    private int pathSize;
    private tk2dSpriteAnimator anim;
    public EnemyCopterScript copter;
    private float lastAngle = 0;

    // Use this for initialization
    private void Start()
    {
        // Starting from the first point plays the walk animation and moves i to 1, so the first
        // leg heads to child 1 rather than child 0.
        if (startFromFirstPoint)
        {
            anim = GetComponent<tk2dSpriteAnimator>();
            if (anim != null)
            {
                anim.Play("walkAnim");
            }
            i++;
        }
        Move();
    }

    // Update is called once per frame
    private void Update()
    {
        if (isOnPath)
        {
            if (currentPathPercentage <= 1)
            {
                // The percentage grows by deltaTime/time each frame, so with time 3 the whole path
                // takes about 3 seconds.
                currentPathPercentage += 1.0f / time * Time.deltaTime;
                iTween.PutOnPath(gameObject, path, currentPathPercentage);
                // The first half of the path uses a mirrored x scale of -1, and the second half
                // uses the normal scale of 1.
                if (currentPathPercentage <= 0.5)
                {
                    gameObject.transform.localScale = new Vector3(-1, 1, 1);
                }
                else if (currentPathPercentage <= 1 && currentPathPercentage >= 0.5)
                {
                    gameObject.transform.localScale = new Vector3(1, 1, 1);
                }
            } else
            {
                // A looping path restarts at 0; otherwise the path stops and, as after the last
                // point-by-point leg, the copter starts firing.
                if (loop)
                {
                    currentPathPercentage = 0;
                } else
                {
                    isOnPath = false;
                    if (copter != null) copter.OnStartingFire();
                }
            }
        }
    }

    private void calculateStartingRotation()
    {
    }

    public void Move()
    {
        StartCoroutine(MoveToNextPoint());
    }

    private IEnumerator MoveToNextPoint()
    {
        if (useSourceAsPath)
        {
            if (loop)
            {
                // A looping path gets one extra slot holding child 0 again. With 4 children the
                // path is 0,1,2,3,0, so it closes on its start.
                pathSize = source.transform.childCount + 1;
                path = new Transform[pathSize];
            } else
            {
                pathSize = source.transform.childCount;
                path = new Transform[pathSize];
            }
            for (int childIndex = 0; childIndex < source.transform.childCount; childIndex++)
            {
                path[childIndex] = source.transform.GetChild(childIndex);
            }
            if (loop)
            {
                path[source.transform.childCount] = source.transform.GetChild(0);
            }

            calculateStartingRotation();
            isOnPath = true;
        } else if (i < source.transform.childCount)
        {
            // Legs after the first wait delay seconds; the leg with i at 0 waits only one fixed
            // update.
            if (i != 0)
            {
                yield return new WaitForSeconds(delay);
            } else
            {
                yield return new WaitForFixedUpdate();
            }
            Hashtable hash = new Hashtable();
            hash.Add("position", source.transform.GetChild(i).position);
            hash.Add("time", time);
            hash.Add("easetype", EaseType);
            // iTween sends Move to this object when the leg ends, which starts the next
            // MoveToNextPoint.
            hash.Add("oncomplete", "Move");
            hash.Add("islocal", true);
            iTween.MoveTo(gameObject, hash);
            i++;
        } else
        {
            // Once all children are visited, a loop waits delay, resets i to 0 and starts again
            // from child 0, even when startFromFirstPoint skipped it the first time.
            if (loop)
            {
                yield return new WaitForSeconds(delay);
                i = 0;
                Move();
            } else
            {
                if (copter != null)
                {
                    copter.OnStartingFire();
                }
            }
        }
    }
}

#pragma warning restore 168
#pragma warning restore 414
