using UnityEngine;

public class HealthController : MonoBehaviour
{

    float Health = 100;
    Animator anim;

	// Use this for initialization
	void Start ()
    {
        anim = GetComponentInChildren<Animator>();
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void DamageHealth(float damage)
    {
        Health -= damage;
        Debug.Log(Health);
        // At zero or below, the animator State is set to 41 and the sphere collider is turned off.
        if(Health <= 0)
        {
            anim.SetInteger("State", 41);
            GetComponent<SphereCollider>().enabled = false;
        }
    }

}
