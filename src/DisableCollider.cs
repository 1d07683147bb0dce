/*
 * Turns off this object's CapsuleCollider at start when the player has already finished the
 * gameplay tutorial.
 */
using UnityEngine;

public class DisableCollider : MonoBehaviour
{
    private void Start()
    {
        if (Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial())
        {
            GetComponent<CapsuleCollider>().enabled = false;
        }
    }

    private void Update()
    {
    }
}
