using UnityEngine;

/// <summary>
/// Store tutorial for buying a gun, its steps called by NewStoreScript: welcome, choose a gun,
/// buy it, equip it, confirm, then play. Each step shows only its own hand or dialog. The steps
/// after the welcome do nothing once the tutorial is saved as done, which the play step does.
/// </summary>
public class GunBuyStoreTutorial : MonoBehaviour
{
    public Transform Welcome;
    public Transform GunSelection;
    public Transform GunBuy;
    public Transform GunEquip;
    public Transform GunBuyConfirmation;
    public Transform PlayPanel;
    /// <summary>
    /// Start button of the first episode's level, pulsed in the play step; pressing Play stops
    /// the pulse (Sniper3DLevelManager).
    /// </summary>
    public Transform StartButtonEp1;

    public void enforceWelcomeDialogue()
    {
        DisableAll();
        Welcome.gameObject.SetActive(true);
    }

    public void EnforceGunSelection()
    {
        ShowStep(GunSelection);
    }

    public void EnforceGunBuy()
    {
        ShowStep(GunBuy);
    }

    public void EnforceGunEquip()
    {
        ShowStep(GunEquip);
    }

    public void EnforceGunBuyConfirmation()
    {
        ShowStep(GunBuyConfirmation);
    }

    public void enforcePlay()
    {
        if (ShowStep(PlayPanel))
        {
            LeanTween.scale(StartButtonEp1.gameObject, Vector2.one * 1.3f, 0.5f).setLoopPingPong();
            Sniper3DTutorialPreferenceManager.SetHasBeenThroughStoreTutorialBuyGun(true);
        }
    }

    bool ShowStep(Transform step)
    {
        if (Sniper3DTutorialPreferenceManager.GetHasBeenThroughStoreTutorialBuyGun())
        {
            return false;
        }
        DisableAll();
        step.gameObject.SetActive(true);
        return true;
    }

    public void DisableAll()
    {
        Welcome.gameObject.SetActive(false);
        GunSelection.gameObject.SetActive(false);
        GunBuy.gameObject.SetActive(false);
        GunEquip.gameObject.SetActive(false);
        GunBuyConfirmation.gameObject.SetActive(false);
        PlayPanel.gameObject.SetActive(false);
    }
}
