/*
 * Drives one scripted character in a sniper level. It walks a route of Point markers found under
 * TargetGO on a NavMeshAgent, waits at each one for its stayTime, and plays the animator "State"
 * integer that the marker's enums select. Once Constants.BeginPressed is set, Update does the
 * scheduling: the counter/TCount pair decides when to leave a marker, and each frame Update tries
 * the chase, the route step and the attack on enemyTarget, in that order. The player's shot
 * arrives through HudScript.PlayerFire and calls Panic or PanicInVehicle; these overwrite the last
 * route slot with a shoot or panic marker and force an immediate move. Shooters then run the fire
 * and turning coroutines against ShootingTarget or the player, attackers close in on enemyTarget
 * and strike, thieves take a victim's item, and OnGUI draws a screen-space marker toward the
 * character.
 */
using System;
using System.Collections;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Random = UnityEngine.Random;

/// <summary>
/// Most timing runs through counter and TCount. Update adds Time.deltaTime to counter and runs the
/// route step once counter reaches TCount. Code elsewhere writes counter = TCount to make the
/// character leave its marker on the next frame, and counter = 0 to hold it in place. The turning
/// coroutines zero counter on every frame they run, so a marker's stay time only starts counting
/// once the turn ends.
/// </summary>
public class PrisonerBehaviour : MonoBehaviour
{
    /// <summary>
    /// Passed to transform.Find in Start, so it names a direct child object that OnGUI tracks, not
    /// a Unity tag.
    /// </summary>
    public const string PointerTargetTag = "PointerTargetTag";
    public bool isCivilian;
    public bool isMachine;
    public bool AimUp;

    /// <summary>
    /// When set, a SIT marker sets the agent's baseOffset to offsetValue, and setDest puts back
    /// initialOffset, read from the agent in Start, before the next walk.
    /// </summary>
    public bool AdjustOffsetWhileSitting;
    public float offsetValue;
    private float initialOffset;

    public bool should_not_panic_if_activated;
    /// <summary>
    /// Switched off in Start when the current level is the zoom-shoot tutorial level and the
    /// gameplay tutorial has already been completed.
    /// </summary>
    public Collider TutorialCollider;

    SoundManager sm;
    public AudioSource fireSound;
    /// <summary>
    /// Vehicle enemies never fetch a NavMeshAgent or a route, return early from Update, and react
    /// to the player's shot through PanicInVehicle instead of Panic.
    /// </summary>
    public bool IsVehicleEnemy;

    public bool IsBoss;

    public GameObject TargetGO;
    /// <summary>
    /// Written into the last route slot by Panic when the character cannot shoot; while panic is
    /// set, LookForward faces this marker's forward direction.
    /// </summary>
    public Point PanicPoint;
    /// <summary>
    /// Filled from TargetGO's child Points in Start. Panic overwrites the last slot, and a chasing
    /// victim overwrites every slot with its thief's Point, so after those events the contents
    /// differ from TargetGO's children.
    /// </summary>
    private Point[] TargetPoints;
    private Transform currentTarget;
    [HideInInspector] public float counter;
    /// <summary>
    /// Stay time of the current marker, copied from Point.stayTime in Start and in switchState.
    /// With a TCount of 0 the route step wins every frame, so the attack branch in Update is never
    /// reached.
    /// </summary>
    [HideInInspector] public float TCount;
    /// <summary>
    /// Counts seconds from Begin; the attack on enemyTarget waits until it exceeds AttackAfterTime.
    /// </summary>
    private float AttackDelayTimer;
    /// <summary>
    /// Grows only while the attacker stands within distThreshold of its victim. Until it reaches
    /// HitEnemyTime the fight animations play; after that FinalBlow runs once.
    /// </summary>
    private float HittingTimer;
    private float WalkSpeed;
    public Animator animator;
    private UnityEngine.AI.NavMeshAgent agent;
    /// <summary>
    /// Position in TargetPoints of the marker being walked to or stood at.
    /// </summary>
    private int index;
    public Transform enemyTarget;
    public float AttackAfterTime;
    public float HitEnemyTime;
    private MouseLook mouseLookScript;
    /// <summary>
    /// The victim's own behaviour, used to halt its agent when the attack begins.
    /// </summary>
    private PrisonerBehaviour enemyPB;

    /// <summary>
    /// Collider values read in Start. setDest restores them before each walk because a SNEAK
    /// transition shrinks the capsule.
    /// </summary>
    private float DefColliderPosZ;
    private float DefColliderRadius;
    private CapsuleCollider collider;
    /// <summary>
    /// Shared distance in world units. Reaching a route marker, reaching the victim to attack or
    /// snatch, and touching a chased enemy all compare against it.
    /// </summary>
    private float distThreshold = 5f;
    public bool loop = true;
    /// <summary>
    /// Update sets the agent's speed to the root-motion speed times this factor. For example, an
    /// animator deltaPosition of 0.05 over a 0.02 s frame is 2.5 units per second, which gives an
    /// agent speed of 2.0 with the default 0.8.
    /// </summary>
    [Tooltip("For changing speed proportional to animator offset")]
    public float speedOffsetPlayer = 0.8f;
    /// <summary>
    /// Sent as an int to a DamageManager target but as a float to the player.
    /// </summary>
    public float shootDamage = 1f;
    public GameObject MuzzleFlash;
    /// <summary>
    /// Original flash scale. It is put back on every shot because the muzzle tween scales the flash
    /// down to zero.
    /// </summary>
    private Vector3 MuzzleScale;

    private Transform _PointerTarget;

    private DamageManager damageManager;

    /// <summary>
    /// canShoot allows shooting at all, ShootMode is the state Panic enters on its shoot branch,
    /// and isShooting keeps the fire loop alive. canShoot and isShooting are both cleared when the
    /// shot target dies or this character dies.
    /// </summary>
    public bool canShoot;
    public bool ShootMode;
    public bool isShooting;
    /// <summary>
    /// When set, shots damage this object's DamageManager; when null, they damage the player.
    /// </summary>
    public Transform ShootingTarget;
    public Point ShootPoint;

    /// <summary>
    /// Item carried along the route. Touching a trigger tagged CarryItemReceiver hands it over, a
    /// thief hides the victim's CarryItem and shows its own stolenItem, and the fire loop ends once
    /// the item has no parent.
    /// </summary>
    public GameObject CarryItem;
    /// <summary>
    /// Set on the victim by the thief's snatch coroutine. While that thief's EnemyScript is alive,
    /// Update makes the victim chase it.
    /// </summary>
    public GameObject thiefTarget;

    /// <summary>
    /// With isKillerWithBody set, deadBody is detached and switched to a fallen state when this
    /// character dies.
    /// </summary>
    public bool isKillerWithBody;
    public GameObject deadBody;

    /// <summary>
    /// Clears DestSet every frame, so setDest is called again each frame and the agent keeps
    /// following a marker that moves.
    /// </summary>
    public bool followMovingTarget;


    /// <summary>
    /// A BOMBPLANT marker shows BombGO four seconds after the planting animation starts, but only
    /// when isBombPlanter is set.
    /// </summary>
    public bool isBombPlanter;
    public GameObject BombGO;

    /// <summary>
    /// Activated at the end of Start, once Begin is pressed.
    /// </summary>
    public GameObject emptyCollider;

    /*
     *
     * Variables Used by thief
     * 
    */
    private bool scared;
    /// <summary>
    /// Victim's animator, set in Start from enemyTarget and used to switch the victim to the scared
    /// state.
    /// </summary>
    private Animator enemyAnimator;
    private UnityEngine.AI.NavMeshAgent enemyAgent;
    public bool isThief;
    public GameObject stolenItem;
    /// <summary>
    /// Set once the victim has redirected its whole route to the thief, so that rewrite happens a
    /// single time.
    /// </summary>
    private bool chasePathSet;
    /// <summary>
    /// Set when the thief reaches its victim. It closes the attack branch in Update and lets Panic
    /// run for a thief.
    /// </summary>
    private bool snatched;
    public GameObject BulletTrail;

    /// <summary>
    /// True once setDest has issued a destination for the current leg, so Update does not call it
    /// again every frame. Code that wants a fresh path clears it.
    /// </summary>
    private bool DestSet;
    /// <summary>
    /// Marker whose enums choose the animations. setDest reads its ArrivePointAnim for the walk,
    /// switchState and switchAfterDelay read its PlayAnimation, and LookForward faces its forward
    /// direction.
    /// </summary>
    private Point NextPoint;
    /// <summary>
    /// Makes FinalBlow run a single time.
    /// </summary>
    private bool killed;
    private RaycastHit hit;
    private PlayerScript playerScript;
    /// <summary>
    /// Keeps EmitFireBeams looping while a SHOOT marker plays; setDest clears it when the character
    /// walks on.
    /// </summary>
    private bool fireAnimPlaying = false;
    /// <summary>
    /// The marker's travel range scales with screen width, read at Start. It is 375 pixels on an
    /// 800-wide screen and 750 on a 1600-wide screen.
    /// </summary>
    private float Radial;

    /// <summary>
    /// When facing the player, turns only around the vertical axis.
    /// </summary>
    public bool isOnlyYrotation;

    private bool ExecutedOnce = false; //To turn on ShootMode only once
    /// <summary>
    /// Guards Update so StartLookAtTargetForShootMode is started once.
    /// </summary>
    private bool lookAtStarted;


    /// <summary>
    /// Set by Panic's fleeing branch. LookForward then faces PanicPoint, and setDest picks the run
    /// state for a panicked character heading to its ride.
    /// </summary>
    public bool panic;

    /// <summary>
    /// Texture drawn by OnGUI. IndicatorDimension is its size in pixels at 150 dpi, and it is
    /// scaled by Screen.dpi / 150 on screens that report a dpi.
    /// </summary>
    public Texture Indicator;
    public Vector2 IndicatorDimension;

    /// <summary>
    /// The check in OnGUI reads DamageManager.isCivilian, not the isCivilian field of this class.
    /// </summary>
    [Tooltip("To Show Civilian indicator")]
    public bool showCivilianIndicator;

    /*
     *
     * Variables Used by target indicator
     * 
    */
    public bool isShowIndicator;

    /*
     *
     * Variable used by car
     * 
    */

    public Point RideStoppingPoint;
    /// <summary>
    /// Set by GoTowardsRide. From then on the route step and setDest send the character to
    /// RideStoppingPoint instead of its markers.
    /// </summary>
    private bool rideArrived;

    //To follow a specific Enemy Object [Variable bool for start chase and Object to chase]
    public bool isChasingEnemy;
    /// <summary>
    /// While set and this character is alive, Update runs this chase instead of the route. The
    /// agent runs to chaseTarget and, within distThreshold, deals 10000 damage through the target's
    /// EnemyScript.
    /// </summary>
    public GameObject chaseTarget;

    public void SetTCount(float _tcount)
    {
        TCount = _tcount;
    }

    /// <summary>
    /// Setup runs as a coroutine. Components and the first marker are cached at once. It then polls
    /// every 0.1 s until Constants.BeginPressed, and only after that applies an inspector-set
    /// ShootMode and enables emptyCollider. Update also skips route work until the same flag is
    /// set.
    /// </summary>
    IEnumerator Start()
    {
        Radial = ((375f) * Screen.width) / 800f;
        if (Constants.Selected_Level == Sniper3DGameplayTutorialManager.ZoomShootTutorialNum && Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial() && TutorialCollider)
        {
            TutorialCollider.enabled = false;
        }

        damageManager = GetComponent<DamageManager>();
        sm = FindObjectOfType<SoundManager>();
        // The player is reached through the scene's Sniper3DEnemyHandler; the fire loop and the
        // turning coroutines use it.
        playerScript = (FindObjectOfType(typeof(Sniper3DEnemyHandler)) as Sniper3DEnemyHandler).player;
        if (this.MuzzleFlash != null)
        {
            MuzzleScale = this.MuzzleFlash.transform.localScale;
        }

        _PointerTarget = transform.Find(PointerTargetTag);
        mouseLookScript = FindObjectOfType(typeof(MouseLook)) as MouseLook;
        if (!this.IsVehicleEnemy)
        {
            if (TargetGO != null)
            {
                // GetComponentsInChildren returns the Points in hierarchy order, including one on
                // TargetGO itself and skipping inactive children, so the child order in the scene
                // is the walking order.
                TargetPoints = TargetGO.GetComponentsInChildren<Point>();
            }

            agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
            initialOffset = agent.baseOffset;
        }

        animator = GetComponentInChildren<Animator>();
        animator.SetInteger("State", 1); //idle

        if (!this.IsVehicleEnemy)
        {
            WalkSpeed = agent.speed;
            if (TargetGO != null)
            {
                // The first marker's stayTime goes into both counter and TCount. counter already
                // equals TCount, so on the first frame after Begin the character leaves for marker
                // 0 instead of waiting.
                currentTarget = TargetPoints[index].transform;
                counter = TCount = TargetPoints[index].stayTime;
            }
        }

        collider = GetComponent<CapsuleCollider>();
        this.DefColliderPosZ = collider.center.z;
        this.DefColliderRadius = collider.radius;

        if (enemyTarget)
        {
            // stopTargetMovement needs both, so an attacker's enemyTarget must carry an Animator
            // child and a PrisonerBehaviour.
            enemyAnimator = enemyTarget.GetComponentInChildren<Animator>();
            enemyPB = enemyTarget.GetComponent<PrisonerBehaviour>();
        }

        // The flag is polled rather than signalled; the character stays in idle state 1 until it
        // flips.
        while (!Constants.BeginPressed)
        {
            yield return new WaitForSeconds(0.1f);
        }

        // A character set to ShootMode from the start calls Panic as soon as Begin is pressed.
        // With canShoot and a ShootPoint, this sends it to the ShootPoint; a vehicle enemy instead
        // calls ShootTarget at once.
        if (this.ShootMode && !this.IsVehicleEnemy)
        {
            Panic();
        }

        if (this.ShootMode && this.IsVehicleEnemy)
        {
            this.PanicInVehicle();
        }

        if (emptyCollider)
        {
            emptyCollider.SetActive(true);
        }
    }

    /// <summary>
    /// The handler subscribed depends on IsVehicleEnemy, and OnDisable removes the handler chosen
    /// by the same flag. The flag must hold the same value at both times for the handler to come
    /// off.
    /// </summary>
    void OnEnable()
    {
        if (!this.IsVehicleEnemy)
        {
            HudScript.PlayerFire += Panic;
        }
        else
        {
            HudScript.PlayerFire += PanicInVehicle;
        }

        // Each death of this character reaches makeDeadBodyFall through the DamageManager event.
        GetComponent<DamageManager>().OnEnemyDead += makeDeadBodyFall;
    }

    void OnDisable()
    {
        if (!this.IsVehicleEnemy)
        {
            HudScript.PlayerFire -= Panic;
        }
        else
        {
            HudScript.PlayerFire -= PanicInVehicle;
        }

        GetComponent<DamageManager>().OnEnemyDead -= makeDeadBodyFall;
    }

    /// <summary>
    /// Used for vehicle enemies and before Begin; Update starts it once. After a one-second wait it
    /// turns toward ShootingTarget, or toward the player when none is set, until the yaw difference
    /// is within 1 degree. It then checks again every half second while canShoot and ShootMode
    /// hold. Each step waits 0.5 s but lerps by Time.deltaTime * 10 of the current frame, so at 60
    /// fps the character closes about a sixth of the remaining angle every half second.
    /// </summary>
    IEnumerator StartLookAtTargetForShootMode()
    {
        yield return new WaitForSeconds(1);
        while (canShoot && ShootMode)
        {
            Quaternion targetRotation;
            float rotThreshold;
            if (ShootingTarget)
            {
                targetRotation = Quaternion.LookRotation(ShootingTarget.transform.position - transform.position);
                rotThreshold = 1f;
                while (Constants.AngleDiff(transform.rotation.eulerAngles.y, targetRotation.eulerAngles.y) > rotThreshold)
                {
                    targetRotation = Quaternion.LookRotation(ShootingTarget.transform.position - transform.position);
                    transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, Time.deltaTime * 10f);
                    yield return new WaitForSeconds(0.5f);
                }
            }
            else
            {
                targetRotation = Quaternion.LookRotation(playerScript.transform.position - transform.position);
                rotThreshold = 1f;
                while (Constants.AngleDiff(transform.rotation.eulerAngles.y, targetRotation.eulerAngles.y) > rotThreshold)
                {
                    targetRotation = Quaternion.LookRotation(playerScript.transform.position - transform.position);
                    if (isOnlyYrotation)
                    {
                        // Only the world yaw is eased here. The next statement zeroes local pitch
                        // and roll, so the character stays upright relative to its parent.
                        transform.eulerAngles =
                            new Vector3(transform.eulerAngles.x,
                                Mathf.LerpAngle(transform.eulerAngles.y, targetRotation.eulerAngles.y, Time.deltaTime * 10f),
                                transform.eulerAngles.z);
                        transform.localEulerAngles =
                            new Vector3(0, transform.localEulerAngles.y, 0);
                    }
                    else
                    {
                        transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, Time.deltaTime * 10f);
                    }

                    yield return new WaitForSeconds(0.5f);
                }
            }

            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// After the speed update and the Begin check, the thief chase adjusts counter. Then one of
    /// three branches runs: chasing chaseTarget, the route step once counter has reached TCount, or
    /// the attack on enemyTarget.
    /// </summary>
    void Update()
    {
        // Ties agent speed to root motion. The deltaTime check avoids dividing by zero on paused
        // frames.
        if (this.animator.enabled && this.agent && Time.deltaTime > 0)
        {
            this.agent.speed = Vector3.Magnitude((this.animator.deltaPosition / Time.deltaTime) * speedOffsetPlayer);
        }

        // Before Begin, and always for a vehicle enemy, nothing below runs. The only work here is
        // to start the shoot-mode turning coroutine once, when shooting is armed.
        if (!Constants.BeginPressed || IsVehicleEnemy)
        {
            if (ShootMode && canShoot && !lookAtStarted)
            {
                lookAtStarted = true;
                StartCoroutine("StartLookAtTargetForShootMode");
            }

            return;
        }

        if (followMovingTarget)
        {
            DestSet = false;
        }

        // Victim side of a theft. The first time, every route slot becomes the thief's Point, so
        // the route step walks toward the thief whatever the index is. Farther than 5 units,
        // DestSet is cleared and counter is forced to TCount each frame, so the path is recomputed
        // every frame. Closer, counter is reset to 0 and the route step is held back.
        if (thiefTarget && thiefTarget.GetComponent<EnemyScript>().IsAlive)
        {
            if (!chasePathSet)
            {
                for (int i = 0; i < TargetPoints.Length; i++)
                {
                    // This requires the thief object to carry a Point component.
                    TargetPoints[i] = thiefTarget.GetComponent<Point>();
                }

                chasePathSet = true;
            }

            if (Vector3.Distance(transform.position, currentTarget.position) > 5)
            {
                DestSet = false;
                counter = TCount;
            }
            else
            {
                counter = 0f;
            }
        }

        AttackDelayTimer += Time.deltaTime;
        counter += Time.deltaTime;
        if (isChasingEnemy && chaseTarget && damageManager.hp > 0)
        {
            if (Vector3.Distance(transform.position, chaseTarget.transform.position) < distThreshold)
            {
                chaseTarget.GetComponent<EnemyScript>().setDamage(10000.0f, transform.position, false);
                this.animator.SetInteger("State", 50);
            }
            else
            {
                this.agent.SetDestination(chaseTarget.transform.position);
                this.animator.SetInteger("State", 7);
            }
        }
        else if (counter >= TCount)
        {
            // Route step. currentTarget is re-read from the index each time because Panic and the
            // thief chase may have rewritten the slot.
            currentTarget = TargetPoints[index].transform;

            // A character sent to its ride ignores the route. It walks to RideStoppingPoint and
            // returns before the arrival check, so switchState never runs there.
            if (rideArrived && RideStoppingPoint)
            {
                if (!DestSet)
                {
                    setDest();
                }

                currentTarget = RideStoppingPoint.transform;
                return;
            }

            if (Vector3.Distance(transform.position, currentTarget.position) > distThreshold)
            {
                if (!DestSet)
                {
                    setDest();
                }
            }
            else
            {
                // Arrival plays the marker's animation, restarts the stay timer, then moves the
                // index. With loop, four markers go 0, 1, 2, 3, 0. Without it the index stays at
                // 3, so each time the stay time runs out the character replays marker 3's
                // animation in place. A looping character that reaches the panic marker in the
                // last slot therefore heads back to marker 0.
                switchState();
                if (loop)
                {
                    index = (index + 1) % TargetPoints.Length;
                }
                else
                {
                    if (index < TargetPoints.Length - 1)
                        index++;
                }

                // Cleared so the next leg gets a fresh setDest.
                DestSet = false;
            }
        }
        else if (enemyTarget != null && AttackDelayTimer > AttackAfterTime && !snatched)
        {
            // This branch is reached only while counter is below TCount. Setting counter to 0 each
            // frame keeps it below TCount, so once the attack starts, the route does not resume
            // while it continues.
            counter = 0f;
            currentTarget = enemyTarget;
            var distance = Vector3.Distance(transform.position, currentTarget.position);
            if (isThief)
            {
                // The thief starts snatch once on reaching its victim; the snatched flag then also
                // closes this branch.
                if (distance < distThreshold && !snatched)
                {
                    snatched = true;
                    StartCoroutine("snatch");
                }
                else if (!snatched && GetComponent<EnemyScript>().IsAlive)
                {
                    // Called every frame without a DestSet check, so the path follows the moving
                    // victim.
                    setDest();
                }
            }
            else
            {
                if (Vector3.Distance(transform.position, currentTarget.position) > distThreshold)
                {
                    // The victim is frozen and turned only on the first approach, because scared
                    // is never cleared.
                    if (!scared)
                    {
                        StartCoroutine("FaceAttacker");
                        stopTargetMovement();
                        scared = true;
                    }

                    // Also called every frame, re-pathing toward the moving victim.
                    setDest();
                }
                else
                {
                    // In range, the camera-look script is told to panic and the fight timer runs.
                    // SwitchAttackingState is called every frame until HitEnemyTime, so each frame
                    // picks a new random fight state and starts a new LookForward coroutine.
                    mouseLookScript.TriggerPanic();
                    HittingTimer += Time.deltaTime;

                    if (HittingTimer < HitEnemyTime)
                    {
                        SwitchAttackingState();
                    }
                    else
                    {
                        if (!killed)
                            FinalBlow();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Hands over the carried item. It plays state 30, calls enableItem on the item's
    /// ManageCarryItem when present, hides the carried object, and resumes the route two seconds
    /// later through StopPointAnim.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (CarryItem && other.gameObject.tag.Equals("CarryItemReceiver"))
        {
            this.animator.SetInteger("State", 30);
            Invoke("StopPointAnim", 2f);
            var item = CarryItem.GetComponent<ManageCarryItem>();
            if (item)
            {
                item.enableItem();
            }

            CarryItem.SetActive(false);
        }
    }

    /// <summary>
    /// Resumes the route on the next frame by making the stay time count as elapsed.
    /// </summary>
    void StopPointAnim()
    {
        counter = TCount;
    }

    /// <summary>
    /// Started by name from ShootTarget so setDest can stop it with StopCoroutine("fire"). Once a
    /// second it tries a shot. Random.Range(1, 100) on ints returns 1 to 99, so 74 of the 99 values
    /// hit, about 75 percent. A hit shows the flash and damages ShootingTarget or the player while
    /// this character is alive. The loop ends once the target's health reaches zero or on game
    /// over.
    /// </summary>
    IEnumerator fire()
    {
        while (isShooting && !Constants.isGameOver)
        {
            // A carried item that has lost its parent ends the fire loop after one more frame.
            if (CarryItem && CarryItem.transform.parent == null)
            {
                yield return null;
                break;
            }

            if (Random.Range(1, 100) < 75)
            {
                if (this.MuzzleFlash != null)
                {
                    animateMuzzle();
                }

                if (ShootingTarget)
                {
                    DamageManager targetHealth = ShootingTarget.GetComponent<DamageManager>();
                    // The cast truncates, so shootDamage 1.9 deals 1 and anything below 1 deals 0.
                    if (GetComponent<DamageManager>().hp > 0) targetHealth.ApplyDamage((int) shootDamage, ShootingTarget.transform.position, 0);
                    if (GetComponentInChildren<MultiShooter>())
                    {
                        GetComponentInChildren<MultiShooter>().ShootEffect();
                    }

                    // Clearing canShoot also ends LookAtTarget and StartLookAtTargetForShootMode,
                    // whose loops depend on it.
                    if (targetHealth.hp <= 0)
                    {
                        isShooting = false;
                        canShoot = false;
                    }
                }
                else
                {
                    if (GetComponent<DamageManager>().hp > 0) playerScript.DamageHealth(shootDamage);
                    if (GetComponentInChildren<MultiShooter>())
                    {
                        GetComponentInChildren<MultiShooter>().ShootEffect();
                    }

                    if (playerScript.playerCurrentHealth <= 0)
                    {
                        isShooting = false;
                        canShoot = false;
                    }
                }
            }

            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// The random pitch between 0.5 and 1.5 also sets the volume, from 0.125 to 0.375. Cancelling
    /// first keeps tweens from stacking on the flash, and restoring MuzzleScale undoes any shrink a
    /// cancelled tween left behind. The ping-pong tween then pulses the flash in legs of 0.02 *
    /// pitch seconds, and onMuzzleComplete hides it half a second later.
    /// </summary>
    void animateMuzzle()
    {
        float randomPitch = Random.Range(0.5f, 1.5f);
        this.MuzzleFlash.SetActive(true);
        this.MuzzleFlash.transform.localScale = MuzzleScale;
        if (fireSound != null)
        {
            fireSound.pitch = randomPitch;
            fireSound.Play();
            fireSound.volume = 0.25f * randomPitch;
        }

        float time = 0.02f;
        LeanTween.cancel(this.MuzzleFlash);
        LeanTween.scale(this.MuzzleFlash, Vector3.zero, time * randomPitch).setLoopPingPong();
        Invoke("onMuzzleComplete", 0.5f);
    }

    IEnumerator moveForward(GameObject trail)
    {
        float speed = 100.0f;
        while (true)
        {
            if (trail)
            {
                trail.transform.Translate(trail.transform.forward * speed * Time.deltaTime, Space.World);
            }

            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Hides the flash and, if this character is alive, re-applies the aim state ShootTarget chose:
    /// 27, or 67 with AimUp.
    /// </summary>
    void onMuzzleComplete()
    {
        this.MuzzleFlash.SetActive(false);
        if (damageManager.hp > 0)
        {
            if (!AimUp)
            {
                this.animator.SetInteger("State", 27);
            }
            else
            {
                this.animator.SetInteger("State", 67);
            }
        }
    }

    /// <summary>
    /// Freezes the victim for the approach. Its animator goes to state 26, the state
    /// switchAfterDelay uses for SCARED, and its agent speed becomes 0. Only speed is changed, and
    /// the victim's Update sets speed from root motion each frame, so the stop lasts only while
    /// that animation produces no root motion.
    /// </summary>
    private void stopTargetMovement()
    {
        enemyAnimator.SetInteger("State", 26);
        enemyPB.disableNavmeshAgent();
        return;
    }

    /// <summary>
    /// Sets the agent's speed to 0; the agent stays enabled and keeps its destination.
    /// </summary>
    public void disableNavmeshAgent()
    {
        agent.speed = 0;
    }

    /// <summary>
    /// Starts a new leg. NextPoint is chosen only for its animation: the ride stop first, then the
    /// victim's Point once the attack delay has passed, else the current route marker. The agent's
    /// destination comes from RideStoppingPoint or currentTarget, so callers must set currentTarget
    /// before calling. A dead character returns before DestSet is set.
    /// </summary>
    void setDest()
    {
        fireAnimPlaying = false;
        if (SoundManager.GetInstance())
        {
            SoundManager.GetInstance().StopSound(SoundManager.Sound.SILLYLAUGH);
        }

        if (damageManager.hp <= 0)
        {
            return;
        }

        if (agent && AdjustOffsetWhileSitting)
        {
            agent.baseOffset = initialOffset;
        }

        if (RideStoppingPoint && rideArrived)
        {
            NextPoint = RideStoppingPoint;
        }
        else if (enemyTarget && AttackDelayTimer > AttackAfterTime)
        {
            NextPoint = enemyTarget.GetComponent<Point>();
        }
        else
        {
            NextPoint = TargetPoints[index];
        }

        collider.center = new Vector3(collider.center.x, collider.center.y, this.DefColliderPosZ);
        collider.radius = this.DefColliderRadius;
        
        // A shooting character always runs, whatever the marker's transition, and its fire loop is
        // stopped for the move.
        if (ShootMode)
        {
            isShooting = false;
            StopCoroutine("fire");
            animator.SetInteger("State", 7); //thug run
        }
        else if (rideArrived && panic)
        {
            animator.SetInteger("State", 7);
        }
        else if (damageManager.hp > 0)
        {
            // The marker's ArrivePointAnim picks the walk style. A transition with no branch here
            // leaves the previous animator state.
            if (NextPoint.ArrivePointAnim.Equals(Point.Transition.MALEWALK))
            {
                animator.SetInteger("State", 2); //Male walk
            }
            else if (NextPoint.ArrivePointAnim.Equals(Point.Transition.MALERUN))
            {
                animator.SetInteger("State", 7); //Male Run
            }
            else if (NextPoint.ArrivePointAnim.Equals(Point.Transition.FEMALEWALK))
            {
                animator.SetInteger("State", 35); //female walk
            }
            else if (NextPoint.ArrivePointAnim.Equals(Point.Transition.FEMALERUN))
            {
                animator.SetInteger("State", 34); //female run
            }
            else if (NextPoint.ArrivePointAnim.Equals(Point.Transition.FREAKOUT))
            {
                animator.SetInteger("State", 19); //freakout
            }
            else if (NextPoint.ArrivePointAnim.Equals(Point.Transition.BriefCaseWalk))
            {
                animator.SetInteger("State", 33); //BriefCase
            }
            else if (NextPoint.ArrivePointAnim.Equals(Point.Transition.SNEAK))
            {
                // Sneaking narrows the capsule to radius 0.3 and moves its center to z 0.26; the
                // restore at the top of the next setDest undoes it.
                float newz_axis = 0.26f;
                collider.center = new Vector3(collider.center.x, collider.center.y, newz_axis);
                this.collider.radius = 0.3f;
                animator.SetInteger("State", 6); //Sneak
            }
            else if (NextPoint.ArrivePointAnim.Equals(Point.Transition.CAUTIOUSWALK))
            {
                animator.SetInteger("State", 3); //Cautious walk
            }
            else if (NextPoint.ArrivePointAnim.Equals(Point.Transition.CLIMBING))
            {
                animator.SetInteger("State", 5); //Climbing
            }
            else if (NextPoint.ArrivePointAnim.Equals(Point.Transition.DRAGBODY))
            {
                animator.SetInteger("State", 46); //dragbody
            }
            else if (NextPoint.ArrivePointAnim.Equals(Point.Transition.FATMANWALK))
            {
                animator.SetInteger("State", 47); //fatman walk
            }
            else if (NextPoint.ArrivePointAnim.Equals(Point.Transition.THIEFWALK))
            {
                animator.SetInteger("State", 53); //thief walk
            }
            else if (NextPoint.ArrivePointAnim.Equals(Point.Transition.WALKONROPE))
            {
                animator.SetInteger("State", 55); //walk on rope
            }
        }

        // makeDeadBodyFall disables a dead character's agent, and SetDestination is only valid on
        // an enabled agent.
        if (agent.enabled)
        {
            if (RideStoppingPoint && rideArrived)
            {
                agent.SetDestination(RideStoppingPoint.transform.position);
            }
            else
            {
                agent.SetDestination(currentTarget.position);
            }
        }

        // Set even when the agent is disabled, so Update does not keep calling setDest.
        DestSet = true;
    }

    /*
     * Thief related code  start
    */

    IEnumerator snatch()
    {
        // Runs only for a thief, and only when the victim's Point asks for SNACHPURSE. The thief
        // plays state 16 and calls Panic, which now passes its thief check because snatched is
        // set. The victim is frozen for two seconds in state 19 while the item moves from
        // victim.CarryItem to stolenItem. Afterwards the thief's counter is forced to TCount, the
        // victim's speed is restored, and its thiefTarget is set so the victim's Update starts
        // chasing.
        NextPoint = enemyTarget.GetComponent<Point>();
        if (isThief)
        {
            if (NextPoint.PlayAnimation.Equals(Point.Anim.SNACHPURSE))
            {
                animator.SetInteger("State", 16);
                Panic();
                UnityEngine.AI.NavMeshAgent enemyAgent = enemyTarget.GetComponent<UnityEngine.AI.NavMeshAgent>();
                float initialSpeed = enemyAgent.speed;
                enemyAgent.speed = 0;
                Animator enemyAnimator = enemyTarget.GetComponentInChildren<Animator>();
                enemyAnimator.SetInteger("State", 19);
                PrisonerBehaviour victim = enemyTarget.GetComponent<PrisonerBehaviour>();
                // The victim must have a CarryItem.
                victim.CarryItem.SetActive(false);
                stolenItem.SetActive(true);
                yield return new WaitForSeconds(2f);
                counter = TCount;
                Point[] victimPoints = enemyTarget.GetComponent<PrisonerBehaviour>().TargetGO.GetComponentsInChildren<Point>();
                for (int i = 0; i < victimPoints.Length; i += 2)
                {
                    victimPoints[i] = GetComponent<Point>();
                }

                enemyAgent.speed = initialSpeed;

                victim.thiefTarget = gameObject;
            }
        }
    }


    /*
     *  Code for Thief ends 
    */


    void FinalBlow()
    {
        // killed is set before the animation check, so FinalBlow does not repeat even when the
        // victim's Point is not STAB and no blow plays.
        NextPoint = enemyTarget.GetComponent<Point>();
        killed = true;
        NextPoint = enemyTarget.GetComponent<Point>();
        // State 50 is the same state the enemy chase plays when it deals its kill damage.
        if (NextPoint.PlayAnimation.Equals(Point.Anim.STAB))
        {
            animator.SetInteger("State", 50);
            StartCoroutine("LookForward");
            counter = 0;
        }
    }

    void SwitchAttackingState()
    {
        // Random.Range with int bounds excludes the upper one, so rand is 0, 1 or 2 and each fight
        // state comes up a third of the time.
        int rand = Random.Range(0, 3);
        if (rand == 0)
        {
            StartCoroutine("LookForward");
            animator.SetInteger("State", 14); //Fightidle1
            counter = 0f;
        }
        else if (rand == 1)
        {
            StartCoroutine("LookForward");
            animator.SetInteger("State", 15); //Fightidle2
            counter = 0f;
        }
        else if (rand == 2)
        {
            StartCoroutine("LookForward");
            animator.SetInteger("State", 17); //hitreaction
            counter = 0f;
        }
    }

    /// <summary>
    /// Runs on arrival at a marker while alive. It sets idle state 1, turns to the marker, takes
    /// its stayTime as the new TCount and sets counter to 0. After 0.01 s it either starts shooting
    /// in ShootMode or plays the marker's PlayAnimation through switchAfterDelay. IDLE markers get
    /// neither, so the character just stands for stayTime.
    /// </summary>
    void switchState()
    {
        if (damageManager.hp > 0)
        {
            NextPoint = currentTarget.GetComponent<Point>();

            animator.SetInteger("State", 1);
            StartCoroutine("LookForward");

            if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial())
            {
                StartCoroutine("LookForward");
            }

            TCount = NextPoint.stayTime;
            counter = 0;

            if (ShootMode)
            {
                // Invoke runs it on a later frame than the idle state set above.
                Invoke("ShootTarget", 0.01f);
            }
            else if (!NextPoint.PlayAnimation.Equals(Point.Anim.IDLE))
            {
                Invoke("switchAfterDelay", 0.01f);
                StartCoroutine("LookForward");
            }
        }
    }

    /// <summary>
    /// Starts firing with aim state 27, or 67 with AimUp, and a fire sound. It then starts the fire
    /// loop and LookAtTarget; both are started by name, which lets setDest stop the fire loop by
    /// name.
    /// </summary>
    private void ShootTarget()
    {
        if (damageManager.hp > 0)
        {
            if (!AimUp)
            {
                animator.SetInteger("State", 27);
            }
            else
            {
                animator.SetInteger("State", 67);
            }

            if (SoundManager.GetInstance())
            {
                SoundManager.GetInstance().Play(SoundManager.Sound.FireSound);
            }

            isShooting = true;
            StartCoroutine("fire");
            StartCoroutine("LookAtTarget");
        }
    }

    /// <summary>
    /// Maps the marker's PlayAnimation to an animator state. Each branch resets counter to 0, so
    /// the stay time is counted from when the animation starts, 0.01 s after arrival. A value with
    /// no branch leaves the idle state playing.
    /// </summary>
    void switchAfterDelay()
    {
        if (damageManager.hp > 0f)
        {
            if (NextPoint.PlayAnimation.Equals(Point.Anim.ARGUE))
            {
                animator.SetInteger("State", 8); //Arguing
                StartCoroutine("LookForward");
                counter = 0;
            }
            else if (NextPoint.PlayAnimation.Equals(Point.Anim.ANGRYMODE))
            {
                animator.SetInteger("State", 9); //angry
                StartCoroutine("LookForward");
                counter = 0;
            }
            else if (NextPoint.PlayAnimation.Equals(Point.Anim.WAVE))
            {
                animator.SetInteger("State", 10); //wave
                StartCoroutine("LookForward");
                counter = 0;
            }
            else if (NextPoint.PlayAnimation.Equals(Point.Anim.POINT))
            {
                animator.SetInteger("State", 11); //point
                StartCoroutine("LookForward");
                counter = 0;
            }
            else if (NextPoint.PlayAnimation.Equals(Point.Anim.TALK))
            {
                animator.SetInteger("State", 12); //talking
                counter = 0;
            }
            else if (NextPoint.PlayAnimation.Equals(Point.Anim.SHRUG))
            {
                animator.SetInteger("State", 13); //shrug
                counter = 0;
            }
            else if (NextPoint.PlayAnimation.Equals(Point.Anim.BriefCasePick))
            {
                animator.SetInteger("State", 32); //Pick BriefCase
                counter = 0;
            }
            else if (NextPoint.PlayAnimation.Equals(Point.Anim.HandShake))
            {
                animator.SetInteger("State", 30); //HandShake
                counter = 0;
            }
            else if (NextPoint.PlayAnimation.Equals(Point.Anim.DUCKDUEFEAR))
            {
                animator.SetInteger("State", 20); //Duck Due to Fear
                counter = 0;
            }
            else if (NextPoint.PlayAnimation.Equals(Point.Anim.DANCE))
            {
                StartCoroutine("LookForward");
                animator.SetInteger("State", 36); //Dance
                counter = 0;
            }
            else if (NextPoint.PlayAnimation.Equals(Point.Anim.HITREACTION))
            {
                animator.SetInteger("State", 21); //HitReaction NO BLOOD
                counter = 0;
            }
            else if (NextPoint.PlayAnimation.Equals(Point.Anim.HOSTAGE))
            {
                animator.SetInteger("State", 23); //Hostage
                counter = 0;
                if (SoundManager.GetInstance())
                {
                    SoundManager.GetInstance().Play(SoundManager.Sound.ALIEN_KEEPING_HOSTAGE);
                }
            }
            else if (NextPoint.PlayAnimation.Equals(Point.Anim.HOSTAGEREACTION))
            {
                animator.SetInteger("State", 22); //HostageReaction
                counter = 0;
            }
            else if (NextPoint.PlayAnimation.Equals(Point.Anim.DUCK))
            {
                animator.SetInteger("State", 24); //duck
                StartCoroutine("LookForward");
                counter = 0;
            }
            else if (NextPoint.PlayAnimation.Equals(Point.Anim.CONVERSATION))
            {
                animator.SetInteger("State", 25); //Conversation
                counter = 0;
            }
            else if (NextPoint.PlayAnimation.Equals(Point.Anim.LOCKPICK))
            {
                animator.SetInteger("State", 58); //Lockpicking
                counter = 0;
            }
            else if (NextPoint.PlayAnimation.Equals(Point.Anim.SCARED))
            {
                animator.SetInteger("State", 26); //Scared
                counter = 0;
            }
            else if (NextPoint.PlayAnimation.Equals(Point.Anim.GolfShot) && damageManager.hp > 0)
            {
                animator.SetInteger("State", 31); //GolfShot
                counter = 0;
            }
            else if (NextPoint.PlayAnimation.Equals(Point.Anim.SIT))
            {
                animator.SetInteger("State", 4); //Sit
                // Changes the agent's height for the sitting pose; setDest puts back initialOffset
                // on the next walk.
                if (AdjustOffsetWhileSitting)
                {
                    agent.baseOffset = this.offsetValue;
                }

                StartCoroutine("LookForward");
                counter = 0;
            }
            else if (NextPoint.PlayAnimation.Equals(Point.Anim.BOMBPLANT))
            {
                animator.SetInteger("State", 18);
                if (isBombPlanter)
                {
                    // Only a bomb planter shows its bomb, four seconds after the animation starts.
                    Invoke("activateBomb", 4f);
                }

                counter = 0;
            }
            else if (NextPoint.PlayAnimation.Equals(Point.Anim.CHECKMAKEUP))
            {
                animator.SetInteger("State", 29); //CheckMakeUp
                counter = 0;
            }
            else if (NextPoint.PlayAnimation.Equals(Point.Anim.TAKECOVER))
            {
                animator.SetInteger("State", 44); //TakeCover
                counter = 0;
            }
            else if (NextPoint.PlayAnimation.Equals(Point.Anim.HIDE))
            {
                animator.SetInteger("State", 48); //Hide
                counter = 0;
            }
            else if (NextPoint.PlayAnimation.Equals(Point.Anim.KISS))
            {
                animator.SetInteger("State", 49); //Kissing
                counter = 0;
            }
            else if (NextPoint.PlayAnimation.Equals(Point.Anim.TAKELIFT))
            {
                animator.SetInteger("State", 52); //TakeLift
                counter = 0;
            }
            else if (NextPoint.PlayAnimation.Equals(Point.Anim.LOOKAROUND))
            {
                animator.SetInteger("State", 54); //Looking around
                counter = 0;
            }
            else if (NextPoint.PlayAnimation.Equals(Point.Anim.STAB))
            {
                animator.SetInteger("State", 50);
                counter = 0;
            }
            else if (NextPoint.PlayAnimation.Equals(Point.Anim.IDLEWITHGUN))
            {
                animator.SetInteger("State", 56);
                counter = 0;
            }
            else if (NextPoint.PlayAnimation.Equals(Point.Anim.DEADBODY) && LMC.g_enemyUnitsRemaining > 0)
            {
                // A DEADBODY marker plays state 45 only while enemy units remain; otherwise no
                // branch matches and the idle state stays.
                animator.SetInteger("State", 45);
                counter = 0;
            }
            else if (NextPoint.PlayAnimation.Equals(Point.Anim.IDLELOOKAROUND))
            {
                animator.SetInteger("State", 63);
                counter = 0;
            }
            else if (NextPoint.PlayAnimation.Equals(Point.Anim.AIM) && damageManager.hp > 0)
            {
                // AIM shows only the aiming pose and a fire sound. Unlike ShootTarget it starts no
                // fire loop and deals no damage.
                if (!AimUp)
                {
                    animator.SetInteger("State", 27);
                }
                else
                {
                    animator.SetInteger("State", 67);
                }

                if (SoundManager.GetInstance())
                {
                    SoundManager.GetInstance().Play(SoundManager.Sound.FireSound);
                }

                counter = 0;
            }
            else if (NextPoint.PlayAnimation.Equals(Point.Anim.SHOOT))
            {
                animator.SetInteger("State", 28);
                if (SoundManager.GetInstance())
                {
                    SoundManager.GetInstance().Play(SoundManager.Sound.FireSound);
                }

                // Shot effects repeat until setDest clears fireAnimPlaying when the character
                // walks on.
                StartCoroutine("EmitFireBeams");
                fireAnimPlaying = true;
                counter = 0;
            }
            else if (NextPoint.PlayAnimation.Equals(Point.Anim.FEMALEAIM))
            {
                animator.SetInteger("State", 61);
                counter = 0;
            }
            else if (NextPoint.PlayAnimation.Equals(Point.Anim.HandsBehindHeadHostage))
            {
                animator.SetInteger("State", 65);
                counter = 0;
            }
            else if (NextPoint.PlayAnimation.Equals(Point.Anim.ZOMBIEEATING))
            {
                animator.SetInteger("State", 66);
                counter = 0;
            }
            else if (NextPoint.PlayAnimation.Equals(Point.Anim.ZOMBIESCREAM))
            {
                animator.SetInteger("State", 68);
                counter = 0;
            }
            else if (NextPoint.PlayAnimation.Equals(Point.Anim.CRAWLING))
            {
                animator.SetInteger("State", 69);
                counter = 0;
            }
        }
    }

    void activateBomb()
    {
        BombGO.SetActive(true);
    }

    /// <summary>
    /// The first effect comes after 0.2 s, then one every 0.3 s. The MultiShooter is looked up
    /// once, so one added later is not used.
    /// </summary>
    IEnumerator EmitFireBeams()
    {
        MultiShooter MShooter = GetComponentInChildren<MultiShooter>();
        yield return new WaitForSeconds(0.2f);
        while (fireAnimPlaying)
        {
            if (MShooter)
            {
                MShooter.ShootEffect();
            }

            yield return new WaitForSeconds(0.3f);
        }
    }

    /// <summary>
    /// Started together with the fire loop. Unlike StartLookAtTargetForShootMode it turns every
    /// frame, using the same factor of Time.deltaTime * 10. At 60 fps that is about 0.167, so a 90
    /// degree yaw gap drops below the 1 degree threshold after about 25 frames, roughly 0.4 s.
    /// counter is held at 0 while turning; afterwards the aim is rechecked every 0.5 s while
    /// canShoot and ShootMode hold.
    /// </summary>
    IEnumerator LookAtTarget()
    {
        while (canShoot && ShootMode)
        {
            Quaternion targetRotation;
            float rotThreshold;
            if (ShootingTarget)
            {
                targetRotation = Quaternion.LookRotation(ShootingTarget.transform.position - transform.position);
                rotThreshold = 1f;
                while (Constants.AngleDiff(transform.rotation.eulerAngles.y, targetRotation.eulerAngles.y) > rotThreshold)
                {
                    targetRotation = Quaternion.LookRotation(ShootingTarget.transform.position - transform.position);
                    counter = 0;
                    transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, Time.deltaTime * 10f);
                    yield return null;
                }
            }
            else
            {
                targetRotation = Quaternion.LookRotation(playerScript.transform.position - transform.position);
                rotThreshold = 1f;
                while (Constants.AngleDiff(transform.rotation.eulerAngles.y, targetRotation.eulerAngles.y) > rotThreshold)
                {
                    targetRotation = Quaternion.LookRotation(playerScript.transform.position - transform.position);
                    counter = 0;
                    // Here only the world yaw is eased; pitch and roll are left as they are.
                    if (isOnlyYrotation)
                    {
                        transform.eulerAngles =
                            new Vector3(transform.eulerAngles.x,
                                Mathf.LerpAngle(transform.eulerAngles.y, targetRotation.eulerAngles.y, Time.deltaTime * 10f),
                                transform.eulerAngles.z);
                    }
                    else
                    {
                        transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, Time.deltaTime * 10f);
                    }

                    yield return null;
                }
            }

            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Turns the character in place: toward enemyTarget when set, otherwise to the forward
    /// direction of NextPoint, or of PanicPoint while panic is set. It stops within 1 degree of yaw
    /// or as soon as isShooting turns true, which lets LookAtTarget take over. counter is held at 0
    /// meanwhile, so the stay time starts after the turn.
    /// </summary>
    IEnumerator LookForward()
    {
        Quaternion targetRotation;
        float rotThreshold;
        if (enemyTarget)
        {
            targetRotation = Quaternion.LookRotation(enemyTarget.transform.position - transform.position);
            rotThreshold = 1f;
            while (!isShooting && Constants.AngleDiff(transform.rotation.eulerAngles.y, targetRotation.eulerAngles.y) > rotThreshold)
            {
                targetRotation = Quaternion.LookRotation(enemyTarget.transform.position - transform.position);
                counter = 0;
                transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, Time.deltaTime * 10f);
                yield return null;
            }
        }
        else
        {
            if (!panic)
            {
                targetRotation = Quaternion.LookRotation(NextPoint.transform.forward);
            }
            else
            {
                targetRotation = Quaternion.LookRotation(PanicPoint.transform.forward);
            }

            rotThreshold = 1f;
            while (!isShooting && Constants.AngleDiff(transform.rotation.eulerAngles.y, targetRotation.eulerAngles.y) > rotThreshold)
            {
                if (!panic)
                {
                    targetRotation = Quaternion.LookRotation(NextPoint.transform.forward);
                }
                else
                {
                    targetRotation = Quaternion.LookRotation(PanicPoint.transform.forward);
                }

                counter = 0;
                transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, Time.deltaTime * 10f);
                yield return null;
            }
        }

        yield return null;
    }

    /// <summary>
    /// Turns the victim, not this character, to face the attacker after a one-second wait; the look
    /// direction runs from the victim's position toward the attacker's. Its factor is
    /// Time.deltaTime * 2, a fifth of the other turns, about 0.033 per frame at 60 fps. It also
    /// holds this character's counter at 0 while turning.
    /// </summary>
    IEnumerator FaceAttacker()
    {
        if (enemyTarget)
        {
            yield return new WaitForSeconds(1.0f);
            Quaternion targetRotation = Quaternion.LookRotation(transform.position - enemyTarget.transform.position);
            float rotThreshold = 1f;
            while (Constants.AngleDiff(enemyTarget.transform.rotation.eulerAngles.y, targetRotation.eulerAngles.y) > rotThreshold)
            {
                targetRotation = Quaternion.LookRotation(transform.position - enemyTarget.transform.position);
                counter = 0;
                enemyTarget.transform.rotation = Quaternion.Lerp(enemyTarget.transform.rotation, targetRotation, Time.deltaTime * 2f);
                yield return null;
            }
        }
    }

    /// <summary>
    /// Called on the player's shot and by snatch; a thief reacts only after its snatch. The first
    /// call that finds a usable branch sets ExecutedOnce. Shooters with a ShootPoint take
    /// ShootMode, and others with a PanicPoint take panic. Either way, the last route slot is
    /// overwritten with that marker, the index jumps there and counter is forced, so the next
    /// Update walks straight to it. TargetPoints must hold at least one point.
    /// </summary>
    public void Panic()
    {
        if (!isThief || (isThief && snatched))
        {
            if (canShoot && !ExecutedOnce && ShootPoint != null)
            {
                ShootMode = true;
                ExecutedOnce = true;
                counter = TCount;
                DestSet = false;
                index = TargetPoints.Length - 1;
                TargetPoints[index] = ShootPoint;
            }
            else if (PanicPoint != null && !ExecutedOnce)
            {
                panic = true;
                ExecutedOnce = true;
                counter = TCount;
                DestSet = false;
                index = TargetPoints.Length - 1;
                TargetPoints[index] = PanicPoint;
                // A UsePanicPath component, when present, is started as well.
                var panicPath = GetComponent<UsePanicPath>();
                if (panicPath)
                {
                    panicPath.startPanicPathBehaviour();
                }
            }
        }
    }

    /// <summary>
    /// Vehicle version with no route to change. Once canShoot holds, it enters ShootMode and fires
    /// at once, and it does this a single time.
    /// </summary>
    public void PanicInVehicle()
    {
        if (canShoot && !ExecutedOnce)
        {
            ShootMode = true;
            ExecutedOnce = true;
            counter = TCount;
            DestSet = false;
            if (canShoot)
            {
                ShootTarget();
            }
        }
    }

    /// <summary>
    /// Draws the character's marker inside a region around the screen center. Each frame it clamps
    /// the screen position to a square Radial wide, then clamps the offset from the center to a
    /// circle of radius Radial / 2. On an 800 by 600 screen Radial is 375, so a target at x 700, y
    /// 300 clamps to x 587.5 with an offset of 187.5, and the marker is centered at x 587.5, y 300.
    /// </summary>
    void OnGUI()
    {
        if (!isShowIndicator)
        {
            return;
        }

        if (Camera.main)
        {
            if (!damageManager.isCivilian || showCivilianIndicator)
            {
                // The marker is hidden on game over, in pause, on level failure, with no enemies
                // left, before Begin, in the pause menu, and once this character has no health.
                if (_PointerTarget && !Constants.isGameOver && !Methods.isPausedVar &&
                    !Constants.LevelFail && LMC.g_enemyUnitsRemaining > 0 && Constants.BeginPressed && !Constants.MenuFromPause
                    && damageManager.hp > 0)
                {
                    Vector3 screenPos = Camera.main.WorldToScreenPoint(_PointerTarget.position);
                    // WorldToScreenPoint counts y from the bottom while GUI counts from the top,
                    // hence Screen.height - screenPos.y.
                    Vector3 newScrPos = new Vector3(
                        Mathf.Clamp(screenPos.x, Screen.width / 2.0f - Radial / 2.0f,
                            Screen.width / 2.0f + Radial / 2.0f),
                        Mathf.Clamp(Screen.height - screenPos.y, Screen.height / 2.0f - Radial / 2.0f,
                            Screen.height / 2.0f + Radial / 2.0f), screenPos.z);

                    Vector2 direction = new Vector2((Screen.width / 2.0f - newScrPos.x),
                        (Screen.height / 2.0f - newScrPos.y));
                    direction = Vector2.ClampMagnitude(direction, Radial / 2.0f);

                    Rect pos;
                    // Size scales with Screen.dpi / 150, so a 64-pixel dimension draws at 128 on a
                    // 300 dpi screen. A dpi of 0 means the dpi is unknown, and the raw size is
                    // used.
                    if (Screen.dpi!=0) {
                        pos = new Rect(
                            Screen.width / 2.0f - direction.x - (IndicatorDimension.x * Screen.dpi / 150f) / 2.0f,
                            Screen.height / 2.0f - direction.y - (IndicatorDimension.y * Screen.dpi / 150f) / 2.0f,
                            (IndicatorDimension.x * Screen.dpi / 150f), (IndicatorDimension.y * Screen.dpi / 150f));
                    } else {
                        pos = new Rect(Screen.width / 2.0f - direction.x - (IndicatorDimension.x /2.0f),
                            Screen.height / 2.0f - direction.y - (IndicatorDimension.y /2.0f),
                            IndicatorDimension.x , (IndicatorDimension.y ));
                    }

                    // Points behind the camera still project to a screen position, so this
                    // dot-product test draws only targets in front of it.
                    if (Vector3.Dot(
                            (_PointerTarget.position - Camera.main.gameObject.transform.position)
                            .normalized,
                            Camera.main.gameObject.transform.forward) >= 0.0f)
                    {
                        GUI.DrawTexture(pos, Indicator);
                    }
                }
            }
        }
    }

    public void PullOutGun()
    {
    }

    public void makeDeadBodyFall(DamageManager dm)
    {
        // Whatever killed this character, it stops moving and firing.
        if (agent)
        {
            agent.enabled = false;
        }
        isShooting = canShoot = false;
        // The carried body is unparented so it stays in the world, and its animator is set to
        // state 60.
        if (isKillerWithBody)
        {
            deadBody.transform.parent = null;
            Animator body = deadBody.GetComponentInChildren<Animator>();
            body.SetInteger("State", 60);
        }
    }

    /// <summary>
    /// Sends the character to its ride. rideArrived routes the next legs to RideStoppingPoint, and
    /// clearing DestSet with a forced counter makes Update start that leg on the next frame.
    /// Without a RideStoppingPoint nothing changes.
    /// </summary>
    public void GoTowardsRide()
    {
        if (RideStoppingPoint)
        {
            DestSet = false;
            rideArrived = true;
            counter = TCount;
        }
    }

    /// <summary>
    /// Starts the handover coroutine by name.
    /// </summary>
    public void InvokeGiverBehavior()
    {
        StartCoroutine("giverBehavior");
    }

    /// <summary>
    /// Waits 0.8 s, plays state 30 for 3 s, then forces counter to TCount so the route resumes.
    /// </summary>
    IEnumerator giverBehavior()
    {
        yield return new WaitForSeconds(0.8f);
        animator.SetInteger("State", 30);
        yield return new WaitForSeconds(3f);
        counter = TCount;
    }
}
