/*
 * Drives one enemy, civilian or vehicle unit. Start caches the nav agent, player, HUD and head
 * collider. onSpawn copies an EnemyDO and picks a movement coroutine from the level's mission
 * type: StandAndDeliver units close in on the player and open a repeating fire coroutine inside
 * their stop distance, while PointAtoB units head for an exit and recycle themselves there. Damage
 * from triggers, DieAfter or another unit's target behaviour goes through setDamage; at zero
 * health it stops colliders and movement, plays a death animation and raises static and
 * per-instance events. Coroutines are started and stopped by string name, so those names must
 * match across methods.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Collections;
using UnityStandardAssets.Vehicles.Car;

public class EnemyScript : MonoBehaviour
{   
	/// <summary>
	/// With Random.Range(int, int), which excludes the upper bound, distanceOffset lands on a whole
	/// number from 1 to 9.
	/// </summary>
	private const int MIN_RAND_STOP = 1;
	private const int MAX_RAND_STOP = 10;
	/// <summary>
	/// PointAtoB units recycle once the measured distance to the exit is 5 units or less.
	/// </summary>
	private const float EXIT_DISTANCE_OFFSET = 5f;

    /// <summary>
    /// A robot enemy loses health only from sticky-bullet hits; other hits still run the rest of
    /// setDamage.
    /// </summary>
    public bool isRobotEnemy;
	/// <summary>
	/// Runtime stats (health, move speed, stop distance, fire rate and damage, recycle delay),
	/// overwritten from spawn data in onSpawn and drained by setDamage.
	/// </summary>
	protected EnemyDO myData = new EnemyDO();

    public SkinnedMeshRenderer currentMeshState;
    /// <summary>
    /// Private flag cleared the moment a kill lands; the public IsAlive and IsDead only change one
    /// second later through DeclareDead.
    /// </summary>
    private bool isAlive = true;

	public float walkThreshold = 10f;

	public float runThreshold = 20f;

	/// <summary>
	/// Arrival radius used by StartBehaviour and StaticBehaviourCoRoutine when checking distance to
	/// their target.
	/// </summary>
	public float targetDistanceThreshold = 4f;

    /// <summary>
    /// StartBehaviour clears this for the second it plays the attack animation, then sets it back.
    /// </summary>
    public bool shouldAnimateRunAutomatically = true;

    public bool isDriver;
    private bool isHeadShot;

    public bool isBiker;
    /// <summary>
    /// When set, death disables the capsule and head colliders and, a second later, lets the
    /// rigidbody fall.
    /// </summary>
    public bool DisableColForBoat;
    /// <summary>
    /// When set, death detaches the unit from its parent transform.
    /// </summary>
    public bool makeParentNull = true;
    public bool isBikerHasRagDoll;
    public GameObject bike;
    public WheelEffects bikeSteeringWheel;

    /// <summary>
    /// Scales both the drag and the forward force put on the bike's rigidbody after its rider dies.
    /// </summary>
    [Range(0, 1)]
    public float BikeDownForceMultiplier = 1f;

    private Sniper3DEnemyHandler enemyhandler;
    private int TotalEnemiesInLevel;

	//STABLE NAVMESH TIMING
	private float distanceOffset;


	/// <summary>
	/// Copied into Constants.CivillianWasCop just before OnCivilianKilled is raised.
	/// </summary>
	public bool IsCop;
	/// <summary>
	/// Per-instance death event that passes this unit, raised after the static OnEnemyKilled.
	/// </summary>
	public event System.Action<EnemyScript> OnEnemyDead;
	public static event System.Action OnEnemyKilled;
	public static event System.Action  OnEnemyExit;
	public bool IsAlive = true;
	/// <summary>
	/// Flipped each frame by SADmoveToTargetSimple, so the transform is nudged by plus or minus
	/// 0.000001 on x in turn.
	/// </summary>
	private float offsetForShake = -1f;
    /// <summary>
    /// Set true only by DeclareDead, one second after a counted kill.
    /// </summary>
    public bool IsDead
    {
        get;
        set;
    }
	public static event System.Action OnCivilianKilled;
	public static event System.Action OnDriverKilled;
	public static event System.Action OnStaticTargetReached;

    /// <summary>
    /// Replaced in onSpawn by the spawn data's health; it is the denominator for the health bar and
    /// the damage DieAfter deals.
    /// </summary>
    public float MAX_HEALTH;
    /// <summary>
    /// Mirrors myData.health after every setDamage call.
    /// </summary>
    public float currentHealth;

    public Canon gun;
	public GameObject healthBar;
    //Navigation
    public float rotationSpeed ;
    public GameObject target;
    public Transform[] Targets;
    public bool targetIsMoving;
    private Bullet hitBullet;
    private PlayerScript playerScript;
	/// <summary>
	/// Animator "State" value saved by playHitAnimation and put back one second later.
	/// </summary>
	private int _stateBeforeHit = 1;
    private bool isFiring;
    /// <summary>
    /// NavMesh agent; when it is null the unit moves by editing its transform directly.
    /// </summary>
    private NavMeshAgent self;
    private float distance;
    private RaycastHit hit;
    public Transform firePosition;
    public GameObject MuzzleFlash;
	public GameObject fireComponent;
    public GameObject Head;
    private Vector3 MuzzleScale;
    public AudioSource deathSound;
    private HudScript hud;
	public bool isRayCastFire;
  	private Transform exitTransform;

	public ModelAnimatorScript animScript;
    public bool deathAnimFix;
    public bool isSoldier;
    public AudioSource[] randomSoldierSounds;

     /// <summary>
     /// Seconds StartBehaviour and StaticBehaviourCoRoutine wait before acting.
     /// </summary>
     public  float behaviourStartDelay = 0f;
     public bool isCivilian;
    private bool started = false;

    private Vector3 lastPos;
    private float pDistance;

    public bool isVehical;
    /// <summary>
    /// Shared by every unit: set true when any vehicle dies and reset to false in each unit's
    /// Start.
    /// </summary>
    public static bool StopAllCars;

    public bool dontPlayDeathAnimation;
    public bool disableFireEffect;

    /// <summary>
    /// Runs as a coroutine; everything after the end-of-frame wait, including resetting health to
    /// MAX_HEALTH, happens one frame later.
    /// </summary>
    private IEnumerator Start()
    {
        enemyhandler = FindObjectOfType<Sniper3DEnemyHandler>();
        if (enemyhandler)
        {
            TotalEnemiesInLevel = enemyhandler.totalEnemies;
        }

        // Skips the lookups if onSpawn has already fetched the agent.
        if(self == null)
        {
            self = this.gameObject.GetComponent<NavMeshAgent>();
            playerScript = FindObjectOfType<PlayerScript>();
            if (MuzzleFlash != null)
            {
                MuzzleScale = MuzzleFlash.transform.localScale;
            }
            
        }

        StopAllCars = false;

        // Any child BoxCollider whose name contains "head", in any case, is renamed "Head" and
        // used as the head; if several match, the last one found wins.
        foreach (BoxCollider col in GetComponentsInChildren<BoxCollider> ())
        {
            if(col.name.ToLower().Contains("head"))
            {
                col.name = "Head";
                Head = col.gameObject;
                if(this is EnemySoldierScript)
                {
                    ((EnemySoldierScript)this).HeadArea = col.gameObject;
                }
            }
        }
        isAlive = true;
        isFiring = false;

        if (Head != null)
        {
            Head.SetActive(true);
        }
        // The Hud-tagged object is looked up only after the first frame has finished.
        yield return new WaitForEndOfFrame();      
        hud = GameObject.FindGameObjectWithTag("Hud").GetComponent<HudScript>();
        if (self != null)
        {
            distanceOffset = Random.Range(MIN_RAND_STOP, MAX_RAND_STOP);
        }
        // Overwrites any health set earlier with MAX_HEALTH, so the inspector or spawn value
        // decides the starting health.
        myData.health = MAX_HEALTH;
        currentHealth = myData.health;
    }

    /// <summary>
    /// Polls every 0.1 s until Constants.BeginPressed, then opens fire only if the gameplay
    /// tutorial is done and the selected level is not 2.
    /// </summary>
    private IEnumerator WaitOnBeginButton()
    {
        while(!Constants.BeginPressed)
            yield return new WaitForSeconds(0.1f);

        //StartFiring
        if (Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial() && Constants.Selected_Level != 2)
			startFiring ();
    }

    void Update()
    {
            
    }

    /// <summary>
    /// Two modes: chase the single target object, or wander between random points in Targets; both
    /// re-check position every 0.5 s.
    /// </summary>
    public IEnumerator StartBehaviour ()
    {
        started = true;
        yield return new WaitForSeconds (behaviourStartDelay);
        if (self != null)
        {
            if (target != null && self.enabled)
            {
                // A non-moving target gets one SetDestination call and no further polling.
                self.SetDestination (target.transform.position);

                if (targetIsMoving) 
                {
                    while (isAlive) 
                    {						
                        yield return new WaitForSeconds (0.5f);
                        if (!isAlive) 
                        {
                            break;
                        } else if (Vector3.Distance (transform.position, target.transform.position) > targetDistanceThreshold)
                        {
                            self.SetDestination (target.transform.position);
                        } else 
                        {
                            // In range: if the target is a living EnemyScript, play the attack,
                            // wait half a second, deal 1000 damage, wait again, then raise
                            // OnStaticTargetReached even for a non-enemy target.
                            self.Stop ();
                            EnemyScript en = target.GetComponent<EnemyScript>();
                            if(en != null && en.isAlive)
							{
								shouldAnimateRunAutomatically = false;	//Should override run animation
								GetComponent<ModelAnimatorScript>().playAnim(ANIMSTATES.Infantry.ATTACK);      
								yield return new WaitForSeconds(0.5f);
								en.setDamage(1000, target.transform.position);
								yield return new WaitForSeconds(0.5f);
								shouldAnimateRunAutomatically = true;
                            }

                            if(OnStaticTargetReached != null)
                            {
                                OnStaticTargetReached();
                            }
                            break;
                        }
                    }
                }
            } 
            else if (Targets.Length > 0)
            {
                // Wander mode picks a random waypoint; the next pick may be the same one.
                Transform _target = Targets [Random.Range (0, Targets.Length)];
                // The loop runs while the public IsAlive is set but leaves at the next poll once
                // the private isAlive clears.
                while (IsAlive)
                {
                    yield return new WaitForSeconds(0.5f);
                    if (!isAlive)
                    {
                        break;
                    }
                    else if (Vector3.Distance (transform.position, _target.position) > targetDistanceThreshold)
                    {
                        self.SetDestination (_target.position);
                    } else 
                    {
                        self.Stop ();
                        // After reaching a waypoint it idles 1 to 4 seconds before choosing the
                        // next.
                        yield return new WaitForSeconds (Random.Range (1f, 4f));
                        _target = Targets [Random.Range (0, Targets.Length)];                       
                    }
                }
            }
        }
    }

    public void StartStaticBehaviour ()
    {
        StartCoroutine ("StaticBehaviourCoRoutine");
    }

    /// <summary>
    /// Never moves the unit; only checks every 0.5 s whether something has brought it within
    /// targetDistanceThreshold of target, then kills a living EnemyScript target and raises the
    /// event.
    /// </summary>
    private IEnumerator StaticBehaviourCoRoutine ()
    {
        yield return new WaitForSeconds (behaviourStartDelay);

        if (target != null)
        {
            while (isAlive)
            {
                yield return new WaitForSeconds(0.5f);
                if (!isAlive)
                {
                    break;
                } else if (Vector3.Distance (transform.position, target.transform.position) <= targetDistanceThreshold)
                {
                    EnemyScript en = target.GetComponent<EnemyScript>();
                    if(en != null && en.isAlive)
                        {
                            en.setDamage(1000, target.transform.position);
                        }

                    if(OnStaticTargetReached != null)
                    {
                        OnStaticTargetReached();
                    }
                    break;
                } 
            }
        }
    }
    /// <summary>
    /// Called on each reuse from the spawner. It copies the data, resets alive, fire and collider
    /// state, and starts exactly one movement coroutine for StandAndDeliver or PointAtoB; other
    /// mission types start none.
    /// </summary>
    public void onSpawn(EnemyDO pData, Transform exitTransform)
    {
        Constants.totalSpawn++;
        myData.copyValues(pData);
		if (self == null)
		{
            self = gameObject.GetComponent<NavMeshAgent>();
			// The player becomes the target only on the first call that finds no cached agent;
			// later spawns keep the current target.
			target = GameObject.FindGameObjectWithTag ("Player");
			playerScript = target.GetComponent<PlayerScript> ();
			if(MuzzleFlash != null)
				MuzzleScale = MuzzleFlash.transform.localScale;
		}
        // Spawn data sets the maximum, so the health bar reads full at spawn.
        MAX_HEALTH = myData.health;
        if(self != null)
        self.speed = myData.moveSpeed;
       
        isAlive = true;
        isFiring = false;
        gameObject.GetComponent<Collider> ().enabled = true;
        if (Head != null)
        {
            Head.SetActive (true);
        }
		
		hud = GameObject.FindGameObjectWithTag("Hud").GetComponent<HudScript>();

        if (LMC.currentLevelData != null)
        {
            switch (LMC.currentLevelData.missionType)
            {
                case LevelData.MissionType.StandAndDeliver:

                    if (self != null)
                    {
                        self.enabled = true;
                        self.stoppingDistance = 0;
                        // Each spawn rolls a new offset, so units spread out at different
                        // distances from the player.
                        distanceOffset = Random.Range(MIN_RAND_STOP, MAX_RAND_STOP);

                        self.SetDestination(target.transform.position);
                        StartCoroutine("SADmoveToTargetNavMesh");
                    }
                    else
                    {
                        transform.LookAt(target.transform);
                        StartCoroutine("SADmoveToTargetSimple");
                    }


                    break;

                case LevelData.MissionType.PointAtoB:
                    // PointAtoB replaces the target with the exit, and remembers that exit.
                    target = (this.exitTransform = exitTransform).gameObject;
                    if (self != null)
                    {
                        self.enabled = true;
                        self.stoppingDistance = 0;
                        StartCoroutine("PABmoveToTargetNavMesh");
                    }
                    else
                    {
                        StartCoroutine("PABmoveToTargetSimple");
                    }

                    break;
            }
        }

        if (isSoldier)
        {
            // Random.Range(0, 100) returns 0 to 99, so values 81 to 99 (19 chances in 100) play a
            // sound.
            if(Random.Range (0, 100) > 80)
				Methods.playSound(randomSoldierSounds[Random.Range (0, randomSoldierSounds.Length - 1)]);
        }
    }

    /// <summary>
    /// Loops every frame. Out of range it keeps re-targeting the player's position; in range it
    /// stops the agent and asks to fire.
    /// </summary>
    private IEnumerator SADmoveToTargetNavMesh()
    {
        while (true)
        {
            yield return new WaitForEndOfFrame();
            if (target != null)
            {
                if (!playerScript.isPlayerDead() && !LMC.gameplayOver)
                {
                    if (!isFiring)
                    {
                        distance = Vector3.Distance(target.transform.position, transform.position);
                        // Example: stopDistance 20 with an offset of 4 makes the unit halt and
                        // fire within 24 units.
                        if (distance <= (myData.stopDistance + distanceOffset))
                        {
                            if (!isFiring)
                            {
                                self.Stop();
                                startFiring();
                            }
                        }
                        else
                        {
                            self.destination = target.transform.position;
                        }
                    }
                }
                else
                {
                    // Once the player dies or gameplay ends, a firing unit stops shooting and ends
                    // this coroutine; a unit not yet firing keeps looping.
                    if (isFiring)
                    {
                        stopFiring();
                        if (self != null)
                        {
                            self.Stop();
                        }
                        StopCoroutine("SADmoveToTargetNavMesh");
                    }
                }
            }
            yield return Methods._sync(this);
        }
    }

	/// <summary>
	/// True when the agent is within stoppingDistance of its destination and either holds a path or
	/// has stopped moving.
	/// </summary>
	protected bool pathComplete ()
	{		
		return Vector3.Distance (self.destination, self.transform.position) <= self.stoppingDistance && (self.hasPath || self.velocity.sqrMagnitude == 0f);
	}

    /// <summary>
    /// Agent-less version. It turns toward the player at rotationSpeed and moves forward at
    /// moveSpeed, and uses stopDistance without the random offset.
    /// </summary>
    private IEnumerator SADmoveToTargetSimple()
    {
        while (true)
        {
            yield return new WaitForEndOfFrame();

            offsetForShake *= -1;
            transform.Translate(0.000001f * offsetForShake, 0, 0);

            if (target != null)
            {
                if (!playerScript.isPlayerDead() && !LMC.gameplayOver)
                {
                    distance = Vector3.Distance(target.transform.position, transform.position);
                    if (distance > myData.stopDistance)
                    {
                        transform.rotation = Quaternion.Slerp(transform.rotation,
                            Quaternion.LookRotation(target.transform.position - transform.position),
                            rotationSpeed * Time.deltaTime);

                        transform.position = transform.position + (transform.forward * myData.moveSpeed * Time.deltaTime);
                    }
                    else
                    {
                        if (!isFiring)
                        {
                            transform.LookAt(target.transform.position);
                            startFiring();
                        }
                    }
                }
                else
                {
                    if (isFiring)
                    {
                        stopFiring();
                        StopCoroutine("SADmoveToTargetSimple");
                    }
                }
            }
            yield return Methods._sync(this);
        }
    }

    /// <summary>
    /// The loop ends when the player dies, the unit dies or gameplay ends; the agent is then
    /// stopped.
    /// </summary>
    private IEnumerator PABmoveToTargetNavMesh()
    {
        float distance = Vector3.Distance(transform.position, target.transform.position);
        while (!playerScript.isPlayerDead() && isAlive && !LMC.gameplayOver)
        {
            yield return new WaitForEndOfFrame();
            self.destination = target.transform.position;
            // Distance from the previous frame is used, so an arrival registers one frame late.
            if (distance <= EXIT_DISTANCE_OFFSET)
            {
                PABRecycle();
            }
            distance = Vector3.Distance(transform.position, target.transform.position);
            yield return Methods._sync(this);
        }
        self.Stop();
    }

    /// <summary>
    /// Agent-less PointAtoB movement: the same steering as SADmoveToTargetSimple, aimed at the
    /// exit.
    /// </summary>
    private IEnumerator PABmoveToTargetSimple()
    {
        float distance = Vector3.Distance(transform.position, target.transform.position);
        while (!playerScript.isPlayerDead() && isAlive && !LMC.gameplayOver)
        {
            yield return new WaitForEndOfFrame();
            transform.rotation = Quaternion.Slerp(transform.rotation,
                Quaternion.LookRotation(target.transform.position - transform.position),
                rotationSpeed * Time.deltaTime);
            transform.position = transform.position + (transform.forward * myData.moveSpeed * Time.deltaTime);
            if (distance <= EXIT_DISTANCE_OFFSET)
            {
                PABRecycle();
            }
            distance = Vector3.Distance(transform.position, target.transform.position);
            yield return Methods._sync(this);
        }
    }

    /// <summary>
    /// Stops only the shooting loop; a StartFiringRoutine still waiting on the first shot can still
    /// open fire later.
    /// </summary>
    private void stopFiring()
    {
        isFiring = false;
        StopCoroutine("startFire");
    }

    private void startFiring()
    {
        StartCoroutine("StartFiringRoutine");
    }

	/// <summary>
	/// On levels 4 and below, enemies hold fire until the player has fired once.
	/// </summary>
	private IEnumerator StartFiringRoutine()
	{    
		if (Constants.Selected_Level <= 4)
		while (!Constants.IsFirstBulletFired) 
		{
			yield return new WaitForEndOfFrame();
		}

        // The move routines start this every frame while the enemy waits; only the first to get
        // here opens fire, and none once the enemy is dead.
        if (isAlive && !isFiring)
        {            
            OnStartingFire();
            isFiring = true;
            StartCoroutine("startFire");            
        }
	}

    private void OnTriggerEnter(Collider collider)
    {
        // The player's homing rocket or an air strike bomb that reaches this enemy does its damage
        // and goes back to its pool.
        PlayerRocketScript rocket = collider.GetComponent<PlayerRocketScript>();
        AirStrikeBomb bomb = collider.GetComponent<AirStrikeBomb>();
        if (rocket)
        {
            setDamage(rocket.getDamage(), collider.transform.position);
            rocket.Recycle();
        }
        else if (bomb)
        {
            setDamage(Constants.AIRSTRIKE_DAMAGE, collider.transform.position);
            bomb.Recycle();
        }
    }

	/// <summary>
	/// Raises OnEnemyExit, lowers the scene unit count and hands the object to Recycle.
	/// </summary>
	private void PABRecycle()
	{
		if(OnEnemyExit != null)
		{
			OnEnemyExit();
		}
        LMC.totalEnemyUnitsInScene--;
        this.Recycle();
    }
   
    /// <summary>
    /// Only civilians and machine prisoners show a bar; its x scale is health over MAX_HEALTH, so
    /// 30 of 100 gives 0.3.
    /// </summary>
    private void updateHealthBar ()
	{
		if (myData.health > 0)
        {
			if ((isCivilian) || (GetComponent<PrisonerBehaviour>() && GetComponent<PrisonerBehaviour>().isMachine))
			{
				float newX = myData.health / MAX_HEALTH;
				if (healthBar) 
                {
					Vector3 temp = healthBar.transform.localScale;
					healthBar.transform.localScale = new Vector3 (newX, temp.y, temp.z);
				}
			}
		}
	}

	/// <summary>
	/// Unparents the prisoner's carried item and adds a Rigidbody so physics drops it.
	/// </summary>
	void DropCarryItem()
	{
		if (GetComponent<PrisonerBehaviour>())
		{
			GameObject itemToDrop = GetComponent<PrisonerBehaviour>().CarryItem;
			if (itemToDrop)
			{
				itemToDrop.transform.parent = null;
				itemToDrop.AddComponent<Rigidbody>();
			}
		}
	}

	/// <summary>
	/// Returns true only when this call takes a non-civilian to zero health. Civilians and
	/// already-dead units return false.
	/// </summary>
	public bool setDamage(float damage, Vector3 lookPoint , bool isBulletSticky = false)
    {
        // Hits on a dead unit change nothing and raise no events.
        if (myData.health <= 0)
        {
            currentHealth = myData.health;
            return false;
        }

        if (isRobotEnemy & isBulletSticky)
        {
            myData.health -= damage;
        }
        else if (!isRobotEnemy)
        {
            myData.health -= damage;
        }
        currentHealth = myData.health;
		// Sticky hits update the bar after 2 s, in step with the delayed death below.
		if (isBulletSticky) 
		{
			Invoke ("updateHealthBar", 2);
		}
		else
		{
			updateHealthBar();
		}

        if (myData.health <= 0)
        {
            // The DamageManager beside this enemy dies with it, without counting the kill again.
            DamageManager damageManager = GetComponent<DamageManager>();
            if (damageManager)
            {
                damageManager.ApplyDamage(damageManager.hp, lookPoint, 0);
            }
            if (healthBar)
            {
                healthBar.transform.parent.gameObject.SetActive(false);
            }

			// The item drops 4 s after a sticky kill and 1.5 s after any other.
			if(isBulletSticky)
				Invoke("DropCarryItem", 4);
			else
				Invoke("DropCarryItem", 1.5f);

            // Civilian deaths never touch the enemy counters; they raise only OnCivilianKilled.
            if (isCivilian)
            {
                if (Head != null)
                {
                    Head.SetActive(false);
                }
					
				// A sticky-shot civilian stays alive and keeps its agent until playDeathAnimation
				// runs 2 s later and clears isAlive.
				if (!isBulletSticky)
					isAlive = false;

                transform.GetComponent<Collider>().enabled = false;
                stopFiring();

				if (isBulletSticky)
					Invoke("stopMovement", 2.0f);
				else
					stopMovement();

                if (self != null && !isBulletSticky)
                {
                    self.enabled = false;
                }
					
				if (isBulletSticky)
					Invoke("playDeathAnimation", 2.0f);
				else
					playDeathAnimation();

                if (OnCivilianKilled != null)
                {
					Constants.CivillianWasCop = IsCop;
					OnCivilianKilled();
                }

                return false;//no enemy was killed
            }
			// gameelement destructable fix 

			if(GetComponent<PrisonerBehaviour>() && GetComponent<PrisonerBehaviour>().isKillerWithBody)
				Invoke("makeDeadBodyFall",1f);

            // Guarding on isAlive makes sure the remaining-enemy count and the kill events happen
            // once per death.
            if (isAlive) 
            {
                LMC.g_enemyUnitsRemaining--;

                // PointAtoB also counts the unit out of the scene, as PABRecycle does for units
                // that escape.
                if (LMC.currentLevelData && LMC.currentLevelData.missionType == LevelData.MissionType.PointAtoB)
                {
                    LMC.totalEnemyUnitsInScene--;
                    Debug.Log("Death Recycle : " + LMC.totalEnemyUnitsInScene);
                }
			if (Head != null) 
			{
				Head.SetActive (false);
			}
			isAlive = false;
			Invoke("DeclareDead", 1f);

			transform.GetComponent<Collider> ().enabled = false;
			stopFiring ();
			// Movement is stopped now and again after 2 s.
			Invoke("stopMovement", 2.0f);
			stopMovement ();
			if (self != null)
			{
				self.enabled = false;
			}

			// A dead vehicle halts all cars through the static flag and tints every child mesh
			// grey.
			if(isVehical)
			{
                StopAllCars = true;
				MeshRenderer[] renderers = GetComponentsInChildren<MeshRenderer> ();
				foreach(MeshRenderer r in renderers)
				{
					r.material.color = Color.grey;
				}
            }

			// The death animation plays only while at least one enemy remains after the decrement;
			// the last kill skips it.
			if(LMC.g_enemyUnitsRemaining >= 1)
			{
				if(isBulletSticky)
					Invoke("playDeathAnimation", 2f);
				else
					playDeathAnimation ();
			}
            if (OnEnemyKilled != null)
            {
                OnEnemyKilled();
            }
            if(OnEnemyDead != null)
            {
                OnEnemyDead(this);
            }
            if (isDriver)
            {
                if (OnDriverKilled != null)
                {
                    OnDriverKilled();
                    // Swapping in an empty delegate drops all subscribers, so OnDriverKilled fires
                    // at most once until it is subscribed again.
                    OnDriverKilled = delegate { };
                }

            }
            
            }
            return true;
        }
		return false;

    }

	// gameelement destructable fix 
	public void makeDeadBodyFall()
	{
		GameObject deadBody = GetComponent<PrisonerBehaviour>().deadBody;
		deadBody.transform.parent = null;
		deadBody.GetComponentInChildren<Animator> ().SetInteger ("State", (int)ANIMSTATES14.Infantry.DeadFall);
	}

	/// <summary>
	/// Stops whichever movement coroutine onSpawn would have started for this mission type and
	/// agent setup.
	/// </summary>
	void stopMovement ()
	{
        if (LMC.currentLevelData != null)
        {
            switch (LMC.currentLevelData.missionType)
            {
                case LevelData.MissionType.StandAndDeliver:
                    if (self != null)
                    {
                        StopCoroutine("SADmoveToTargetNavMesh");
                    }
                    else
                    {
                        StopCoroutine("SADmoveToTargetSimple");
                    }
                    break;

                case LevelData.MissionType.PointAtoB:
                    if (self != null)
                    {
                        StopCoroutine("PABmoveToTargetNavMesh");
                    }
                    else
                    {
                        StopCoroutine("PABmoveToTargetSimple");
                    }
                    break;
            }
        }
    }

    private IEnumerator recycleSelf()
    {
        yield return new WaitForSeconds(myData.recycleDelay);
    }

	/// <summary>
	/// Plays HIT, then puts back the previous animator state one second later.
	/// </summary>
	public virtual void playHitAnimation()
	{
		Animator animator = GetComponentInChildren<Animator>();
        _stateBeforeHit = animator.GetInteger("State");
		animator.SetInteger("State", (int)ANIMSTATES14.Infantry.HIT);
		Invoke("restoreNormalStateAfterHit", 1f);        
	}

	void restoreNormalStateAfterHit()
	{
		GetComponentInChildren<Animator>().SetInteger("State" , _stateBeforeHit);
    }

    public virtual void setColoredExplosionPosition(Vector3 pos)
    {
    }

    /// <summary>
    /// Random.Range(1, 5) gives 1 to 4, and each value maps to one of four head-shot death states.
    /// </summary>
    void PlayHeadShotDeathAnimation()
    {
        int rand = UnityEngine.Random.Range(1, 5);
        Animator animator = GetComponentInChildren<Animator>();
        switch (rand)
        {
            case 1:
                animator.SetInteger("State", (int)ANIMSTATES14.Infantry.DeadHeadShot3);
            break;

            case 2:
				animator.SetInteger("State", (int)ANIMSTATES14.Infantry.DeadHeadShot2);
			break;

			case 3:
				animator.SetInteger("State", (int)ANIMSTATES14.Infantry.DeadHeadShot1);
			break;

            case 4:
                    animator.SetInteger("State", (int)ANIMSTATES14.Infantry.DeadHeadShot4);
            break;
        }
    }

    /// <summary>
    /// Same roll as the head-shot version, drawing from three head-shot states plus the plain Dead
    /// state.
    /// </summary>
    void PlayBodyDeathAnimation()
    {
        int rand = UnityEngine.Random.Range(1, 5);
        Animator animator = GetComponentInChildren<Animator>();
        switch (rand)
        {
            case 1:
                animator.SetInteger("State", (int)ANIMSTATES14.Infantry.DeadHeadShot3);
            break;

            case 2:
				animator.SetInteger("State", (int)ANIMSTATES14.Infantry.DeadHeadShot2);
			break;

			case 3:
				animator.SetInteger("State", (int)ANIMSTATES14.Infantry.DeadHeadShot4);
			break;

            case 4:
                animator.SetInteger("State", (int)ANIMSTATES14.Infantry.Dead);
                break;
        }
    }

    protected void DeclareDead()
    {
        IsDead = true;
        IsAlive = false;
    }

    public void SetIsHeadShot(bool isHeadShot)
    {
        this.isHeadShot = isHeadShot;
    }

    /// <summary>
    /// Overridable. It clears isAlive, detaches or throws a biker's bike, picks a head-shot or body
    /// death animation, and drops boat units.
    /// </summary>
    public virtual void playDeathAnimation()
	{
		isAlive = false;
		Animator animator = GetComponentInChildren<Animator> ();

        if (isBiker) {
            // This was done to throw the child object at crazy distance.
            if (makeParentNull)
            {
                this.gameObject.transform.SetParent(null);
            }
            
            if (bike != null)
            {
                CarController bikeController = GetComponentInParent<CarController>();
                // The bike loses its steering link before it is tipped over.
                bikeSteeringWheel.BikeSteering = null;
                if (bike)
                {
                    // Tips the bike 70 degrees on Z over 0.1 / timeScale seconds (0.2 s at
                    // timeScale 0.5), then switches off its controller and AI and sets the
                    // rigidbody loose with drag, torque and forward force.
                    LeanTween.rotateZ(bike, 70, .1f / Time.timeScale).setOnComplete(()=>{
                        if (bikeController)
                        {
                            bikeController.MaxSpeed = 0;
                            bikeController.GetComponent<CarAIControl>().enabled = false;
                            bikeController.enabled = false;
                            bikeController.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.None;

                            bikeController.GetComponent<Rigidbody>().drag = 10 * BikeDownForceMultiplier;
                            bikeController.GetComponent<Rigidbody>().AddRelativeTorque(Vector3.up * 100000000000);
                            bikeController.GetComponent<Rigidbody>().AddRelativeForce(bikeController.transform.forward * 100000 * BikeDownForceMultiplier, ForceMode.Force);                                                  
                        }
                    });
                }
            }

            // Bikers with a ragdoll keep their animator state; the rest go to DeadGround.
            if (!isBikerHasRagDoll && animator)
		animator.SetInteger("State", (int)ANIMSTATES14.Infantry.DeadGround);
        }
        else
        {
            // Explosion Effect
            if (makeParentNull)
            {
                gameObject.transform.parent = null;
            }
        }
	
		//To match With hit Sound Fix
		Invoke ("delayedHitImpactSound", 2.5f);

        // isHeadShot comes from SetIsHeadShot and decides which random death set is used.
        if (!dontPlayDeathAnimation && animator)
        {
			if (isHeadShot)
            {
                PlayHeadShotDeathAnimation();
            }
            else
            {
                PlayBodyDeathAnimation();
            }
        }

		
        if (DisableColForBoat)
        {
            GetComponent<CapsuleCollider>().enabled = false;
            if (Head != null)
            {
                Head.GetComponent<BoxCollider>().enabled = false;
            }
            // Fix so that the enemies go down 
            StartCoroutine("disableColAfterDelay");
        }
	}

    /// <summary>
    /// After one second the rigidbody becomes non-kinematic with gravity, and ~FreezePositionY
    /// keeps every freeze flag except Y position, so the body can only fall straight down.
    /// </summary>
    IEnumerator disableColAfterDelay()
    {
        yield return new WaitForSeconds(1);

        this.GetComponent<Rigidbody>().constraints = ~RigidbodyConstraints.FreezePositionY;
        this.GetComponent<Rigidbody>().isKinematic = false;
        this.GetComponent<Rigidbody>().useGravity = true;
    }


    void delayedHitImpactSound()
    {
    }

	/// <summary>
	/// Each pass fires one shot, then waits myData.fireRate seconds.
	/// </summary>
	private IEnumerator startFire()
	{
		// The loop stops when the player dies or stopFiring stops it.
		while(!playerScript.isPlayerDead())
		{            
            // Falls back to the unit's own position when no fire point is assigned.
            var firePos = firePosition == null ? this.gameObject.transform.position : firePosition.position;
            OnGunFired();

            // Without raycasting every shot hits the player.
            if (!isRayCastFire)
			{
				playerScript.setDamage(myData.fireDamage);
	            playerScript.CalculateEnemyDirection(gameObject.transform);
			}
			else
			{
				// Raycast range is 1.5 times stopDistance, for example 30 units for a stop
				// distance of 20, and it hurts the player only when the hit object is tagged
				// Player.
				if(Physics.Raycast(firePos, fireComponent.transform.forward, out hit, myData.stopDistance * 1.5f))
				{
					if (hit.transform.tag.Equals("Player"))
					{
						playerScript.setDamage(myData.fireDamage);
		                playerScript.CalculateEnemyDirection(gameObject.transform);
					}
				}
				Debug.DrawRay(firePos, fireComponent.transform.forward * (myData.stopDistance * 1.5f), Color.yellow);
			}
			yield return new WaitForSeconds(myData.fireRate);
		}
	}

    /// <summary>
    /// Overridable per shot: turns the unit to face the player and flashes the muzzle, unless fire
    /// effects are disabled.
    /// </summary>
    public virtual void OnGunFired()
    {
        if (!disableFireEffect)
        {
            transform.LookAt(playerScript.transform.position);
            if (MuzzleFlash != null)
            {
                animateMuzzle();
            }
        }
    }

    /// <summary>
    /// Overridable hook called once, just before the firing loop starts.
    /// </summary>
    public virtual void OnStartingFire()
    {

    }
    /// <summary>
    /// Shows the flash at its cached scale, shrinks it to zero over 0.1 s, then hides it.
    /// </summary>
    void animateMuzzle()
    {
		MuzzleFlash.SetActive(true);
        MuzzleFlash.transform.localScale = MuzzleScale;

		LeanTween.scale(MuzzleFlash, Vector3.zero, .1f).setOnComplete(onMuzzleComplete);
    }

    void onMuzzleComplete()
    {
    	MuzzleFlash.SetActive(false);
    }
    
	public GameObject getTarget()
    {
        return target;
    }

    /// <summary>
    /// Kills the unit after the given seconds by dealing MAX_HEALTH damage, using the MouseLook
    /// object's position as the hit point.
    /// </summary>
    public void DieAfter(int DieAfterSeconds)
    {
        this.DieAfterSeconds = DieAfterSeconds;
        StartCoroutine("DieAfterTime");
    }

    int DieAfterSeconds;
    IEnumerator DieAfterTime()
    {
        yield return new WaitForSeconds(DieAfterSeconds);
        MouseLook mouseLook = FindObjectOfType<MouseLook>();
        if(myData.health >= 0)
            setDamage(MAX_HEALTH, mouseLook.transform.position);
    }

    /// <summary>
    /// Lets other code raise the shared OnStaticTargetReached event.
    /// </summary>
    public void OnStaticTargetReachedLocal()
    {
        if(OnStaticTargetReached != null)
        {
            OnStaticTargetReached();
        }
    }

}
