/*
 * Gives scripts a lazily found, scene-surviving EnvironmentLoadingManager that holds a reference
 * to an EnvironmentManager.
 */
using UnityEngine;

public class EnvironmentLoadingManager : MonoBehaviour
{
	public  EnvironmentManager _Environment;
	static public EnvironmentLoadingManager _INSTANCE;
    public static EnvironmentLoadingManager GetInstance()
    {
        // The first call scans the scene; later calls reuse the cached instance until that object
        // is destroyed.
        if (_INSTANCE == null)
        {
            _INSTANCE = (EnvironmentLoadingManager)FindObjectOfType(typeof(EnvironmentLoadingManager));
        }
        return _INSTANCE;
    }
    void Start()
    {
		DontDestroyOnLoad (gameObject);
    }
    void Update()
    {
	
    }
}
