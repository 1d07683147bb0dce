/*
 * Plays the attached car animation once, slowed to 0.3 speed, on the first frame
 * Constants.BeginPressed is true. isAnimationPlayed stops it from restarting on later frames.
 */
using UnityEngine;

public class PoliceManActivator : MonoBehaviour {

	
	public float skidTime = 2f;
	public AudioSource _skidSound;
	public GameObject _policeManToActivateOnAnimationEnd;

	bool isAnimationPlayed =false;
	void Start () {
		
	}
	
	void Update () {
		if (Constants.BeginPressed == true && isAnimationPlayed == false) {
			isAnimationPlayed = true;
            GetComponent<Animation>()["CarAnimation"].speed = 0.3f;
            GetComponent<Animation>().Play();
		}
		
	}


	/// <summary>
	/// Nothing in this class calls this method, so it runs only when invoked from elsewhere. It
	/// enables the configured object.
	/// </summary>
	void ActivatePoliceMan()
	{
		_policeManToActivateOnAnimationEnd.SetActive (true);
	}

	//police car making a brake sound
	void PolicCarBrakeSound(){
		// StopSkidSound is scheduled by its string name skidTime seconds later, so renaming that
		// method silently breaks the stop.
		_skidSound.Play();
		Invoke ("StopSkidSound",skidTime);
	}

	void StopSkidSound(){
		_skidSound.Stop ();
	}



}
