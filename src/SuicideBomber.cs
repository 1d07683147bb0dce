/*
 * Chases Target with the NavMeshAgent every frame while the agent is enabled, and explodes once it
 * is within minDistanceToExplode.
 */
using UnityEngine;
using UnityEngine.AI;

public class SuicideBomber : MonoBehaviour {

    public GameObject Explosion;

    public float minDistanceToExplode;
    private float _distWithTarget;

    public GameObject Target;
    public bool hasExploded;

    NavMeshAgent nMA;
	// Use this for initialization
	void Start () {
        nMA = GetComponent<NavMeshAgent>();
	}
	
	// Update is called once per frame
	void Update () {

        if (nMA.enabled)
        { nMA.SetDestination(Target.transform.position); }

        

        // hasExploded lets this fire only once: it spawns Explosion and deals 999 damage to this
        // enemy and to the first PlayerScript found.
        if (!hasExploded && Vector3.Distance(transform.position, Target.transform.position) < minDistanceToExplode)
        {
            hasExploded = true;
            Instantiate(Explosion, transform.position, Quaternion.identity);

            GetComponent<EnemyScript>().setDamage(999f, transform.position, false);
            FindObjectOfType<PlayerScript>().setDamage(999f);
            
        }
		
	}
}
