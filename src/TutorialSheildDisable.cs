using UnityEngine;

public class TutorialSheildDisable : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other)
	{
        if (other.CompareTag ("PlayerSheild"))
        {
            FindObjectOfType<HudScript> ().ToggleZoom ();
            // Disabling the collider makes this trigger fire once, so zoom toggles only on the
            // first shield contact. The level test below holds only when Selected_Level is 4.
            this.GetComponent<Collider> ().enabled = false;

            // If this is the third level, and if we haven't done the squad memebr change tutorial yet, force it
            if( ( Constants.Selected_Level - 1 == 3 ) &&
                ( !Sniper3DTutorialPreferenceManager.GetHasBeenThroughSquadChangeTutorial() ) )
            {
                FindObjectOfType<Sniper3DGameplayTutorialManager>().ForceSquadMemberChangeButton();
            }
        }
	}
}
