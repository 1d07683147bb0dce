/*
 * Steps the gameplay tutorial for a few levels. It checks Constants.Selected_Level and the saved
 * completion flags, then tells the scene's tutorial manager which button or prompt to force next.
 * The public methods are the entry points: one at level start, two around zoom changes, and
 * TUtorialAim, which starts a coroutine that polls the camera's line of sight for an enemy tagged
 * TutorialEnemy. The fields zoomTimes and isFirstTimeSlowMoFire are never reset here, so each
 * one-time branch fires once per lifetime of this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;
public class TutorialActivator : SingeltonBase<TutorialActivator>
{
    int zoomTimes =1;
    Sniper3DGameplayTutorialManager _tutorialManager;
    /// <summary>
    /// The level's tutorial manager, looked up in each scene when not set (this object is kept
    /// across loads).
    /// </summary>
    public Sniper3DGameplayTutorialManager TutorialManager
    {
        get { if (_tutorialManager == null) _tutorialManager = FindObjectOfType<Sniper3DGameplayTutorialManager>(); return _tutorialManager; }
        set { _tutorialManager = value; }
    }
    public KillShotManager killShotManager;
    public GameObject Player;
    void Start()
    {
        // Replaces any earlier reference at startup. If the stored object is destroyed later,
        // Unity's null check treats it as null, so the getter looks the manager up again.
        TutorialManager = FindObjectOfType<Sniper3DGameplayTutorialManager>();
    }
    public void TUtorialAim()
    {
        // Selected_Level - 1 == 0 means this runs only on level 1, and only while the first
        // tutorial flag is unset.
        if ((!Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial() && Constants.Selected_Level - 1 == 0))
        {
            StartCoroutine(TutorialAim());
        }
    }
    /// <summary>
    /// Lets the slow-mo level force the fire button on only the first qualifying
    /// ActivateTutorialOnZoomInOut call.
    /// </summary>
    bool isFirstTimeSlowMoFire = true;
    // Update is called once per frame
    void Update()
    {
       
    } 
    public void ActivateTutorialOnBegin() {
        // Only the first matching level branch runs, and each is gated by its own completion flag.
        // A level that matches none does nothing.
        if (Constants.Selected_Level == Sniper3DGameplayTutorialManager.ZoomShootTutorialNum && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial())
        {
            TutorialManager.ForceDrag();
        }
        else
        if (Constants.Selected_Level == Sniper3DGameplayTutorialManager.ZoomInShootTutorialNum && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial2())
        {
            TutorialManager.ForceZoomButton();
            // The manager's coroutine runs on this object, so it stops if this object is disabled
            // or destroyed.
            StartCoroutine(TutorialManager.followEnemyHaed(false));
        }
        else if (Constants.Selected_Level == Sniper3DGameplayTutorialManager.SlowMoTutorialNum && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3())
        {
            TutorialManager.ForceZoomButton();
        }
    }
    public void ActivateTutorialOnZoom()
    {
        if (Constants.isZoomed)
        {
            // Set for every level whenever the zoomed state is seen, whether or not a tutorial is
            // active.
            TutorialManager.TutorialZoomPressed = true;
            if (Constants.Selected_Level == Sniper3DGameplayTutorialManager.SlowMoTutorialNum && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3())
            {
                TutorialManager.slowMo();
            }
        }
        else
        {
            // These are separate ifs rather than else-ifs, so if two tutorial level numbers were
            // equal, both prompts would fire in order.
            if (Constants.Selected_Level == Sniper3DGameplayTutorialManager.ZoomShootTutorialNum && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial())
            {
                TutorialManager.ForceFireButton();
            }
            if (Constants.Selected_Level == Sniper3DGameplayTutorialManager.ZoomInShootTutorialNum && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial2())
            {
                TutorialManager.ForceZoomScope();
            }
            if (Constants.Selected_Level == Sniper3DGameplayTutorialManager.SlowMoTutorialNum && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3())
            {
                // HudScript calls this before it toggles isZoomed, so this branch is a zoom-in: the
                // first one on the slow-mo level prompts scope use and every later one prompts
                // elimination. zoomTimes starts at 1 and only counts up.
                if (zoomTimes == 1) {
                    TutorialManager.ForceZoomScope();
                }
                else
                {
                    TutorialManager.ForceElimination();
                }
                zoomTimes++;
            }
        }
    } 
    public void ActivateTutorialOnZoomInOut()
    { 
        // Looks the manager up again instead of using the cached property. The fire button is
        // forced only while it is not already active in the hierarchy.
        if (Constants.Selected_Level == Sniper3DGameplayTutorialManager.ZoomInShootTutorialNum && !GameObject.FindObjectOfType<Sniper3DGameplayTutorialManager>().FireButton.gameObject.activeInHierarchy)
        {
            TutorialManager.ForceFireButton();
        }
        if (Constants.Selected_Level == Sniper3DGameplayTutorialManager.SlowMoTutorialNum && !GameObject.FindObjectOfType<Sniper3DGameplayTutorialManager>().FireButton.gameObject.activeInHierarchy&& isFirstTimeSlowMoFire)
        {
            TutorialManager.ForceFireButton();
            isFirstTimeSlowMoFire = false;
        }
    }

    IEnumerator TutorialAim()
    {
        int Selected_Gun = FindObjectOfType<GunHanddle>().GunIndex; 

        bool Break = false;

        // Polls every 0.1 seconds until a hit tagged TutorialEnemy appears. With no such hit, it
        // loops for as long as the coroutine lives.
        while ( !Break)
        {
            // RaycastAll has unlimited range and returns hits in no set order, so the first tagged
            // hit in the array wins, not necessarily the nearest one.
            foreach (RaycastHit hit in Physics.RaycastAll(SingeltonBase<GameManager>.Instance.fpsController.FPSCamera.transform.position, SingeltonBase<GameManager>.Instance.fpsController.FPSCamera.transform.forward))
            {
                if (hit.collider.tag.Equals("TutorialEnemy"))
                {
                        if (Constants.Selected_Level == Sniper3DGameplayTutorialManager.ZoomShootTutorialNum)
                        {
                            Sniper3DTutorialPreferenceManager.SetHasBeenThroughGamePlayTutorial(true);
                        }

                        if (Player)
                        {
                            // Turns the player toward a point 2.7 units above the enemy's pivot.
                            Player.transform.LookAt(hit.collider.gameObject.transform.position + new Vector3(0, 2.7f, 0));
                        }

                    FindObjectOfType<Sniper3DGameplayTutorialManager>().ForceZoomButton();
                    Break = true;
                    // break leaves the foreach. Break ends the while only after this iteration's
                    // 0.1 second wait.
                    hit.collider.gameObject.SetActive(false);
                    break;
                }
            }
            yield return new WaitForSeconds(.1f); 
        }
    }

    public void stopSlowMoEnemyRunning()
    {
        if (Constants.Selected_Level == Sniper3DGameplayTutorialManager.SlowMoTutorialNum)
        {
            // Stops the slow-mo tutorial enemy by disabling its NavMeshAgent. It reaches the
            // manager through the singleton instance rather than through this.
            SingeltonBase<TutorialActivator>.Instance.TutorialManager.SlowMOTutorialEnemy.GetComponent<NavMeshAgent>().enabled = false;
        }
    }
}
