/*
 * Drives a turret on a car or aircraft: 0.1 s after Start it finds the laser and player, then
 * LookAtTarget yaws toward the player while TurretFiring shoots at random intervals. Both
 * coroutines wait for Constants.BeginPressed and stop once the driver's or player's health reaches
 * 0 or the player is gone; TurretFiring then stops the laser and stopCar halts the vehicle.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.Vehicles.Aeroplane;
using UnityStandardAssets.Vehicles.Car;

public class LaserTurret : MonoBehaviour {
    public bool start = true;
    public float startDelay = 1;
     
    public EnemyScript _enemyDriver;
    public GameObject _burnEffect;

    private PlayerScript  _player;
    private WSP_HighRezLaser _Laser;
    private CarController _car;
    public Sniper3DRotationScript[] rotors;
	// Use this for initialization
	void Start () {
        _car = GetComponentInParent<CarController>();
        Invoke("Initialize" , .1f);
	}
	
    void Initialize()
    {
        _Laser = GetComponentInChildren<WSP_HighRezLaser>();
        _player = FindObjectOfType<PlayerScript>();
        _Laser.CurrentTarget = _player.transform;
        StartCoroutine("LookAtTarget");
        StartCoroutine("TurretFiring");
    }
    IEnumerator TurretFiring()
    {
        while (!Constants.BeginPressed)
        {
            yield return new WaitForSeconds(.1f);
        }
        // start is public, so it can be set later; until then this polls every 0.5 s before
        // applying startDelay.
        while (!start)
        {
            yield return new WaitForSeconds(.5f);
        }
        yield return new WaitForSeconds(startDelay);
        while (_enemyDriver.currentHealth > 0 && _player && _player.playerCurrentHealth>0)
        {
            _Laser.FireLaser();
            _Laser.UpdateLaserBeam();
            // Each shot deals 3 damage, with 2 to 6 s between shots.
            _player.DamageHealth(3);
            yield return new WaitForSeconds(Random.Range(2f,6f));
        }
        _Laser.StopLaserFire();
        yield return new WaitForSeconds(.5f);
        if (Constants.KillShotActive)
        {
            // KillShotManager sets KillShotActive, giving the longer 3.5 s delay during a kill
            // shot.
            Invoke("stopCar", 3.5f);
        }
        else
        {
            Invoke("stopCar", 1.5f);
        }
    }

    /// <summary>
    /// Shows the burn effect. A car just gets MaxSpeed 0. A Rigidbody with no CarController has its
    /// AeroplaneAiControl disabled, constraints and drag removed and gravity on, with rotors set to
    /// speed 10.
    /// </summary>
    void stopCar()
    {
        if (_car)
        {
            _car.MaxSpeed = 0;
        }
        _burnEffect.SetActive(true);
        Rigidbody rb =  GetComponentInParent<Rigidbody>();
        AeroplaneAiControl copterControl = GetComponentInParent<AeroplaneAiControl>();
        if (copterControl)
        {
            copterControl.enabled = false;
        }
        if (rb && !_car)
        {
            rb.constraints = RigidbodyConstraints.None;
            rb.mass = 10000000000;
            rb.useGravity = true;
            rb.drag = 0;
            rb.angularDrag = 0;
            if (rotors != null)
            {
                foreach (Sniper3DRotationScript rotor in rotors)
                {
                    rotor.Speed = 10;
                }
            }
        }
    }
    IEnumerator LookAtTarget()
    {
        while (!Constants.BeginPressed)
        {
            yield return new WaitForSeconds(.1f);
        }
        while (_enemyDriver.currentHealth > 0 && _player && _player.playerCurrentHealth>0)
        {
            Quaternion targetRotation = Quaternion.LookRotation(_player.transform.position - transform.position);
            // Only the yaw follows the player, the short way round; pitch and roll are kept, updated
            // every 0.05 s.
            transform.eulerAngles = new Vector3(transform.eulerAngles.x, Mathf.LerpAngle(transform.eulerAngles.y, targetRotation.eulerAngles.y, Time.deltaTime * 10), transform.eulerAngles.z);
            yield return new WaitForSeconds(.05f);
        }
    }
    

    void OnDisable()
    {

    }
}
