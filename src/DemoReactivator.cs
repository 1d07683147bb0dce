using UnityEngine;

public class DemoReactivator : MonoBehaviour
{
    public float TimeDelayToReactivate = 3f;

    private void Start()
    {
        // Runs at once, then every TimeDelayToReactivate seconds.
        InvokeRepeating("Reactivate", 0f, TimeDelayToReactivate);
    }

    private void Reactivate()
    {
        Transform[] componentsInChildren = GetComponentsInChildren<Transform>();
        foreach (Transform component in componentsInChildren)
        {
            // Toggling each object off and on fires OnDisable/OnEnable, restarting its components.
            component.gameObject.SetActive(false);
            component.gameObject.SetActive(true);
        }
    }
}
