using UnityEngine;
using System.Collections;

public class SquadMemberData : MonoBehaviour {
    public Transform mainCameraTransform;
    public SquadMembersStats.SquadMember SquadMemberId;
    public float currentHealth;
    // Use this for initialization
    IEnumerator Start () {
        // Waits so SquadMembersStats.Start can run and set its instance first. Before that,
        // getInstance returns null.
        yield return new WaitForSeconds(0.2f);

        currentHealth = SquadMembersStats.getInstance().getSquadMembersHealth(SquadMemberId);
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
