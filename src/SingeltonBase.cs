/*
 * Gives each component type T one shared instance: Instance finds an existing one or creates it on
 * a hidden GameObject on demand, and Awake keeps the first to register and destroys later
 * duplicates' whole GameObjects.
 */
using UnityEngine;

public class SingeltonBase<T> : MonoBehaviour where T: Component
{
	private static T _instance;
	public static T Instance
	{
		get
		{
			if (_instance==null)
			{
				_instance = FindObjectOfType(typeof(T)) as T;
				if (_instance == null) 
				{
					GameObject obj = new GameObject ();
					obj.hideFlags = HideFlags.HideAndDontSave;
					_instance = obj.AddComponent(typeof(T)) as T;
				}
			}
			return _instance;
		}
	}
	
	public virtual void Awake()
	{
		DontDestroyOnLoad (gameObject);
		
		if (_instance==null)
		{
			_instance = this as T;
		}
		else if (_instance != this)
		{
			Destroy(gameObject);
		}
	}
}
