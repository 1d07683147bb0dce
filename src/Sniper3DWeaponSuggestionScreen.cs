/*
 * On menu start, when the suggestion flag is set, offers the first locked gun from a fixed
 * candidate list. Menu input is blocked while the screen is shown, and checkout opens the chosen
 * gun in the store.
 */
using UnityEngine;


public class Sniper3DWeaponSuggestionScreen : MonoBehaviour
{
    public NewStoreScript store;
    public Transform WeaponScroll;

    /// <summary>
    /// Candidate ids in priority order, checked through getIsGunUnLocked with id + 1. If guns 1 to
    /// 4 are unlocked and gun 13 is not, Show picks id 12.
    /// </summary>
    int[] suggestionIDs = { 0, 1, 2, 3, 12, 13, 14, 15 };
    int idTOShow = -1;

    public MainMenuManager menu;
    void Awake()
    {
        // Awake runs before Start, so a pending promo weapon clears the flag in time to keep Show
        // from running.
        if (Constants.shouldShowPromoWeapon)
        {
            Constants.shoulShowSuggestionScreen = false;
        }
    }
    // Use this for initialization
    void Start()
    {
        menu = FindObjectOfType<MainMenuManager>();
        if (Constants.shoulShowSuggestionScreen)
            Show();
    }

    public void Show()
    {
        // Cleared first, so the screen is offered once per setting of the flag even when no
        // candidate is left to suggest.
        Constants.shoulShowSuggestionScreen = false;
        for (int i = 0; i < suggestionIDs.Length; i++)
        {
            if (!Constants.getIsGunUnLocked(suggestionIDs[i] + 1))
            {
                idTOShow = suggestionIDs[i];
                break;
            }
        }
        // If every candidate is already unlocked, the screen stays hidden and menu input stays on.
        if (idTOShow < 0)
            return;
        menu.SetIgnoreInput(true);
        GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(0);
    }

    void CheckoutButtonPressed()
    {
        menu.SetIgnoreInput(false);
        if (idTOShow < 0)
            return;
        // Ids above 3 also move WeaponScroll to a fixed x before the store opens that gun.
        if (idTOShow > 3)
            WeaponScroll.localPosition = new Vector3(-793, WeaponScroll.localPosition.y, WeaponScroll.localPosition.z);
        store.OnMachineGun(idTOShow);
        CancelPressed();
    }

    void CancelPressed()
    {
        menu.SetIgnoreInput(false);
        GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(1);
    }
}
