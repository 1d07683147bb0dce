using UnityEngine;

/// <summary>
/// LeanTween version of AnimateTweenUsingPositionArray: moves to stored local positions by index;
/// InAnimation uses entry 0.
/// </summary>
public class AnimateTweenUsingPositionArray2 : MonoBehaviour
{
    public float time = 0.7f;

    public LeanTweenType easetype = LeanTweenType.easeOutBack;
    public Vector3[] positionTarget;

    public void InAnimation()
    {
        MoveToPostion(0);
    }

    /// <summary>
    /// An index at or past the array length is ignored; a new move cancels the running one.
    /// </summary>
    public void MoveToPostion(int i)
    {
        if (i < positionTarget.Length)
        {
            LeanTween.cancel(gameObject);
            LeanTween.moveLocal(gameObject, positionTarget[i], time).setEase(easetype);
        }
    }
}
