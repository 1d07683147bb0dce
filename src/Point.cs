/*
 * Holds the settings for one character waypoint: the animation to play while standing here, how
 * many seconds to stay, and the movement animation used to arrive. Its Unity callbacks are empty,
 * so these fields only matter to components that read or set them, such as PointDynamicBehaviour,
 * which rewrites PlayAnimation.
 */
using UnityEngine;

public class Point : MonoBehaviour {
	
	
	public enum Anim  {IDLE,ARGUE,ANGRYMODE,WAVE,POINT,TALK,SHRUG,HEADBUTT,PUNCHUPPERCUT,SNACHPURSE,HITPUNCHKICK,STAB,HITTOFACE,HITREACTION,DEATH,HOSTAGE,DUCK,CONVERSATION,
        SCARED, GolfShot,SIT,DANCE,
        DUCKDUEFEAR,HOSTAGEREACTION,
        AIM,SHOOT, HandShake, BriefCasePick, BOMBPLANT,CHECKMAKEUP, TAKECOVER,HIDE, KISS,TAKELIFT, LOOKAROUND, IDLEWITHGUN,PUTBRIEFCASE, LOCKPICK,
        DEADBODY, FEMALEAIM, IDLELOOKAROUND, HandsBehindHeadHostage,
        ZOMBIEEATING,ZOMBIESCREAM,CRAWLING
    };

	public enum Transition {MALEWALK,MALERUN,FEMALEWALK,FEMALERUN,FREAKOUT,CAUTIOUSWALK,CLIMBING,SNEAK, BriefCaseWalk,DRAGBODY ,FATMANWALK,THIEFWALK,WALKONROPE };

	/// <summary>
	/// Time to remain at this point, in seconds, defaulting to 3.
	/// </summary>
	public float stayTime = 3;
    
    public Anim PlayAnimation;

    public Transition ArrivePointAnim;				

	void Start () {
		
	}
	
	void Update () {
		
		
		
	}
	void OnDrawGizmos()
	{

	}
}
