/*
 * After Begin, loops the bully animation for BullyTime seconds. Then, if the PrisonerBehaviour's
 * enemyTarget has an Animator, it sets state 14, kills the target two seconds later, and a second
 * after that re-enables PrisonerBehaviour and disables itself.
 */
using UnityEngine;
using System.Collections;

public class BullyBehavior : MonoBehaviour {

	Animator anim;
	public float BullyTime=6f;
	float BullyTimeCounter;

	Animator TargetAnimator;

	PrisonerBehaviour prisonerScript;

	bool ExecutedOnce;

	// Use this for initialization
	IEnumerator Start () {
		anim = GetComponentInChildren<Animator>();
		prisonerScript = GetComponent<PrisonerBehaviour>();

		if(prisonerScript.enemyTarget!=null){
			TargetAnimator=prisonerScript.enemyTarget.GetComponentInChildren<Animator>();
		}
		while(!Constants.BeginPressed){
			yield return new WaitForSeconds(0.1f);
		}

		StartCoroutine("StartBullyBehavior");
	}

	// Update is called once per frame
	void Update () {
		if(!Constants.BeginPressed){
			return;
		}
		BullyTimeCounter+=Time.deltaTime;
		// ExecutedOnce makes this run once; with the default 6, it fires on the first frame after
		// 6 seconds.
		if(BullyTimeCounter>BullyTime && !ExecutedOnce){
			StopCoroutine("StartBullyBehavior");
			ExecutedOnce=true;
			if(TargetAnimator){
				anim.SetInteger("State",14);
				Invoke("delayedDeath",2);
				Invoke("DelayedBehavior",3);
			}
		}
	}

	void delayedDeath(){
		// Disabling the target's PrisonerBehaviour first stops it from overriding the death state.
		prisonerScript.enemyTarget.GetComponent<PrisonerBehaviour>().enabled=false;
		TargetAnimator.SetInteger("State",41);
	}

	void DelayedBehavior(){
		prisonerScript.enabled=true;
		enabled=false;
	}

	IEnumerator StartBullyBehavior(){
		// Sets State 17 again every 5 seconds until Update stops the coroutine.
		while(BullyTimeCounter<=BullyTime){
			anim.SetInteger("State",17);
			yield return new WaitForSeconds(5);
		}
	}
}
