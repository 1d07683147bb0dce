/*
 * Plays the named Animation clip for a gun's fire, stop or reload state, and starts in the stop
 * state on Awake.
 */
using UnityEngine;

public class SpecialGunAnimScript : MonoBehaviour {

	public enum GunState
	{
		Fire,
		Stop,
		Reload
	}

	public Animation anim;
	public string fire_clip_name;
	public string stop_clip_name;
	public string reload_clip_name;
	AnimationClip clip;
	// Use this for initialization
	void Awake () 
	{	
		playAnim (GunState.Stop);
	}

	public void playAnim(GunState state)
	{
		switch(state)
		{
		case GunState.Fire:
			anim.Play(fire_clip_name);
			break;
		case GunState.Stop:
			// A stop clip named "None" means there is no stop clip, so nothing is played.
			if(!stop_clip_name.Equals("None"))
				anim.Play(stop_clip_name);
			break;
		case GunState.Reload:
			anim.Play(reload_clip_name);
			break;
		}	
	}
}
