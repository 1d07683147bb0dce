/*
 * After the level begins and delay seconds have passed, a living enemy gets its NavMeshAgent speed
 * and, if a target is set, a destination; a dead enemy is left alone.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class Sniper3DSetTargetAfterDelay : MonoBehaviour {
    
	public float delay = 1f;
    public float speed = 3.5f;
    public Transform target;

	IEnumerator Start()
    {
        while (!Constants.BeginPressed)
            yield return null;

        yield return new WaitForSeconds(delay);

		if (GetComponent<EnemyScript> ().IsAlive) {
			NavMeshAgent agent = GetComponent<NavMeshAgent> ();
			agent.speed = speed;

			if (target)
				agent.SetDestination (target.position);
		}
    }
}
