/*
 * Runs a scripted tutorial of dialogs, looping arrow tweens and button highlights, pausing the HUD
 * while a dialog waits and resuming it when the dialog is dismissed. Steps chain in two ways. The
 * On...Pressed and show methods schedule the next step by method name with Invoke and a delay in
 * seconds, so renaming a target method silently breaks the chain. Update polls private CanCheck
 * gates, which clear themselves together with the matching Constants flag the first time that flag
 * turns true. The level 3 and level 5 warnings share one gate that opens an attack dialog when a
 * dragon attack starts.
 */
using UnityEngine;

public class TutorialScript : MonoBehaviour {
	public PlayerScript player;
	public HudScript hud;
	public TextMesh WelcomeText;

	public GameObject bg;

	public AnimateTweenUsingPositionArray welcomeDialog;
	public GameObject moveDialog;
	public GameObject airstrikeDialog;
	public GameObject refillDialog;
	public GameObject tutorialCompleteDialog;

	public GameObject navigationDialogue;
	public GameObject airstrikeArrow;
	public GameObject refillArrow;
	public GameObject instructionArrow;
    public GameObject AimTexture;

	/// <summary>
	/// Armed by showNavigationDialogue; Update then waits for a release of the primary mouse button
	/// to close the navigation prompt.
	/// </summary>
	private bool CanCHeckFingerUp;

	/// <summary>
	/// Each CanCheck field is a one-shot gate. The method that sets it true arms it, and Update
	/// sets it false again on the first frame the matching Constants flag is true.
	/// </summary>
	private bool CanCheckZoom;
	private bool CanCheckZoomController;
	private bool CanCheckFire;
	private bool CanCheckDive;

    public AnimateTweenUsingPositionArray FireButton;
    public AnimateTweenUsingPositionArray ZoomButton;
    public AnimateTweenUsingPositionArray Fire2;
    public AnimateTweenUsingPositionArray WarningDialogue;
    public AnimateTweenUsingPositionArray AttackDialogue;
    public AnimateTweenUsingPositionArray WarningFire;
    public AnimateTweenUsingPositionArray AttackFire;

    public GameObject Arrow1;
    public GameObject Arrow2;
    public GameObject ArrowZoom;
    public GameObject ArrowZoomOut;
    public GameObject ArrowFire;

    public GameObject btnAirstrike;
    public GameObject btnInVul;
    public GameObject btnMines;
    public GameObject btnHealthUp;
    public GameObject btnPowerUp;

    public GameObject ZoomDialogue;
    public GameObject ZoomInOutDialogue;
    public GameObject FireDialogue;

    public GameObject tutorial2Dialog;
    public GameObject ShootAgainDialogue;

    /// <summary>
    /// Starts inactive, so Update does no polling until another object activates this tutorial.
    /// </summary>
    void Awake()
    {
        this.gameObject.SetActive(false);
    }

    void Update () {
        if (CanCHeckFingerUp)
        {
            if (Input.GetMouseButtonUp(0))
            {
                // Clearing the gate before acting makes the release count once; later releases are
                // ignored until the gate is armed again.
                CanCHeckFingerUp = false;
                navigationDialogue.SetActive(false);
                Invoke("showZoomDialogue", 1.5f);
            }
        }

       if (CanCheckZoom)
       {
           if (Constants.ZoomPressed)
           {
               CanCheckZoom = false;
               ZoomButton.MoveToPostion(1, false, 0f);
               // The shared flag is reset as well, so a press recorded now cannot satisfy a later
               // check.
               Constants.ZoomPressed = false;
               ZoomDialogue.SetActive(false);
               Invoke("ShowZoomInOutDialogue", 0.5f);
           }
       }

       if (CanCheckZoomController)
       {
           if (Constants.ZoomControllerPressed)
           {
               CanCheckZoomController = false;
               Constants.ZoomControllerPressed = false;
               ZoomInOutDialogue.SetActive(false);
               Invoke("ShowFireDialogue", 1f);
           }
       }

        if (CanCheckFire)
        {
            if (Constants.PlayerHasFired)
            {
                CanCheckFire = false;
                Constants.PlayerHasFired = false;
                FireDialogue.SetActive(false);
                Invoke("ShowFireAgainDialogue", .5f);
            }
        }

        // Both dive blocks read the same gate. Whichever attack flag is seen first clears
        // CanCheckDive, so the other block cannot also open its dialog in that frame or
        // afterwards.
        if (CanCheckDive)
        {
            if (Constants.FlyingDragonAttackStart)
            {
                CanCheckDive = false;
                Constants.FlyingDragonAttackStart = false;
                // hud.OnPausePressed is handed to the tween helper as its callback, not called
                // here directly.
                AttackDialogue.MoveToPostion(0, false, 0f, new System.Action(hud.OnPausePressed));
            }
        }

        if (CanCheckDive)
        {
            if (Constants.FireDragonAttackStart)
            {
                CanCheckDive = false;
                Constants.FireDragonAttackStart = false;
                AttackFire.MoveToPostion(0, false, 0f, new System.Action(hud.OnPausePressed));
            }
        }
    }

    void OnEnable () {
    }

    void OnDisable () {
	}

    void showTutorialTwo()
    {
        tutorial2Dialog.SetActive(true);
    }

    void onTutorial2DialogPressed()
    {
        enableAllBtns();
        tutorial2Dialog.SetActive(false);
        hud.OnResumePressed();
        bg.SetActive(false);
    }

	void ShowWelcome()
	{
		bg.SetActive (true);
		// Index 0 is used throughout to bring a tweened dialog on screen, and the matching
		// handlers send it to index 1 to dismiss it.
		welcomeDialog.MoveToPostion (0,false,0f,new System.Action(PauseHud));
    }

    void ShowWelcome1()
    {
        bg.SetActive (true);
        WarningDialogue.MoveToPostion (0, false, 0f,new System.Action(hud.OnPausePressed));
    }

    void ShowWelcome2()
    {
        bg.SetActive (true);
        WarningFire.MoveToPostion (0, false, 0f,new System.Action(hud.OnPausePressed));
    }

    void PauseHud()
    {
        hud.OnPausePressed ();
    }

    public void OnWelcomeContinuePressed()
    {
        hud.OnResumePressed ();
        welcomeDialog.MoveToPostion (1,false,0f);
        bg.SetActive (false);
        disableAllBtns ();
         // The movement dialog opens 2 s after the welcome dialog is dismissed.
         Invoke ("showMovementDialog", 2);
    }

    public void showMovementDialog ()
    {
        bg.SetActive (true);
        moveDialog.SetActive (true);
        hud.OnPausePressed ();
    }

    public void OnTouchContinuePressed ()
    {
        bg.SetActive (false);
        moveDialog.SetActive (false);
        // Player movement stays locked until the movement dialog is dismissed.
        player.controlScript.isMovementDisabled = false;
        hud.OnResumePressed ();
        Invoke ("showNavigationDialogue", 2);
        // Both fire after the same 2 s delay, so the navigation prompt appears as seeAtEnemy turns
        // the player toward the enemy.
        Invoke ("seeAtEnemy", 2f);
    }

    public void showNavigationDialogue()
    {
        navigationDialogue.SetActive (true);

        CanCHeckFingerUp = true;
        // Each arrow ping-pongs between its current x and 50 units to the left, taking 0.2 s per
        // leg.
        LeanTween.moveX (Arrow1, Arrow1.transform.position.x - 50f, .2f).setLoopPingPong ();
        LeanTween.moveX (Arrow2, Arrow2.transform.position.x - 50f, .2f).setLoopPingPong ();
    }

    public void showZoomDialogue()
    {
        CanCheckZoom = true;
        ZoomDialogue.SetActive (true);
        // Slides the zoom button into view while the zoom gate is armed.
        ZoomButton.MoveToPostion (0, false, 0f);
        LeanTween.moveX (ArrowZoom, ArrowZoom.transform.position.x - 30f, .5f).setLoopPingPong ();
    }

    public void ShowZoomInOutDialogue()
    {
        CanCheckZoomController = true;
        ZoomInOutDialogue.SetActive (true);
        // The zoom-out arrow bobs 5 units down and back, taking 0.5 s per leg.
        LeanTween.moveY (ArrowZoomOut, ArrowZoomOut.transform.position.y - 5f, .5f).setLoopPingPong ();
    }

    public void ShowFireDialogue()
    {
        CanCheckFire = true;
        FireDialogue.SetActive (true);
        Fire2.MoveToPostion (0, false, 0f);
        LeanTween.moveX (ArrowFire, ArrowFire.transform.position.x - 30f, .5f).setLoopPingPong ();
    }

    /// <summary>
    /// Last step of the aiming chain; the game stays paused until onShootAgainPressed runs.
    /// </summary>
    public void ShowFireAgainDialogue()
    {
        ShootAgainDialogue.SetActive (true);
        hud.OnPausePressed ();
    }

    public void onShootAgainPressed()
    {
        hud.onPauseNo ();
        ShootAgainDialogue.SetActive(false);
    }

    public void OnLevel3WarningPressed()
    {
        bg.SetActive (false);
        // Once armed, Update opens the attack dialog for whichever dragon attack flag turns true
        // first.
        CanCheckDive = true;
        Methods.resumeGame();
        WarningDialogue.MoveToPostion (1,false,0f);
        // Records the level 3 tutorial as shown as soon as the warning is acknowledged.
        PreferenceManager.setLevel3TutorialShown ();
    }

    public void OnLevel3AttackPressed()
    {
        Methods.resumeGame();
        AttackDialogue.MoveToPostion (1,false,0f);
    }

    public void OnLevel5WarningPressed()
    {
        bg.SetActive (false);
        CanCheckDive = true;
        Methods.resumeGame();
        WarningFire.MoveToPostion (1,false,0f);
        PreferenceManager.setLevel5TutorialShown ();
    }

    public void OnLevel5AttackPressed()
    {
        Methods.resumeGame();
        AttackFire.MoveToPostion (1,false,0f);
    }

    void seeAtEnemy()
    {
        player.seeAtEnemy ();
    }

	public void spawnEnemiesForTutorial()
	{
		// Starts the airstrike chain. Its delays are 5 s to the airstrike dialog, 8 s from the
		// airstrike press to the refill dialog, 10 s from the refill press to the instructions,
		// and 3 s from OnRojerThat to the completion dialog.
		Invoke ("useAirStrike", 5);		
	}

	public void useAirStrike()
	{
		bg.SetActive (true);
        hud.OnPausePressed();
		airstrikeDialog.SetActive (true);
	}

	public void OnAirstrikeContinuePressed()
	{
		// Makes btnInVul clickable and pulses its scale between 1 and 1.2, taking 0.2 s per leg,
		// while the arrow ping-pongs toward x 145. setUseEstimatedTime runs both tweens on real
		// time rather than scaled time.
		enableCollider (btnInVul, true);
		bg.SetActive (false);
		airstrikeDialog.SetActive (false);
		airstrikeArrow.SetActive (true);
		LeanTween.scale(btnInVul,new Vector3(1.2f,1.2f,1.2f),.2f).setLoopPingPong().setUseEstimatedTime(true);
		LeanTween.moveX (airstrikeArrow, 145f, .2f).setLoopPingPong ().setUseEstimatedTime(true);
	}

	public void OnAirStrikePressed()
	{
        hud.OnResumePressed ();
		airstrikeArrow.SetActive (false);
		Invoke ("showRefillDialog", 8);
		// Disables the button again, restores the scale that a half-finished pulse may have left,
		// and cancels every tween on btnInVul.
		enableCollider (btnInVul, false);
		btnInVul.transform.localScale = Vector3.one;
		LeanTween.cancel (btnInVul);
	}

	public void showRefillDialog()
	{
		bg.SetActive (true);
        hud.OnPausePressed();
		refillDialog.SetActive (true);
		enableCollider (btnPowerUp, true);
	}

	public void OnRefillContinuePressed()
	{
		enableCollider (btnPowerUp, true);
		bg.SetActive (false);
		refillDialog.SetActive (false);
		refillArrow.SetActive (true);
		// Uses the same pulse-and-arrow pattern as the airstrike step, with the arrow heading
		// toward x 225.
		LeanTween.scale(btnPowerUp,new Vector3(1.2f,1.2f,1.2f),.2f).setLoopPingPong().setUseEstimatedTime(true);
		LeanTween.moveX (refillArrow, 225f, .2f).setLoopPingPong ().setUseEstimatedTime(true);
	}

	public void OnRefillPressed()
	{		
		LeanTween.cancel (btnPowerUp);
		btnPowerUp.transform.localScale = Vector3.one;
		enableCollider (btnPowerUp, false);
		hud.OnResumePressed ();
		refillArrow.SetActive (false);
		Invoke ("showInsctructionDialog", 10);
	}

	public void showInsctructionDialog()
	{
		GameObject.FindGameObjectWithTag ("SpawnManager").GetComponent<EnemySpawnManager> ();
		instructionArrow.SetActive (true);
		// The instruction arrow ping-pongs toward x -100 on real time, then the HUD pauses until
		// OnRojerThat.
		LeanTween.moveX (instructionArrow, -100f, .2f).setLoopPingPong ().setUseEstimatedTime(true);
        hud.OnPausePressed();
	}

	public void OnRojerThat()
	{
        hud.OnResumePressed ();
		instructionArrow.SetActive (false);
		Invoke ("showTutorialCompleteDialog", 3);
	}

	public void showTutorialCompleteDialog()
	{
		bg.SetActive (true);
		// The game tutorial is recorded as shown when this dialog opens, before the player
		// dismisses it.
		PreferenceManager.setGameTutorialShown ();
		hud.OnPausePressed ();
		tutorialCompleteDialog.SetActive (true);
	}

	public void onTutorialContinuePressed()
	{
		bg.SetActive (false);
		hud.OnResumePressed();
		tutorialCompleteDialog.SetActive (false);
		// Deactivating the object stops Update polling; enableAllBtns still runs afterwards within
		// this same call.
		this.gameObject.SetActive (false);
		enableAllBtns ();
	}

	void disableAllBtns()
	{
	}

	public void enableAllBtns()
	{
		enableCollider (btnInVul, true);
		enableCollider (btnHealthUp, true);
		enableCollider (btnPowerUp, true);
	}

	/// <summary>
	/// Each button passed here must carry a Collider; otherwise GetComponent returns null and the
	/// assignment throws.
	/// </summary>
	void enableCollider(GameObject btn,bool enable)
	{
		btn.GetComponent<Collider> ().enabled = enable;
	}
}
