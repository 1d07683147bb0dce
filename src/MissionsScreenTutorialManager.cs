using UnityEngine;

/// <summary>
/// Tutorial of the missions screen: points at the Play button of a mission type the player has
/// not played yet (the endless missions until their tutorial is saved as done).
/// </summary>
public class MissionsScreenTutorialManager : MonoBehaviour
{
    public Transform PlayButton;

    public void EnforcePlayButton()
    {
        PlayButton.gameObject.SetActive(true);
    }
}
