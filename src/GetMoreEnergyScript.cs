/*
 * Runs the energy refill panel. It registers its tween component with MainMenuManager and shows
 * whether energy is full. On a refill press it plays a rewarded video through SDK, and that
 * video's success callback fills energy, updates the top bar, plays a sound and closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class GetMoreEnergyScript : MonoBehaviour
{
    public AudioSource energyRefillSound;

    public Text energy_req;

    public GameObject EnergyFilledText, EnergyNotFilledText;
    
    public bool canRefill;
    
    // Use this for initialization
    void Start()
    {
        // Hands this object's AnimateTweenUsingPositionArray to MainMenuManager as its Energy
        // panel.
        SingeltonBase<MainMenuManager>.Instance.Energy = GetComponent<AnimateTweenUsingPositionArray>();
    }

    // Update is called once per frame
    void Update()
    {      
    }

    public void OnCancel()
    {
        SingeltonBase<MainMenuManager>.Instance.OnBackButtonPressed();
    }

    public void SetEnergyText()
    {
        if (EnergyManager.IsEnergyFull())
        {
            EnergyNotFilledText.SetActive(false);
            EnergyFilledText.SetActive(true);
        }
        else
        {
            EnergyNotFilledText.SetActive(true);
            EnergyFilledText.SetActive(false);
        }
    }

    public void OnEnergyRefillPressed()
    {
        // At a percentage of 1 or more the panel closes without a video. Otherwise the first
        // callback refills energy after the video, and the second callback does nothing, leaving
        // the panel open.
        if (EnergyManager.EnergyPercentage < 1)
        {
            canRefill = true;

            if (canRefill)
            {
                if (canRefill)
                {
                    // open advertisement window
                    SDK.GetInstence().ShowADVideo(() =>
                    {
                        EnergyManager.FillEnergy();
                        TopBarScript.Instance.SetEnergyInTopBar(EnergyManager.EnergyPercentage);

                        // The sound is optional and is skipped when unassigned.
                        if (energyRefillSound)
                            energyRefillSound.Play();

                        OnCancel();
                    }, () =>
                    {
                    });
                    Debug.Log("看视频chongneng");
                }
            }
        }
        else
        {
            OnCancel();
        }
    }
}
