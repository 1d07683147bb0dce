/*
 * Animates a tutorial hand pointer. At Start, unless IsCustom is set, it starts one endless tween
 * loop, chosen by flag in the order vertical, horizontal, then across; each loop restarts itself
 * from the tween's completion callback. In custom mode, Update moves the Hand GUITexture each
 * frame from screen centre toward DirectedTo's screen position. OnEnable and OnDisable keep the
 * Hand object's active state in step with this component.
 */
using UnityEngine;
using System.Collections;

public class Sniper3DHandAnimation : MonoBehaviour
{
    public float AnimationTime = 5;

    /// <summary>
    /// For example, (500, 300) becomes (100, 60), keeping this object's current local z.
    /// </summary>
    private Vector3 ConvertTotk2dReference(Vector3 target)
    {
        //units starting position of here is 400,240.
        return new Vector3(target.x - 400, target.y - 240, transform.localPosition.z);

    }

    // Use this for initialization
    void Start()
    {
        // If more than one flag is set, only the first in the order vertical, horizontal, across
        // is used.
        if (!IsCustom)
        {
            if (IsVertical)
            {
                MoveVerticalUnits(VerticalUnits);
            }
            else if (IsHorizontal)
            {
                MoveHorizontalUnits(HorizontalUnits);
            }
            else if (IsAcross)
            {
                MoveAcross(AcrossUnits);
            }
        }
    }



    public bool IsVertical = false;
    public bool clipBackMovement = false;
    public float VerticalUnits;

    public bool IsHorizontal = false;
    public float HorizontalUnits;

    public bool IsAcross = false;
    public float AcrossUnits;


    public bool IsCustom = false;
    public Transform DirectedTo;
    public Camera cam;

    /// <summary>
    /// t runs from 0 to 1 over about one second, moving the hand from screen centre to the target's
    /// screen point. t then resets to 0 and the hand jumps back to centre. The 50×50 rect places
    /// its lower-left corner on the lerped point.
    /// </summary>
    private void Update()
    {
        if (IsCustom)
        {
            //Look at transform
            Vector3 target = cam.WorldToScreenPoint(DirectedTo.position);

            if(t < 1f)
            {
                target = Vector3.Lerp(new Vector3(Screen.width/2f, Screen.height/2f, target.z), target, t);
                t += Time.deltaTime;
            }
            else
            {
                t = 0f;
            }

            Rect rect = new Rect();
            rect.x = target.x;
            rect.y = target.y;
            rect.width = 50;
            rect.height = 50;

            Hand.pixelInset = rect;
        }
    }

    public GUITexture Hand;
    public Vector3 offset;
    private float t = 0f;

    /// <summary>
    /// Every second, snaps to offset and then tweens to the target's screen point plus offset over
    /// 1 s. The loop has no exit.
    /// </summary>
    private IEnumerator CustomMovement()
    {
        while (true)
        {
            Vector3 target = cam.WorldToScreenPoint(DirectedTo.position);

            target = new Vector3(target.x, target.y, transform.localPosition.z);
            Vector3 zero = new Vector3(0, 0, transform.localPosition.z);
            target += offset; zero += offset;
            transform.localPosition = zero;
            LeanTween.moveLocal(gameObject, target, 1f);

            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// Tweens up by units, then either tweens back down or, with clipBackMovement, snaps back to
    /// the starting world position, and repeats. Each repeat reads VerticalUnits again, so a change
    /// takes effect on the next cycle.
    /// </summary>
    private void MoveVerticalUnits(float units)
    {
        Vector3 initialPosition = transform.position;
        LeanTween.moveLocalY(transform.gameObject, transform.localPosition.y + units, AnimationTime).setOnComplete(
            () =>
                {
                    if (!clipBackMovement)
                    {
                        LeanTween.moveLocalY(transform.gameObject, transform.localPosition.y - units, AnimationTime).setOnComplete(() =>
                        {
                            MoveVerticalUnits(VerticalUnits);
                        });
                    }
                    else
                    {
                        transform.position = initialPosition;
                        MoveVerticalUnits(VerticalUnits);
                    }
                }

        );
    }
    /// <summary>
    /// Works like MoveVerticalUnits on the x axis, including the clipBackMovement snap back to the
    /// start.
    /// </summary>
    private void MoveHorizontalUnits(float units)
    {
        Vector3 initialPosition = transform.position;
        LeanTween.moveLocalX(transform.gameObject, transform.localPosition.x + units, AnimationTime).setOnComplete(() =>
        {
            if (!clipBackMovement)
            {
                LeanTween.moveLocalX(transform.gameObject, transform.localPosition.x - units, AnimationTime).setOnComplete(() =>
                {
                    MoveHorizontalUnits(HorizontalUnits);
                });
            }
            else
            {
                transform.position = initialPosition;
                MoveHorizontalUnits(HorizontalUnits);
            }
        });
    }
    /// <summary>
    /// Moves diagonally by units on both x and y and back again. It always tweens back and ignores
    /// clipBackMovement.
    /// </summary>
    private void MoveAcross(float units)
    {
        Vector3 initial = transform.localPosition;
        LeanTween.moveLocal(transform.gameObject, transform.localPosition + new Vector3(units, units, 0), AnimationTime).setOnComplete(() =>
        {
            LeanTween.moveLocal(transform.gameObject, transform.localPosition - new Vector3(units, units, 0), AnimationTime).setOnComplete(() =>
            {
                MoveAcross(AcrossUnits);
            });
        });
    }

    /// <summary>
    /// The hand object is shown only while this component is enabled, and only if Hand is assigned.
    /// </summary>
    private void OnEnable()
    {
        if (Hand != null)
        {
            Hand.gameObject.SetActive(true);
        }
    }

    private void OnDisable()
    {
        if (Hand != null)
        {
            Hand.gameObject.SetActive(false);
        }
    }
}
