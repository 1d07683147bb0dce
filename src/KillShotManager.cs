/*
 * Runs the last-enemy kill shot. playKillShot casts a ray from the FPS camera, and only when it
 * hits an object tagged "enemy" while LMC.g_enemyUnitsRemaining is 1, it freezes that enemy, hides
 * the HUD and tutorials, turns off both player cameras and starts killShot. killShot slows time
 * and tweens a bullet from the gun's emit point to the hit point. It then restores time, fires and
 * applies 1000 damage, and followBody turns the kill-shot camera toward the body.
 */
using System.Collections;
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;

public class KillShotManager : MonoBehaviour
{
    public GameObject killShotBullet;

    public GameObject bulletModel;

    public Animation killShotCamera;


    public Camera GunViewCam;
    public Camera PlayerCam;

    private string[] KillShotAnimations = { "KillshotCamera", "KillshotCamera2", "ZoomedKillshotCamera", "KillshotCamera 1", "KillshotCamera 2" };

    /// <summary>
    /// Every raycast method here shares this field, so each call overwrites the last result.
    /// </summary>
    private RaycastHit hit;

    private Animator enemyAnim;
    public GameObject[] EmitPoints;

    private int index; 

    private GameObject enemy;
    /// <summary>
    /// Keeps its previous value (0 at first) when the hit object has no AS_BulletHiter, and WillDie
    /// then receives that value.
    /// </summary>
    private int ExpectedDamage;
    /// <summary>
    /// isEnemyAlive tests this stored value even when its ray misses, so the answer then comes from
    /// the last enemy it did hit.
    /// </summary>
    private float health;

    public AudioSource BulletHitSound;

    private DummyScript dummy;

    void Start()
    {
        index = GetComponent<GunHanddle>().GunIndex;
    }

    void Update()
    {
        Debug.DrawRay(GetComponent<FPSController>().FPSCamera.transform.position, GetComponent<FPSController>().FPSCamera.transform.forward * 1000, Color.green);
    }

    //kill shot trigger
    public void playKillShot()
    {
        index = GetComponent<GunHanddle>().GunIndex;
        // Short-circuit order matters: the tag is read only after the ray hit something, and the
        // kill shot runs only when exactly one enemy remains.
        if (Physics.Raycast(GetComponent<FPSController>().FPSCamera.transform.position, GetComponent<FPSController>().FPSCamera.transform.forward, out hit) && LMC.g_enemyUnitsRemaining == 1 && hit.collider.tag.Equals("enemy"))
        {
            TutorialActivator.Instance.stopSlowMoEnemyRunning();
            hit.collider.gameObject.GetComponentInParent<UnityEngine.AI.NavMeshAgent>().enabled = false;
            PrisonerBehaviour pr = hit.collider.GetComponentInParent<PrisonerBehaviour>();
            if (pr)
            {
                enemyAnim = pr.animator;
            }
            if (enemyAnim == null)
            {
                enemyAnim = hit.collider.GetComponentInParent<Animator>();
            }
            // Speed 0 holds the enemy's pose during the cinematic; killShot sets it back to 1
            // after the damage.
            enemyAnim.speed = 0;
            enemy = hit.collider.GetComponentInParent<DamageManager>().gameObject;
            GameManager.Instance.hudScript.hudItems.SetActive(false);
            GameManager.Instance.hudScript.gameItems.SetActive(false);
            TutorialActivator.Instance.TutorialManager.DisableAll();
            killShotBullet.SetActive(true);
            GunViewCam.enabled = false;
            PlayerCam.enabled = false;
            // RaycastHit is a struct, so the coroutine gets its own copy, and later raycasts into
            // the hit field do not move the target.
            StartCoroutine(killShot(hit));
        }
    }
    /// <summary>
    /// Returns false unless playKillShot's conditions hold; otherwise asks DamageManager.WillDie
    /// using the damage expected from the hit and the FPSmain position.
    /// </summary>
    public bool WillEnemyDie()
    {
        bool killed = false;
        if (Physics.Raycast(GetComponent<FPSController>().FPSCamera.transform.position, GetComponent<FPSController>().FPSCamera.transform.forward, out hit) && LMC.g_enemyUnitsRemaining == 1 && hit.collider.tag.Equals("enemy"))
        {
            AS_BulletHiter bH = hit.collider.GetComponentInParent<AS_BulletHiter>();
            if (bH)
            {
                ExpectedDamage = bH.GetExpectedDamage(hit, GetComponent<FPSController>().FPSmain.transform.position);
            }
            killed = hit.collider.GetComponentInParent<DamageManager>().WillDie(ExpectedDamage);
        }
        return killed;
    }

    //to check only for enemy hit
    public bool isEnemyAlive()
    {
        if (Physics.Raycast(GetComponent<FPSController>().FPSCamera.transform.position, GetComponent<FPSController>().FPSCamera.transform.forward, out hit) && hit.collider.tag.Equals("enemy"))
        {
            health = hit.collider.GetComponentInParent<DamageManager>().hp;
        }
        return health > 0;
    }

    IEnumerator killShot(RaycastHit hit)
    {
        if (FindObjectOfType<Sniper3DGameplayTutorialManager>())
        {
            FindObjectOfType<Sniper3DGameplayTutorialManager>().gameObject.SetActive(false);
        }
        GameManager.Instance.drag.enabled = false;
        // LaserTurret reads this flag to wait 3.5 s instead of 1.5 s before stopping its vehicle.
        Constants.KillShotActive = true;
        if (SoundManager.GetInstance())
        {
            SoundManager.GetInstance().StopSound(SoundManager.Sound.BG_MUSIC2);
            SoundManager.GetInstance().Play(SoundManager.Sound.FireSound);
        }
        killShotBullet.transform.position = EmitPoints[GetComponent<GunHanddle>().GunIndex].transform.position;
        Constants.DontPause = true;
        // WaitForSeconds uses scaled time, so at 0.2 the 0.02 s wait below lasts about 0.1 s of
        // real time.
        Time.timeScale = 0.2f;
        Vector3 pos = new Vector3(hit.point.x, hit.point.y + 0.1f, hit.point.z);
        Vector3 fromPosition = killShotBullet.transform.position;

        killShotBullet.SetActive(true);

        killShotCamera.Play(KillShotAnimations[2]);
        // Moves the Fire Burst child to the bullet's parent so the muzzle effect stays behind
        // instead of travelling with the bullet.
        killShotBullet.transform.Find("Fire Burst").parent = killShotBullet.transform.parent;

        yield return new WaitForSeconds(0.02f);
        // useEstimatedTime makes the 3 s tween run on real time, unaffected by the timeScale
        // changes.
        LeanTween.move(killShotBullet, pos, 3f).setEase(LeanTweenType.easeInQuad).setOnComplete(killShotAnimFinish).useEstimatedTime = true;

        yield return new WaitForSeconds(0.002f);
        float timeTakenDuringLerp = Vector3.Distance(killShotBullet.transform.position, pos) / 3f;//speed  = distance/time
        while (Vector3.Distance(killShotBullet.transform.position, pos) > 0.1f)
        {
            yield return null;
        }
        LeanTween.cancel(killShotBullet);
        LeanTween.move(killShotBullet, pos, 4f).setEase(LeanTweenType.easeInQuad).setOnComplete(killShotAnimFinish).useEstimatedTime = true;

        // At 0.01 the following 0.01 s wait takes about 1 s of real time, the slowest part of the
        // shot.
        Time.timeScale = 0.01f;

        yield return new WaitForSeconds(0.01f);
        if (BulletHitSound)
        {
            BulletHitSound.Play();
        }

        LeanTween.cancel(killShotBullet);
        Time.timeScale = 1;
        QualitySettings.shadowDistance = 6;
        if (SoundManager.GetInstance())
        {
            SoundManager.GetInstance().Play(SoundManager.Sound.COMPLETE);
        }
        yield return new WaitForSeconds(0.1f);
        // The gun fires and the 1000 damage lands only after time is back to normal and a further
        // 0.1 s has passed.
        GetComponent<GunHanddle>().CurrentGun.Shoot();
        enemy.GetComponent<DamageManager>().ApplyDamage(1000, Vector3.zero, 0);
        enemyAnim.speed = 1;
        bulletModel.SetActive(false);

        Time.timeScale = 1;
        Constants.DontPause = false;
       
        yield return new WaitForSeconds(0.1f);
        enemyAnim.speed = 1;
        StartCoroutine("followBody");
    }
    /// <summary>
    /// Disables the gameplay tutorial manager on the zoom-in-shoot and slow-mo tutorial levels
    /// while the player has not yet been through that tutorial.
    /// </summary>
    void disableTutorialsForKillShot()
    {
        if (Constants.Selected_Level == Sniper3DGameplayTutorialManager.ZoomInShootTutorialNum && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial2())
        {
            FindObjectOfType<Sniper3DGameplayTutorialManager>().DisableAll();
        }
        if (Constants.Selected_Level == Sniper3DGameplayTutorialManager.SlowMoTutorialNum && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3())
        {
            FindObjectOfType<Sniper3DGameplayTutorialManager>().DisableAll();
        }
    }
    void killShotAnimFinish()
    {
    }

    public bool isEnemyInAim()
    {
        if (Physics.Raycast(GetComponent<FPSController>().FPSCamera.transform.position, GetComponent<FPSController>().FPSCamera.transform.forward, out hit) && hit.collider.tag.Equals("enemy"))
        {
            Constants.TransForBlood = hit.collider.transform;
            return true;
        }
        else
        {
            return false;
        }
    }

    IEnumerator followBody()
    {
        dummy = GetComponentInChildren<DummyScript>();
        // Moves the DummyScript child up one level in the hierarchy so it no longer moves with its
        // old parent.
        dummy.transform.parent = dummy.transform.parent.parent;
        yield return new WaitForSeconds(1);
        if (enemy && enemy.GetComponentInChildren<DummyScript>())
        {
            dummy.transform.LookAt(enemy.GetComponentInChildren<DummyScript>().transform.position);
            Vector3 dumyScrptOnEnemy = enemy.GetComponentInChildren<DummyScript>().transform.position;
            // Turns the camera toward the dummy's rotation each frame until the Euler-angle gap is
            // within 3 or the camera is within 1 unit of the position captured above.
            while (Vector3.Distance(killShotCamera.transform.rotation.eulerAngles, dummy.transform.rotation.eulerAngles) > 3f && Vector3.Distance(killShotCamera.transform.position, dumyScrptOnEnemy) > 1f)
            {
                dummy.transform.LookAt(enemy.GetComponentInChildren<DummyScript>().transform.position);
                killShotCamera.transform.rotation = Quaternion.Lerp(killShotCamera.transform.rotation, dummy.transform.rotation, Time.deltaTime * 2);
                yield return new WaitForEndOfFrame();
            }
        }
        yield return new WaitForSeconds(0.5f);
    }
}
