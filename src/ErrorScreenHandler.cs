/*
 * Shows an error message with a retry action by tweening the panel to position 0, and hides it by
 * tweening to position 1.
 */
using UnityEngine;

public class ErrorScreenHandler : MonoBehaviour
{
    [SerializeField]
    private TextMesh errorTxt;
    private System.Action retryCall = () => { };

    public void ShowErrorScreen(string message, System.Action retryFunction)
    {
        errorTxt.text = message;
        retryCall = retryFunction;
        GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(0);
    }
    public void HideErrorScreen()
    {
        // Clears the retry action to an empty lambda, so an old action can't run after the screen
        // has been dismissed.
        retryCall = () => { };
        GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(1);
    }
    void ErrorRetryPressed()
    {
        // The retry runs before the hide, because hiding replaces retryCall.
        retryCall();
        HideErrorScreen();
    }
}
