using UnityEngine;
using UnityEngine.AI;

public class AI : MonoBehaviour {
    public Transform target;
    public NavMeshAgent self;
    // Use this for initialization
    void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {
        // Re-targets the agent every frame so it follows a moving target.
        self.destination = target.transform.position;
    }
}
