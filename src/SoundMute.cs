/*
 * Mutes every AudioSource in the scene while this component is enabled and unmutes the same ones
 * when it is disabled.
 */
using UnityEngine;

public class SoundMute : MonoBehaviour {

    private AudioSource[] _sounds;

	// Use this for initialization
	void Start () 
    {	
	}

    void OnEnable()
    {
        // Only sources that exist at enable time are captured, so ones created later stay audible.
        _sounds = (AudioSource[])FindObjectsOfType(typeof(AudioSource));
        foreach (AudioSource s in _sounds)
        {
            if (s != null)
                s.mute = true;
        }
    }
	void OnDisable()
    {
        foreach (AudioSource s in _sounds)
        {
            if (s)
            s.mute = false;
        }
    }
	// Update is called once per frame
	void Update () {
	
	}


}
