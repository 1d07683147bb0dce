/*
 * Keeps this object alive across scene loads from its first Start onward.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour
{
    private void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    private void Update()
    {
    }
}
