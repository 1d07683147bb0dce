using UnityEngine;

/// <summary>
/// On an enemy that waits for a trigger (EnforceEnemyBehavior): activateObject switches on its
/// objects and behaviours.
/// </summary>
public class ActivationScript : MonoBehaviour
{
	public GameObject[] objectsToActivate;
	public Behaviour[] behavioursToEnable;

	public void activateObject()
	{
		foreach (GameObject g in objectsToActivate)
		{
			g.SetActive(true);
		}
		foreach (Behaviour b in behavioursToEnable)
		{
			b.enabled = true;
		}
	}
}
