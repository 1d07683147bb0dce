using UnityEngine;
using UnityEngine.AI;

public class AdjustNavmeshOffset : MonoBehaviour {

	[SerializeField]
	public float StandingOffset = 0.05f;
	public float SittingOffset = 0.34f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Raises the agent to the sitting offset. setStandOffset puts it back to the standing one.
	/// </summary>
	public void setSitOffset(NavMeshAgent agent)
	{
		agent.baseOffset = SittingOffset;
	}

	public void setStandOffset(NavMeshAgent agent)
	{
		agent.baseOffset  = StandingOffset;
	}
}
