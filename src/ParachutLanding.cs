/*
 * Acts as a landing trigger for parachuting enemies. When one that is still under gravity enters,
 * its fall is stopped and its NavMeshAgent is turned back on. Dead ones play the death animation.
 * Living ones go idle, lose their parachute model, get PrisonerBehaviour back and panic one second
 * later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class ParachutLanding : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{

	}
	
	// Update is called once per frame
	void Update()
	{
		
	}

    private void OnTriggerEnter(Collider Other)
    {
        Rigidbody _Rigidbody = Other.gameObject.GetComponentInParent<Rigidbody>();

        // useGravity marks an enemy that is still falling; it is cleared below, so a second entry
        // by the same enemy is ignored.
        if (Other.CompareTag("enemy") && _Rigidbody.useGravity)
        {
            _Rigidbody.drag = 0;
            // Making the body kinematic stops physics from moving it, which leaves movement to the
            // NavMeshAgent enabled next.
            _Rigidbody.isKinematic = true;
            _Rigidbody.useGravity = false;

            Other.gameObject.GetComponent<NavMeshAgent>().enabled = true;
            var hp = Other.GetComponent<DamageManager>().hp;
            if (hp <= 0)
            {
                Other.gameObject.GetComponent<ModelAnimatorScript>().playAnim(ANIMATIONSTATES.Infantry.DEATH);
            }
            else
            {
                Other.gameObject.GetComponent<ModelAnimatorScript>().is_play_default_anim = false;
                Other.gameObject.GetComponent<ModelAnimatorScript>().playAnim(ANIMATIONSTATES.Infantry.IDLE);

                if (Other.gameObject.GetComponentInChildren<ParachutModel>())
                {
                    Other.gameObject.GetComponentInChildren<ParachutModel>().gameObject.SetActive(false);
                }

                Other.gameObject.GetComponent<PrisonerBehaviour>().enabled = true;
                Other.GetComponent<EnemyScript>().dontPlayDeathAnimation = false;
                StartCoroutine(MakePanic(Other.gameObject.GetComponent<PrisonerBehaviour>()));
            }
        }
    }

    IEnumerator MakePanic(PrisonerBehaviour pB)
    {
        yield return new WaitForSeconds(1f);
        pB.Panic();
    }
}
