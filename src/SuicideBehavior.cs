using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class SuicideBehavior : MonoBehaviour {

	public GameObject Explosion;
	public string TargetTag="SuicideTarget";

	GameObject Target;
	NavMeshAgent agent;
	EnemyScript enemyScript;
	Animator animator;

	bool check=false;
	bool DiedWithBlast=false;

	// The distance from the target at which the enemy will explode
	float distanceThreshold = 5.0f;

	/// <summary>
	/// Handler for the static DamageManager.OnEnemyKilled event. It plays the death animation only
	/// after this enemy has reached its target and blown up.
	/// </summary>
	void onDeath()
    {
		if (DiedWithBlast)
		{
			playDeathAnimation();
		}
	}

	void playDeathAnimation()
    {

        Animator animator = GetComponentInChildren<Animator>();

		if (animator)
		{
			animator.SetInteger("State", (int)SetAnimation.Anim.DEATH_1);
		}
	}

	void PlayANimWithDelay()
    {
        GetComponent<EnemyScript>().playDeathAnimation();
    }

	void OnEnable()
	{
		// Subscribe on enable and unsubscribe on disable, so a disabled or destroyed enemy is
		// dropped from the static event.
		DamageManager.OnEnemyKilled += onDeath;
	}

	void OnDisable()
	{
		DamageManager.OnEnemyKilled -= onDeath;
	}

	// Use this for initialization
	IEnumerator Start () {

		Target = GameObject.FindGameObjectWithTag(TargetTag);

		agent = GetComponent<NavMeshAgent>();
		enemyScript = GetComponent<EnemyScript>();
		animator = GetComponentInChildren<Animator>();

		// Wait until the game has begun
		while (!Constants.BeginPressed)
		{
			// Polls every 0.1 s. The component lookups above have already run by the time the game
			// begins.
			yield return new WaitForSeconds(0.1f);
		}

		// if we have a nav mesh agent attached
		if (agent && Target)
		{
			// Get target component to obtain enum type
			Point target = Target.GetComponent<Point>();

			// Set Animation State
			animator.SetInteger("State", (int)SetAnimation.Anim.NAV_SPRINT_FRONT);

			// Set the animation based on the enum type
			SetAnimation.setMovementAnim(animator, target);

			// Set the target position
			agent.SetDestination(Target.transform.position);
		}
		// Start the coroutine that checks if the target has been within sufficient distance to trigger the blast
		if (Target)
			StartCoroutine("BlowUpWhenTargetReached");
	}

	private void Update()
	{
	}

	// Waits until the target has been within sufficient distance to blow up
	IEnumerator BlowUpWhenTargetReached()
	{
		// While the distance between the agent and the target is greater than the threshold
		while (Vector3.Distance(transform.position, Target.transform.position) > distanceThreshold)
		{
			Debug.Log(Vector3.Distance(transform.position, Target.transform.position));
			yield return new WaitForSeconds(0.1f);
		}

		// Set before the explosion spawns, so any OnEnemyKilled event raised afterwards plays this
		// enemy's death animation.
		DiedWithBlast = true;
		check = true;
		
		Target.transform.parent = null;

		
		Instantiate(Explosion, transform.position, Quaternion.identity);

		// The game ends here only when a Sniper3DEnemyHandler exists in the scene.
		if (FindObjectOfType<Sniper3DEnemyHandler>()){
			FindObjectOfType<Sniper3DEnemyHandler>().GameOverExternalInterface();
		}

		
	}
}
