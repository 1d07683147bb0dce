using UnityEngine;

public class Running : MonoBehaviour {

	public AudioSource Zfootstep;
	public AudioClip footstep;

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// PlayOneShot layers the clip over whatever Zfootstep is already playing, so rapid calls
	/// overlap rather than cut each other off.
	/// </summary>
	public void ZombieRun(){
		Zfootstep.PlayOneShot(footstep);
	}

}
