using UnityEngine;

public class HireSquadTutorial : MonoBehaviour {

    public Transform Welcome;    
    public Transform TapSquadChar;
    public Transform SelectSquadMember;
    public Transform selectScreenCancelButton;
    public GameObject HandAnimation;
    public Transform PlayPanel;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Unlike the other steps, this one shows whether or not the hire-squad tutorial is done.
    /// </summary>
    public void enforceWelcomeDialogue()
    {
        DisableAll();
        Welcome.gameObject.SetActive(true);
    }

    public void enforceSquadClick()
    {
        // Once the hire-squad tutorial is done, this step and those below do nothing.
        if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughStoreTutorialHireSquad())
        {
            DisableAll();
            TapSquadChar.gameObject.SetActive(true);
            HandAnimation.SetActive(true);
        }
        
    }

    public void EnforceSquadMemberSelection()
    {
        if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughStoreTutorialHireSquad())
        {
            DisableAll();
            SelectSquadMember.gameObject.SetActive(true);
            // Hides cancel so selection can't be left mid-tutorial; the hand tweens over 1 s to
            // local coordinates.
            selectScreenCancelButton.gameObject.SetActive(false);
            LeanTween.moveLocal(HandAnimation, new Vector3(176.2f, 85.94f, -3f), 1);
        }
    }

    public void enforcePlay()
    {
        if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughStoreTutorialHireSquad())
        {
            DisableAll();
            LeanTween.moveLocal(HandAnimation, new Vector3(188.1f, 56.6f, -15f), 1);
            PlayPanel.gameObject.SetActive(true);
            Sniper3DTutorialPreferenceManager.SetHasBeenThroughStoreTutorialHireSquad(true);
            // Needs a MainMenuManager in the scene; it closes the squad selection screen.
            FindObjectOfType<MainMenuManager>().OnSquadCharacterCancel();
        }
    }


    /// <summary>
    /// HandAnimation and the cancel button are left as they are, so the hand stays visible between
    /// steps.
    /// </summary>
    public void DisableAll()
    {
        Welcome.gameObject.SetActive(false);
        TapSquadChar.gameObject.SetActive(false);
        SelectSquadMember.gameObject.SetActive(false);
        PlayPanel.gameObject.SetActive(false);
    }
}
