/*
 * Fires projectiles from a weapon and, when Seeker is set, locks onto the nearest tagged object
 * inside a forward cone and range. Update refills the single shot held in AmmoIn, counts down the
 * muzzle flash and runs the lock search. OnGUI draws markers for lockable targets and for the
 * locked one. Shoot spends the shot and plays the animation and a sound. It spawns NumBullet
 * projectiles with random spread, hands each the locked target and Owner, then calls Unlock so the
 * lock delay starts over.
 */
using UnityEngine;

[System.Serializable()]
[RequireComponent(typeof(AudioSource))]
public class WeaponLauncher : MonoBehaviour
{
    public GameObject missile;//Bullet or missile

    public GameObject MuzzlePosition;//Missile start position
    public GameObject ShellOutPosition;//Shell eject position

    public GameObject Shell;//Shell

    public int noise;//Spread of the bullets

    public GameObject Owner;

    public GameObject Flash;
    public int FlashSize = 4;

    public float fireRate = 0.1f;

    /// <summary>
    /// Shoot first sets this to the shot time and then adds fireRate, so it holds shot time plus
    /// fireRate.
    /// </summary>
    float nextFireTime = 0;
    /// <summary>
    /// Frames left before the flash is hidden. Shoot sets it to 1.
    /// </summary>
    int timeFlash = 0;

    private AudioSource audioSource;
    public AudioClip[] SoundGun;

    //Bullet
    public int ForceShoot;
    public int NumBullet = 0;

    //Guide
    public Texture2D targetlockontexture;
    public Texture2D targetlockedtexture;


    GameObject target;
    bool locked;
    public float distanceLock = 200;
    public float timetolock = 2;
    /// <summary>
    /// Time of the last Unlock, or of Start. A new target can be picked only after timetolock
    /// seconds have passed since then.
    /// </summary>
    float timetolockcount = 0;

    public string targettag = "Enemy";

    /// <summary>
    /// Minimum dot product between forward and the unit direction to a target. At 0.8 the cone's
    /// half-angle is about 37 degrees.
    /// </summary>
    public float aimdirection = 0.8f;

    public bool Seeker = false;
    public int AmmoIn = 1;

    public bool NavText = false;
    public bool DrawNavTarget = false;

    //Start
    public virtual void Start()
    {
        if (GetComponent(typeof(AudioSource)) as AudioSource)
        {
            audioSource = GetComponent(typeof(AudioSource)) as AudioSource;
        }

        nextFireTime = 0;
        timetolockcount = Time.time;
    }

    //Update
    public virtual void Update()
    {
        //Reload ammo once the fire rate has elapsed
        if (Time.time > nextFireTime + fireRate)
        {
            // With fireRate 0.1 and a shot at t = 5, nextFireTime is 5.1, so the shot is refilled
            // once Time.time passes 5.2.
            AmmoIn = 1;
        }

        //Remove flash
        if (Flash)
        {
            // After a shot, the next Update drops the counter from 1 to 0, and the one after that
            // hides the flash and its light.
            if (timeFlash > 0)
            {
                timeFlash--;

            }
            else
            {
                Flash.GetComponent<Renderer>().enabled = false;
                //Turn off light
                if (Flash.GetComponent<Light>())
                {
                    Flash.GetComponent<Light>().enabled = false;
                }
            }
        }

        if (Seeker == true)
        {
            if (GameObject.FindGameObjectsWithTag(targettag).Length != 0)
            {
                GameObject[] listEnemy = GameObject.FindGameObjectsWithTag(targettag);

                // Holds the nearest distance so far, truncated when it is stored. A later
                // candidate replaces the current pick only if it is closer than that whole number.
                int distanceminrank = int.MaxValue;
                for (var i = 0; i < listEnemy.Length; i++)
                {
                    if (listEnemy[i])
                    {
                        // Candidates are considered only while unlocked and after the lock delay.
                        // Once a target is locked, the search stops until Unlock.
                        if (Vector3.Dot((listEnemy[i].transform.position - transform.position).normalized, transform.forward) >= aimdirection && timetolockcount + timetolock < Time.time && locked == false)
                        {
                            float distancetarget = Vector3.Distance(listEnemy[i].transform.position, transform.position);
                            if (distanceLock > distancetarget)
                            {
                                if (distanceminrank > distancetarget)
                                {
                                    distanceminrank = (int)distancetarget;
                                    target = listEnemy[i];
                                }
                            }
                        }
                    }
                }

                // A target left over from an earlier pick keeps the lock. Moving past distanceLock
                // calls Unlock, which clears the target and restarts the delay.
                if (target)
                {
                    locked = true;

                    if (Vector3.Distance(transform.position, target.transform.position) > distanceLock)
                    {
                        Unlock();
                    }
                }
            }
        }
    }

    public virtual void DrawTargetLockon(Texture2D locktexture, Transform aimtarget, bool locked)
    {
        if (locktexture && Camera.main)
        {
            Vector3 indicatorposition = Camera.main.gameObject.GetComponent<Camera>().WorldToScreenPoint(aimtarget.transform.position);

            float distancetarget = Vector3.Distance(transform.position, aimtarget.transform.position);

            // WorldToScreenPoint measures y from the bottom while GUI measures it from the top, so
            // y is flipped. Half the texture size is subtracted to centre the marker on the
            // target.
            GUI.DrawTexture(new Rect(indicatorposition.x - locktexture.width / 2, Screen.height - indicatorposition.y - locktexture.height / 2, locktexture.width, locktexture.height), locktexture);
            if (NavText == true)
            {
                GUI.Label(new Rect(indicatorposition.x + locktexture.width + 5, Screen.height - indicatorposition.y, 200, 30), "Target " + Mathf.Floor(distancetarget) + "m.");
            }
        }
        else
        {
            Debug.Log("Can't Find (Main Camera)");
        }
    }

    //OnGui
    public virtual void OnGUI()
    {
        if (DrawNavTarget == true)
        {
            if (Seeker == true)
            {
                if (locked == true && target)
                {
                    DrawTargetLockon(targetlockedtexture, target.transform, true);
                }
                // Every tagged object in the cone and range also gets the lock-on marker, so the
                // locked target is drawn with both textures.
                if (GameObject.FindGameObjectsWithTag(targettag).Length != 0)
                {
                    GameObject[] listEnemy = GameObject.FindGameObjectsWithTag(targettag);

                    for (var i = 0; i < listEnemy.Length; i++)
                    {
                        if (listEnemy[i])
                        {
                            //Area
                            if (Vector3.Dot((listEnemy[i].transform.position - transform.position).normalized, transform.forward) >= aimdirection)
                            {
                                float distancetarget = Vector3.Distance(listEnemy[i].transform.position, transform.position);
                                if (distanceLock > distancetarget)
                                {
                                    DrawTargetLockon(targetlockontexture, listEnemy[i].transform, true);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Called when the target leaves range and after every shot, so each new lock waits timetolock
    /// seconds again.
    /// </summary>
    public virtual void Unlock()
    {
        locked = false;
        timetolockcount = Time.time;
        target = null;
    }

    public virtual void Shoot()
    {
        // AmmoIn works as a one-shot gate: Shoot empties it and Update refills it.
        if (AmmoIn > 0)
        {
            //Animation
            GetComponent<Animation>().Play("Idle", PlayMode.StopAll);
            GetComponent<Animation>().Play("Shoot", PlayMode.StopAll);

            (Camera.main.gameObject.transform.parent.gameObject.GetComponent(typeof(MouseLooking)) as MouseLooking).Stun(5f);

            AmmoIn = 0;
            //Reset the time when we can fire again
            nextFireTime = Time.time;

            //Sound
            if (SoundGun.Length > 0)
            {
                AudioSource.PlayClipAtPoint(SoundGun[Random.Range(0, SoundGun.Length)], transform.position);
            }

            for (int i = 0; i < NumBullet; i++)
            {
                Vector3 spawnpos = transform.position;

                //Muzzle
                if (MuzzlePosition)
                {
                    spawnpos = MuzzlePosition.transform.position;
                }

                // Random.Range with ints excludes its maximum. With noise 10, each component lies
                // between -10 and 9, divided by 200 to give -0.05 to 0.045, added to local
                // forward.
                Vector3 rnoise = (new Vector3(UnityEngine.Random.Range(-noise, noise), UnityEngine.Random.Range(-noise, noise), UnityEngine.Random.Range(-noise, noise))) / 200;

                Vector3 shootdir = transform.TransformDirection(new Vector3(0, 0, 1) + rnoise);
                // Spread changes only the force direction. Every projectile spawns with the
                // launcher's own rotation.
                Quaternion ShootDirQuart = transform.rotation;

                //Shell
                if (Shell)
                {
                    // ShellOutPosition must be set whenever Shell is. Each shell gets a random
                    // rotation, a push of 100 along that point's forward, and is destroyed after
                    // one second.
                    GameObject f = GameObject.Instantiate(Shell, ShellOutPosition.transform.position, Random.rotation);
                    f.GetComponent<Rigidbody>().AddForce(ShellOutPosition.transform.forward * 100);
                    GameObject.Destroy(f, 1f);
                }

                //Instantiate missile
                if (missile)
                {
                    // Every projectile gets the current target, which is null when nothing is
                    // locked, and the Owner for damage.
                    GameObject f = GameObject.Instantiate(missile, spawnpos, ShootDirQuart);

                    if (f.GetComponent(typeof(MoverMissile)))
                    {
                        (f.GetComponent(typeof(MoverMissile)) as MoverMissile).target = target;
                    }

                    if (f.GetComponent(typeof(Damage)))
                    {
                        (f.GetComponent(typeof(Damage)) as Damage).Owner = Owner;
                    }

                    if (f.GetComponent<Rigidbody>())
                    {
                        f.GetComponent<Rigidbody>().AddForce(shootdir * ForceShoot);
                    }
                }
            }

            // A shot always drops the lock, so a seeker has to wait timetolock seconds before it
            // can lock again.
            Unlock();



            // Together with the countdown in Update, this keeps the flash visible for about two
            // frames.
            timeFlash = 1;

            //Flash
            if (Flash)
            {
                Flash.GetComponent<Renderer>().enabled = true;

                //Turn on light
                if (Flash.GetComponent<Light>())
                {
                    Flash.GetComponent<Light>().enabled = true;
                }

                //Scale and roted
                float a = Random.Range(FlashSize / 2, FlashSize) / 100f;
                // The int overload of Random.Range means FlashSize 4 gives 2 or 3, for a uniform
                // scale of 0.02 or 0.03.
                Vector3 flashScale = Flash.transform.localScale;
                flashScale.x = a;
                flashScale.y = flashScale.x;
                flashScale.z = flashScale.x;
                Flash.transform.localScale = flashScale;

                // A random roll about local forward varies the look of the flash from shot to
                // shot.
                Flash.transform.Rotate(Vector3.forward, Random.Range(0, 360));
            }

            nextFireTime += fireRate;
        }
    }

    public virtual void  Main (){
    }
}
