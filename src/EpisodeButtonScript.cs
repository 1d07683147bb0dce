/*
 * At start, greys out a button whose unlock level is above the player's stored XP level: it
 * disables the collider so the button can't be clicked, labels it and shows a lock sprite.
 */
using UnityEngine;

public class EpisodeButtonScript : MonoBehaviour
{

    public TextMesh text;
    public int unlockLevel = 5;
    public GameObject lockSprite;
    // Use this for initialization
    void Start()
    {
        if (PreferenceManager.getXP_LEVEL() < unlockLevel)
        {
            this.GetComponent<Collider>().enabled = false;
            text.text = "UNLOCK " + "AT LEVEL " + unlockLevel;
            lockSprite.SetActive(true);
        }
    }
}
