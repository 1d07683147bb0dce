/*
 * Calls activateObject on EnemyToActivate's ActivationScript whenever a collider tagged Vehicle
 * enters this trigger.
 */
using UnityEngine;

public class EnforceEnemyBehavior : MonoBehaviour
{
    public GameObject EnemyToActivate;

    void Start()
    {

    }

    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        
        if(other.gameObject.tag.Equals("Vehicle"))
        {
            EnemyToActivate.GetComponent<ActivationScript>().activateObject();
        }
    }
}
