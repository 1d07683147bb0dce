/*
 * Schedules this object's destruction secondsToDestroy seconds after it starts.
 */
using UnityEngine;

public class destroyAfter : MonoBehaviour
{
    public float secondsToDestroy;

    private void Start()
    {
        Destroy(gameObject, secondsToDestroy);
    }

    private void Update()
    {
    }
}
