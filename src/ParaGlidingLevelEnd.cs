/*
 * Spawns the Explosion prefab half a unit above each object tagged "enemy" that enters this
 * trigger, then turns this object's collider off 0.5 seconds later.
 */
using UnityEngine;

public class ParaGlidingLevelEnd : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerEnter(Collider collision){
       if (collision.gameObject.tag.Equals("enemy"))
	    {
		    // Until the delayed call runs, every further enemy that enters also explodes and
		    // schedules another call.
		    Invoke("doneColllision" , 0.5f);
		    Instantiate(Explosion, new Vector3(collision.transform.position.x , collision.transform.position.y + 0.5f, collision.transform.position.z), Quaternion.identity);
	    }

    }

    void doneColllision()
    {
        GetComponent<Collider>().enabled = false;
    }

    public GameObject Explosion;
}
