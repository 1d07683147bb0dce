/*
 * Maps a waypoint's arrival transition to the integer the Animator reads from its State parameter.
 * setMovementAnim is static and takes the Animator as an argument, so callers need no SetAnimation
 * instance.
 */
using UnityEngine;

public class SetAnimation : MonoBehaviour {
	// Animator "State" values: the male run (7) and the death (41) the other character scripts set.
	public enum Anim { NAV_SPRINT_FRONT = 7, DEATH_1 = 41 }

	/// <summary>
	/// Every branch tests the same field, so at most one SetInteger runs. A Transition value
	/// outside the thirteen handled here leaves State as it was, and a null NextPoint throws.
	/// </summary>
	public static void setMovementAnim(Animator animator, Point NextPoint){
		// MALEWALK sets 2, while MALERUN sets 7, the value Anim.NAV_SPRINT_FRONT names.
		if(NextPoint.ArrivePointAnim==Point.Transition.MALEWALK){
			animator.SetInteger("State",2);
		}
		if(NextPoint.ArrivePointAnim==Point.Transition.MALERUN){
			animator.SetInteger("State",7);
		}
		if(NextPoint.ArrivePointAnim==Point.Transition.FEMALEWALK){
			animator.SetInteger("State",35);
		}
		if(NextPoint.ArrivePointAnim==Point.Transition.FEMALERUN){
			animator.SetInteger("State",34);
		}
		if(NextPoint.ArrivePointAnim==Point.Transition.FREAKOUT){
			animator.SetInteger("State",19);
		}
		if(NextPoint.ArrivePointAnim==Point.Transition.BriefCaseWalk ){
			animator.SetInteger("State",33);
		}
		if(NextPoint.ArrivePointAnim==Point.Transition.CAUTIOUSWALK){
			animator.SetInteger("State",3);
		}
		if(NextPoint.ArrivePointAnim==Point.Transition.CLIMBING){
			animator.SetInteger("State",5);
		}
		if(NextPoint.ArrivePointAnim==Point.Transition.DRAGBODY){
			animator.SetInteger("State",46);
		}
		if(NextPoint.ArrivePointAnim==Point.Transition.FATMANWALK){
			animator.SetInteger("State",47);
		}
		if(NextPoint.ArrivePointAnim==Point.Transition.THIEFWALK){
			animator.SetInteger("State",53);
		}
		if(NextPoint.ArrivePointAnim==Point.Transition.WALKONROPE){
			animator.SetInteger("State",55);
		}
		if(NextPoint.ArrivePointAnim==Point.Transition.SNEAK){
			animator.SetInteger("State",6);
		}
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
