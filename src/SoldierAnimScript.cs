/*
 * Drives an Animator through its integer Anim parameter, starting in the run state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SoldierAnimScript : MonoBehaviour {
	public const int A_RUN=0;
	public const int A_IDLE=1;
	public const int A_FIRE_POSE=2;
	public const int A_FIRE=3;
	public const int A_SITIDLE=4;
	public const int A_DEATHSTANDING=10;
	public const int A_DEATHSITTING=11;

	protected Animator animator;

	protected int lastAnimState;

	void Start () {
		animator=GetComponent<Animator> ();
		animator.SetInteger("Anim",A_RUN);
	}

	public void setAnimState(int state){
		// A sitting death requested while the soldier was last running plays the standing death
		// instead.
		if(state==A_DEATHSITTING && lastAnimState==A_RUN)
			state=A_DEATHSTANDING;
		animator.SetInteger("Anim",state);
		lastAnimState=state;

	}
	void OnEnable()
	{
		// Re-enabling resets the remembered state to running, the same value Start writes.
		lastAnimState = A_RUN;
	}
		// Update is called once per frame
	void Update () {
		
	}
}
