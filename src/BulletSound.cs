using UnityEngine;

public class BulletSound : MonoBehaviour {

	public AudioSource			_bulletSound;
	public float				_multiplier = 1.0f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Pitch tracks time scale: at timeScale 0.5, pitch is half of _multiplier.
		_bulletSound.pitch = (_multiplier * Time.timeScale);
	}

	void OnDisable()
	{
		_bulletSound.Stop();
	}
}
