/*
 * Walks the agent along the Point children of panicPathGO. Once within 5 units of the current
 * point, it advances and sets the agent's destination to the next point by moving the panic marker
 * there. Start must run before startPanicPathBehaviour, since Start collects the points, the
 * marker and the agent.
 */
using UnityEngine;
using System.Collections;

public class UsePanicPath : MonoBehaviour {

    public GameObject panicPathGO;
    private float distThreshold = 5.0f;

    private Point[] panicPath;

    private GameObject panicGO;
    private UnityEngine.AI.NavMeshAgent agent;
    // Use this for initialization
    void Start () {
        panicPath = panicPathGO.GetComponentsInChildren<Point>();

        panicGO = GetComponent<PrisonerBehaviour>().PanicPoint.gameObject;

        agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void startPanicPathBehaviour() {
        StartCoroutine("panicPathBehaviour");
    }

    /// <summary>
    /// index persists between runs, so a restarted coroutine resumes from the last point reached.
    /// Points within 5 units of each other are passed in the same frame without yielding.
    /// </summary>
    private int index = 0;
    IEnumerator panicPathBehaviour() {
        while(index<panicPath.Length) {
            if (Vector3.Distance(transform.position, panicPath[index].transform.position) > distThreshold) {
                Debug.Log(Vector3.Distance(transform.position, panicPath[index].transform.position));
                yield return new WaitForEndOfFrame();
            } else {
                index++;
                if (index >= panicPath.Length)
                    yield break;
                panicGO.transform.position = panicPath[index].transform.position;
                agent.SetDestination(panicGO.transform.position) ;           
            }
        }
    }
}
