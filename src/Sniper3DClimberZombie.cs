/*
 * Drives an enemy that climbs a wall, crosses onto a roof and walks to its target. Start waits for
 * BeginPressed and behaviourStartDelay, then tweens the enemy up climbHeight in
 * climbHeight/climbSpeed seconds (10/2 = 5 by default). ReachedTop shifts it onto the roof and
 * starts behaviour, which walks to the target and strikes it. Start keeps waiting through all of
 * this and cancels every tween once the enemy is dead and DontPause is off.
 */
using UnityEngine;
using System.Collections;

public class Sniper3DClimberZombie : MonoBehaviour
{
	public float climbHeight = 10;
	public float climbSpeed = 2;

	Vector3 startPos;
	ModelAnimatorScript anim;

	bool isClimbing;

	IEnumerator Start()
	{
		EnemyScript e = GetComponent<EnemyScript>();
		
		while(!Constants.BeginPressed)
		{
			yield return null;
		}
		yield return new WaitForSeconds(e.behaviourStartDelay);


		anim = GetComponent<ModelAnimatorScript>();
		anim.getAnimator.Play("Climb");
		startPos = transform.position;

		LeanTween.moveLocalY(gameObject, transform.localPosition.y + climbHeight, climbHeight/climbSpeed)
			.setEase(LeanTweenType.linear)
			.setOnComplete(ReachedTop);

		isClimbing = true;
		while(e.IsAlive || Constants.DontPause)
		{
			yield return null;
		}
		
		LeanTween.cancel(gameObject);
		
		
		// Only a death during the climb sends the body back to its start position, over 1.3
		// seconds.
		if(isClimbing)
			LeanTween.move(gameObject, startPos, 1.3f );
		
	}
	
	void ReachedTop()
	{
		anim.getAnimator.CrossFade("WallToRoof", 1);
		isClimbing = false;
		((CapsuleCollider)GetComponent<Collider>()).center = new Vector3(0, 0.53f, -0.01f);

		LeanTween.moveLocal(gameObject, new Vector3(transform.localPosition.x + (-1.31102f),
		                                            transform.localPosition.y + (1.51858f),
		                                            transform.localPosition.z + (-2.1819f)), 2)
			.setOnComplete(StartMovingToTarget)
			.setEase(LeanTweenType.linear);
	}


	void StartMovingToTarget()
	{
		StartCoroutine("behaviour");
	}


	IEnumerator behaviour()
	{
		EnemyScript e = GetComponent<EnemyScript>();

		Vector3 tp = e.target.transform.position;
		transform.LookAt(new Vector3(tp.x, transform.position.y, tp.z));
		anim.playAnim(ANIMSTATES.Infantry.WALKING);

		// The walk time uses the full 3D distance at climbSpeed, so 8 units at a speed of 2 give 4
		// seconds, while y snaps to the target height in 0.25 seconds.
		float travelTime = Vector3.Distance(transform.position, e.target.transform.position)/climbSpeed;
		
		LeanTween.moveX(gameObject, tp.x, travelTime).setEase(LeanTweenType.linear);
		LeanTween.moveZ(gameObject, tp.z, travelTime).setEase(LeanTweenType.linear);
		
		LeanTween.moveY(gameObject, tp.y, 0.25f).setEase(LeanTweenType.linear);
		
		while(e.IsAlive)
		{
			if(Vector3.Distance(transform.position, e.target.transform.position) <= e.targetDistanceThreshold)
			{
				LeanTween.cancel(gameObject);

				anim.playAnim(ANIMSTATES.Infantry.IDLE);
				EnemyScript enemy = e.target.GetComponent<EnemyScript>();
				
				if(enemy != null && enemy.IsAlive)
				{
					// Damage of 1000 is dealt only to a target that has a living EnemyScript.
					enemy.setDamage(1000, e.target.transform.position, false);
				}
				
				GetComponent<EnemyScript>().OnStaticTargetReachedLocal();
				break;
			}
			yield return null;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
