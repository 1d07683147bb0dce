/*
 * When a collider with PrisonerBehaviour enters this trigger, and both that prisoner is a boss and
 * the type is Aim, sets the Animator "State" integer on its child Animator.
 */
using UnityEngine;

public class TriggerBehavior : MonoBehaviour {
    
    BehaviorType _BehaviorType;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerEnter(Collider other)
    {
        PrisonerBehaviour PB = other.GetComponent<PrisonerBehaviour>();

        // Colliders with no PrisonerBehaviour are ignored before any animator lookup.
        if (!PB)
            return;
                
        if (other.GetComponent<PrisonerBehaviour>().IsBoss && _BehaviorType == BehaviorType.Aim) {
            Animator animatorInstance = other.GetComponentInChildren<Animator>();

            animatorInstance.SetInteger("State", 61);
        }
    }
    


    public enum BehaviorType {
        Aim,
    }
}
