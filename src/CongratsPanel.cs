using UnityEngine;

/// <summary>
/// The panel that congratulates on a gun won from the special offer. It moves with the
/// AnimateTweenUsingPositionArray on the same object.
/// </summary>
public class CongratsPanel : MonoBehaviour
{
    public void InAnimation()
    {
        GetComponent<AnimateTweenUsingPositionArray>().InAnimation();
    }
}
