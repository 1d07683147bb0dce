/*
 * Plays a timed intro cutscene when PreferenceManager reports zero plays and it has not run yet in
 * this process. Afterwards it swaps the environment out for the loading-scene objects; on any
 * other run it makes that swap at once. The cutscene is a coroutine that switches cameras, plays
 * sounds and animations, and spawns a blood splat at fixed delays.
 */
using UnityEngine;
using System.Collections;

public class IntroCinematics : MonoBehaviour {

	public GameObject zombieCam;
	public GameObject CivilianCam;
	
	public Animator zombieAnimator;
	public GameObject PlayerCam;
	public Animator playerAnimator;
	public GameObject[] loadingscene;
	public GameObject env;
	public AudioSource CivilianScream;
	public AudioSource ZombieSound;
	public AudioSource SniperShot;
	public AudioSource Reload;
	public AudioSource MusicSource;
	public AudioClip BGMusic;
	public AudioClip ZombieScream;
public AudioSource SoldierSound;
	/// <summary>
	/// This field is static, so it stays false for the rest of the process once the cutscene has
	/// started, even if this scene loads again while the play count is still zero.
	/// </summary>
	public static bool isFirstTime=true;
	// Use this for initialization
	void Start () {
	
        if(PreferenceManager.NumberOfTimesGameIsPlayed ==0 && isFirstTime)
        {
            zombieCam.SetActive(true);
            // The coroutine is started by name, so renaming RunningCinematic stops it from
            // starting without any compile error.
            StartCoroutine ("RunningCinematic");
            isFirstTime = false;
        }
        else
        {
            env.SetActive(false);
            foreach (GameObject go in loadingscene)
            {
                go.SetActive(true);
            }
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
	IEnumerator RunningCinematic()
	{
		Methods.playSound (ZombieSound);
		
		yield return new WaitForSeconds(2);
		zombieCam.SetActive(false);
		CivilianCam.SetActive(true); //Camera shows, civilian begins to running
		Methods.playSound (CivilianScream);//scream of running civilian
		
		//Civilian Run
		yield return new WaitForSeconds(3);
		Methods.playSound (SniperShot); 	//bullet shot from sniper
		zombieAnimator.SetInteger("State",1); //zombie died animation
		MusicSource.PlayOneShot(ZombieScream); // zombie shout 
		yield return new WaitForSeconds(0.5f);
		CivilianScream.enabled=false;   			// civilian scream muted
		// The splat is placed 2 units above the zombie and parented to it, so it follows the dying
		// zombie.
		BloodSplatScript sb=PoolHandler.Instance.CreateSplat(new Vector3(zombieAnimator.transform.position.x,zombieAnimator.transform.position.y+2f,zombieAnimator.transform.position.z));
		sb.transform.parent=zombieAnimator.transform;
		sb.gameObject.SetActive(true);
		sb.playSplat();
		
		//Zombie killed
        CivilianCam.transform.parent = zombieCam.transform.parent;
		MusicSource.PlayOneShot(BGMusic);			  // background scene muisc started.
		
		yield return new WaitForSeconds(2);
		
        CivilianCam.transform.parent = PlayerCam.transform.parent;
        CivilianCam.GetComponent<Animator>().enabled = true;

        yield return new WaitForSeconds(1);
		Methods.playSound (SoldierSound);
		yield return new WaitForSeconds(0.5f);
		playerAnimator.SetBool("Reload",true); //player  starts reloading
		Methods.playSound(Reload);  // sound of reload rifle cocking.
		yield return new WaitForSeconds(2);
		// With waits of 2, 3, 0.5, 2, 1, 0.5 and 2 seconds, this swap happens about 11 seconds
		// after the cutscene starts.
		env.SetActive(false);			
		
		foreach (GameObject go in loadingscene)
		{
			go.SetActive(true);
		}
		
		
	}
}
