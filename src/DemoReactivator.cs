/*
 * Every TimeDelayToReactivate seconds, starting at once, switches this object and each active
 * descendant off and on, rerunning their enable logic.
 */
using UnityEngine;

public class DemoReactivator : MonoBehaviour
{
    public float TimeDelayToReactivate = 3f;

    private void Start()
    {
        InvokeRepeating("Reactivate", 0f, TimeDelayToReactivate);
    }

    private void Reactivate()
    {
        foreach (Transform child in GetComponentsInChildren<Transform>())
        {
            child.gameObject.SetActive(false);
            child.gameObject.SetActive(true);
        }
    }
}
