/*
 * Steps the player through the main-menu tutorial by showing one highlight object at a time. Start
 * opens the first step if the menu tutorial is not marked done. Each Force step hides the others
 * through DisableAll and moves a looping scale pulse from one button to the next. The weapon-swipe
 * step appears after a delay and marks the store tutorial done.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Sniper3DMenuTutorialManager : MonoBehaviour
{


    public Transform PlayButton;
    public Transform LevelStart;
    public Transform GunShop;
    public Transform WeaponSwipe;
    public Transform WeaponBuy;
    public Transform WeaponSelect;

    public Transform LevelButton;
    public Transform StartButton;

    private void Start()
    {
        if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughMenuTutorial())
        {
            ForcePlayButton();
        }
    }

    private void Update()
    {

    }

    public void ForcePlayButton()
    {
        DisableAll();
        PlayButton.gameObject.SetActive(true);
        // Pulses to 1.3x and back every 0.5 seconds until ForceLevelStart cancels it.
        LeanTween.scale(LevelButton.gameObject, Vector2.one * 1.3f, 0.5f).setLoopPingPong();

        Constants.EventTutorialString = "Welcome";
        Constants.LogGAEvent(Constants.EventTutorialString);
    }

    public void ForceLevelStart()
    {
        DisableAll();
        LevelStart.gameObject.SetActive(true);
        LeanTween.cancel(LevelButton.gameObject);
        // Cancelling leaves the button at whatever scale the pulse had reached, so its scale is
        // reset by hand.
        LevelButton.localScale = Vector3.one;
        LeanTween.scale(StartButton.gameObject, Vector2.one * 1.3f, 0.5f).setLoopPingPong();
    }

    public void ForceWeaponSwipe()
    {
        StartCoroutine("PlayDelayedAnimation");
    }

    IEnumerator PlayDelayedAnimation()
    {
        yield return new WaitForSeconds(2f);
        WeaponSwipe.gameObject.SetActive(true);
        Sniper3DTutorialPreferenceManager.SetHasBeenThroughStoreTutorial(true);
    }

    /// <summary>
    /// LevelButton and StartButton are not hidden here; only their pulses are started and stopped
    /// by the steps.
    /// </summary>
    public void DisableAll()
    {
        PlayButton.gameObject.SetActive(false);
        LevelStart.gameObject.SetActive(false);
        GunShop.gameObject.SetActive(false);
        WeaponSwipe.gameObject.SetActive(false);
        WeaponBuy.gameObject.SetActive(false);
        WeaponSelect.gameObject.SetActive(false);
    }
}
