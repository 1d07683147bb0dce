using UnityEngine;
using System.Collections;
using System;
using UnityEngine.AI;

/// <summary>
/// Sits on an exit trigger and reacts to whatever enters it, according to the configured ExitType.
/// Start caches the tutorial manager, every MoveCar, and the main and HUD cameras, and
/// OnTriggerEnter relies on them. Most branches deactivate the escaping boss and raise the static
/// OnGameOver event. Others complete the level, move vehicles, or fly a helicopter back. The
/// tutorial car exit stores the boss and then runs two coroutines, ForceZoom and delayLevelEnd,
/// plus a delayed level-complete call.
/// </summary>
public class ExitBehavior : MonoBehaviour
{
    /// <summary>
    /// Picks the single branch of OnTriggerEnter that acts. CheckPoint reacts to Player-tagged
    /// colliders, and the vehicle check applies only to Disable.
    /// </summary>
    public enum ExitType
    {
        Disable,
        CarExit,
        SpaceShipExit,
        HeliExit,
        TriggerVehicals,
        TutorialExit,
        SuicideBomberExit,
        TutorialCarExit,
        CriminalExit,
        BombBlast,
        BoatExit,
        CiviliansEscape,
        CheckPoint,
        None
    }
    public GameObject personToActivate;
    public CameraPathAnimator UFOpathAnimatior;
    public GameObject Explosion;
    public Transform blastPos;
    public GameObject Bomb;
    public GameObject Heli_Cam;
    /// <summary>
    /// How many bosses a CriminalExit takes in before one ends the game. With 2, the first two
    /// bosses are hidden and count down to 0, and the third raises OnGameOver.
    /// </summary>
    public int No_of_criminals;
    public AnimateTweenUsingPositionArray Glasses;
	public AnimateTweenUsingPositionArray thugLifeText;
	public AnimateTweenUsingPositionArray cigar;
    private GameObject mainCam;
    public ExitType _ExitType;
    private Sniper3DGameplayTutorialManager tutorial;
	/// <summary>
	/// Multiplies the field-of-view lerp speed in ForceZoom; nothing in this class changes it from
	/// 1.
	/// </summary>
	private float SloMoScale=1f;
	/// <summary>
	/// Countdown for CiviliansEscape. With 3, the first two civilians bring it to 1, and the third
	/// is hidden and triggers the fly-back and level complete.
	/// </summary>
	public int numOfCivilians;
	public float CashToGive=1f;

	/// <summary>
	/// A snapshot of the active MoveCar objects at Start; cars that appear later are not in it.
	/// </summary>
	private MoveCar[] carScripts;



    private GameObject HUDCam;
    /// <summary>
    /// Both are set only by the TutorialCarExit branch and read later by delayLevelEnd and
    /// ForceZoom.
    /// </summary>
    private GameObject ObjectToDisable;
    private GameObject enemy; 

    /// <summary>
    /// Starts with an empty handler, so raising it with no subscribers does nothing instead of
    /// throwing.
    /// </summary>
    public static event System.Action OnGameOver = () => { };
    void OnEnable()
    {
    }
    private void DetachCamera()
    {
    }
    void OnDisable()
    {
    }

    // Use this for initialization
    void Start()
    {
        tutorial = (Sniper3DGameplayTutorialManager)FindObjectOfType(typeof(Sniper3DGameplayTutorialManager));
		carScripts = (MoveCar[])FindObjectsOfType (typeof(MoveCar));
        mainCam = GameObject.FindGameObjectWithTag("MainCamera");
        HUDCam = GameObject.FindGameObjectWithTag("Hud");
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Runs 8 s after the tutorial car exit. It hides the stored boss, shows personToActivate and
    /// sets the parent car moving, finishing well after the 4 s level-complete call.
    /// </summary>
    IEnumerator delayLevelEnd()
    {
        yield return new WaitForSeconds(8f);
        ObjectToDisable.gameObject.SetActive(false);
        personToActivate.SetActive(true);
        this.transform.parent.GetComponent<MoveCar>().moveCar();



    }
    void OnTriggerEnter(Collider other)
    {
		// Vehicle enemies are checked apart from prisoners. At a Disable exit, the agent on every
		// cached car is switched off before game over so traffic stops.
		if (other.GetComponent<EnemyScript> () && other.GetComponent<EnemyScript> ().isVehical) {
			if (_ExitType == ExitType.Disable) {
				foreach (MoveCar c in carScripts) {
					if (c.gameObject.GetComponent<NavMeshAgent> ()) {
						c.gameObject.GetComponent<NavMeshAgent> ().enabled = false;
					}
				}
				OnGameOver();
			}


        }
        // A checkpoint reached by the player plays the cheers only when a SoundManager exists,
        // counts toward kill_count_rocket and completes the level.
        if (other.gameObject.tag.Equals("Player") && _ExitType == ExitType.CheckPoint)
        {
            if (SoundManager.GetInstance())
            {
                SoundManager.GetInstance().Play(SoundManager.Sound.CROWDCHEER);
                SoundManager.GetInstance().Play(SoundManager.Sound.COMPLETE);
            }
            Constants.kill_count_rocket++;
            FindObjectOfType<HudScript>().lvlComplete();
            FindObjectOfType<Sniper3DGameplayTutorialManager>().DisableAll();

        }

        // Two separate if-chains follow. Both test the same single _ExitType, so at most one
        // branch acts for a given entry. A non-boss at a TutorialCarExit falls through both and
        // does nothing.
        if (other.GetComponent<PrisonerBehaviour>())
        {

            if (_ExitType == ExitType.Disable)
            {
                other.gameObject.SetActive(false);
				OnGameOver();

            }
			else if (_ExitType==ExitType.CiviliansEscape){

				// Assumes the prisoner also carries an EnemyScript. While more than one civilian
				// is left, non-civilians are ignored.
				if (numOfCivilians > 1 && other.GetComponent<EnemyScript>().isCivilian) {
					numOfCivilians--;
					other.gameObject.SetActive (false);
				}
				else if(numOfCivilians <= 1 )
				{
					if (other.GetComponent<EnemyScript>().isCivilian) {
						other.gameObject.SetActive (false);
					}
					transform.parent.GetComponent<HeliMovement> ().HeliFlyBack ();
					FindObjectOfType<HudScript> ().lvlComplete ();
					base.Invoke ("DetachCamera", 5f);
				}
			}
            else if (_ExitType == ExitType.HeliExit)
            {
                other.gameObject.SetActive(false);
				transform.parent.GetComponent<HeliMovement>().HeliFlyBack();
				OnGameOver();
                base.Invoke("DetachCamera", 5f);

            }
            else if (_ExitType == ExitType.TutorialCarExit && other.GetComponent<PrisonerBehaviour>().IsBoss)
            {
                // The same boss is kept twice: ObjectToDisable for delayLevelEnd and enemy for
                // ForceZoom's look target and its loop condition.
                ObjectToDisable = other.gameObject;
                enemy = other.gameObject;
                // Mouse look is turned off first so it doesn't fight ForceZoom's LookAtEnemy for
                // the camera.
                mainCam.GetComponent<MouseLook>().enabled = false;
                HUDCam.GetComponent<HudScript>().hudItems.SetActive(false);
                HUDCam.GetComponent<HudScript>().gameItems.SetActive(false);
                tutorial.Elimination.gameObject.SetActive(false);
                tutorial.SlowMO.gameObject.SetActive(false);
                tutorial.SlowMO.gameObject.SetActive(false);
                tutorial.DisableAll();
                AudioSource carAlarm = GetComponentInChildren<AudioSource>();
                // The alarm plays only when both the child AudioSource and a SoundManager exist;
                // the background music is stopped first.
                if (carAlarm && SoundManager.GetInstance())
                {
                    SoundManager.GetInstance().StopSound(SoundManager.Sound.BG_MUSIC2);
                    carAlarm.Play();
                }
                StartCoroutine("ForceZoom");
                StartCoroutine("delayLevelEnd");

                // At 4 s the level is completed while ForceZoom is still holding its zoom;
                // delayLevelEnd follows at 8 s.
                Invoke("lvlCompleteAfterDelay", 4);
            }
            if (_ExitType == ExitType.CarExit)
            {
                if (other.GetComponent<PrisonerBehaviour>().IsBoss)
                {
                    other.gameObject.SetActive(false);
                    transform.parent.GetComponent<MoveCar>().moveCar();
					OnGameOver();
                }

            }
            else if (_ExitType == ExitType.SpaceShipExit)
            {

                if (other.GetComponent<PrisonerBehaviour>().IsBoss)
                {

                    other.gameObject.SetActive(false);
                    personToActivate.gameObject.SetActive(true);
                    UFOpathAnimatior.enabled = true;
					if(SoundManager.GetInstance()!=null){
						SoundManager.GetInstance().Play(SoundManager.Sound.ALIEN_TELEPORT);
					}
					OnGameOver();

                }
            }

            else if (_ExitType == ExitType.CriminalExit)
            {
                // Hides a boss each time, and only raises OnGameOver once the criminal count has
                // already reached zero.
                if (No_of_criminals <= 0)
                {
                    if (other.GetComponent<PrisonerBehaviour>().IsBoss)
                    {
                        other.gameObject.SetActive(false);

						OnGameOver();
                    }
                }
                else
                {
                    if (other.GetComponent<PrisonerBehaviour>().IsBoss)
                    {
                        other.gameObject.SetActive(false);
                        No_of_criminals--;
                    }
                }

            }
            else if (_ExitType == ExitType.None)
            {
				// ExitType.None ends the game for any prisoner, boss or not.
				OnGameOver();
            }
            else if (_ExitType == ExitType.TriggerVehicals)
            {
                if (other.GetComponent<PrisonerBehaviour>().IsBoss)
                {
                    other.gameObject.SetActive(false);
                    this.transform.parent.GetComponent<MoveCar>().moveCar();
                    // Every cached car starts moving along with the parent car.
                    foreach (MoveCar c in carScripts)
                    {
                        c.moveCar();
                    }
                }
            }
            else if (_ExitType == ExitType.TutorialExit)
            {
                // The tutorial exit takes any prisoner, swaps the tutorial banners to "escaped",
                // and completes the level 4 s later.
                other.gameObject.SetActive(false);
                tutorial.Elimination.gameObject.SetActive(false);
                tutorial.SlowMO.gameObject.SetActive(false);
                tutorial.EnemyEscaped.gameObject.SetActive(true);
                tutorial.DisableAll();

                Invoke("lvlCompleteAfterDelay", 4);
                transform.parent.GetComponent<HeliMovement>().HeliFlyBack();

            }
            else if (_ExitType == ExitType.SuicideBomberExit)
            {
                if (other.GetComponent<PrisonerBehaviour>().IsBoss)
                {
                    // The collider is disabled 0.5 s later so repeated contacts stop firing. The
                    // explosion appears half a unit above the boss, which takes 100 damage.
                    Invoke("doneColllision", .5f);
                    Instantiate(this.Explosion, new Vector3(other.transform.position.x, other.transform.position.y + .5f, other.transform.position.z), Quaternion.identity);
                    other.GetComponent<EnemyScript>().setDamage(100, base.gameObject.transform.position, false);
					OnGameOver();
                }

            }
            else if (_ExitType == ExitType.BombBlast)
            {
                if (other.GetComponent<PrisonerBehaviour>().IsBoss)
                {
                    // The blast spawns at the fixed blastPos, not at the boss, and the bomb object
                    // is hidden.
                    Instantiate(this.Explosion, blastPos.position, Quaternion.identity);
                    other.gameObject.SetActive(false);
                    Bomb.SetActive(false);
					OnGameOver();
                }
            }
            else if (_ExitType == ExitType.BoatExit)
            {
                other.gameObject.SetActive(false);
                transform.parent.GetComponent<HeliMovement>().moveBoat();
				OnGameOver();
            }

        }
    }
	/// <summary>
	/// Eases the field of view toward 9 each frame while it is above 10 and the enemy is active.
	/// Aiming below the threshold lets the loop end: from 60 with a 0.016 s frame, t = 0.032 gives
	/// 58.37. Below 13, the glasses, cigar and text appear once, guarded by the glasses being
	/// inactive. After 4 s it eases back toward startingFOV + 1 so the second loop reaches
	/// startingFOV and ends.
	/// </summary>
	IEnumerator ForceZoom(){
        float startingFOV = mainCam.GetComponent<Camera>().fieldOfView;
        mainCam.GetComponent<MouseLook>().LookAtEnemy(enemy);
        while (mainCam.GetComponent<Camera>().fieldOfView > 10 && enemy.activeInHierarchy)
        {
			if(mainCam.GetComponent<Camera>().fieldOfView<13){
				if (!Glasses.gameObject.activeInHierarchy) {
					Glasses.gameObject.SetActive (true);
					Glasses.MoveToPostion (0, false, 1f);
					cigar.gameObject.SetActive (true);
					cigar.MoveToPostion (0,false,.5f);
					thugLifeText.gameObject.SetActive (true);
					LeanTween.scale (thugLifeText.gameObject, new Vector3 (.01f, .01f, .01f), 2);
				}
			
			}
            mainCam.GetComponent<Camera>().fieldOfView = Mathf.Lerp(mainCam.GetComponent<Camera>().fieldOfView, 9f, Time.deltaTime * SloMoScale * 2f);
			yield return new WaitForEndOfFrame();

        }
		yield return new WaitForSeconds (4f);
        while (mainCam.GetComponent<Camera>().fieldOfView < startingFOV)
        {
            mainCam.GetComponent<Camera>().fieldOfView = Mathf.Lerp(mainCam.GetComponent<Camera>().fieldOfView, startingFOV+1, Time.deltaTime * SloMoScale * 2f);
			yield return new WaitForEndOfFrame();

        }
    }
    /// <summary>
    /// Turns off this trigger's collider so later entries no longer reach OnTriggerEnter.
    /// </summary>
    private void doneColllision()
    {
        base.gameObject.GetComponent<Collider>().enabled = false;
    }
    /// <summary>
    /// Clears the "enemy escaped" banner before reporting the level complete.
    /// </summary>
    private void lvlCompleteAfterDelay()
    {
        tutorial.EnemyEscaped.gameObject.SetActive(false);
        FindObjectOfType<HudScript>().lvlComplete();
    }
}
