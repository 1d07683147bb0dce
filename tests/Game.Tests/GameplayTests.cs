/*
 * Builds a level scene in code and drives it through the HUD's buttons, the simulated mouse and
 * keyboard, and engine frames, then checks the game's static counters, saved preferences and
 * panels. Build wires the HUD, player, camera rig, results panel and enemy handler onto objects
 * that start inactive, then activates them and runs 1.5 seconds. Most tests call
 * hud.OnBeginPressed before shooting or dragging. The fields hold the scene's pieces for the test
 * in progress. The civilians field must be set before Build, because Build reads it when it marks
 * enemies as civilians.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameplayTests : GameTest
{
	HudScript hud;
	MouseLook look;
	PlayerScript player;
	LevelWinFail results;
	Sniper3DEnemyHandler handler;
	EnemyScript[] enemies;
	GameObject killCam;
	/// <summary>
	/// The number of trailing entries in Build's health list that become civilians; it is zero
	/// unless a test sets it before Build.
	/// </summary>
	int civilians;

	/// <summary>
	/// Adds a component at a child path of root, with At creating any children that are missing on
	/// the way.
	/// </summary>
	static T Add<T>(Transform root, params int[] path) where T : Component => At(root, path).gameObject.AddComponent<T>();

	/// <summary>
	/// Returns an inactive object, so the scripts added to it can be wired up before it is
	/// activated.
	/// </summary>
	static GameObject Off(string name)
	{
		var go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// A loose Text object for a script's label field, with no parent.
	/// </summary>
	static Text Label() => new GameObject("label").AddComponent<Text>();

	/// <summary>
	/// A tween with a single position, used where the results panel only needs something to move.
	/// </summary>
	static AnimateTweenUsingPositionArray Mover()
	{
		var m = Make<AnimateTweenUsingPositionArray>("mover");
		m.positionTarget = new[] { Vector3.zero };
		return m;
	}

	/// <summary>
	/// Builds an enemy tagged "enemy" with a 1×2×1 body box and a Rigidbody. Child 0 holds a
	/// DummyScript. Child 1 is a separate collider named "Head", 1.5 units above the enemy's
	/// origin.
	/// </summary>
	static EnemyScript Enemy(Transform parent, Vector3 at, float health, bool civilian = false)
	{
		var go = new GameObject("enemy") { tag = "enemy" };
		go.transform.SetParent(parent, false);
		go.transform.position = at;
		go.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
		go.AddComponent<Rigidbody>();
		go.AddComponent<DamageManager>();
		Add<DummyScript>(go.transform, 0);
		var head = Add<BoxCollider>(go.transform, 1);
		head.name = "Head";
		head.transform.localPosition = new Vector3(0, 1.5f, 0);
		var e = go.AddComponent<EnemyScript>();
		e.MAX_HEALTH = health;
		e.isSoldier = true;
		e.isCivilian = civilian;
		return e;
	}

	// A level scene: the HUD with its panels, the player, the camera with MouseLook, the results
	// panel and an enemy handler. The first enemy's head and the second's body lie on the line of
	// fire, one behind the other; the last `civilians` of them are civilians.
	void Build(params float[] health)
	{
		ServerCallHandler.LoginIMEI(null, delegate { });   // the profile the boot loads
		// Level 6 is the one the win test later finds marked as finished.
		Constants.Selected_Level = 6;
		Constants.MissionTitle = "Harbour"; Constants.Objective = "Stop the deal"; Constants.Target = "Two guards"; Constants.Intel = "Armed";
		// All three gameplay tutorials are marked as done. Only the tutorial test prompts, because
		// it clears the second flag again.
		Sniper3DTutorialPreferenceManager.SetHasBeenThroughGamePlayTutorial(true);
		Sniper3DTutorialPreferenceManager.SetHasBeenThroughGamePlayTutorial2(true);
		Sniper3DTutorialPreferenceManager.SetHasBeenThroughGamePlayTutorial3(true);
		// Kept from the menu: the health pool and the leaderboard.
		Make<HealthManager>();
		Make<LeaderBoardManager>();
		var sounds = Make<SoundManager>();
		// Each public AudioSource field of SoundManager gets its own source on the manager's
		// object.
		foreach (var f in typeof(SoundManager).GetFields().Where(f => f.FieldType == typeof(AudioSource)))
			f.SetValue(sounds, sounds.gameObject.AddComponent<AudioSource>());
		Frames(1);
		HealthManager.SetHealthValues(100f, 100f, 60f);

		var tutorial = Off("Tutorial").AddComponent<Sniper3DGameplayTutorialManager>();
		// Adds a Text at child path i, then 1 or 0, then 0, 0. For example, i = 1 gives the path
		// 1,1,0,0 and i = 6 gives 6,0,0,0.
		foreach (int i in new[] { 1, 6, 4, 2, 3 }) Add<Text>(tutorial.transform, i, i == 1 || i == 4 ? 1 : 0, 0, 0);
		tutorial.gameObject.SetActive(true);
		Make<TutorialActivator>();

		var hudGo = Off("Hud");
		hudGo.tag = "Hud";
		// The HUD's labels are placed at their child paths before HudScript is added, while the
		// object is still inactive.
		HudLabels(hudGo.transform);
		hud = hudGo.AddComponent<HudScript>();
		player = Make<PlayerScript>("Player");
		player.tag = "Player";
		hud.player = player;
		hud.beginScreen = new GameObject("Begin");
		hud.missionTitle = Label(); hud.Objective = Label(); hud.Target = Label(); hud.Intel = Label(); hud.WinMsg = Label(); hud.FailMsg = Label();
		hud.failReasonText = Label();
		hud.TargetImage = Make<Image>();
		hud.ZombieSprites = new[] { new Sprite() };
		hud.hitSprite = Make<Image>();
		hud.hudItems = Off("HudItems"); hud.gameItems = Off("GameItems");
		hud.aim = new GameObject("Aim"); hud.zoomScope = Off("Scope"); hud.pausePanel = Off("Pause");
		hud.CivilianWarning = Off("Warning"); hud.headShot = Off("HeadShot");
		hud.MissionDetailsDialog = new GameObject("Details").transform;
		hud._squadButtons = new RectTransform[0];
		hud.slowMotionManager = Make<SlowMotionManager>();
		hud.slowMotionManager.BreatherBar = Make<Image>();

		var resultsGo = Off("Results");
		// The results panel's labels sit at the same child paths that EndLevel in the base class
		// uses.
		Add<Text>(resultsGo.transform, 0, 7); Add<Text>(resultsGo.transform, 0, 4);
		for (int i = 1; i <= 3; i++) Add<Text>(resultsGo.transform, 0, 5, i, 0);
		Add<Text>(resultsGo.transform, 0, 5, 4, 0, 0);
		results = resultsGo.AddComponent<LevelWinFail>();
		results.MainScreen = Mover(); results.BottomArea = Mover();
		results.TimeBonusCash = Mover(); results.AccuracyCash = Mover(); results.HeadShotCash = Mover(); results.MissionCash = Mover();
		results.bgscreenWin = Off("BgWin"); results.bgscreenFail = Off("BgFail");
		results.CashReward = Label(); results.TimeBonusText = Label(); results.AccuracyText = Label(); results.HeadShots = Label();
		results.TotalReward = Label(); results.TotalRewardGems = Label();
		results.WinTitle = Off("Win"); results.LoseTitle = Off("Lose"); results.MenuButton = Off("Menu"); results.rewardedADBtn = Off("Ad");
		// The results panel shares the HUD's item objects rather than getting its own.
		results.HudItems = hud.hudItems; results.GameItems = hud.gameItems;
		results.WinContextComponents = new Transform[0]; results.FailContextComponents = new Transform[0];
		hud.levelFailComplete = results;

		// The camera: MouseLook with its drag, the sniper rig, the guns and the kill cam.
		var camGo = Off("Camera");
		camGo.tag = "MainCamera";
		camGo.transform.SetParent(player.transform, false);
		camGo.AddComponent<Camera>();
		camGo.AddComponent<CameraFade>();
		camGo.AddComponent<FPSController>();
		var drag = camGo.AddComponent<DragRecognizer>();
		camGo.AddComponent<FingerDownDetector>();
		look = camGo.AddComponent<MouseLook>();
		look.drag = drag;
		// Camera child 0 holds the sniper Animator with a SkinnedMeshRenderer below it. Child 1
		// holds a DummyScript one level down. Child 2 is the cannon emit point with its shell.
		look._SniperAnimator = Add<Animator>(camGo.transform, 0);
		Add<SkinnedMeshRenderer>(camGo.transform, 0, 0);
		Add<DummyScript>(camGo.transform, 1, 0);
		Add<Sniper3DCannonEmitPoint>(camGo.transform, 2).BulletShell = new GameObject("Shell").transform;
		look.Guns = new GameObject("Guns");
		// Twelve gun sections and 29 gun sounds.
		look.GunsSection = Enumerable.Range(0, 12).Select(i => new GameObject("gun" + i)).ToArray();
		look.gunSounds = Enumerable.Range(0, 29).Select(i => Make<AudioSource>("sound" + i)).ToArray();
		look.bulletCastPoint = camGo.transform;
		look.shellTransform = camGo.transform;
		look.gunCapacity = Label(); look.gunBullets = Label();
		look.beginScreen = hud.beginScreen;
		look.CameraParent = new GameObject("CameraParent");
		look.SloMoSound = Make<AudioSource>(); look.BulletHitSound = Make<AudioSource>();
		look.stickmanModel = Off("Stickman");
		look.killshotShell = new GameObject("KillShell");
		look.killshotShell.AddComponent<MeshRenderer>();
		killCam = new GameObject("KillCam");
		look.KillShotCamera = killCam.AddComponent<Animation>();
		Add<CameraShake>(killCam.transform, 0).enabled = false;
		look.killShotBullet = Off("KillBullet");
		// The kill-shot bullet's first child is named "Fire Burst". The KillShotManager test sets
		// up its bullet the same way.
		At(look.killShotBullet.transform, 0).name = "Fire Burst";
		// The pool's prefabs are inactive objects, and the pool is activated only after all three
		// are assigned.
		var pool = Off("Pool").AddComponent<PoolHandler>();
		pool.bslpatPrefab = Off("Splat").AddComponent<BloodSplatScript>();
		pool.bulletPrefab = Off("Bullet").AddComponent<DestroyBullet>();
		pool.fireEffectPrefab = Off("Fire").AddComponent<FireEffectParticleScript>();
		pool.gameObject.SetActive(true);

		handler = Off("Enemies").AddComponent<Sniper3DEnemyHandler>();
		handler.player = player;
		// Civilians are taken from the end of the list. For example, Build(Damage, 1000) with
		// civilians = 1 gives totalEnemies = 1, and only enemy 1 gets isCivilian.
		handler.totalEnemies = health.Length - civilians;
		// Enemy i stands at z = 20 + 20i. Enemy 0 is lowered 1.5 units, so its head sits at y 0,
		// the height of every other enemy's body centre. For example, enemy 0's head is at
		// (0,0,20) and enemy 1's body is at (0,0,40), spanning y −1 to 1.
		enemies = health.Select((h, i) => Enemy(handler.transform, new Vector3(0, i == 0 ? -1.5f : 0, 20 + 20 * i), h, i >= handler.totalEnemies)).ToArray();

		// The HUD, camera and enemies are activated only after all their fields are set. The 1.5
		// seconds that follow let the briefing start before the test acts.
		hudGo.SetActive(true);
		camGo.SetActive(true);
		handler.gameObject.SetActive(true);
		RunFor(1.5f);
	}

	// The rifle and the pistol in the player's hand, as slow motion and the gun switch use them.
	GunHanddle Hand()
	{
		// GunHanddle is added to the camera object. Each of its two WeaponLauncher guns gets an
		// Animator.
		var hand = look.gameObject.AddComponent<GunHanddle>();
		hand.Guns = new[] { Make<WeaponLauncher>("rifle"), Make<WeaponLauncher>("pistol") };
		foreach (var g in hand.Guns) g.gameObject.AddComponent<Animator>();
		return hand;
	}

	/// <summary>
	/// The selected gun's damage. getSelectedGun counts from 1, so it is shifted to index the gun
	/// list.
	/// </summary>
	float Damage => LoadGunData.Instance.GunDataList[PreferenceManager.getSelectedGun() - 1].GunDamage;

	// Fires one shot through the HUD's button and waits out the gun's rate of fire.
	void Fire()
	{
		hud.Shoot();
		RunFor(1.5f);
	}

	// A drag by real input: the finger goes down mid-screen, moves by (dx, dy) each frame, lifts.
	static void Drag(float dx, float dy, int frames)
	{
		// The finger starts at (640, 360). For example, Drag(0, 40, 60) ends 2400 pixels higher,
		// one step of 40 per frame.
		Input.HostMousePosition = new Vector3(640, 360, 0);
		Input.HostSetMouseButton(0, true);
		for (int i = 1; i <= frames; i++) { Input.HostMousePosition = new Vector3(640 + dx * i, 360 + dy * i, 0); Frames(1); }
		// The release gets its own frame, so the next drag starts from a fresh touch.
		Input.HostSetMouseButton(0, false);
		Frames(1);
	}

	[Fact]
	public void ANewDragContinuesFromTheRaisedPitch()
	{
		Build();
		hud.OnBeginPressed();
		Drag(0, 40, 60);
		float up = look.transform.localEulerAngles.x;
		// A local pitch between 300 and 350 degrees means the camera is tilted up, between 10 and
		// 60 degrees.
		Assert.InRange(up, 300f, 350f);
		// A small drag down turns on from there, not from the lower limit.
		Drag(0, -2, 10);
		// A short downward drag may only raise the angle a little from where the first drag left
		// it, which is at most 2 degrees.
		Assert.InRange(look.transform.localEulerAngles.x, up, up + 2f);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void BriefingShowsTheMissionAndBeginStartsIt()
	{
		Build(100, 100);
		Assert.Equal("Harbour", hud.missionTitle.text);
		Assert.Equal(new[] { "Two guards", "Armed" }, new[] { hud.Target.text, hud.Intel.text });
		// The objective is typed out over time and must reach four characters within 5 seconds.
		Assert.True(RunUntil(() => hud.Objective.text.Length == 4, 5f));

		hud.OnBeginPressed();
		Frames(2);
		Assert.True(Constants.BeginPressed);
		Assert.False(hud.beginScreen.activeSelf);
		Assert.True(hud.hudItems.activeSelf && hud.gameItems.activeSelf);
		// Typing stops at Begin, and the mission's clock starts there.
		RunFor(1f);
		Assert.Equal(4, hud.Objective.text.Length);
		GameManager.Instance.setMissionEndTime();
		// The mission time runs from Begin, so about 1 second passes between Begin and
		// setMissionEndTime.
		Assert.InRange(GameManager.Instance.getMissionCompleteTime(), 0.9f, 1.2f);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void AHeadshotAndABodyShotWinTheMissionThroughTheKillCam()
	{
		Build(Damage, Damage);
		hud.OnBeginPressed();
		int cash = ServerPreference.GetCash();
		// The first shot hits enemy 0's head. It counts one headshot and leaves one unit. It also
		// disables enemy 0's collider, so the second shot reaches enemy 1's body.
		Fire();
		Assert.Equal(1, Constants.HeadShots);
		Assert.Equal(1, LMC.g_enemyUnitsRemaining);
		Assert.False(enemies[0].GetComponent<Collider>().enabled);
		// Only two frames are run here, so the kill cam is checked while the slow motion is still
		// running.
		hud.Shoot();
		Frames(2);
		// The last kill plays the plain kill cam in slow motion.
		Assert.Equal(0, LMC.g_enemyUnitsRemaining);
		Assert.True(Constants.KillShotActive && look.killShotBullet.activeSelf);
		Assert.True(killCam.GetComponent<Animation>().IsPlaying("KillshotCamera"));
		Assert.Equal(0.2f, Time.timeScale);
		Assert.True(RunUntil(() => results.gameObject.activeSelf, 20f));
		Assert.True(RunUntil(() => results.bgscreenWin.activeSelf, 10f));
		RunFor(10f);
		Assert.True(results.WinTitle.activeSelf);
		Assert.Equal("1", results.HeadShots.text);
		Assert.Equal("10", results.AccuracyText.text);
		// The win pays the time bonus plus an accuracy reward of 10. The saved cash must rise by
		// exactly that total.
		int total = int.Parse(results.TimeBonusText.text) + 10;
		Assert.Equal(total.ToString(), results.TotalReward.text);
		Assert.True(results.TimeBonusCash.gameObject.activeSelf && results.AccuracyCash.gameObject.activeSelf);
		Assert.Equal(cash + total, ServerPreference.GetCash());
		Assert.True(PreferenceManager.GetHasFinishedLevel(6));
		Assert.Equal(2, GameManager.Instance.getBulletsFired());
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void TheKillShotManagerKillsTheLastEnemyWithoutAPrisonerBehaviour()
	{
		// The last enemy stands square in the line of fire: a soldier with its agent and animator,
		// no PrisonerBehaviour.
		Build(1000);
		GunHanddle hand = Hand();
		EnemyScript last = enemies[0];
		// The single enemy is moved level with the camera, so its body is square in the line of
		// fire.
		last.transform.position = new Vector3(0, 0, 20);
		last.gameObject.AddComponent<UnityEngine.AI.NavMeshAgent>();
		Animator anim = last.gameObject.AddComponent<Animator>();
		var kill = look.gameObject.AddComponent<KillShotManager>();
		kill.killShotBullet = Off("Bullet");
		At(kill.killShotBullet.transform, 0).name = "Fire Burst";
		kill.bulletModel = new GameObject("BulletModel");
		kill.killShotCamera = new GameObject("Cam").AddComponent<Animation>();
		kill.GunViewCam = Make<Camera>(); kill.PlayerCam = Make<Camera>();
		kill.EmitPoints = new[] { new GameObject("Emit") };
		var tutorial = Object.FindObjectOfType<Sniper3DGameplayTutorialManager>();   // the prompts it hides
		Fill(tutorial);
		tutorial.szs = Make<ScopeZoomScript>();
		tutorial.BreatherHighlight.SetParent(new GameObject("Breather").transform);
		hud.OnBeginPressed();
		Frames(1);
		// The current gun exists only after a frame has run, so its Animation and its empty sound
		// list are added after the frame.
		hand.CurrentGun.gameObject.AddComponent<Animation>();   // the gun fires the kill shot's bullet
		hand.CurrentGun.SoundGun = new AudioClip[0];
		player.gameObject.AddComponent<MouseLooking>();

		kill.playKillShot();
		// The kill shot freezes the enemy's animator at once. One second after the enemy dies, the
		// animator's speed and the time scale are both back at 1.
		Assert.Equal(0f, anim.speed);
		Assert.True(Constants.KillShotActive && kill.killShotBullet.activeSelf);
		Assert.True(RunUntil(() => LMC.g_enemyUnitsRemaining == 0, 20f));
		Assert.True(last.GetComponent<DamageManager>().hp <= 0);
		RunFor(1f);
		Assert.Equal(1f, anim.speed);
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void ABossKillCompletesTheBossLevelAndItsProgress()
	{
		// The level type is set before Build, so the boss path is used when the mission is booked.
		LevelInfoManager.Instance.SelectedLevelType = LevelInfoManager.LevelType.Boss;
		Build(Damage);
		hud.OnBeginPressed();
		Fire();
		Assert.True(RunUntil(() => results.bgscreenWin.activeSelf, 30f));
		Assert.Equal(1, LevelInfoManager.Instance.PrevBossMissionStatus);
		// After the first boss win, the previous status is 1, boss level 2 is unlocked, and one
		// boss level is counted as completed.
		Assert.Equal(2, LevelInfoManager.Instance.UnlockedBossLevel);
		Assert.Equal(1, LevelInfoManager.Instance.BossLevelsCompleted);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void ADragTurnsTheCameraAndTheZoomOpensTheScopeAtTheGunsZoom()
	{
		Build();
		hud.OnBeginPressed();
		Input.HostMousePosition = new Vector3(640, 360, 0);
		Input.HostSetMouseButton(0, true);
		// Each frame moves the finger 10 pixels right and 40 pixels up, so the drag turns the yaw
		// right and pitches the camera up.
		for (int i = 1; i <= 60; i++) { Input.HostMousePosition = new Vector3(640 + 10 * i, 360 + 40 * i, 0); Frames(1); }
		Assert.True(GameManager.Instance.GetDragAxis().x > 0);
		Assert.True(look.transform.localEulerAngles.y > 1f);
		// The pitch stays within maximumY (60 degrees up).
		Assert.InRange(look.transform.localEulerAngles.x, 299.9f, 359f);
		Input.HostSetMouseButton(0, false);
		Frames(1);

		hud.Zoom();
		RunFor(5f);
		Assert.True(Constants.isZoomed && look.isZoomed && hud.zoomScope.activeSelf);
		// While scoped, the guns are lowered to y −40.
		Assert.Equal(-40f, look.Guns.transform.localPosition.y);
		float zoom = LoadGunData.Instance.GunDataList[PreferenceManager.getSelectedGun() - 1].GunZoom;
		// The field of view runs from 40/zoom at zoomLevel 0 up to 40 at zoomLevel 1. For example,
		// with zoom 4 and zoomLevel 0.5 it is 10 + 30 × 0.5 = 25.
		Assert.Equal(40f / zoom + (40f - 40f / zoom) * look.zoomLevel, look.GetComponent<Camera>().fieldOfView, 1);
		// Held, the zoom handle takes the drag instead of the camera.
		look.scopeSlider = Make<ScopeZoomScript>();
		look.scopeSlider.look = look;
		Vector3 turned = look.transform.localEulerAngles;
		// While the zoom handle is held, the same upward drag moves the slider instead of the
		// camera, so the camera's angles must stay exactly the same.
		hud.OnZoomDown();
		Input.HostSetMouseButton(0, true);
		for (int i = 1; i <= 60; i++) { Input.HostMousePosition = new Vector3(640, 360 + 40 * i, 0); Frames(1); }
		Input.HostSetMouseButton(0, false);
		hud.OnZoomUp();
		Assert.Equal(turned, look.transform.localEulerAngles);
		Assert.InRange(look.zoomLevel, 0.2f, 0.9f);
		// The zoom level is taken from the slider's height. For example, a slider at y 30 gives 1
		// − 30/60 = 0.5.
		Assert.Equal(1f - look.scopeSlider.transform.localPosition.y / 60f, look.zoomLevel, 3);
		Assert.True(Constants.ZoomControllerPressed && !look.isZoomSlider);
		hud.Zoom();
		Frames(1);
		Assert.False(look.isZoomed || hud.zoomScope.activeSelf);
		// Leaving the scope restores a 60-degree view and puts the guns back at y 0.
		Assert.Equal(60f, look.GetComponent<Camera>().fieldOfView);
		Assert.Equal(0f, look.Guns.transform.localPosition.y);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void FiringAnEmptyClipReloadsInsteadOfFiring()
	{
		Build();
		hud.OnBeginPressed();
		int clip = LoadGunData.Instance.GunDataList[PreferenceManager.getSelectedGun() - 1].GunClipSize;
		for (int i = 0; i < clip; i++) Fire();
		Assert.Equal("0", look.gunBullets.text);
		// Firing with the clip empty adds no bullet to the count and starts a reload instead.
		Fire();
		Assert.Equal(clip, GameManager.Instance.getBulletsFired());
		RunFor(1f);
		Assert.Equal(0, Constants.Bullet_Fired);
		// One second later, the per-clip counter is back at 0 and the label shows a full clip.
		Assert.Equal(clip.ToString(), look.gunBullets.text);
		Fire();
		Assert.Equal(clip + 1, GameManager.Instance.getBulletsFired());
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void PauseStopsTheGameAndResumeBringsItBack()
	{
		Build(1000);
		var state = Make<GameState>();
		// Cancels the GameState's pending invoked calls, so none of them run during this test.
		state.CancelInvoke();
		hud.OnBeginPressed();
		RunFor(4f);
		look.SloMoSound.volume = 0.8f;
		// Pressing P for one frame, then releasing it, pauses the game.
		Input.HostSetKey(KeyCode.P, true); Frames(1); Input.HostSetKey(KeyCode.P, false); Frames(1);
		Assert.True(Methods.isPaused() && hud.pausePanel.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		// Pausing mutes the slow-motion sound. Resuming restores the volume it had, 0.8.
		Assert.Equal(0f, look.SloMoSound.volume);
		hud.Shoot();
		Frames(2);
		// A shot fired while paused is not counted.
		Assert.Equal(0, GameManager.Instance.getBulletsFired());
		hud.onPauseNo();
		Assert.False(Methods.isPaused() || hud.pausePanel.activeSelf);
		Assert.Equal(0.8f, look.SloMoSound.volume);
		Assert.Equal(1f, Time.timeScale);
		Fire();
		Assert.Equal(1, GameManager.Instance.getBulletsFired());
		// A pause through OnPausePressed resumes as well; Yes quits to the menu.
		hud.OnPausePressed();
		hud.onPauseNo();
		hud.onPause();
		// Answering Yes goes to the loading scene, with the menu as its target.
		hud.onPauseYes();
		Frames(1);
		Assert.Equal("LoadingScene", SceneManager.GetActiveScene().name);
		Assert.Equal("Menu", SwitchScreenScript.Target);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void AMissionQuitThroughPauseLeavesNoCountersToTheNext()
	{
		Build(1000);
		hud.OnBeginPressed();
		Fire();
		Assert.Equal(1, Constants.HeadShots);
		hud.onPause();
		// The mission is left through pause with one headshot already counted.
		hud.onPauseYes();
		Frames(1);
		// The next mission: a headshot and a body shot.
		Build(Damage, Damage);
		int gold = ServerPreference.GetGold();
		hud.OnBeginPressed();
		Fire();
		Fire();
		Assert.True(RunUntil(() => results.bgscreenWin.activeSelf, 30f));
		RunFor(10f);
		// The second mission shows only its own headshot, and gold rises by exactly one. So the
		// quit mission's counters are not carried over.
		Assert.Equal("1", results.HeadShots.text);
		Assert.Equal(gold + 1, ServerPreference.GetGold());
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void PauseInATutorialLevelBringsItsPromptBackAndTheKillShotRuns()
	{
		Build(Damage);
		// Level 2 with its zoom tutorial not yet done; the prompts lie under the tutorial manager.
		var tutorial = Object.FindObjectOfType<Sniper3DGameplayTutorialManager>();
		Fill(tutorial);
		tutorial.szs = Make<ScopeZoomScript>();
		tutorial.BreatherHighlight.SetParent(new GameObject("Breather").transform);
		// The level number and the cleared tutorial flag are set after Build, so the zoom tutorial
		// runs when Begin is pressed.
		Constants.Selected_Level = Sniper3DGameplayTutorialManager.ZoomInShootTutorialNum;
		Sniper3DTutorialPreferenceManager.SetHasBeenThroughGamePlayTutorial2(false);
		hud.OnBeginPressed();
		GameObject prompt = tutorial.ZoomButton.gameObject;
		Assert.True(prompt.activeInHierarchy);
		hud.onPause();
		// Pausing hides the prompt and resuming shows it again.
		Assert.False(prompt.activeInHierarchy);
		hud.onPauseNo();
		Assert.True(prompt.activeInHierarchy);
		// The kill shot hides the tutorial's prompts and plays the kill cam.
		hud.Shoot();
		Frames(2);
		// The single enemy has Damage health, so one shot is the last kill. That kill hides the
		// prompt and starts the plain kill cam.
		Assert.False(prompt.activeSelf);
		Assert.True(killCam.GetComponent<Animation>().IsPlaying("KillshotCamera"));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void SlowMotionRunsOnItsMeterAndTheSwitchTakesTheNextGun()
	{
		Build();
		var hand = Hand();
		hud.OnBeginPressed();
		Frames(1);
		hud.OnSloMoPressed();
		// Slow motion runs the game at a time scale of 0.1. After 5 seconds the breather bar is
		// roughly half full.
		Assert.Equal(0.1f, Time.timeScale);
		RunFor(5f);
		Assert.InRange(hud.slowMotionManager.BreatherBar.fillAmount, 0.3f, 0.7f);
		hud.OnSloMoPressed();
		RunFor(6f);
		Assert.Equal(1f, Time.timeScale);
		// Blocked until the meter has refilled.
		hud.OnSloMoPressed();
		Assert.Equal(1f, Time.timeScale);
		RunFor(11f);
		hud.OnSloMoPressed();
		Assert.Equal(0.1f, Time.timeScale);

		// The switch moves to the pistol and deactivates the rifle. A second switch wraps back to
		// the rifle.
		hud.SwitchGun();
		Assert.Same(hand.Guns[1], hand.CurrentGun);
		Assert.False(hand.Guns[0].gameObject.activeSelf);
		hud.SwitchGun();
		Assert.Same(hand.Guns[0], hand.CurrentGun);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void SlowMotionTurnsZoomsAndFiresTheGunAtItsScaleUntilItEnds()
	{
		Build();
		Hand();
		hud.OnBeginPressed();
		Drag(4, 0, 30);
		float normal = look.transform.localEulerAngles.y;
		// In slow motion the aim runs at SloMoScale 15 against the time scale of 0.1: the same drag
		// turns further, the scope opens within half a second and the gun fires again within one.
		hud.OnSloMoPressed();
		Drag(4, 0, 30);
		// The same drag in slow motion must turn further than the first drag did in normal time.
		Assert.True(look.transform.localEulerAngles.y - normal > normal);
		hud.Zoom();
		RunFor(0.5f);
		Assert.True(look.isZoomed && hud.zoomScope.activeSelf);
		RunFor(1f);
		Assert.True(look.GetComponent<Camera>().fieldOfView < 20f);
		hud.Shoot();
		RunFor(1f);
		// Two shots one second apart both count in slow motion.
		hud.Shoot();
		Frames(1);
		Assert.Equal(2, GameManager.Instance.getBulletsFired());
		// The meter empties after about 10 seconds and everything returns to normal speed.
		RunFor(10f);
		Assert.Equal(1f, look.SloMoScale);
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void ThePlayersDeathShowsTheFailPanelAndCountsTheFailureOnce()
	{
		Build(1000, 1000);
		int gold = ServerPreference.GetGold();
		hud.OnBeginPressed();
		Fire();                                                          // a headshot, then the player falls
		Assert.Equal(1, Constants.HeadShots);
		Assert.False(player.isPlayerDead());
		Assert.Equal(player.MaxHealth, player.getHealth());
		// Two hits of 60 are needed to kill the player. So the test relies on MaxHealth being
		// above 60 and no more than 120.
		player.setDamage(60);
		Assert.False(player.isPlayerDead());
		player.setDamage(60);
		Assert.True(player.isPlayerDead() && LMC.gameplayOver);
		Assert.True(RunUntil(() => results.bgscreenFail.activeSelf, 5f));
		Assert.True(results.LoseTitle.activeSelf && !results.WinTitle.activeSelf);
		Assert.Equal("0", results.TotalReward.text);
		// The lost mission's headshot earns no gold, as its panel shows.
		Assert.Equal(gold, ServerPreference.GetGold());
		// The failure is counted exactly once, even though the fail panel goes on running.
		Assert.Equal(1, SmartDiscountManager.Instance.LevelFailedTimes);
		Assert.False(PreferenceManager.GetHasFinishedLevel(6));
		results.OnNext();
		Frames(1);
		Assert.Equal("LoadingScene", SceneManager.GetActiveScene().name);
		Assert.Equal("Menu", SwitchScreenScript.Target);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void TheSavedLevelsPlanCountsEverySpawnAndItsCashPaysEachKillAtItsTypesHealth()
	{
		// Level 1 from the saved progress: the total is every unit the spawn draw hands out, a squad
		// counting its members.
		PreferenceManager.setLevelNumber(1);
		var level = new LevelManager();
		int units = 0;
		// The draw ends when it returns 0. A return of −1 stands for a squad, which counts as the
		// number of members in getEnemySquad.
		for (int id; (id = level.generateEnemySpawnId()) != 0; )
			units += id == -1 ? level.getEnemySquad().Length : 1;
		Assert.Equal(units, level.getCurrentLevelTotalEnemies());
		// At level 16 ten soldiers pay on the soldier's health (11.7 each), a tank on the tank's
		// (111.6), times 0.5 to 0.7.
		PreferenceManager.setLevelNumber(16);
		level = new LevelManager();
		Constants.kill_count_soldier = 10;
		// Ten soldiers at 11.7 each give 117, and 117 × 0.5 to 0.7 is 58.5 to 81.9. The range is
		// widened to 58–83.
		Assert.InRange(level.calculateStageCompletionCash(), 58, 83);
		Constants.kill_count_soldier = 0;
		Constants.kill_count_tank = 1;
		// One tank at 111.6 gives 55.8 to 78.12, and the range is widened to 55–79.
		Assert.InRange(level.calculateStageCompletionCash(), 55, 79);
	}

	[Fact]
	public void AHeadshotDealsDoubleDamageAndTheSpaceKeyFiresForEveryListener()
	{
		Build(1000, 1000);
		int fired = 0;
		// PlayerFire is a static event. The base class's static reset clears this handler before
		// the next test.
		HudScript.PlayerFire += () => fired++;
		hud.OnBeginPressed();
		Input.HostSetKey(KeyCode.Space, true); Frames(1); Input.HostSetKey(KeyCode.Space, false); Frames(1);
		Assert.Equal(1, fired);
		// Enemy 0 survives the hit, so the shot stops at its head. It takes double damage there,
		// and enemy 1 behind it is untouched.
		Assert.Equal(1000 - 2 * Damage, enemies[0].currentHealth);
		Assert.Equal(1, Constants.HeadShots);
		Assert.Equal(1000f, enemies[1].currentHealth);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void TheLastKillWhileScopedPlaysTheZoomedKillCam()
	{
		Build(Damage);
		hud.OnBeginPressed();
		hud.Zoom();
		RunFor(1f);
		hud.Shoot();
		Frames(2);
		// A last kill made while scoped plays the zoomed kill-cam clip, not the plain one.
		Assert.True(killCam.GetComponent<Animation>().IsPlaying("ZoomedKillshotCamera"));
		Assert.True(RunUntil(() => results.gameObject.activeSelf, 20f));
		Assert.True(results.WinTitle.activeSelf);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void TheTimeLimitFailsTheMissionOnceWithItsReason()
	{
		Build(1000);
		// A 5-second limit with 6 seconds run fails the mission and shows the handler's message as
		// the reason.
		handler.isTimed = true;
		handler.levelDuration = 5f;
		handler.FailureMessage = "Out of time";
		hud.OnBeginPressed();
		RunFor(6f);
		Assert.True(player.isPlayerDead());
		Assert.Equal("Out of time", hud.failReasonText.text);
		Assert.True(RunUntil(() => results.bgscreenFail.activeSelf, 5f));
		Assert.Equal(1, SmartDiscountManager.Instance.LevelFailedTimes);
		// Retry spends energy and reloads this scene through the loading scene.
		Make<EnergyManager>();
		Frames(1);
		EnergyManager.SetEnergyValues(100f, 100f, 60f);
		string scene = SceneManager.GetActiveScene().name;
		results.OnRetry();
		Frames(1);
		Assert.Equal("LoadingScene", SceneManager.GetActiveScene().name);
		Assert.Equal(scene, SwitchScreenScript.Target);
		// Retrying spends 10 of the 100 energy and reloads the current scene through the loading
		// scene.
		Assert.Equal(90f, EnergyManager.EnergyValue, 3);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void ACivilianShotByThePlayerFailsTheMission()
	{
		civilians = 1;
		// With civilians = 1 and a single enemy, totalEnemies is 0 and the only enemy is a
		// civilian. The shot kills it.
		Build(Damage);
		hud.OnBeginPressed();
		Fire();
		Assert.Equal("You killed a Civillian", hud.failReasonText.text);
		Assert.True(RunUntil(() => results.bgscreenFail.activeSelf, 5f));
		Assert.Equal(1, SmartDiscountManager.Instance.LevelFailedTimes);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void ACivilianDyingAfterTheWinLeavesThePlayerAlive()
	{
		civilians = 1;
		Build(Damage, 1000);
		hud.OnBeginPressed();
		Fire();
		// Killing the single soldier ends the gameplay. The civilian, enemy 1, is then killed
		// directly, after the win.
		Assert.True(LMC.gameplayOver);
		enemies[1].setDamage(1000, Vector3.zero);
		Assert.True(RunUntil(() => results.gameObject.activeSelf, 20f));
		// A civilian dying after the game is over does not kill the player, and the panel still
		// shows the win.
		Assert.False(player.isPlayerDead());
		Assert.True(results.WinTitle.activeSelf);
		Assert.Empty(EngineHost.Exceptions);
	}
}
