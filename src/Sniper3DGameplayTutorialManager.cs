/*
 * Runs the in-game tutorial prompts. Nearly every step method first calls DisableAll to hide every
 * prompt, then shows one prompt and may pulse its highlight with a LeanTween ping-pong;
 * CancelAllAnim stops those pulses and resets their scale. Movement steps set eight public
 * Override* flags, leaving false only the direction being taught. Rotation steps poll Prisoner2's
 * yaw in coroutines and chain to the next step. Slow-motion steps run coroutines that turn the
 * player's FPSmain toward SlowMOTutorialEnemy's head collider, and they can freeze Time.timeScale
 * at 0 until the player acts. ForceElimination sets DisableAllTutorials, after which the guarded
 * Force* methods return early.
 */
using UnityEngine;
using System.Collections;

public class Sniper3DGameplayTutorialManager : MonoBehaviour
{
    public GameObject Colliders, Triggers;
    public RectTransform _squadIcon;
    public Collider PlayerSheildForSquadTutorial;

    private void Start()
    {
        // The squad icon stays hidden until the squad change tutorial is recorded as done;
        // ForceSquadMemberChangeButton shows it again.
        if (_squadIcon != null && ! Sniper3DTutorialPreferenceManager.GetHasBeenThroughSquadChangeTutorial() )
        {
            _squadIcon.gameObject.SetActive(false);
        }

        //show default
        if (! Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial())
        {
            // ForceBeginButton still returns early if DisableAllTutorials was already ticked in
            // the inspector.
            ForceBeginButton();
        }

        // The shield collider is only ever switched on here, and only when one is assigned and the
        // squad tutorial is not yet done.
        if (! Sniper3DTutorialPreferenceManager.GetHasBeenThroughSquadChangeTutorial() && PlayerSheildForSquadTutorial != null)
        {
            PlayerSheildForSquadTutorial.enabled = true;
        }
    }

    public GameObject Prisoner2;

    public Transform BeginButton, ZoomButton, FireButton, SquadButton, ZoomScope, Drag, SlowMO, Elimination, EnemyEscaped, ForceSlowMO;

    public Transform MoveForward, Strafe, Rotate, HoverUp, RotateLeft;

    public Transform MovementJoystick, HoverJoystick, BeginHighlight, ToggleZoomHighlight, BreatherHighlight, ZoomScopeHighlight, FireHighlight, SquadHighlight;

    /// <summary>
    /// first_time makes slowMo run once. EliminationShown starts true, so ForceElimination shows
    /// the Elimination panel only after ReInforceZoom or slowMo has set it to false.
    /// </summary>
    bool first_time = true, EliminationShown = true;

    public Transform pauseButton, bulletCapacityText, currentBulletsText;

    public Transform zoomInOutBar;

    public ScopeZoomScript szs;
    /// <summary>
    /// Once true, ForceZoomButton returns early; only ReInforceZoom clears it.
    /// </summary>
    public bool ZoomLearned = false;

    public bool DisableAllTutorials = false;

    public bool TutorialIsSlowMoPressed = false;
    public bool TutorialZoomPressed = false;

    /// <summary>
    /// slowMoWaitTimer is never reset, so the 3 s wait in startSlowMoWait happens in full only once
    /// per instance; a later run skips straight to its check.
    /// </summary>
    private float slowMoWaitTimer = 0f, slowMOWaitForUser = 3f;

    public GameObject SlowMoBlockers;

    /// <summary>
    /// Shared by followEnemy and stopMovement. FollowTutorialEnemy declares locals with the same
    /// names, so it does not touch these fields.
    /// </summary>
    bool isFirstTime = true;

    private float followTime = 0f;
    public GameObject SlowMOTutorialEnemy;


    /// <summary>
    /// True while one of the follow coroutines is turning the camera, and set back to false when
    /// its loop ends.
    /// </summary>
    [HideInInspector]
    public bool CameraFollowingEnemy;

    public GameObject HoverBoardCamera;

    private bool slowTutorialBoxDisplayed;


    /// <summary>
    /// Public static rather than const, so the values can change at runtime. Here only
    /// SlowMoTutorialNum is compared, against Constants.Selected_Level in ForceZoomButton.
    /// </summary>
    public static int MovementTutorialNum = 9999;
    public static int ZoomShootTutorialNum = 1;
    public static int ZoomInShootTutorialNum  = 2;
    public static int SlowMoTutorialNum = 3;
    public static int numMoveForward = 1;


    /// <summary>
    /// Shows only the begin prompt and pulses BeginHighlight between scale 1 and 1.3, each
    /// half-cycle taking 0.5 s.
    /// </summary>
    public void ForceBeginButton()
    {
        if (DisableAllTutorials) return;

        DisableAll();
        BeginButton.gameObject.SetActive(true);
        CancelAllAnim();
        // CancelAllAnim runs first so the pulse starts from scale 1 and not from a size left
        // mid-tween by an earlier prompt.
        LeanTween.scale(BeginHighlight.gameObject, Vector3.one * 1.3f, .5f).setLoopPingPong();
    }


    /// <summary>
    /// One flag per joystick direction, where true means that direction is overridden. Each step
    /// method assigns all eight, so no flag from an earlier step lingers.
    /// </summary>
    public bool OverrideForwardMovement = false, OverrideBackMovement = false, OverrideStrafeLeft = false, OverrideStrafeRight = false, OverrideHoverUP = false, OverrideHoverDown = false, OverrideRotateLeft = false, OverrideRotateRight = false;

    /// <summary>
    /// Frees only forward movement, on the movement joystick; the hover joystick is hidden.
    /// </summary>
    public void enforceMoveForward()
    {
        DisableAll();
        MoveForward.gameObject.SetActive(true);

        MovementJoystick.gameObject.SetActive(true);
        HoverJoystick.gameObject.SetActive(false);

		OverrideForwardMovement = false;OverrideBackMovement = true;OverrideStrafeLeft = true;OverrideStrafeRight = true;OverrideHoverUP = true;OverrideHoverDown = true;OverrideRotateLeft = true;OverrideRotateRight = true;
	}

    /// <summary>
    /// Frees only strafe right, which is taught on the hover joystick.
    /// </summary>
    public void enforceStrafe()
    {
        DisableAll();
        Strafe.gameObject.SetActive(true);

        MovementJoystick.gameObject.SetActive(false);
        HoverJoystick.gameObject.SetActive(true);

		OverrideForwardMovement = true;OverrideBackMovement = true;OverrideStrafeLeft = true;OverrideStrafeRight = false;OverrideHoverUP = true;OverrideHoverDown = true;OverrideRotateLeft = true;OverrideRotateRight = true;
	}

    /// <summary>
    /// Shared by CheckRotation and CheckRotationLeft. Starting one rotation step while the other's
    /// coroutine still runs changes that coroutine's target.
    /// </summary>
    float stoppingAngle = 0f;
    /// <summary>
    /// Frees only rotate right. CheckRotation then waits for the target yaw and moves on to
    /// enforceHoverUp.
    /// </summary>
    public void enforceRotate(float angle)
    {
        DisableAll();
        Rotate.gameObject.SetActive(true);

        stoppingAngle = angle;
        StartCoroutine("CheckRotation");

        MovementJoystick.gameObject.SetActive(true);
        HoverJoystick.gameObject.SetActive(false);

        // Disable joysticks movement until Reaches angle
		OverrideForwardMovement = true;OverrideBackMovement = true;OverrideStrafeLeft = true;OverrideStrafeRight = true;OverrideHoverUP = true;OverrideHoverDown = true;OverrideRotateLeft = true;OverrideRotateRight = false;
    }

    /// <summary>
    /// Frees only rotate left, on the hover joystick. CheckRotationLeft then moves on to
    /// enforceMoveForward.
    /// </summary>
    public void enforceRotateLeft(float angle)
    {
        DisableAll();
        Rotate.gameObject.SetActive(true);

        stoppingAngle = angle;
        StartCoroutine("CheckRotationLeft");

        MovementJoystick.gameObject.SetActive(false);
        HoverJoystick.gameObject.SetActive(true);

        // Disable joysticks movement until Reaches angle
		OverrideForwardMovement = true;OverrideBackMovement = true;OverrideStrafeLeft = true;OverrideStrafeRight = true;OverrideHoverUP = true;OverrideHoverDown = true;OverrideRotateLeft = false;OverrideRotateRight = true;
    }
    public void enforceHoverUp()
    {
        DisableAll();
        HoverUp.gameObject.SetActive(true);

        MovementJoystick.gameObject.SetActive(false);
        HoverJoystick.gameObject.SetActive(true);

		OverrideForwardMovement = true;OverrideBackMovement = true;OverrideStrafeLeft = true;OverrideStrafeRight = true;OverrideHoverUP = false;OverrideHoverDown = true;OverrideRotateLeft = true;OverrideRotateRight = true;
    }

    /// <summary>
    /// Blocks every direction without changing which prompt is visible.
    /// </summary>
    public void OverrideAllJoysticks()
    {
		OverrideForwardMovement = true;OverrideBackMovement = true;OverrideStrafeLeft = true;OverrideStrafeRight = true;OverrideHoverUP = true;OverrideHoverDown = true;OverrideRotateLeft = true;OverrideRotateRight = true;
	}


    /// <summary>
    /// Frees every direction and leaves the prompts as they are.
    /// </summary>
    public void disableJoystickOverride()
    {
		OverrideForwardMovement = false;OverrideBackMovement = false;OverrideStrafeLeft = false;OverrideStrafeRight = false;OverrideHoverUP = false;OverrideHoverDown = false;OverrideRotateLeft = false;OverrideRotateRight = false;
	}


    /// <summary>
    /// Polls every 0.1 s until Prisoner2's yaw lies in [stoppingAngle, stoppingAngle + 20]. For
    /// example, 90 finishes at any yaw from 90 to 110. eulerAngles.y stays within 0–360, so for a
    /// target of 350 only 350–360 counts.
    /// </summary>
    public IEnumerator CheckRotation()
    {
        while ((Prisoner2.transform.rotation.eulerAngles.y < stoppingAngle) || (Prisoner2.transform.rotation.eulerAngles.y > stoppingAngle + 20))
        {
            yield return new WaitForSeconds(0.1f);
        }
        enforceHoverUp();
        StartCoroutine("adjustFOV");
    }

    /// <summary>
    /// Raises farClipPlane by 1 per step until it reaches 100. Starting from 30, that takes 70
    /// steps of at least 0.01 s each. It does nothing if no camera is set or the value is already
    /// 100 or more.
    /// </summary>
    private IEnumerator adjustFOV()
    {
        if (HoverBoardCamera != null)
        {
            while (HoverBoardCamera.GetComponent<Camera>().farClipPlane < 100)
            {
                HoverBoardCamera.GetComponent<Camera>().farClipPlane += 1;
                yield return new WaitForSeconds(0.01f);
            }
        }
    }

    /// <summary>
    /// Finishes once yaw is at or below stoppingAngle. Because yaw wraps, turning left past 0 jumps
    /// to near 360 and does not count.
    /// </summary>
    public IEnumerator CheckRotationLeft()
    {
        while ((Prisoner2.transform.rotation.eulerAngles.y > stoppingAngle))
        {
            yield return new WaitForSeconds(0.1f);
        }
        enforceMoveForward();
    }

    /// <summary>
    /// Frees both rotation directions and leaves the other six flags as they are.
    /// </summary>
    void EnableRotation()
    {
		OverrideRotateLeft = false;OverrideRotateRight = false;
    }

    /// <summary>
    /// The guards make repeat calls do nothing until ReInforceZoom clears ZoomLearned. The zoom bar
    /// is hidden here, and ForceZoomScope shows it again.
    /// </summary>
    public void ForceZoomButton()
    {
        if (DisableAllTutorials) return;
        if (ZoomLearned) return;
        Constants.AppendAndLog(ref Constants.EventTutorialString, ":DragToTarget");
        FindObjectOfType<GameManager>().MovementTutorialOverride = true;
        ZoomLearned = true;
        DisableAll();
        ZoomButton.gameObject.SetActive(true);
        zoomInOutBar.gameObject.SetActive(false);
        CancelAllAnim();

        // Only in the slow-motion tutorial level, the camera starts following the enemy after 1 s,
        // provided at most one enemy is left.
        if (Constants.Selected_Level == SlowMoTutorialNum)
        {
            StartCoroutine("FollowAfterDelay");
        }
        Invoke("disableAutoShoot", 0.5f);
        ToggleZoomHighlight.gameObject.SetActive(true);
        LeanTween.scale(ToggleZoomHighlight.gameObject, Vector3.one * 1.3f, .5f).setLoopPingPong();
    }

    void disableAutoShoot()
    {
    }

    IEnumerator FollowAfterDelay()
    {
        // WaitForSeconds uses scaled time, so this wait does not end while timeScale is 0.
        yield return new WaitForSeconds(1f);
        if (LMC.g_enemyUnitsRemaining <= 1)
        {
            StartCoroutine(followEnemy());
        }
    }


    /// <summary>
    /// Clearing ZoomLearned lets ForceZoomButton run again. Clearing EliminationShown makes the
    /// next ForceElimination show its panel.
    /// </summary>
    public void ReInforceZoom()
    {
        if (DisableAllTutorials) return;
        Constants.AppendAndLog(ref Constants.EventTutorialString, ":TapFire1");
        ZoomLearned = false;
        EliminationShown = false;
        ForceZoomButton();


        // Selected_Level 4 gives 4 - 1 == 3 and skips this assignment; every other level sets the
        // override.
        if (Constants.Selected_Level - 1 != 3)
        {
            FindObjectOfType<GameManager>().MovementTutorialOverride = true;
        }
    }

    public void ForceFireButton()
    {
        // This block runs before the DisableAllTutorials check, so the follow and the override
        // still happen after the tutorials end.
        if (! Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3())
        {
            if (TutorialIsSlowMoPressed)
            {
               
                StartCoroutine(followEnemy()); // only follow enemy
            }
            FindObjectOfType<GameManager>().MovementTutorialOverride = true;
        }




        if (DisableAllTutorials) return;
        DisableAll();

        if (!FireButton.gameObject.activeInHierarchy)
        {
            bulletCapacityText.gameObject.SetActive(true);
            currentBulletsText.gameObject.SetActive(true);
            FireHighlight.gameObject.SetActive(true);
            FireButton.gameObject.SetActive(true);

        }
        CancelAllAnim();
        Constants.AppendAndLog(ref Constants.EventTutorialString, ":ZoomSlider");
        // The fire highlight pulses only to 1.1, smaller than the 1.3 used by the other prompts.
        LeanTween.scale(FireHighlight.gameObject, Vector3.one * 1.1f, .5f).setLoopPingPong();
    }

    public void ForceSquadButton()
    {
        // The MouseLook override is set even when tutorials are disabled, because the early return
        // comes after it.
        if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughSquadChangeTutorial() || !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3())
        {
            FindObjectOfType<MouseLook>().MovementTutorialOverride = true;
            
        }
        
        if (DisableAllTutorials) return;
        DisableAll();

        // SquadButton is optional here. Unlike ForceSquadMemberChangeButton, this method starts no
        // highlight pulse.
        if (SquadButton   != null   &&   !SquadButton.gameObject.activeInHierarchy)
        {
            SquadButton.gameObject.SetActive(true);
        }
        CancelAllAnim();
        Constants.AppendAndLog(ref Constants.EventTutorialString, ":ZoomSlider");
    }

    /// <summary>
    /// Shows the squad icon hidden in Start, then does what ForceSquadButton does and also pulses
    /// SquadHighlight when it is assigned.
    /// </summary>
    public void ForceSquadMemberChangeButton()
    {
        if (_squadIcon != null)
        {
            _squadIcon.gameObject.SetActive(true);
        }


        if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughSquadChangeTutorial() || !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3())
        {
            FindObjectOfType<MouseLook>().MovementTutorialOverride = true;

        }

        if (DisableAllTutorials) return;
        DisableAll();

        // There is no null check on SquadButton here, so it must be assigned before this method is
        // called.
        if (!SquadButton.gameObject.activeInHierarchy)
        {
            SquadButton.gameObject.SetActive(true);
        }
        CancelAllAnim();
        Constants.AppendAndLog(ref Constants.EventTutorialString, ":ZoomSlider");

        if (SquadHighlight != null)
        {
            LeanTween.scale(SquadHighlight.gameObject, Vector3.one * 1.3f, .5f).setLoopPingPong();
        }
    }
    /// <summary>
    /// SquadHighlight must be assigned, because this method calls LeanTween on it without checking.
    /// </summary>
    void animateStickyHighlight()
    {
        LeanTween.scale(SquadHighlight.gameObject, Vector3.one * 1.3f, .5f).setLoopPingPong();
    }

    public void ForceZoomScope()
    {
        // The log entry is written before the guard, so it is added even after the tutorials end.
        Constants.AppendAndLog(ref Constants.EventTutorialString, ":TapZoom");

        if (DisableAllTutorials) return;
        DisableAll();
        ZoomScope.gameObject.SetActive(true);
        ZoomScopeHighlight.gameObject.SetActive(true);
        Invoke("disableAutoShoot",.5f);
        CancelAllAnim();

        // Shows again the zoom bar that ForceZoomButton and DisableAll hide.
        zoomInOutBar.gameObject.SetActive(true);
    }

    public void ForceDrag()
    {
        if (DisableAllTutorials) return;
        DisableAll();
        Drag.gameObject.SetActive(true);
    }

    /// <summary>
    /// This method has no DisableAllTutorials guard. It ends by setting that flag, so the guarded
    /// Force* methods do nothing afterwards.
    /// </summary>
    public void ForceElimination()
    {
        CancelAllAnim();
        DisableAll();

        if (!EliminationShown)
        {
            Elimination.gameObject.SetActive(!EliminationShown);
        }
        bulletCapacityText.gameObject.SetActive(true);
        currentBulletsText.gameObject.SetActive(true);
        FireHighlight.gameObject.SetActive(true);
        LeanTween.scale(FireHighlight.gameObject, Vector3.one * 1.1f, .5f).setLoopPingPong();
        EliminationShown = true;
        DisableAllTutorials = true;

        Constants.AppendAndLog(ref Constants.EventTutorialString, ":GoodJob");
    }

    /// <summary>
    /// Puts time back to normal speed and shows the blockers, then waits until more than 3 s of
    /// scaled time has passed. If the player still hasn't pressed slow motion, it forces the
    /// slow-motion prompt and starts tracking the enemy.
    /// </summary>
    IEnumerator startSlowMoWait()
    {
        Time.timeScale = 1f;
        SlowMoBlockers.SetActive(true);
        while (slowMoWaitTimer <= slowMOWaitForUser)
        {
            slowMoWaitTimer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        if (TutorialIsSlowMoPressed == false)
        {
            // With no enemies left, the forced prompt is skipped.
            if (LMC.g_enemyUnitsRemaining < 1)
            {
                yield break;
            }
            DisableAll();
            BreatherHighlight.parent.gameObject.SetActive(true);
            ForceSlowMO.gameObject.SetActive(true);

            StartCoroutine("FollowTutorialEnemy");
        }
    }

    /// <summary>
    /// Turns FPSmain toward a point 0.2 above the head collider. The Lerp factor is deltaTime × 2:
    /// at 60 fps that is about 0.033, closing roughly 3% of the remaining angle each frame. The
    /// loop does not run if the enemy has no BoxCollider child, and it ends when hp reaches 0.
    /// </summary>
    public IEnumerator followEnemyHaed(bool is_squad_case = false) // Follow head
    {
        CameraFollowingEnemy = true;

        BoxCollider box = SlowMOTutorialEnemy.GetComponentInChildren<BoxCollider>(); // This is headshot collider
        GameObject enemyHead = null;
        if (box)
        {
            enemyHead = box.gameObject;
        }
        DamageManager d = SlowMOTutorialEnemy.GetComponent<DamageManager>();
        while (enemyHead != null && d.hp > 0)
        {
            GameObject fpsMain = SingeltonBase<GameManager>.Instance.fpsController.FPSmain;
            Vector3 targetPostition = new Vector3(enemyHead.transform.position.x,
                                           enemyHead.transform.position.y + 0.2f,
                                           enemyHead.transform.position.z);

            Quaternion targetRotation = Quaternion.LookRotation(targetPostition - fpsMain.transform.position);

            fpsMain.transform.rotation = Quaternion.Lerp(fpsMain.transform.rotation, targetRotation, Time.deltaTime * 2f);


            yield return new WaitForEndOfFrame();
        }
        CameraFollowingEnemy = false;
    }

    /// <summary>
    /// Tracks the head the same way as followEnemyHaed, and can also freeze time once, after a
    /// total of 3 s of following.
    /// </summary>
    public IEnumerator followEnemy(bool is_squad_case = false)
    {
        CameraFollowingEnemy = true;
        BoxCollider box = SlowMOTutorialEnemy.GetComponentInChildren<BoxCollider>(); // This is headshot collider
        GameObject enemyHead = null;
        if (box)
        {
            enemyHead = box.gameObject;
        }
        DamageManager d = SlowMOTutorialEnemy.GetComponent<DamageManager>();
        while (enemyHead != null && d.hp > 0)
        {
            GameObject fpsMain = SingeltonBase<GameManager>.Instance.fpsController.FPSmain;

            Quaternion targetRotation = Quaternion.LookRotation(new Vector3(enemyHead.transform.position.x, enemyHead.transform.position.y + 0.2f, enemyHead.transform.position.z) - fpsMain.transform.position);

            fpsMain.transform.rotation = Quaternion.Lerp(fpsMain.transform.rotation, targetRotation, Time.deltaTime * 2f);

            // followTime is a field, so it keeps adding up across calls; the 3 s freeze can happen only
            // once for each instance because isFirstTime is also a field.
            followTime += Time.deltaTime;
            // The squad case only tracks the enemy and never freezes time.
            if (!is_squad_case)
            {
            	if ((followTime >= 3f && isFirstTime && !TutorialZoomPressed) && LMC.g_enemyUnitsRemaining >= 1)//stop movement in the horizontal axis
            	{
                	// With timeScale at 0, deltaTime becomes 0, so the Lerp stops turning and
                	// followTime stops growing. The loop keeps yielding until other code, such as
                	// startSlowMoWait, sets timeScale back to 1.
                	Time.timeScale = 0f;
                	isFirstTime = false;
                	SlowMoBlockers.SetActive(true);
            	}
            }

            yield return new WaitForEndOfFrame();
        }
        CameraFollowingEnemy = false;
    }

    /// <summary>
    /// The local followTime and isFirstTime give each run its own 2 s timer and its own single
    /// freeze. The aim point is 1 unit below the head. SlowMOTutorialEnemy needs a BoxCollider
    /// child, because the loop reads enemyHead directly. The loop also stops once
    /// Constants.KillShotActive is set.
    /// </summary>
    public IEnumerator FollowTutorialEnemy() // Dynamic rotation
    {
        float followTime = 0f;
        CameraFollowingEnemy = true;
        bool isFirstTime = true;
        MouseLook ml = FindObjectOfType<MouseLook>();
        SingeltonBase<GameManager>.Instance.MovementTutorialOverride = true;
        BoxCollider box = SlowMOTutorialEnemy.GetComponentInChildren<BoxCollider>(); // This is headshot collider
        GameObject enemyHead = null;
        if (box)
        {
            enemyHead = box.gameObject;
        }
        DamageManager d = SlowMOTutorialEnemy.GetComponent<DamageManager>();
        while (d.hp > 0 && !Constants.KillShotActive)
        {
            GameObject fpsMain = SingeltonBase<GameManager>.Instance.fpsController.FPSmain;

            Quaternion targetRotation = Quaternion.LookRotation(new Vector3(enemyHead.transform.position.x, enemyHead.transform.position.y - 1, enemyHead.transform.position.z) - fpsMain.transform.position);

            fpsMain.transform.rotation = Quaternion.Lerp(fpsMain.transform.rotation, targetRotation, Time.deltaTime * 2f);

            followTime += Time.deltaTime;

            if (followTime >= 2f & isFirstTime && TutorialIsSlowMoPressed == false && LMC.g_enemyUnitsRemaining >= 1)//stop movement in the horizontal axis
            {
                Time.timeScale = 0f;
                isFirstTime = false;
                SlowMoBlockers.SetActive(true);
            }

            yield return new WaitForEndOfFrame();
        }
        CameraFollowingEnemy = false;
    }

    /// <summary>
    /// Uses the same freeze rule as FollowTutorialEnemy but on the shared fields, so a freeze made
    /// by followEnemy also stops this one.
    /// </summary>
    void stopMovement()
    {        
        if (followTime >= 2f && isFirstTime && TutorialIsSlowMoPressed == false)
        {
            Time.timeScale = 0f;
            isFirstTime = false;
        }
    }


    /// <summary>
    /// Runs only on its first call. It hides the zoom, fire and scope prompts, starts the 3 s wait
    /// in startSlowMoWait, and pulses the breather highlight.
    /// </summary>
    public void slowMo()
    {
        if (first_time)
        {
            CancelAllAnim();
            DisableAll();
            SlowMO.gameObject.SetActive(true);
            FindObjectOfType<GameManager>().MovementTutorialOverride = true;

            StartCoroutine("startSlowMoWait");
            // Set to false so the next ForceElimination shows the Elimination panel.
            EliminationShown = false;
            ZoomButton.gameObject.SetActive(false);
            FireButton.gameObject.SetActive(false);
            ZoomScope.gameObject.SetActive(false);
            // DisableAll hid the breather's parent, so it is shown again here.
            BreatherHighlight.parent.gameObject.SetActive(true);

			LeanTween.scale(BreatherHighlight.gameObject, Vector3.one * 1.3f, .5f).setLoopPingPong();
            first_time = false;
        }
    }

    /// <summary>
    /// Only SquadButton and ForceSlowMO are null-checked; every other referenced object must be
    /// assigned. It also hides the pause button and releases the scope through szs.ButtonUp.
    /// </summary>
    public void DisableAll()
    {
        BeginButton.gameObject.SetActive(false);
        ZoomButton.gameObject.SetActive(false);
        FireButton.gameObject.SetActive(false);
        ZoomScope.gameObject.SetActive(false);
        Drag.gameObject.SetActive(false);
        SlowMO.gameObject.SetActive(false);
        Elimination.gameObject.SetActive(false);
        if (SquadButton   != null)
        {
            SquadButton.gameObject.SetActive(false);
        }

        if (ForceSlowMO != null)
        {
            ForceSlowMO.gameObject.SetActive(false);
        }
        
        ToggleZoomHighlight.gameObject.SetActive(false);

        pauseButton.gameObject.SetActive(false);
        FireHighlight.gameObject.SetActive(false);

        bulletCapacityText.gameObject.SetActive(false);
        currentBulletsText.gameObject.SetActive(false);

        BreatherHighlight.parent.gameObject.SetActive(false);
        ZoomScopeHighlight.gameObject.SetActive(false);

        szs.ButtonUp();
        zoomInOutBar.gameObject.SetActive(false);
    }

    /// <summary>
    /// SquadHighlight's tween is cancelled, but its scale is not reset. The breather highlight's
    /// tween is not cancelled here at all.
    /// </summary>
    private void CancelAllAnim()
    {
        if (SquadHighlight != null)
        {
            LeanTween.cancel(SquadHighlight.gameObject);
        }
        LeanTween.cancel(BeginHighlight.gameObject);
        LeanTween.cancel(ZoomScopeHighlight.gameObject);
        LeanTween.cancel(ToggleZoomHighlight.gameObject);
        LeanTween.cancel(FireHighlight.gameObject);
        BeginHighlight.localScale = Vector3.one;
        ZoomScopeHighlight.localScale = Vector3.one;
        ToggleZoomHighlight.localScale = Vector3.one;
        FireHighlight.localScale = Vector3.one;
    }

    /// <summary>
    /// Every frame, writes the same fixed text into five Text components reached by child index.
    /// The child order under this object must match these paths, or GetChild throws.
    /// </summary>
    private void Update()
    {
        transform.GetChild(1).GetChild(1).GetChild(0).GetChild(0).GetComponent<UnityEngine.UI.Text>().text = "指引";
        transform.GetChild(6).GetChild(0).GetChild(0).GetChild(0).GetComponent<UnityEngine.UI.Text>().text = "指引";
        transform.GetChild(4).GetChild(1).GetChild(0).GetChild(0).GetComponent<UnityEngine.UI.Text>().text = "指引";
        transform.GetChild(2).GetChild(0).GetChild(0).GetChild(0).GetComponent<UnityEngine.UI.Text>().text = "指引";
        transform.GetChild(3).GetChild(0).GetChild(0).GetChild(0).GetComponent<UnityEngine.UI.Text>().text = "指引";
    }
}
