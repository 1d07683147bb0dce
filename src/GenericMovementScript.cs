/*
 * Flies an enemy aircraft toward the player and decides when its cannon fires. startMovement
 * launches one coroutine by name, chosen by Movement, and each coroutine pushes the object forward
 * along its heading. Each pattern either starts distanceCoroutine or tracks distance itself, so
 * the cannon fires once the player is in range. The copter pattern stops near the player and
 * orbits it. The plane-rotate pattern circles the player for a random time, stops firing, then
 * flies on. currentDistance, hasRotated and rotationTimer are shared by the coroutines and cleared
 * by resetMovement and resetWrapSettings.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;
using System;

public class GenericMovementScript : MonoBehaviour {

public enum MovementType { Straight, StraightToLeft, StraightToRight, Helicopter_Circle, UpDown, LeftRight, PlaneRotate }

public GenericCannonScript cannon;
public bool isCopter = false;
public GameObject jetBody;

public MovementType Movement;

public float movementSpeed;
public float circleSpeed;
/// <summary>
/// Range at which the Helicopter_Circle pattern stops its approach, fires and starts orbiting; both
/// reset methods set it to 9999.
/// </summary>
public float copterStopDistance;
/// <summary>
/// Range at which firing starts: the z gap for the straight patterns and the full distance for
/// PlaneRotate. startMovement forces it to 80 unless Movement is PlaneRotate or isCopter is set.
/// </summary>
public float fireDistance;
public float upDownOffset;
public float upDownTime;
public float leftRightOffset;
public float leftRightTime;




/// <summary>
/// Point on a circle of the given radius around center, recomputed every spin frame; the plane
/// eases toward it at radiusSpeed, so its orbit radius drifts toward radius.
/// </summary>
public Vector3 desiredPosition;
public Vector3 axis = Vector3.up;
public float radius = 2.0f;
public float radiusSpeed = 0.5f;
public float rotationSpeed = 30.0f;


/// <summary>
/// Each startMovement picks spinTime between these bounds, for example 6.3 seconds of orbit before
/// the cannon stops.
/// </summary>
private const float MIN_SPIN_TIME = 5f;
private const float MAX_SPIN_TIME = 8f;
private GameObject player;
private int movementId;
/// <summary>
/// Set to 9999 at start and on reset, so checks such as currentDistance &lt; fireDistance stay
/// false until a real distance has been measured.
/// </summary>
private float currentDistance;
/// <summary>
/// Makes the StraightToLeft and StraightToRight patterns bank only once per pass.
/// </summary>
private bool hasRotated;
private int startShots;
private Transform center;
private float spinTime;
private float rotationTimer;


public static event Action<MovementType> OnStartFiring;



/// <summary>
/// The player is cached here, before Start runs any coroutine. center is the player's transform
/// itself, so the orbit follows the player as it moves.
/// </summary>
private void Awake()
{
    player = Methods.getPlayer();
    center = player.transform;
}

private void Start()
{
    startMovement();
}

public void startMovement()
{
    spinTime = UnityEngine.Random.Range(MIN_SPIN_TIME, MAX_SPIN_TIME);
    currentDistance = 9999;


    if (Movement != MovementType.PlaneRotate && !isCopter)
    {
        fireDistance = 80;
    }

	switch (Movement)
	{
    case MovementType.Straight:
        StartCoroutine("straightCoroutine");
        break;

    case MovementType.StraightToLeft:
        StartCoroutine("straightToLeftCoroutine");
        break;

    case MovementType.StraightToRight:
        StartCoroutine("straightToRightCoroutine");
        break;

    case MovementType.Helicopter_Circle:
        StartCoroutine("circleCoroutine");
        break;

    case MovementType.UpDown:
        StartCoroutine("upDownCoroutine");
        break;

    case MovementType.LeftRight:
        StartCoroutine("leftRightCoroutine");
        break;

    case MovementType.PlaneRotate:
        StartCoroutine("planeCircleCoroutine");
        break;
	}
}

/// <summary>
/// Integer Random.Range(0, 10) yields 0 to 9, so PlaneRotate comes up 6 times in 10 and LeftRight,
/// StraightToLeft, UpDown and StraightToRight 1 time in 10 each.
/// </summary>
private MovementType getRandomMovement()
{
    switch (UnityEngine.Random.Range(0, 10))
    {
        case 0:
        case 1:
        case 2:
        case 3:
        case 4:
        case 5:
            return MovementType.PlaneRotate;
        case 6:
            return MovementType.LeftRight;
        case 7:
            return MovementType.StraightToLeft;
        case 8: 
            return MovementType.UpDown;
        case 9: 
            return MovementType.StraightToRight;
        default:
            return MovementType.Straight;
    }
}

/// <summary>
/// Compares only the z gap, so x offset is ignored. For example, with the player at z 0, an
/// aircraft at z 120 and fireDistance 80, it waits until the aircraft reaches z 80, then calls
/// planeFire once and ends.
/// </summary>
IEnumerator distanceCoroutine()
{
    currentDistance = Mathf.Abs(player.transform.position.z - transform.position.z);

    // Continue movement until target distance is reached.
    while (currentDistance > fireDistance)
    {
        yield return new WaitForEndOfFrame();
        currentDistance = Mathf.Abs(player.transform.position.z - transform.position.z);
        yield return Methods._sync(this);
    }

    // Start firing.
    cannon.planeFire(Movement);
}


//going straight Position
IEnumerator straightCoroutine()
{
    // customLookAt flattens the heading to yaw, so the forward step below stays level while
    // distanceCoroutine runs alongside.
    customLookAt();
    StartCoroutine("distanceCoroutine");

    while (true)
    {
        yield return new WaitForEndOfFrame();
        transform.position += transform.forward * movementSpeed * Time.deltaTime;
        yield return Methods._sync(this);
    }
}

//going up and down
IEnumerator upDownCoroutine()
{
    StartCoroutine("distanceCoroutine");
    customLookAt();

    // Only the jetBody child bobs, ping-ponging between its local y and y plus upDownOffset, while
    // the parent keeps flying straight.
    LeanTween.moveLocalY(jetBody, jetBody.transform.localPosition.y + upDownOffset, upDownTime).setLoopPingPong().setEase(LeanTweenType.easeInBack);
    while (true)
    {
        yield return new WaitForEndOfFrame();
        transform.position += transform.forward * movementSpeed * Time.deltaTime;
        yield return Methods._sync(this);
    }
}

//going left and right
IEnumerator leftRightCoroutine()
{
    StartCoroutine("distanceCoroutine");
    customLookAt();

    LeanTween.moveLocalX(jetBody, jetBody.transform.localPosition.x + leftRightOffset, leftRightTime).setLoopPingPong().setEase(LeanTweenType.easeInBack);
    while (true)
    {
        yield return new WaitForEndOfFrame();
        transform.position += transform.forward * movementSpeed * Time.deltaTime;
        yield return Methods._sync(this);
    }
}

IEnumerator straightToLeftCoroutine()
{
    StartCoroutine("distanceCoroutine");
    customLookAt();

    while (true)
    {
        yield return new WaitForEndOfFrame();
        transform.position += transform.forward * movementSpeed * Time.deltaTime;

        // currentDistance is written by the parallel distanceCoroutine. Once it falls under
        // fireDistance, the plane banks over one second to 15 degrees of yaw and 15 of roll.
        if (!hasRotated && currentDistance < fireDistance)
        {
            hasRotated = true;
            LeanTween.rotate(gameObject, new Vector3(0, 15, 15), 1);
        }
        yield return Methods._sync(this);
    }
}

IEnumerator straightToRightCoroutine()
{
    StartCoroutine("distanceCoroutine");
    customLookAt();

    while (true)
    {
        yield return new WaitForEndOfFrame();
        transform.position += transform.forward * movementSpeed * Time.deltaTime;

        if (!hasRotated && currentDistance < fireDistance)
        {
            hasRotated = true;
            // Same as the left pattern with both angles negated.
            LeanTween.rotate(gameObject, new Vector3(0, -15, -15), 1);
        }
        yield return Methods._sync(this);
    }
}

/// <summary>
/// Uses full 3D distance, not only z. The copter flies until within copterStopDistance, fires once,
/// then circles the player about world up.
/// </summary>
IEnumerator circleCoroutine()
{
    customLookAtCopter();

    currentDistance = Vector3.Distance(player.transform.position, transform.position);

    // Continue movement until target distance is reached.
    while (currentDistance > copterStopDistance)
    {
        yield return new WaitForEndOfFrame();
        transform.position += transform.forward * movementSpeed * Time.deltaTime;
         currentDistance = Vector3.Distance(player.transform.position, transform.position);
        yield return Methods._sync(this);
    }

    // Start firing.
    cannon.hcFire();

    customLookAtCopter();

    while (true)
    {
        yield return new WaitForEndOfFrame();
        // Rotating around the player keeps the distance at which the approach stopped as the orbit
        // radius, at circleSpeed degrees per second.
        transform.RotateAround(player.transform.position, Vector3.up, circleSpeed * Time.deltaTime);
        yield return Methods._sync(this);
    }
}

IEnumerator planeCircleCoroutine()
{
    currentDistance = Vector3.Distance(player.transform.position, transform.position);

    // Aims 10 degrees of yaw to the side of the player rather than straight at it.
    customLookAt(10);

    // Continue movement until target distance is reached.
    while (currentDistance > fireDistance)
    {
        // Here the plane moves and measures before waiting, unlike the other loops, which wait
        // first.
        transform.position += transform.forward * movementSpeed * Time.deltaTime;
        currentDistance = Vector3.Distance(player.transform.position, transform.position);

        yield return new WaitForEndOfFrame();
        yield return Methods._sync(this);
    }

    // Start firing.
    cannon.planeFire(Movement);

    // Each frame adds deltaTime to rotationTimer until it reaches spinTime. At rotationSpeed 30
    // and 60 fps, that is 0.5 degrees around center per frame.
    while(rotationTimer < spinTime)
    {
        yield return new WaitForEndOfFrame();
        rotationTimer += Time.deltaTime;
        transform.RotateAround(center.position, axis, -rotationSpeed * Time.deltaTime);
        // The heading comes from the angle of the world position around the world origin, not
        // around center. A position of (0, 0, 10) gives 90, so yaw becomes -90.
        float _angle = Mathf.Atan2(transform.position.z, transform.position.x) * Mathf.Rad2Deg;
        transform.localEulerAngles = new Vector3(0, -_angle, 0);

        // With center at the origin, the plane 20 units away and radius 2, the target sits 2 units
        // out along the same direction. The plane closes on it by radiusSpeed times deltaTime each
        // frame.
        desiredPosition = (transform.position - center.position).normalized * radius + center.position;
        transform.position = Vector3.MoveTowards(transform.position, desiredPosition, Time.deltaTime * radiusSpeed);
        yield return Methods._sync(this);
    }

    // After the spin the cannon stops, and the plane flies on along its last heading indefinitely.
    cannon.stopFire();

    while (true)
    {
        yield return new WaitForEndOfFrame();
        transform.position += transform.forward * movementSpeed * Time.deltaTime;
        yield return Methods._sync(this);
    }
}


/// <summary>
/// LookAt, then zero pitch and roll, so only yaw toward the player remains.
/// </summary>
void customLookAt()
{
    transform.LookAt(player.transform.position);
    transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
}

void customLookAt(float offset)
{
    transform.LookAt(player.transform.position);
    transform.eulerAngles = new Vector3(0, transform.eulerAngles.y + offset, 0);
}

/// <summary>
/// Keeps pitch so the copter's nose tilts toward the player; only roll is cleared.
/// </summary>
void customLookAtCopter()
{
    transform.LookAt(player.transform.position);
    transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 0);
}

/// <summary>
/// Clears per-pass state and re-aims at the player without starting any coroutine. With
/// copterStopDistance at 9999, a circle approach would end at once.
/// </summary>
public void resetMovement()
{
    rotationTimer = 0;

    hasRotated = false;
    customLookAt();
    currentDistance = 9999;
    copterStopDistance = 9999;
}

/// <summary>
/// For the straight-style patterns it restarts distance tracking and re-aims. PlaneRotate restarts
/// its whole coroutine from the approach, and Helicopter_Circle is only re-aimed.
/// </summary>
public void resetWrapSettings()
{
    rotationTimer = 0;

    hasRotated = false;
    currentDistance = 9999;
    copterStopDistance = 9999;
    if (Movement != MovementType.Helicopter_Circle && Movement != MovementType.PlaneRotate)
        StartCoroutine("distanceCoroutine");
    if (Movement == MovementType.PlaneRotate)
    {
        // Stopping by name before starting keeps a single planeCircleCoroutine running.
        StopCoroutine("planeCircleCoroutine");
        StartCoroutine("planeCircleCoroutine");
    }
    else
    {
        customLookAt();
    }
}
}
