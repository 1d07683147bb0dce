/*
 * Moves state between a SquadMemberData holder and this player. InitializeSquadMember copies the
 * stored camera position, angles, id and health into the child MouseLook. SaveSquadMemberData
 * writes the MouseLook pose and the PlayerScript health back into the holder.
 */
using UnityEngine;

public class SquadMemberInitializer : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void InitializeSquadMember(SquadMemberData squadMember)
    {
        GetComponentInChildren<MouseLook>().transform.position = squadMember.mainCameraTransform.position + new Vector3(0f, 0f, 0f);
        GetComponentInChildren<MouseLook>().transform.eulerAngles = squadMember.mainCameraTransform.eulerAngles + new Vector3(0f, 0f, 0f);
        // The health passed here is the stored value, which SaveSquadMemberData refreshes from
        // PlayerScript.
        GetComponentInChildren<MouseLook>().updateGunAndSquadMember(squadMember.SquadMemberId, squadMember.currentHealth);
    }
    public void SaveSquadMemberData(ref SquadMemberData squadMember)
    {
        squadMember.mainCameraTransform.position = GetComponentInChildren<MouseLook>().transform.position +new Vector3(0f, 0f, 0f);
        squadMember.mainCameraTransform.eulerAngles = GetComponentInChildren<MouseLook>().transform.eulerAngles + new Vector3(0f, 0f, 0f);
        squadMember.currentHealth = GetComponent<PlayerScript>().playerCurrentHealth;
    }
}
