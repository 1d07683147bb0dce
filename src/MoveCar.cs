using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// A parked car that drives off to its destination on its NavMeshAgent when moveCar is called.
/// </summary>
public class MoveCar : MonoBehaviour
{
	public Transform destination;
	public float speed = 10f;

	/// <summary>
	/// Calling it again while driving only sets the same destination again.
	/// </summary>
	public void moveCar()
	{
		NavMeshAgent agent = GetComponent<NavMeshAgent>();
		if (agent == null || destination == null)
		{
			return;
		}
		agent.enabled = true;
		agent.speed = speed;
		agent.SetDestination(destination.position);
	}
}
