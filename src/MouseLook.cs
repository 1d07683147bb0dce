/*
 * Drives a touch-controlled sniper camera: drag gestures turn the transform through smoothed
 * target angles, and while the fire control is held Update calls OnTap each frame, which raycasts
 * from bulletCastPoint along the view direction, damages any EnemyScript it hits and spawns hit
 * effects. Ammo is counted in the shared Constants.Bullet_Fired against AirGunCapacity, and an
 * empty clip starts a timed reload that can drop the scope zoom and restore it afterwards. Zooming
 * is a coroutine that hides the gun and lets Update ease the field of view between the gun's
 * minFOV and maxFOV. When a kill leaves LMC.g_enemyUnitsRemaining below one, PlayKillShot ends the
 * mission and runs the killShot coroutine, which follows a bullet model in slowed time before the
 * death animation. Slow motion lowers Time.timeScale and raises SloMoScale, and timed waits and
 * per-frame steps divide or multiply by SloMoScale so that aiming and firing keep a usable
 * real-time pace.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using Newtonsoft.Json;


/// <summary>
/// MouseLook rotates the transform based on the drag delta.
/// Minimum and Maximum values can be used to constrain the possible rotation
/// </summary>
[AddComponentMenu("Camera-Control/Mouse Look")]
public class MouseLook : MonoBehaviour
{
    
    /// <summary>
    /// OnDrag handles only MouseXAndY; with either of the other values a drag turns nothing.
    /// </summary>
    public enum RotationAxes
    {
        MouseXAndY = 0,
        MouseX = 1,
        MouseY = 2
    }

    /// <summary>
    /// _bulletType.StickbulletLight is the model that sticky shots attach to an enemy.
    /// </summary>
    public BulletType _bulletType;
    public AudioSource BulletHitSound;
    public AudioSource SloMoSound;

    public RotationAxes axes = RotationAxes.MouseXAndY;
    /// <summary>
    /// Drag sensitivity while unzoomed; OnScopeViewActive switches currentSensitivity to
    /// zoomSensitivity, and setPlayerAndGunPositionInZoomOutMode switches it back.
    /// </summary>
    public float noZoomSensitivity = 7f;
    public float zoomSensitivity = 2f;
    private float currentSensitivity;
    
    /// <summary>
    /// Pitch limits in degrees for rotationY, where positive values look up.
    /// </summary>
    public float minimumY = -60F;
    public float maximumY = 60F;

    /// <summary>
    /// Start also uses this as the delay before its setup runs.
    /// </summary>
    private const float BLOODSPLAT_DISABLE_TIME = 0.2f;

    public Animator _SniperAnimator;
	
    /// <summary>
    /// rotationY is pitch with up positive and rotationX is yaw, both in degrees; OnDrag writes
    /// them back as local Euler angles.
    /// </summary>
    private float rotationY = 0F;
    private float rotationX;
    /// <summary>
    /// The last per-frame drag step, which GetDragAxis returns.
    /// </summary>
    private float tempX;
    private float tempY;
    // Raises the HUD's PlayerFire, which every listener subscribes to.
    static Action PlayerFire { get { return HudScript.PlayerFire; } }
    bool isDown = false;
    private bool isTouchOver = true;
    public bool canFire = true;
    bool SwitchMuzzle = true;
    
    private bool HitYes;
    private float FIRE_RATE = 0.2f;

    private int mGrenadeLauncherReLoadingTime;
   
    private int mGrenadeLauncherTotalDelay;

    /// <summary>
    /// Size of box2, the rectangle centred on the screen that Start builds.
    /// </summary>
    private float b2width = 80f;

    private float b2height = 40f;
    
    private FingerGestures.SwipeDirection direction;

    private float missionStartTime;
    private float missionEndTime;

    public GameObject[] GunsSection;

    /// <summary>
    /// Written by the raycasts in OnTap, WarnCivilianAim and PerformRaycast and read by
    /// PlayKillShot and getBulletHitTransform, so it holds the result of whichever of them cast
    /// last.
    /// </summary>
    private RaycastHit hit;
    private RaycastHit hit1;
    private RaycastHit hit2;
    private RaycastHit hit3;
    private RaycastHit hit4;

    public Transform bulletCastPoint;
    private float mBulletDamage;
    public GameObject BloodSplat;
    public bool isZoomSlider;
    GameObject[] gos;

    public ScopeZoomScript scopeSlider;
    public GameObject beginScreen;
    public Text gunCapacity;
    public Text gunBullets;
    private int bulletsFired;
    public Text MissionObjective;
    private int totalEnemyCount;
    public Transform shellTransform;
    public GameObject currentMuzzle;
    public GameObject killshotShell;
    public GameObject bloodHitEffect;
    public GameObject promoPanel;
    public bool MovementTutorialOverride;
    public Animation KillShotCamera;
    private int GunSelected;
    private Vector3 orignalPosBeforeAnim;
    public ScopeZoomScript szs;
    private bool found;
    public Transform TransForBlood;

    /// <summary>
    /// Drag adds into TargetX and TargetY while rotationX and rotationY ease toward them, which
    /// smooths the aim.
    /// </summary>
    private float TargetX;
    private float TargetY;
    private float LastX;
    private float LastY;

    public GameObject killShotBullet;
    public GameObject stickmanModel;
    public GameObject stickmanModelZoom;
    private EnemyScript enemy;
    private RaycastHit PosForKillShot;
    private bool KillshotPlaying;
    public bool KillshotEnded;
    private bool isPlayZoomedAnimation;

    /// <summary>
    /// CalculateZoomMin overwrites minFOV and maxFOV for each gun, so these inspector values only
    /// hold until updateGun runs.
    /// </summary>
    public float minFOV = 10f;
    public float maxFOV = 45f;
    /// <summary>
    /// A zoomLevel of 0 gives minFOV, the narrowest view, and 1 gives maxFOV.
    /// </summary>
    [Range(0.0f, 1.0f)]
    public float zoomLevel = 0.1f;
    public float defaultFOV = 60f;

    /// <summary>
    /// Narrows the random pitch range in ShakeZoom from both ends.
    /// </summary>
    [Range(0.0f, 1.0f)]
    public float Stability = .5f;
    public float maxStabilityOffset = 5f;
    private Vector3 GunPosition = new Vector3(0, 0, -0.96f);
    /// <summary>
    /// Seconds between shots outside slow motion; enableFireWRTRateOfFire divides it by SloMoScale.
    /// </summary>
    private float rateOfFire = 1f;
    /// <summary>
    /// Degrees the pitch kicks up on each zoomed shot; a tween undoes the kick over recoilTime
    /// seconds.
    /// </summary>
    public float recoilThreshold = 0.4f;
    public float recoilTime = 0.2f;
    float Speed = 3f;
    /// <summary>
    /// Returns the transform from the shared hit field, which is null when the last cast hit
    /// nothing.
    /// </summary>
    public Transform getBulletHitTransform()
    {
        return hit.transform;
    }

    IEnumerator Start()
    {
        missionStartTime = Time.time;
        // Everything after this wait runs BLOODSPLAT_DISABLE_TIME seconds after the component
        // starts, so hud, the gun data and the saved gun position are not set before then.
        yield return new WaitForSeconds(BLOODSPLAT_DISABLE_TIME);
        Constants.KillShotActive = false;
        GetComponent<CameraFade>().Fade();
        Constants.SNIPER_3D_GAMEPLAY_TUTORIAL = Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial();
        _SniperAnimator.SetTrigger("DrawGunPose");
        // Yaw is read directly and the local X angle is converted to signed pitch: an X of 350
        // gives a DeltaAngle of -10, so rotationY becomes 10, ten degrees up.
        rotationX = transform.localEulerAngles.y;
        rotationY = -Mathf.DeltaAngle(0f, transform.localEulerAngles.x);
        
        // The targets start at the current angles so the first drag does not swing the view toward
        // zero.
        TargetX = rotationX;
        TargetY = rotationY;

        if (LMC.currentLevelData != null) //if we're not in adventure mode, don't try to check this (it will break :)
        {
            // totalEnemyCount is the sum of the level's enemyCount entries and stays zero when
            // there is no level data.
            totalEnemyCount = Methods.calculateSum(LMC.currentLevelData.enemyCount);
        }

        GunPosition = Guns.transform.localPosition;
		
		// With the defaults this is an 80 by 40 pixel rectangle centred on the screen.
		box2 = new Rect(Screen.width / 2 - b2width / 2, Screen.height / 2 - b2height / 2, b2width, b2height);
        hud = GameObject.FindGameObjectWithTag("Hud").GetComponent<HudScript>();
        // Starts the check, repeated every 0.1 seconds, that toggles the civilian warning.
        StartCoroutine(WarnCivilianAim());
		setGunsFiringRate();
        if (GetComponent<Rigidbody>()) GetComponent<Rigidbody>().freezeRotation = true;

        // updateGun, called two lines below, replaces this capacity with the gun's clip size.
        AirGunCapacity = PreferenceManager.getAirGunCapacity(CurrentGun);
        currentSensitivity = noZoomSensitivity;
        updateGun();
        gunCapacity.text ="/"+ AirGunCapacity.ToString();
        gunBullets.text = AirGunCapacity.ToString();
        orignalPosBeforeAnim = Guns.transform.localPosition;
        Constants.missionEnded = false;

        // Weapon sway stays off until the third gameplay tutorial has been completed.
        if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3())
        {
            if (GetComponentInChildren<WeaponSway>())
                GetComponentInChildren<WeaponSway>().enabled = false;
        }
    }
    


    void spawnFireEffect()
    {
    }

    /// <summary>
    /// Fixes maxFOV at 40 and divides it by the zoom factor of the gun at GunSelected, so a GunZoom
    /// of 4 gives a minFOV of 10.
    /// </summary>
    void CalculateZoomMin(int Gun)
    {
        float currentMaxFOV = 40f;
        float zoom = SingeltonBase<LoadGunData>.Instance.GunDataList[GunSelected].GunZoom;
        float currentMinFOV = currentMaxFOV * (1 / zoom);
        minFOV = currentMinFOV;
        maxFOV = currentMaxFOV;
    }

    /// <summary>
    /// Activates GunsSection[x] and deactivates the rest of the first 12 entries. GunsSection needs
    /// at least 12 elements, and an x outside 0 to 11 leaves every section off.
    /// </summary>
    public void setSpecificGun(int x)
    {
        for (int i = 0; i < 12; i++)
        {
            if (i == x)
            {
                GunsSection[i].SetActive(true);
            }
            else
            {
                GunsSection[i].SetActive(false);
            }
        }
    }

    void updateGun()
    {
        GunSelected = PreferenceManager.getSelectedGun() - 1;

        if (promoPanel != null) promoPanel.SetActive(false); //this is the unique promo panel for the promo levels

        // The saved selection and CurrentGun are one-based, while GunSelected indexes GunDataList
        // from zero.
        CurrentGun = GunSelected + 1;
        // currentGunSound is assigned by loadGunSound only one second from now; OnTap reads it
        // when firing.
        Invoke("loadGunSound", 1f);
        AirGunCapacity = SingeltonBase<LoadGunData>.Instance.GunDataList[GunSelected].GunClipSize;
        AirGunReloadtime = 2f;
        fireMaterialId = GunSelected + 1;
        mBulletDamage = SingeltonBase<LoadGunData>.Instance.GunDataList[GunSelected].GunDamage;
        // overrideStability keeps a maxStabilityOffset set in the inspector; otherwise the offset
        // is 5 scaled by one minus the gun's stability over 100.
        if (!overrideStability)
            maxStabilityOffset = 5 * (1-SingeltonBase<LoadGunData>.Instance.GunDataList[GunSelected].GunStability/100);
        CalculateZoomMin(GunSelected);
        rateOfFire = SingeltonBase<LoadGunData>.Instance.GunDataList[GunSelected].GunRateOfFire;
        
        

        for (int i = 0; i < 12; i++)
        {
            if (i == GunSelected)
            {
                GunsSection[i].SetActive(true);
            }
            else
            {
                GunsSection[i].SetActive(false);
            }
        }
        setGunsFiringRate();
    }

	/// <summary>
	/// Works like the one-argument overload, but the caller gives maxFOV and the gun index comes
	/// from the argument: a _maxFOV of 30 and a GunZoom of 3 give a minFOV of 10.
	/// </summary>
	void CalculateZoomMin(int Gun, float _maxFOV)
    {
        float zoom = SingeltonBase<LoadGunData>.Instance.GunDataList[Gun].GunZoom;
        float currentMinFOV = _maxFOV * (1 / zoom);
        minFOV = currentMinFOV;
        maxFOV = _maxFOV;
    }

    /// <summary>
    /// Sets player health and the gun for one squad member. Unlike updateGun, it takes the gun from
    /// the member, loads the gun sound without the one-second delay, and reads stability and rate
    /// of fire from PreferenceManager.
    /// </summary>
    public void updateGunAndSquadMember(SquadMembersStats.SquadMember SquadMemberId, float _currentHealth)
    {
        PlayerScript tempPlayerScript = GetComponentInParent<PlayerScript>();
        tempPlayerScript.MaxHealth = SquadMembersStats.getInstance().getSquadMembersHealth(SquadMemberId);
        tempPlayerScript.playerCurrentHealth = _currentHealth;

        GunSelected = SquadMembersStats.getInstance().getSelectedGun(SquadMemberId) - 1;
        CurrentGun = GunSelected + 1;
        Invoke("loadGunSound", 0);
        AirGunCapacity = SingeltonBase<LoadGunData>.Instance.GunDataList[GunSelected].GunClipSize;
        AirGunReloadtime = 2f;
        fireMaterialId = GunSelected + 1;
        mBulletDamage = SingeltonBase<LoadGunData>.Instance.GunDataList[GunSelected].GunDamage;
        // Member accuracy scales the gun's stability: a stability of 80 and an accuracy of 0.5
        // give 5 times (1 minus 0.4), a maxStabilityOffset of 3.
        if (!overrideStability)
            maxStabilityOffset = 5f * (1f - (PreferenceManager.getAirGunStability(GunSelected) * SquadMembersStats.getInstance().getSquadMembersAccuracy(SquadMemberId) / 100f));
        CalculateZoomMin(GunSelected, SquadMembersStats.getInstance().getSquadMembersMaxFOV(SquadMemberId));
        rateOfFire = PreferenceManager.getAirGunRateOfFire(GunSelected);

        for (int i = 0; i < 12; i++)
        {
            if (i == GunSelected)
            {
                GunsSection[i].SetActive(true);
            }
            else
            {
                GunsSection[i].SetActive(false);
            }
        }
        setGunsFiringRate();
    }
    
    /// <summary>
    /// Shows the muzzle flash for 0.05 seconds of scaled time, so the flash lasts longer in real
    /// time during slow motion.
    /// </summary>
    private IEnumerator animateMuzzle()
    {
        currentMuzzle.SetActive(true);
        yield return new WaitForSeconds(0.05f);
        currentMuzzle.SetActive(false);
    }

    void OnFingerUp()
    {
    }

    /// <summary>
    /// These subscriptions pair with the removals in OnDisable; drag must be assigned before the
    /// component is enabled.
    /// </summary>
    void OnEnable()
    {
        canFire = true;
        drag.OnGesture += OnDrag;
        drag.GetComponent<FingerDownDetector>().OnFingerDown += OnFingerDown;
    }

    void OnDisable()
    {
        // Restores the gun sound pitch that ConsumeSloMo lowers to 0.5.
        if(currentGunSound) currentGunSound.GetComponent<AudioSource>().pitch = 1;
        drag.OnGesture -= OnDrag;
        if(drag) drag.GetComponent<FingerDownDetector>().OnFingerDown -= OnFingerDown;
    }
    
    /// <summary>
    /// Resyncs the angles and targets to the current transform on each new touch. Without this,
    /// target offset left from an earlier drag, or rotation set elsewhere by recoil tweens or
    /// LookAtEnemyCoRoutine, would be undone by the next drag.
    /// </summary>
    void OnFingerDown(FingerDownEvent ev)
    {
        rotationX = transform.localEulerAngles.y;
        rotationY = -Mathf.DeltaAngle(0f, transform.localEulerAngles.x);

        TargetX = rotationX;
        TargetY = rotationY;
    }

    bool isTweening = false;
    public float minStabilityOffset = 0f;
    public bool overrideStability = false;
    public GameObject CameraParent;
    /// <summary>
    /// Tweens CameraParent's local rotation over 5 seconds toward a random angle scaled by sin of
    /// half the time, so the amplitude swells and fades over about 12.6 seconds. With
    /// maxStabilityOffset 5, Stability 0.5 and minStabilityOffset 0, the pitch pick lies between
    /// 0.5 and 4.5. Estimated time keeps the tween moving while Time.timeScale is lowered.
    /// </summary>
    void ShakeZoom()
    {
        isTweening = true;
        LeanTween.rotateLocal(CameraParent, new Vector2(Mathf.Sin(Time.time * .5f) * UnityEngine.Random.Range(minStabilityOffset + Stability, (maxStabilityOffset - Stability)), Mathf.Sin(Time.time * .5f) * UnityEngine.Random.Range(minStabilityOffset, maxStabilityOffset)), 5f).setOnComplete(this.ShakeDone).setEase(LeanTweenType.easeInOutCubic).setUseEstimatedTime(true);
    }

    /// <summary>
    /// Clearing the flag lets the next Update start a new shake tween.
    /// </summary>
    void ShakeDone()
    {
        isTweening = false;
    }
    private void Update()
    {
		// Space triggers the same onDown and onUp as the fire control; fDown makes sure a release
		// is handled only after a press seen here.
		if (Input.GetKeyDown(KeyCode.Space)) { onDown(); fDown = true; }
		if (fDown && Input.GetKeyUp(KeyCode.Space)){ onUp(); fDown = false;}
	
        if (isZoomed)
        {
            // Eases the field of view toward the zoomLevel point between minFOV and maxFOV: with
            // minFOV 10, maxFOV 40 and zoomLevel 0.1, the target is 13.
            GetComponent<Camera>().fieldOfView = Mathf.Lerp(GetComponent<Camera>().fieldOfView, ((maxFOV - minFOV) * zoomLevel) + minFOV, Time.deltaTime * SloMoScale * 2f);
        }

        // isTweening keeps a single shake tween running while zoomed and lets the tween be
        // cancelled on zoom-out.
        if (isZoomed && !isTweening)
        {
            ShakeZoom();
        }
        else if (!isZoomed && isTweening)
        {
            LeanTween.cancel(CameraParent);
            isTweening = false;
        }

        // While the fire control is held, OnTap runs every frame and canFire limits how often it
        // actually shoots; sticky presses pass isSticky through.
        if (isPressed) { if (Methods.isPaused())return; if (isMovementDisabled) return; if (isStickyBullet) { OnTap(isStickyBullet); return; }
		OnTap(); }
		

    }

    public void disableIsPressed()
    {
        isPressed = false;
    }

    public bool isZoomed = false;
    /// <summary>
    /// Both waits are divided by SloMoScale so slow motion does not stretch the zoom-in: at scale
    /// 15 and timeScale 0.1, the first wait lasts about 0.067 real seconds instead of 0.1. isZoomed
    /// is set after the first wait and the gun is moved after the second.
    /// </summary>
    IEnumerator OnScopeViewActive()
    {
        yield return new WaitForSeconds(0.1f /SloMoScale);
        isZoomed = true;
        yield return new WaitForSeconds(0.3f /SloMoScale);
        // Moves the gun to a local Y of -40; the second assignment below does the same but keeps
        // the saved X and Z.
        Guns.transform.localPosition = new Vector3(0, -40f, -0.96f);
		SkinnedMeshRenderer smr = _SniperAnimator.GetComponentInChildren<SkinnedMeshRenderer>();
        if(smr != null)smr.enabled = false;

        var gunPos = orignalPosBeforeAnim;
        gunPos.y = -40f;
        Guns.transform.localPosition = gunPos;
        currentSensitivity = zoomSensitivity;
         Constants.ZoomPressed = true;
        
       // The view starts at defaultFOV minus 5, and Update eases it from there to the zoom target.
       GetComponent<Camera>().fieldOfView = defaultFOV - 5f;
    }

    /// <summary>
    /// Reverses OnScopeViewActive: shows the mesh again, puts the gun back, and restores the
    /// unzoomed sensitivity and field of view.
    /// </summary>
    public void setPlayerAndGunPositionInZoomOutMode()
    {
        _SniperAnimator.GetComponentInChildren<SkinnedMeshRenderer>().enabled = true;
        var gunPos = orignalPosBeforeAnim;
        Guns.transform.localPosition = gunPos;
        currentSensitivity = noZoomSensitivity;
        isZoomed = false;

        GetComponent<Camera>().fieldOfView = defaultFOV;
    }

    public void setSniperAnimation(string State, bool value)
    {
        _SniperAnimator.SetBool(State,value);
    }

    /// <summary>
    /// Zoom state changes go through the HUD's ToggleZoom.
    /// </summary>
    public void ToggleZoom(){
		
		hud.ToggleZoom();
    }
	/// <summary>
	/// Does nothing when already zoomed. On early levels, before the gameplay tutorial is done, it
	/// also forces the tutorial's fire button. The coroutine is started by name, so StopCoroutine
	/// with the same string can cancel it.
	/// </summary>
	public void ZoomIn (){
		
		if (!isZoomed){
			if(!Constants.SNIPER_3D_GAMEPLAY_TUTORIAL && Constants.Selected_Level < 5){
				FindObjectOfType<Sniper3DGameplayTutorialManager>().ForceFireButton();
			}
        StartCoroutine("OnScopeViewActive");
	}
    }
	
	/// <summary>
	/// Only raises PlayerFire for its listeners; no shot is fired.
	/// </summary>
	public void TriggerPanic(){
		PlayerFire();
	}
	
    /// <summary>
    /// Marks the press as sticky so Update calls OnTap with isSticky set. Unzoomed it plays the
    /// fire animation; zoomed it asks the HUD for scope recoil only while more than one enemy
    /// remains.
    /// </summary>
    public void onDownSticky()
    {
        hud.setStickyPressedSprite();
        isPressed = true;
        isStickyBullet = true;
        PlayerFire();
        if (!isZoomed)
        {
            _SniperAnimator.SetTrigger("Fire");
        }
        else
        {
            if (LMC.g_enemyUnitsRemaining > 1)
                hud.RecoilScope();
            else
                return;
        }

        if (!canFire) return;
    }

    bool fDown = false;
    /// <summary>
    /// Starts continuous fire for Update. On the slow-motion tutorial level, before that tutorial
    /// is done, it prompts zooming again; otherwise the HUD scope recoil runs only while more than
    /// one enemy remains.
    /// </summary>
    public void onDown()
    {
        isPressed = true;
        PlayerFire();

        if(Constants.Selected_Level == Sniper3DGameplayTutorialManager.SlowMoTutorialNum &&
            !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3())
        {
            FindObjectOfType<Sniper3DGameplayTutorialManager>().ReInforceZoom();
        }
        else if (LMC.g_enemyUnitsRemaining > 1)
            hud.RecoilScope();
        else
            return;
        if (!canFire) return;
    }

    /// <summary>
    /// Ends the press started by onDown or onDownSticky and restores the sticky button sprite after
    /// a sticky press.
    /// </summary>
    public void onUp()
    {
        if (isStickyBullet)
        {
            hud.setStickyUpSprite();
        }

        isTouchOver = true;
        isPressed = false;
        isStickyBullet = false;
    }

    /// <summary>
    /// Below a rate of 90 the first branch gives 1 minus the rate over 100, so 40 gives 0.6.
    /// getAirgunRate returns -1 for guns other than 1 to 4, which gives 1.01. The closing
    /// assignment then sets FIRE_RATE to 0.2.
    /// </summary>
    private void setGunsFiringRate()
    {
        int Rate = getAirgunRate(CurrentGun);
        if (Rate < 90)
            FIRE_RATE = 1 - (float)(Rate * 0.01);
        else
            FIRE_RATE = 0.1f;
		FIRE_RATE = 0.2f;
    }

    /// <summary>
    /// Re-enables firing after rof divided by SloMoScale seconds of scaled time, split into two
    /// halves that each read SloMoScale when they start. With rof 1 in slow motion (scale 15,
    /// timeScale 0.1) that is 1/15 scaled seconds, about 0.67 real seconds.
    /// </summary>
    IEnumerator enableFireWRTRateOfFire(float rof)
    {
        yield return new WaitForSeconds(rof/(2f * SloMoScale));
            yield return new WaitForSeconds(rof / (2f * SloMoScale));
        canFire = true;
    }

    /// <summary>
    /// After 0.1 seconds, steps Count up to 5 at intervals of AirGunReloadtime/5, which is 0.4
    /// seconds with the 2-second reload; reloadBullets resets Count to 0.
    /// </summary>
    IEnumerator drawNow()
    {
        yield return new WaitForSeconds(0.1f);
        while (Count < 5)
        {
            if (Count == 5)
            {
                yield return true;
            }
            yield return new WaitForSeconds(AirGunReloadtime / 5);
            Count++;

        }
    }

    /// <summary>
    /// loading blocks a second reload from OnTap while this runs. The wait is multiplied by
    /// Time.timeScale, which WaitForSeconds divides back out, so at a steady timeScale of 0.1 the
    /// 0.2 scaled seconds still take 2 real seconds.
    /// </summary>
    IEnumerator reloadBullets()
    {
        _SniperAnimator.SetTrigger("Reload");
        loading = true;
        yield return new WaitForSeconds(AirGunReloadtime * Time.timeScale);
        // Resetting the shared shot count refills the clip that OnTap checks against
        // AirGunCapacity.
        Constants.Bullet_Fired = 0;
        loading = false;
        Count = 0;
        // Restores the zoom that OnTap dropped when the reload started.
        if (ZoomBack)
        {
            ZoomBack = false;
            ToggleZoom();
        }
        gunCapacity.text = "/"+AirGunCapacity.ToString();
        gunBullets.text = AirGunCapacity.ToString();
    }

    /// <summary>
    /// Guns 0 to 4, 8 to 11, 12 to 15 and 20 to 27 get the sniper reload sound after one more
    /// second. Guns 5 to 7 and 16 to 19 get the automatic reload sound at once. Any other gun
    /// number gets no sound.
    /// </summary>
    void playReloadSound()
    {		

        if ((CurrentGun >= 0 && CurrentGun <= 4) || (CurrentGun >= 12 && CurrentGun <= 15))
        {
            StartCoroutine("PlayDelayedReloadSound");
            return;
        }
        if ((CurrentGun >= 5 && CurrentGun <= 7) || (CurrentGun >= 16 && CurrentGun <= 19))
            Methods.playSound(Constants.getAudioFromContainer("AutoReload"));
        if ((CurrentGun >= 8 && CurrentGun <= 11) || (CurrentGun >= 20 && CurrentGun <= 27))
        {
            StartCoroutine("PlayDelayedReloadSound");
            return;
        }

    }
    
    /// <summary>
    /// Every 0.1 seconds casts the aim ray and shows the civilian warning only when the ray hits an
    /// object named Head or tagged enemy whose transform has an EnemyScript with isCivilian set. On
    /// the first level, before the gameplay tutorial is done, it hands over to TutorialAim and ends
    /// at once. It writes the shared hit field.
    /// </summary>
    IEnumerator WarnCivilianAim()
    {
        var Break = false;
        if(!Constants.SNIPER_3D_GAMEPLAY_TUTORIAL && Constants.Selected_Level - 1 == 0)
        {
            StartCoroutine(TutorialAim());
            Break = true;
        }
        while (!Break)
        {
            if (Physics.Raycast(bulletCastPoint.position, transform.forward, out hit))
            {
                if (hit.collider.gameObject.name.Equals("Head") || hit.transform.tag.Equals("enemy"))
                {
                    var enc = hit.transform.GetComponent<EnemyScript>();
                    if (enc && enc.isCivilian)
                    {
                        hud.ShowCivilianWarning(true);
                        
                    }
                    else
                    {
                        hud.ShowCivilianWarning(false);
                    }
                }
                else
                {
                    hud.ShowCivilianWarning(false);
                }
            }
            else
            {
                hud.ShowCivilianWarning(false);
            }
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Each 0.1 seconds casts through every collider on the aim ray until one tagged TutorialEnemy
    /// is found. It then turns the camera to a point 3 units above that object, prompts the zoom
    /// button and deactivates the object, and the loop stops after the next wait.
    /// </summary>
    IEnumerator TutorialAim()
    {
        var Break = false;
        while (!Break)
        {
            var hits = Physics.RaycastAll(bulletCastPoint.position, transform.forward);
                foreach (var hit in hits)
                {
                    if (hit.collider.tag.Equals("TutorialEnemy"))
                    {
                        transform.LookAt(hit.collider.gameObject.transform.position + new Vector3(0,3f,0.02f));
                        
                        FindObjectOfType<Sniper3DGameplayTutorialManager>().ForceZoomButton();
                        Break = true;
                        hit.collider.gameObject.SetActive(false);
                        break;
                    }
                }
            
        
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Waits one scaled second before playing the sniper reload sound.
    /// </summary>
    IEnumerator PlayDelayedReloadSound()
    {
        yield return new WaitForSeconds(1);
        Methods.playSound(Constants.getAudioFromContainer("SniperReload"));

    }
    /// <summary>
    /// Counts the headshot and shows its HUD text; OnTap invokes this with a delay.
    /// </summary>
    private void ShowDelayedHeadShotText()
    {
        Constants.HeadShots++;

		hud.ShowHeadShot();
    }

    /// <summary>
    /// OnTap invokes this 2 seconds after each shot; it plays the panic sound only when a
    /// SoundManager exists.
    /// </summary>
    private void CrowdPanic(){
         if (SoundManager.GetInstance() != null)
            SoundManager.GetInstance().Play(SoundManager.Sound.PANIC);
    }

    public bool isMovementDisabled = false;
    /// <summary>
    /// Fires one shot when canFire allows and the clip is not spent; otherwise it starts a reload.
    /// Each shot clears canFire until enableFireWRTRateOfFire sets it again, increments the shared
    /// Constants.Bullet_Fired, plays the muzzle, shell and sound, then raycasts. A collider named
    /// Head takes double mBulletDamage and headshot handling, and any other hit whose transform is
    /// tagged enemy takes plain damage. When setDamage returns true, a soldier kill goes to
    /// PlayKillShot; otherwise hit effects are spawned.
    /// </summary>
    public void OnTap(bool isSticky = false)
    {
		if (AirGunCapacity > Constants.Bullet_Fired) {
			// With a single enemy left, every WeaponSway under Guns is set back to its default
			// rotation.
			if (LMC.g_enemyUnitsRemaining == 1) {
				foreach(var weaponSway in Guns.GetComponentsInChildren<WeaponSway>()){
					weaponSway.transform.localRotation = Quaternion.Euler(weaponSway.defaultRotations.x,weaponSway.defaultRotations.y, weaponSway.defaultRotations.z);
				}
			}

			if (canFire) {
				isDown = true;
				canFire = false;
				Constants.IsFirstBulletFired = true;
				Invoke ("CrowdPanic",2f);
				PoolHandler.Instance.spawnShell (shellTransform.position);
				
				StartCoroutine (enableFireWRTRateOfFire (rateOfFire));
				Constants.Bullet_Fired++;
				if (currentMuzzle != null) StartCoroutine (animateMuzzle ());				
				if (currentGunSound.GetComponent<AudioSource> ()) 
					currentGunSound.GetComponent<AudioSource> ().Play ();
				if (SoundManager.GetInstance ()) {
					SoundManager.GetInstance ().StopSound (SoundManager.Sound.MENU_BG);
					SoundManager.GetInstance ().Play (SoundManager.Sound.BG_MUSIC2);
				}

					// Shows the rounds left in the clip: with a capacity of 5, the text reads 3
					// after the second shot.
					gunBullets.text = (AirGunCapacity - Constants.Bullet_Fired).ToString ();
					bulletsFired++;
				
					if (!isZoomed) {
						_SniperAnimator.SetTrigger ("Fire");
					}
					
					// This raycast overwrites the shared hit field that PlayKillShot reads for
					// effect positions.
					if (Physics.Raycast (bulletCastPoint.position, transform.forward, out hit)) {
						TransForBlood = hit.collider.transform;
							
						// The headshot flag is set on the enemy before setDamage runs below; hits
						// without an EnemyScript skip it.
						if (hit.collider.gameObject.name.Equals ("Head")) {
							if (hit.transform.GetComponent<EnemyScript> ()) {
								hit.transform.GetComponent<EnemyScript> ().SetIsHeadShot (true);
							}
						} else {					
							if (hit.transform.GetComponent<EnemyScript> ()) {
								hit.transform.GetComponent<EnemyScript> ().SetIsHeadShot (false);
							}
						}

						// Zoomed recoil snaps the pitch up by recoilThreshold degrees, and a tween
						// brings the stored angles back over recoilTime.
						if (isZoomed && !KillshotPlaying) {
							float x = transform.rotation.eulerAngles.x;
							float y = transform.rotation.eulerAngles.y;
							transform.rotation = Quaternion.Euler (
								transform.rotation.eulerAngles.x - recoilThreshold,
								transform.rotation.eulerAngles.y,
								transform.rotation.eulerAngles.z
							);
							LeanTween.rotate (gameObject, 
								   new Vector3 (x, y, transform.rotation.eulerAngles.z),
								   recoilTime
							).setEase (LeanTweenType.easeOutSine);
						}

						if (hit.collider.gameObject.tag.Equals ("TutorialEnemy") && LMC.g_enemyUnitsRemaining < 2) {
							Invoke ("ShowDelayedHeadShotText", 1f);
						}
						// Headshot text timing: on the last enemy the text appears after 1 second,
						// or after 4 seconds for sticky shots; otherwise it shows at once, or
						// after 1 second for sticky shots.
						if (hit.collider.gameObject.name.Equals ("Head") && LMC.g_enemyUnitsRemaining >= 1) {
							if (LMC.g_enemyUnitsRemaining == 1) {
								if (!isSticky) {
									Invoke ("ShowDelayedHeadShotText", 1f);
								} else {
									Invoke ("ShowDelayedHeadShotText", 4f);
								}
							} else {
								if (!isSticky) {
									Constants.HeadShots++;
									hud.ShowHeadShot ();
								} else
									Invoke ("ShowDelayedHeadShotText", 1f);							
							}


							// Expects an EnemyScript on hit.transform whenever the collider is
							// named Head; PlayKillShot copies this local into the enemy field.
							EnemyScript enemy = hit.transform.GetComponent<EnemyScript> ();
							enemy.setColoredExplosionPosition (hit.point);
							if (enemy.isCivilian) {
								Constants.IsKilledByPlayer = true;
							}

							// Head hits deal twice mBulletDamage; a true result from setDamage
							// leads to the kill shot only for soldiers that are neither civilians
							// nor vehicles.
							if (enemy.setDamage (mBulletDamage * 2f, bulletCastPoint.position, isSticky)) {

								if (enemy.isSoldier && !enemy.isCivilian && !enemy.isVehical) {
									if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial()) {
										FindObjectOfType<Sniper3DGameplayTutorialManager>().DisableAll();
									}
									PlayKillShot (hit, enemy, isSticky);
								}
							} else {
								// On non-fatal hits, robots get a pooled electric effect under
								// their DummyScript child, destroyed after 2 seconds, and other
								// targets go to animateBloodSplat, which shows a splat only for
								// soldiers.
								if (!enemy.isVehical) {
									if (enemy.isRobotEnemy) {
										if (isSticky) {
											// Sticky shots on robots attach the light model to the
											// enemy; its explosion runs at 1.8 seconds, before the
											// model is destroyed at 2.
											GameObject stickBullet = Instantiate (_bulletType.StickbulletLight, new Vector3 (hit.point.x, hit.point.y, hit.point.z), Quaternion.identity);
											stickBullet.transform.parent = enemy.transform;
											Destroy (stickBullet, 2f);
											StartCoroutine (StickyBulletExplosion (new Vector3 (hit.point.x, hit.point.y, hit.point.z), enemy));
										}
										GameObject electricityEffect = PoolHandler.Instance.CreateElectricEffect (UnityEngine.Vector3.zero);
										electricityEffect.transform.parent = enemy.gameObject.GetComponentInChildren<DummyScript> ().transform;
										electricityEffect.transform.localPosition = UnityEngine.Vector3.zero;
										electricityEffect.gameObject.SetActive (true);
										Destroy (electricityEffect, 2f);
									} else {
										animateBloodSplat (hit.point, enemy.isSoldier);
									}
								}
							}
							if (LMC.g_enemyUnitsRemaining > 0)
								if (bloodHitEffect)
									Instantiate (bloodHitEffect, hit.transform.position, bloodHitEffect.transform.rotation);
						}
										
						// RaycastHit.transform is the transform of the hit rigidbody if there is
						// one, so the tag and EnemyScript are read from that object, not from the
						// collider. A Head hit was handled above.
						else if (hit.transform && hit.transform.tag.Equals ("enemy")) {
					
							
							EnemyScript enemy = hit.transform.GetComponent<EnemyScript> ();
							enemy.setColoredExplosionPosition (hit.point);

							if (enemy.isCivilian) {
								Constants.IsKilledByPlayer = true;
							}
							// Body hits deal plain mBulletDamage; a fatal hit on a vehicle spawns
							// the pooled bullet explosion 5 units below the hit point.
							if (enemy.setDamage (mBulletDamage, bulletCastPoint.position, isSticky)) {
								if (enemy.isSoldier && !enemy.isCivilian && !enemy.isVehical) {
									PlayKillShot (hit, enemy, isSticky);
									if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial()) {										
										FindObjectOfType<Sniper3DGameplayTutorialManager> ().DisableAll ();
									}
								}
								else if(enemy.isVehical){
									Instantiate(PoolHandler.Instance.bulletExplode,hit.point - Vector3.up * 5f,PoolHandler.Instance.bulletExplode.transform.rotation);
								}
							} else {
								// Unlike the head branch, this branch attaches the sticky model to
								// any non-vehicle enemy, not only to robots.
								if (!enemy.isVehical) {
									if (isSticky) {
										GameObject stickBullet = Instantiate (_bulletType.StickbulletLight, new Vector3 (hit.point.x, hit.point.y, hit.point.z), Quaternion.identity);
										stickBullet.transform.parent = enemy.transform;
										Destroy (stickBullet, 2f);
										StartCoroutine (StickyBulletExplosion (new Vector3 (hit.point.x, hit.point.y, hit.point.z), enemy));
									}
									if (enemy.isRobotEnemy) {
										GameObject electricityEffect = PoolHandler.Instance.CreateElectricEffect (UnityEngine.Vector3.zero);
										electricityEffect.transform.parent = enemy.gameObject.GetComponentInChildren<DummyScript> ().transform;
										electricityEffect.transform.localPosition = UnityEngine.Vector3.zero;
										electricityEffect.gameObject.SetActive (true);
										Destroy (electricityEffect, 2f);								
									} else {					
										animateBloodSplat (hit.point, enemy.isSoldier);
									}
								}else if(enemy.isVehical){
									Instantiate(PoolHandler.Instance.bulletHit,hit.point,Quaternion.identity);
								}
							}

							if (LMC.g_enemyUnitsRemaining > 0) {
								if (bloodHitEffect)
									Instantiate (bloodHitEffect, hit.transform.position, bloodHitEffect.transform.rotation);
							}
						}
					}
			}

		} else {
			
		// Empty clip: the reload runs once while loading is set, and the reload sound is invoked
		// after 1.5 seconds. A zoomed view is dropped, and ZoomBack marks it for restoring.
		if (!loading) {
				StartCoroutine (drawNow ());
				StartCoroutine ("reloadBullets");
			
				Invoke ("playReloadSound", 1.5f);
				if (isZoomed) {
					ToggleZoom ();
					ZoomBack = true;
				}
				}
			}
    }

    /// <summary>
    /// Set when a reload drops the zoom; reloadBullets clears it and zooms back in.
    /// </summary>
    bool ZoomBack = false;


    /// <summary>
    /// This function should be called explicitly by activating code
    /// after the class is activated.
    /// </summary>
    public void showGuns()
    {
        Guns.SetActive(true);
    }
    /// <summary>
    /// Shows a pooled splat at pos only for soldiers; other targets get none.
    /// </summary>
    void animateBloodSplat(Vector3 pos, bool isSoldier)
    {
        if (isSoldier == true)
        {
            PoolHandler.Instance.showSplat(pos);
        }

    }

    /// <summary>
    /// Hides BloodSplat after BLOODSPLAT_DISABLE_TIME scaled seconds.
    /// </summary>
    IEnumerator disableBloodSplat()
    {
        yield return new WaitForSeconds(BLOODSPLAT_DISABLE_TIME);
        BloodSplat.SetActive(false);
    }

    /// <summary>
    /// Its OnGesture event and the FingerDownDetector on the same object feed OnDrag and
    /// OnFingerDown.
    /// </summary>
    public DragRecognizer drag;
    /// <summary>
    /// One-based gun number; updateGun sets it to GunSelected plus 1.
    /// </summary>
    private int CurrentGun= 0;

    /// <summary>
    /// Turns drag deltas into aim. Each axis step is DeltaMove times deltaTime, SloMoScale,
    /// currentSensitivity and Speed, then times a field-of-view factor, and it adds to the targets
    /// that the rotation eases toward. In zoom-slider mode the vertical drag moves the scope slider
    /// instead, clamped between its limits, and the view does not turn; MovementTutorialOverride
    /// also blocks turning.
    /// </summary>
    void OnDrag(DragGesture gesture)
    {
        if (Methods.isPaused())return; if (isMovementDisabled) return;
        isTouchOver = false;
        if (axes == RotationAxes.MouseXAndY)
        {
            if (isZoomSlider)
            {
			tempY = gesture.DeltaMove.y * (Time.deltaTime * SloMoScale * scopeSlider.rotTol);
                float yRot = scopeSlider.transform.localPosition.y + tempY;
                yRot = Mathf.Clamp(yRot,scopeSlider.lowZRot, scopeSlider.topZRot);
                scopeSlider.transform.localPosition = new Vector3(0, yRot, 0);
                scopeSlider.UpdateZoomLevelStraight();
                return;
            }
			if(MovementTutorialOverride){
				return;
			}

			// The factor is the field of view times 2, clamped between 0.75 and 1 times
			// defaultFOV, divided by defaultFOV: with defaultFOV 60 it stays at 1 down to a field
			// of view of 30, and at 13 it is 0.75.
			tempX = gesture.DeltaMove.x * (Time.deltaTime * SloMoScale * currentSensitivity) * Speed * (Mathf.Clamp(GetComponent<Camera> ().fieldOfView * 2f, defaultFOV * 0.75f, defaultFOV) / defaultFOV);
            tempY = gesture.DeltaMove.y * (Time.deltaTime * SloMoScale * currentSensitivity) * Speed * (Mathf.Clamp(GetComponent<Camera> ().fieldOfView * 2f, defaultFOV * 0.75f, defaultFOV) / defaultFOV);

            TargetX += tempX;
            TargetY += tempY;
		LastX = tempX;
		LastY = tempY;
            // Eases the rotation by a fraction of deltaTime times SloMoScale toward the targets,
            // so the view trails fast drags; LerpAngle takes the short way across 360.
            rotationX = Mathf.LerpAngle(rotationX,TargetX,Time.deltaTime * SloMoScale);
            rotationY = Mathf.LerpAngle(rotationY, TargetY, Time.deltaTime * SloMoScale);

            // Only pitch is clamped, to minimumY and maximumY; yaw is free.
            rotationY = Constants.ClampAngle(rotationY, minimumY, maximumY);

            // Pitch is negated because a positive local X angle tilts the view down.
            var localRotation = new Vector3(-rotationY, rotationX, 0f);

            transform.localEulerAngles = localRotation;
            
        }
    }

    /// <summary>
    /// A fire-rate coroutine that is already running sets canFire back to true when it ends.
    /// </summary>
    public void disableFireControl()
    {
        canFire = false;
    }

    public void enableFireControl()
    {

        canFire = true;

    }
    
    /// <summary>
    /// Maps gun ids 1 to 4 to their saved rates and returns -1 for any other id.
    /// </summary>
    public int getAirgunRate(int id)
    {
        if (id == 1)
            return PreferenceManager.getAirGunRate1();
        if (id == 2)
            return PreferenceManager.getAirGunRate2();
        if (id == 3)
            return PreferenceManager.getAirGunRate3();
        if (id == 4)
            return PreferenceManager.getAirGunRate4();

        return -1;
    }


    /// <summary>
    /// Zeroes only the current angles, not TargetX, TargetY or the transform.
    /// </summary>
    public void resetRotations()
    {
        rotationX = rotationY = 0;
    }

    /// <summary>
    /// Takes a one-based gun number and picks its pair of sounds, two per gun: gun 3 gives
    /// gunSounds[4] and gunSounds[5].
    /// </summary>
    public void setSound(int selectedGun)
    {
        selectedGun--;
        cg1Sound = gunSounds[selectedGun * 2];
        cg2Sound = gunSounds[(selectedGun * 2) + 1];
    }
    public AudioSource[] gunSounds;
    private AudioSource cg1Sound;
    private AudioSource cg2Sound;
    private HudScript hud;
    private float AirGunCapacity;
    private float AirGunReloadtime;
    private int Count;
    private float progress;
    private bool loading;
    public GameObject Guns;

    /// <summary>
    /// isPressed drives continuous fire in Update; isStickyBullet marks the press as sticky.
    /// </summary>
    bool isPressed = false, isStickyBullet = false;

	Rect box2 = new Rect();
	/// <summary>
	/// On the last kill, with LMC.g_enemyUnitsRemaining below one, ends the mission and zooms out
	/// through the HUD while remembering the zoomed state for the camera animation. It then stops
	/// every coroutine on this component, resets time and the slow-motion scale to 1, and starts
	/// killShot. Otherwise it plays the hit effect for the enemy at the shared hit field's point,
	/// not at pos.
	/// </summary>
	public void PlayKillShot(RaycastHit pos, EnemyScript enemy, bool isSticky = false)
    {
        if (LMC.g_enemyUnitsRemaining < 1)
        {
            Constants.missionEnded = true;
            if (isZoomed)
            {
                ToggleZoom();
                isPlayZoomedAnimation = true;
            }
            // This also stops the fire-rate coroutine, so canFire stays false, along with the
            // civilian aim check and the slow-motion coroutines.
            StopAllCoroutines();
            Time.timeScale = 
			SloMoScale = 1;
            stickmanModel.gameObject.SetActive(true);
            this.enemy = enemy;
            missionEndTime = Time.time;
            PosForKillShot = pos;
            killShotTrigger();
            hud.hudItems.SetActive(false);
        }
        else
        {
            if(!isZoomed)
            _SniperAnimator.SetTrigger("Fire");
            if (isSticky)
            {
                GameObject stickBullet = Instantiate(_bulletType.StickbulletLight,
                    new Vector3(hit.point.x, hit.point.y, hit.point.z), Quaternion.identity);
                stickBullet.transform.parent = enemy.transform;
                Destroy(stickBullet, 2f);
                StartCoroutine(StickyBulletExplosion(new Vector3(hit.point.x, hit.point.y, hit.point.z),enemy));
            }
            else if (enemy.isRobotEnemy)
            {
                GameObject electricityEffect = PoolHandler.Instance.CreateElectricEffect(hit.point);
                electricityEffect.transform.parent = enemy.gameObject.GetComponentInChildren<DummyScript>().transform;
                electricityEffect.transform.localPosition = UnityEngine.Vector3.zero;
                electricityEffect.gameObject.SetActive(true);
                Destroy(electricityEffect, 2f);
            }
            else
            {
                BloodSplatScript splat = PoolHandler.Instance.CreateSplat(hit.point);
                splat.transform.parent = enemy.transform;

                splat.gameObject.SetActive(true);
                splat.playSplat();
            }

        }
    }

    /// <summary>
    /// Starts killShot with the saved hit and isSticky false, so killShot always plays a camera
    /// animation.
    /// </summary>
    void killShotTrigger()
    {
        StartCoroutine(killShot(PosForKillShot, false));
    }

    /// <summary>
    /// Both values come from Time.time, which is scaled, so slowed stretches add less than their
    /// real length.
    /// </summary>
    public float getMissionCompleteTime()
    {
        float reqTime = missionEndTime - missionStartTime;
        return reqTime;
    }

    /// <summary>
    /// Stops the mission timer when the last target is down (Sniper3DEnemyHandler).
    /// </summary>
    public void setMissionEndTime()
    {
        missionEndTime = Time.time;
    }

    public int getTotalBulletsFired()
    {
        return bulletsFired;
    }

    /// <summary>
    /// Waits 1.8 scaled seconds, before the attached light model is destroyed at 2, then explodes
    /// the first StickyBulletLight under the enemy.
    /// </summary>
    IEnumerator StickyBulletExplosion(Vector3 _position, EnemyScript enemy)
    {
        yield return new WaitForSeconds(1.8f);

        enemy.GetComponentInChildren<StickyBulletLight>().explode();
    }


    /// <summary>
    /// Disables dragging and pausing, narrows the main camera's clip planes, drops timeScale to
    /// 0.2, switches to the animated KillShotCamera and tweens killShotBullet to 0.1 units above
    /// the hit point. Once the bullet is within 0.1 units, it sets timeScale to 0.01, plays the
    /// impact sound and shake, restores timeScale to 1, plays the enemy's death and turns the
    /// camera toward the body through followBody.
    /// </summary>
    IEnumerator killShot(RaycastHit hit, bool isSticky = false)
    {
        drag.enabled = false;
        Constants.KillShotActive = true;
        var camera = GameObject.FindGameObjectWithTag("MainCamera");
        camera.GetComponent<Camera>().farClipPlane = 1f;
        camera.GetComponent<Camera>().nearClipPlane = 0.3f;
        KillshotPlaying = true;
        isMovementDisabled = true;
		disableTutorialsForKillShot ();
        if (SoundManager.GetInstance()) SoundManager.GetInstance().StopSound(SoundManager.Sound.BG_MUSIC2);
        GetComponentInChildren<Sniper3DCannonEmitPoint>().SetCannonEmitPoint();
        Constants.DontPause = true;
        Time.timeScale = 0.2f;

        Vector3 pos = new Vector3(hit.point.x, hit.point.y + 0.1f, hit.point.z);

        GetComponentInParent<Camera>().enabled = false;
        killShotBullet.SetActive(true);
        // Uses KillShotAnimations index 0 for an unzoomed shot and index 2 when PlayKillShot had
        // to zoom out.
        if(!isSticky)
			if (!isPlayZoomedAnimation)
			{
				KillShotCamera.Play(KillShotAnimations[0]);
			}
			else
			{
				KillShotCamera.Play(KillShotAnimations[2]);
			}
		// Fire Burst is moved up to the bullet's parent, so it stays in place when the bullet
		// moves.
		killShotBullet.transform.Find("Fire Burst").parent = killShotBullet.transform.parent;
        yield return new WaitForSeconds(0.02f); ;
        // Estimated time keeps this 3-second tween on a real-time pace while timeScale is 0.2.
        LeanTween.move(killShotBullet, pos, 3f).setEase(LeanTweenType.easeInQuad).setOnComplete(killShotAnimFinish).useEstimatedTime = true;
        yield return new WaitForSeconds(0.002f); ;
        // Waits frame by frame until the bullet is within 0.1 units of the target.
        while(Vector3.Distance(killShotBullet.transform.position,pos) > 0.1f)
        {
            yield return null;
        }
        LeanTween.cancel(killShotBullet);
        LeanTween.move(killShotBullet, pos, 4f).setEase(LeanTweenType.easeInQuad).setOnComplete(killShotAnimFinish).useEstimatedTime = true;
        Time.timeScale = 0.01f;
        // At a timeScale of 0.01, this 0.01-second wait lasts about one real second before the
        // impact.
        yield return new WaitForSeconds(0.01f);
        BulletHitSound.Play();
        KillShotCamera.GetComponentInChildren<CameraShake>().enabled = true;
        LeanTween.cancel(killShotBullet);
			Time.timeScale = 1;
            QualitySettings.shadowDistance = 6;
        enemy.playDeathAnimation();
        KillshotEnded = true;
        if (bloodHitEffect) Instantiate(bloodHitEffect, hit.transform.position, bloodHitEffect.transform.rotation);
        StartCoroutine("followBody");
        killshotShell.gameObject.GetComponent<Renderer>().enabled = false;
        if (SoundManager.GetInstance()) SoundManager.GetInstance().Play(SoundManager.Sound.COMPLETE);
        yield return new WaitForSeconds(0.1f);
        Time.timeScale = 1;
        Constants.DontPause = false;
    }

	/// <summary>
	/// Clears the tutorial prompts on the zoom-in-shoot and slow-motion tutorial levels while each
	/// tutorial is still incomplete.
	/// </summary>
	void disableTutorialsForKillShot(){
		if (Constants.Selected_Level == Sniper3DGameplayTutorialManager.ZoomInShootTutorialNum &&
			!Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial2()) {
			FindObjectOfType<Sniper3DGameplayTutorialManager>().DisableAll();
		}
		if (Constants.Selected_Level == Sniper3DGameplayTutorialManager.SlowMoTutorialNum &&
			!Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3()) {
			FindObjectOfType<Sniper3DGameplayTutorialManager>().DisableAll();
		}
	}

    DummyScript dummy;

    /// <summary>
    /// Moves the DummyScript child up to its grandparent, waits a second, then each frame points it
    /// at the enemy's DummyScript and eases KillShotCamera's rotation toward it. The loop ends once
    /// the Euler angles differ by 3 or less, or once the camera is within 1 unit of the enemy
    /// dummy's position read before the loop.
    /// </summary>
    IEnumerator followBody()
    {
        dummy = GetComponentInChildren<DummyScript>();
        dummy.transform.parent = dummy.transform.parent.parent;
        yield return new WaitForSeconds(1);
        dummy.transform.LookAt(enemy.GetComponentInChildren<DummyScript>().transform.position);
        var dumyScrptOnEnemy = enemy.GetComponentInChildren<DummyScript>().transform.position;
        while (Vector3.Distance(KillShotCamera.transform.rotation.eulerAngles, dummy.transform.rotation.eulerAngles) > 3f && Vector3.Distance(KillShotCamera.transform.position, dumyScrptOnEnemy) > 1f)
        {
            dummy.transform.LookAt(enemy.GetComponentInChildren<DummyScript>().transform.position);
            KillShotCamera.transform.rotation = Quaternion.Lerp(KillShotCamera.transform.rotation, dummy.transform.rotation, Time.deltaTime * 2f);
            yield return new WaitForEndOfFrame();
        }
        yield return new WaitForSeconds(0.5f);

    }


    GameObject enemytoLook;

    /// <summary>
    /// Aims at the object holding the first BoxCollider found on go or its children.
    /// </summary>
    public void LookAtEnemy(GameObject go)
    {
        enemytoLook = go.GetComponentInChildren<BoxCollider>().gameObject;
        StartCoroutine("LookAtEnemyCoRoutine");
    }

    EmptyScript es;

    /// <summary>
    /// Moves the EmptyScript child one level up to serve as a pivot that looks at the target. Each
    /// frame it eases this transform's rotation toward that pivot and its local X toward 0.44. It
    /// stops when the Euler angles are within 0.5 or when the target leaves the hierarchy.
    /// </summary>
    IEnumerator LookAtEnemyCoRoutine()
    {
        es = GetComponentInChildren<EmptyScript>();
        es.transform.parent = es.transform.parent.parent;
        es.transform.LookAt(enemytoLook.transform.position);
        while (Vector3.Distance(transform.rotation.eulerAngles, es.transform.rotation.eulerAngles) > 0.5f && enemytoLook.activeInHierarchy)
        {
            transform.rotation = Quaternion.Lerp(transform.rotation, es.transform.rotation, Time.deltaTime * 3);
            transform.localPosition = Vector3.Lerp(transform.localPosition,
                new Vector3(0.44f, transform.localPosition.y, transform.localPosition.z), Time.deltaTime * 3);
            es.transform.LookAt(enemytoLook.transform.position);
            yield return null;
        }
        yield return new WaitForSeconds(0.1f);
    }

    public GameObject binoculour;

    bool waiting = true;

    /// <summary>
    /// Clip names for KillShotCamera; killShot plays indexes 0 and 2.
    /// </summary>
    string[] KillShotAnimations = { "KillshotCamera", "KillshotCamera2", "ZoomedKillshotCamera" , "KillshotCamera 1", "KillshotCamera 2"};

    private PoolingSystem poolingSystem = null;

    /// <summary>
    /// 1 normally and 15 during slow motion. Per-frame steps multiply by it and timed waits divide
    /// by it, so at a timeScale of 0.1 they run at 1.5 times their normal real-time pace.
    /// </summary>
    public float SloMoScale = 1f;
    /// <summary>
    /// Slow-motion length in SloMoScale-weighted seconds; 15 gives about 10 real seconds at a
    /// timeScale of 0.1.
    /// </summary>
    float SloMoTime = 15;

    /// <summary>
    /// Scaled seconds after StopSloMo before the HUD allows slow motion again.
    /// </summary>
    float SloMoRefillTime = 10;

    GameObject currentGunSound;
    void killShotAnimFinish()
    {
        waiting = false;
    }

    [Serializable]
    public struct BulletType
    {
        public GameObject NormalBullet;
        public GameObject StickyBullet;
        public GameObject StickyBulletExplosion;
        public GameObject StickbulletLight;
    }

    /// <summary>
    /// Starts the mission from the begin screen. With DoubleFoldBegin set, it only hides the promo
    /// panel, clears the flag and shows the mission details, returning before play starts.
    /// Otherwise it prompts the tutorial for the current level, restarts the mission timer, enables
    /// movement and the HUD, and logs the begin events.
    /// </summary>
    public void OnBeginPressed()
    {
        beginScreen.SetActive(false);
        Debug.Log("Mission"+Constants.Selected_Level.ToString()+":Details:Start");
        _SniperAnimator.SetTrigger("DrawGun");

        if (Constants.DoubleFoldBegin)
        {
            promoPanel.gameObject.SetActive(false);
            Constants.DoubleFoldBegin = false;
            FindObjectOfType<HudScript>().ShowMissionDetailDialog(true);
            return;
        }
        else
        {
            if (Constants.Selected_Level == Sniper3DGameplayTutorialManager.ZoomShootTutorialNum &&
            !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial())
            {
                FindObjectOfType<Sniper3DGameplayTutorialManager>().ForceDrag();
            }
            else if (Constants.Selected_Level == Sniper3DGameplayTutorialManager.ZoomInShootTutorialNum &&
                !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial2())
            {
                FindObjectOfType<Sniper3DGameplayTutorialManager>().ForceZoomButton();
            }
            else if(Constants.Selected_Level == Sniper3DGameplayTutorialManager.SlowMoTutorialNum && 
                !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3())
            {
                FindObjectOfType<Sniper3DGameplayTutorialManager>().ForceZoomButton();
            }
        }
        Constants.BeginPressed = false;
        Constants.BeginPressed = true;
        missionStartTime = Time.time;

        isMovementDisabled = false;
        beginScreen.SetActive(false);
        if (null == hud) hud = GameObject.FindGameObjectWithTag("Hud").GetComponent<HudScript>();
        hud.hudItems.SetActive(true);
        hud.gameItems.SetActive(true);
        hud.updateHUD();
        Constants.AppendIfContainsAndLog(ref Constants.EventTutorialString, ":Begin", "Welcome");
        Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":Begin", ":Play");
        Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":PlayArea", ":Play");
        if (Constants.LevelType != null)
        {
            // The event name is LevelType, then Mission with Selected_Level minus 1, then Begin: a
            // Selected_Level of 4 gives Mission3, and Survival levels leave the number out.
            Constants.LogGAEvent(string.Format("{0}:Mission{1}:Begin",Constants.LevelType, 
                (Constants.LevelType.Equals(Sniper3DLevelWindow.LevelType.Survival.ToString()) ? string.Empty : (Constants.Selected_Level - 1).ToString())));
        }
    }

    /// <summary>
    /// Draws the gun again and plays the reload sound 1.5 seconds later.
    /// </summary>
    void enableSniperShootMode()    
    {
        _SniperAnimator.SetTrigger("DrawGun");
        Invoke("playReloadSound",1.5f);
    }

    public void OnBeginPressedOld()
    {
        
    }

	AudioSource emptyGunSound;
    /// <summary>
    /// True for gun ids 8 to 11 and 20 to 23.
    /// </summary>
    public bool isSpecialGun(int gunId)
    {
        if (gunId == 8 || gunId == 9 || gunId == 10 || gunId == 11 || gunId == 20 || gunId == 21 || gunId == 22 || gunId == 23)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Takes the gun sound at CurrentGun minus 1, one sound per gun, unlike the two-per-gun
    /// indexing in setSound.
    /// </summary>
    void loadGunSound()
    {
        currentGunSound = gunSounds[CurrentGun - 1].gameObject;
    }

    int firePtIndex = 0;
    int fireMaterialId = 0;
    /// <summary>
    /// Pushes a body along the aim flattened onto the ground plane: a hit collider with a
    /// CharacterJoint gets the impulse on its rigidbody, otherwise the first rigidbody in ragDoll
    /// does. The flattened vector is not normalised again, so aiming 30 degrees down gives a
    /// horizontal length of about 0.87 and an impulse of about 87.
    /// </summary>
    public void PerformRaycast(GameObject ragDoll)
    {
        if (Physics.Raycast(bulletCastPoint.position, transform.forward, out hit))
        {
            var vel = transform.forward;
            vel = new Vector3(vel.x, 0, vel.z); //this is the direction we shoot

            if (hit.collider.gameObject.GetComponent<CharacterJoint>())
            {
                hit.rigidbody.AddForce(vel * 100, ForceMode.Impulse);
            }
            else if (ragDoll && ragDoll.GetComponentInChildren<Rigidbody>())
            {
                ragDoll.GetComponentInChildren<Rigidbody>().AddForce(vel * 100, ForceMode.Impulse);
            }

        }
    }

    /// <summary>
    /// Slows the world to a timeScale of 0.1 while the animator runs on unscaled time, and a
    /// SloMoScale of 15 speeds up aiming and fire timing. Once the third gameplay tutorial is done,
    /// ConsumeSloMo ends slow motion by itself. Before that, only the sound plays; its Invoke delay
    /// of 2 scaled seconds is 20 real seconds, and slow motion lasts until StopSloMo is called.
    /// </summary>
    public void StartSloMo()
    {
        _SniperAnimator.updateMode = AnimatorUpdateMode.UnscaledTime;
        Time.timeScale = 0.1f;
        SloMoScale = 15f;
        if (Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3())
        {
            StartCoroutine("ConsumeSloMo");
        }
        else
        {
            SloMoSound.pitch = 0.3f;
            SloMoSound.Play();
            Invoke("PauseSloMoSound", 2);
        }
    }

    void PauseSloMoSound()
    {
        SloMoSound.Stop();
    }

    /// <summary>
    /// Counts SloMoTime down by deltaTime times SloMoScale each frame, which at a timeScale of 0.1
    /// is 1.5 per real second, so 15 lasts 10 real seconds. The sound's pitch rises from 0.3 by a
    /// fortieth of that amount, reaching about 0.675.
    /// </summary>
    IEnumerator ConsumeSloMo()
    {
        currentGunSound.GetComponent<AudioSource>().pitch = 0.5f;
        SloMoSound.pitch = 0.3f;
        SloMoSound.Play();
        float timer = SloMoTime;
        while(timer > 0)
        {
            SloMoSound.pitch += Time.deltaTime * SloMoScale/40f;
            timer -= Time.deltaTime * SloMoScale;
            yield return new WaitForEndOfFrame();
        }
        StopSloMo();
        currentGunSound.GetComponent<AudioSource>().pitch = 1f;
    }

    /// <summary>
    /// With SloMoScale back at 1 after StopSloMo, waits SloMoRefillTime scaled seconds before the
    /// HUD allows slow motion again.
    /// </summary>
    IEnumerator RefillSloMo()
    {
        float timer = 0f;
        while(timer < SloMoRefillTime)
        {
            timer += Time.deltaTime * SloMoScale;
            yield return new WaitForEndOfFrame();
        }
        hud.AllowSloMo();
    }

    /// <summary>
    /// Restores normal time and animator updates, then starts the refill wait.
    /// </summary>
    public void StopSloMo()
    {
        _SniperAnimator.updateMode = AnimatorUpdateMode.Normal;
        Time.timeScale = 1f;
        SloMoScale = 1f;
        StartCoroutine("RefillSloMo");
    }
	/// <summary>
	/// Starts a reload directly, without the loading check that OnTap applies.
	/// </summary>
	public void reloadTheGun(){
		StartCoroutine (drawNow ());
		StartCoroutine ("reloadBullets");
	}
		/// <summary>
		/// Returns the last drag step; in zoom-slider mode tempY holds the slider step instead.
		/// </summary>
		public Vector2 GetDragAxis(){
		return new Vector2 (tempX , tempY );
	}
}
