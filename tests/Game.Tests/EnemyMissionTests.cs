/*
 * Builds enemy missions from plain GameObjects inside the engine host, starts them by setting
 * Constants.BeginPressed, advances time with Frames, RunFor or RunUntil, and asserts on static
 * game state such as LMC.g_enemyUnitsRemaining, LMC.gameplayOver, HealthManager.HealthValue and
 * the HUD's fail text. Target missions pair a Sniper3DEnemyHandler with PrisonerBehaviour
 * characters. Wave missions feed an EnemySpawnManager from LMC.currentLevelData and start it
 * through a LevelSwitchHandler. Level must run first in every test, because the helpers and
 * assertions read the player and hud fields it sets.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class EnemyMissionTests : GameTest
{
	PlayerScript player;
	HudScript hud;

	// The player (tag "Player", full health), a HUD tagged "Hud" whose screens are not built (its
	// own Update is off) and the camera's MouseLook, idle.
	void Level()
	{
		// The won target test later expects PreferenceManager.getLevelNumber to return this 3.
		// IsFirstBulletFired starts true so enemies may fire at once; the early-level test turns
		// it off to see them hold fire.
		Constants.Selected_Level = 3;
		Constants.IsFirstBulletFired = true;
		player = Make<PlayerScript>("Player");
		player.tag = "Player";
		player.gameObject.AddComponent<HealthManager>();
		player.controlScript = Disabled<MouseLook>("Camera");
		// The HUD is created disabled so its fields can be filled before it becomes active again
		// at the end of this block. The hit sprite starts hidden so a later hit can be detected by
		// its activeSelf turning true.
		hud = Disabled<HudScript>("Hud");
		hud.tag = "Hud";
		hud.hitSprite = Make<Image>("Hit");
		hud.hitSprite.gameObject.SetActive(false);
		hud.failReasonText = Make<Text>("FailReason");
		hud.gameObject.SetActive(true);
		// One frame passes after activation, and only then is health set to full.
		Frames(1);
		HealthManager.SetHealthValues(100, 100, 60);
	}

	/// <summary>
	/// SetParent with false keeps the local values and the world position is set afterwards, so pos
	/// is always a world position whatever the parent. A null parent leaves the object at the scene
	/// root.
	/// </summary>
	static Transform At(string name, Vector3 pos, Transform parent = null)
	{
		Transform t = new GameObject(name).transform;
		t.SetParent(parent, false);
		t.position = pos;
		return t;
	}

	/// <summary>
	/// Raises HudScript's static player-fire event. In these tests this is what makes targets
	/// react: a panics, the civilian runs for its panic point and b starts shooting.
	/// </summary>
	static void RaisePlayerFire() => HudScript.PlayerFire();

	// ---- Target missions ----

	// A character walking Point children of a route, with its health in DamageManager. The engine
	// plays no root motion, so the host leaves its Animator off and the agent keeps its own speed.
	PrisonerBehaviour Character(Sniper3DEnemyHandler handler, string name, Vector3 pos, bool civilian, params Vector3[] route)
	{
		// Each route point waits 1 s, the agent moves at 4 units a second, and the panic point
		// lies 30 units toward -z. For example, Target1 at (0,0,50) flees to (0,0,20).
		var go = new GameObject(name);
		go.transform.SetParent(handler.transform, false);
		go.transform.position = pos;
		go.AddComponent<DamageManager>().isCivilian = civilian;
		go.AddComponent<NavMeshAgent>().speed = 4;
		go.AddComponent<CapsuleCollider>();
		Make<Animator>("Model", go.transform).enabled = false;
		var pb = go.AddComponent<PrisonerBehaviour>();
		pb.TargetGO = new GameObject(name + "Route");
		for (int i = 0; i < route.Length; i++)
			At("P" + i, route[i], pb.TargetGO.transform).gameObject.AddComponent<Point>().stayTime = 1;
		pb.PanicPoint = At(name + "Panic", pos + new Vector3(0, 0, -30)).gameObject.AddComponent<Point>();
		return pb;
	}

	/// <summary>
	/// Target1 walks to (10,0,50) and back, Target2 can shoot from (20,0,45), and the civilian is
	/// flagged in its DamageManager. The targets argument only sets handler.totalEnemies, so
	/// passing 3 leaves room for a third character added by the caller. Two frames pass before
	/// BeginPressed, so the characters start in the pre-begin state.
	/// </summary>
	Sniper3DEnemyHandler TargetMission(out PrisonerBehaviour a, out PrisonerBehaviour b, out PrisonerBehaviour civilian, int targets = 2)
	{
		Level();
		var handler = Make<Sniper3DEnemyHandler>("Enemies");
		handler.player = player;
		handler.totalEnemies = targets;
		handler.FailureMessage = "Time is up";
		a = Character(handler, "Target1", new Vector3(0, 0, 50), false, new Vector3(10, 0, 50), new Vector3(0, 0, 50));
		b = Character(handler, "Target2", new Vector3(20, 0, 50), false, new Vector3(20, 0, 40));
		b.canShoot = true;
		b.ShootPoint = At("ShootPoint", new Vector3(20, 0, 45)).gameObject.AddComponent<Point>();
		civilian = Character(handler, "Civilian", new Vector3(-20, 0, 50), true, new Vector3(-20, 0, 60));
		Frames(2);
		Constants.BeginPressed = true;
		return handler;
	}

	[Fact]
	public void TargetMissionIsWonWhenBothTargetsAreDown()
	{
		TargetMission(out var a, out var b, out var civilian);
		RunFor(1f);
		Assert.Equal(2, a.animator.GetInteger("State"));  // walking its route
		// At speed 4, one second is enough for a, heading for x = 10, to get past x = 2.
		Assert.True(a.transform.position.x > 2f);

		RaisePlayerFire();
		Assert.True(RunUntil(() => hud.hitSprite.gameObject.activeSelf, 20f));  // the shooter hits back
		Assert.True(player.playerCurrentHealth < 100f);
		Assert.True(civilian.panic);
		Assert.True(RunUntil(() => Vector3.Distance(civilian.transform.position, civilian.PanicPoint.transform.position) < 5f, 15f));
		Assert.True(b.isShooting);

		// Killing a alone must not end the mission even a second later. Killing b sets
		// gameplayOver within the same call, with no frame in between.
		a.GetComponent<DamageManager>().ApplyDamage(100, Vector3.zero, 0);
		RunFor(1f);
		Assert.False(LMC.gameplayOver);
		b.GetComponent<DamageManager>().ApplyDamage(100, Vector3.zero, 0);
		Assert.True(LMC.gameplayOver);
		// The level-complete step is scheduled with Invoke, so it is polled for rather than
		// expected at once.
		Assert.True(RunUntil(() => hud.IsInvoking("lvlCompleteFunctionality"), 4f));
		Assert.Equal(3, PreferenceManager.getLevelNumber());
		Assert.False(player.isPlayerDead());
		Assert.Empty(EngineHost.Exceptions);
	}

	// The EnemyScript the rifle's hit code calls, beside the character's DamageManager.
	static EnemyScript Shootable(PrisonerBehaviour character)
	{
		var enemy = character.gameObject.AddComponent<EnemyScript>();
		enemy.MAX_HEALTH = 100;
		enemy.Targets = new Transform[0];
		return enemy;
	}

	[Fact]
	public void KilledCharactersStopMovingAndFiringWhicheverCallKilledThem()
	{
		// With three targets, c is the one still up after a and b die, which keeps the mission
		// open while the first two deaths are checked.
		var handler = TargetMission(out var a, out var b, out _, targets: 3);
		var c = Character(handler, "Target3", new Vector3(40, 0, 50), false, new Vector3(40, 0, 40));
		// The rifle path goes through an EnemyScript on the same object as the DamageManager, so
		// each character can be killed by either path.
		EnemyScript rifleOnB = Shootable(b), rifleOnC = Shootable(c);
		Frames(2);
		RaisePlayerFire();

		// a, running for its panic point, is killed through its DamageManager and stops there.
		RunFor(1f);
		Assert.True(a.panic);
		a.GetComponent<DamageManager>().ApplyDamage(100, Vector3.zero, 0);
		Vector3 fell = a.transform.position;
		Assert.True(RunUntil(() => player.playerCurrentHealth < 100f, 20f));   // b fires from its shoot point
		// a's position is taken at death and must be exactly the same after the wait, so a dead
		// character does not keep moving.
		Assert.Equal(fell, a.transform.position);

		// The rifle kills b: it stops firing and stays down.
		Assert.True(rifleOnB.setDamage(100, player.transform.position));
		float health = player.playerCurrentHealth;
		int state = b.animator.GetInteger("State");
		RunFor(4f);
		Assert.Equal(health, player.playerCurrentHealth);
		Assert.Equal(state, b.animator.GetInteger("State"));
		Assert.False(b.isShooting);
		b.GetComponent<DamageManager>().ApplyDamage(100, Vector3.zero, 0);     // the same death: not counted again
		// b's second death through DamageManager is not counted, so only c remains.
		Assert.Equal(1, LMC.g_enemyUnitsRemaining);

		// A DamageManager hit kills c, and the rifle's later shot at its body counts nothing.
		c.GetComponent<DamageManager>().ApplyDamage(100, Vector3.zero, 0);
		// A rifle shot at a body already killed by DamageManager returns false and lowers no
		// count.
		Assert.False(rifleOnC.setDamage(100, player.transform.position));
		Assert.Equal(0, LMC.g_enemyUnitsRemaining);
		Assert.True(LMC.gameplayOver);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void TargetMissionIsLostByShootingTheCivilian()
	{
		TargetMission(out _, out _, out var civilian);
		// The civilian's death is marked as the player's kill before the damage is applied. The
		// fail text is compared character for character.
		Constants.IsKilledByPlayer = true;
		civilian.GetComponent<DamageManager>().ApplyDamage(100, Vector3.zero, 0);
		Assert.Equal("You killed a Civillian", hud.failReasonText.text);
		// The player is marked dead only after a delay; 1.1 s of frames is enough here.
		RunFor(1.1f);
		Assert.True(player.isPlayerDead());
		Assert.True(LMC.gameplayOver);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void TimedTargetMissionIsLostWhenItsTimeRunsOut()
	{
		var handler = TargetMission(out _, out _, out _);
		// The timer is set after the mission has already begun. At 1.5 s the 2 s limit has not
		// passed; by 2.5 s it has, and the handler's FailureMessage is shown.
		handler.isTimed = true;
		handler.levelDuration = 2f;
		RunFor(1.5f);
		Assert.False(player.isPlayerDead());
		RunFor(1f);
		Assert.True(player.isPlayerDead());
		Assert.Equal("Time is up", hud.failReasonText.text);
	}

	[Fact]
	public void TargetMissionIsLostWhenARunnerReachesItsExit()
	{
		Level();
		var handler = Make<Sniper3DEnemyHandler>("Enemies");
		handler.player = player;
		handler.FailureMessage = "The target escaped";
		// The runner has no route of its own. It heads for the exit at z = 20, and after 2 s it
		// must be between z = 5 and 15, which shows the handler started it. Reaching the exit,
		// checked by Sniper3DTargetApproachedScript, kills the player with the handler's message.
		handler.gameObject.AddComponent<Sniper3DTargetApproachedScript>();
		var runner = Make<NavMeshAgent>("Runner", handler.transform).gameObject.AddComponent<EnemyScript>();
		runner.target = At("Exit", new Vector3(0, 0, 20)).gameObject;
		runner.targetIsMoving = true;
		Frames(2);
		Constants.BeginPressed = true;
		RunFor(2f);
		Assert.InRange(runner.transform.position.z, 5f, 15f);  // started by the handler
		Assert.False(player.isPlayerDead());
		Assert.True(RunUntil(() => player.isPlayerDead(), 10f));
		Assert.Equal("The target escaped", hud.failReasonText.text);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void FiringRangeCountsEachDummyDownOnce()
	{
		Level();
		Constants.LevelType = Sniper3DLevelWindow.LevelType.Level.ToString();   // chosen on the missions screen
		var handler = Make<Sniper3DEnemyHandler>("Range");
		handler.player = player;
		handler.totalEnemies = 4;
		var dummies = new FiringRangeDummy[4];
		for (int i = 0; i < 4; i++)
			dummies[i] = Make<FiringRangeDummy>("Dummy" + i, handler.transform);
		Frames(2);
		Constants.BeginPressed = true;
		// Each first hit lowers the remaining count by one: after dummy 0 it is 3, after dummy 1
		// it is 2, after dummy 2 it is 1.
		for (int i = 0; i < 3; i++)
		{
			dummies[i].OnHit("Dummy");
			Assert.Equal(3 - i, LMC.g_enemyUnitsRemaining);
		}
		int kills = Constants.kill_count_soldier;
		// The repeated hit must change neither the remaining count nor the soldier kill total.
		dummies[0].OnHit("Dummy");     // a second shot at a dummy already down
		Assert.Equal(1, LMC.g_enemyUnitsRemaining);
		Assert.Equal(kills, Constants.kill_count_soldier);
		Assert.False(LMC.gameplayOver);
		dummies[3].OnHit("Dummy");
		Assert.Equal(0, LMC.g_enemyUnitsRemaining);
		Assert.True(LMC.gameplayOver);
		Assert.True(RunUntil(() => hud.IsInvoking("lvlCompleteFunctionality"), 4f));
		Assert.Empty(EngineHost.Exceptions);
	}

	/// <summary>
	/// Absolute smallest angle between the object's yaw and the target. For example, a yaw of 340
	/// against 0 gives 20, not 340.
	/// </summary>
	static float Yaw(Component c, float target) => Mathf.Abs(Mathf.DeltaAngle(c.transform.eulerAngles.y, target));

	[Fact]
	public void PrisonerTurningCoroutinesStartOnce()
	{
		Level();
		var handler = Make<Sniper3DEnemyHandler>("Enemies");
		handler.player = player;
		// A shooter waiting for Begin turns toward the player from its own single coroutine: a
		// tenth of a turn per half second, not a frame.
		var shooter = Character(handler, "Shooter", new Vector3(0, 0, 50), false, new Vector3(0, 0, 50));
		shooter.ShootMode = shooter.canShoot = true;
		// The player stands at the origin and the shooter at (0,0,50), so facing the player means
		// yaw 180; starting at 90 leaves a 90 degree gap. After 1.9 s the gap must be between 30
		// and 85: partly closed, but not nearly closed as turning every frame would leave it.
		shooter.transform.eulerAngles = new Vector3(0, 90, 0);
		var victim = Character(handler, "Victim", new Vector3(30, 0, -30), false, new Vector3(30, 0, -30));
		victim.gameObject.AddComponent<Point>();
		// A stay time of 100 keeps the victim and the attacker at their own points for the whole
		// test, so only their turning and the attacker's approach are measured.
		victim.TargetGO.GetComponentInChildren<Point>().stayTime = 100;
		var attacker = Character(handler, "Attacker", new Vector3(0, 0, -30), false, new Vector3(0, 0, -30));
		attacker.TargetGO.GetComponentInChildren<Point>().stayTime = 100;
		attacker.enemyTarget = victim.transform;
		// One that turns on its yaw alone, 20 degrees off the player across north, turns the short
		// way.
		var yawOnly = Character(handler, "YawOnly", new Vector3(0, 0, -50), false, new Vector3(0, 0, -50));
		yawOnly.ShootMode = yawOnly.canShoot = yawOnly.isOnlyYrotation = true;
		// From (0,0,-50), the player lies toward +z, which is yaw 0. Starting at 340, the short
		// way goes up through 360. A result of 5 to 19 degrees off means it turned that way and
		// did not overshoot.
		yawOnly.transform.eulerAngles = new Vector3(0, 340, 0);
		RunFor(1.9f);
		Assert.InRange(Yaw(shooter, 180), 30f, 85f);
		Assert.InRange(Yaw(yawOnly, 0), 5f, 19f);

		// The attacker walks at its victim, who turns to face it once.
		Constants.BeginPressed = true;
		RunFor(1.25f);
		Assert.InRange(Yaw(victim, 270), 30f, 85f);
		RunFor(2f);
		Assert.True(Yaw(victim, 270) < 10f);
		Assert.True(attacker.transform.position.x > 3f);
		Assert.Empty(EngineHost.Exceptions);
	}

	// ---- Wave missions ----

	EnemySpawnManager spawner;
	/// <summary>
	/// levelSwitch is set by WaveMission. completions counts calls of
	/// EnemySpawnManager.OnLevelCompleted.
	/// </summary>
	LevelSwitchHandler levelSwitch;
	int completions;

	/// <summary>
	/// The template is inactive and has a BoxCollider, plus a NavMeshAgent unless agent is false,
	/// as for the copter. Being inactive keeps the template itself out of FindObjectsOfType counts.
	/// </summary>
	static T Prefab<T>(string name, bool agent = true) where T : EnemyScript
	{
		var go = new GameObject(name);
		go.SetActive(false);
		go.AddComponent<BoxCollider>();
		if (agent) go.AddComponent<NavMeshAgent>();
		return go.AddComponent<T>();
	}

	/// <summary>
	/// Every unit type shares 10 damage per shot, 1 shot per second, speed 8 and stop distance 10;
	/// only health differs. At these values, one soldier in range costs the player 10 health a
	/// second.
	/// </summary>
	static EnemyDO Data(EnemyDO.Type type, float health) =>
		new EnemyDO { type = type, health = health, fireDamage = 10, fireRate = 1, moveSpeed = 8, stopDistance = 10 };

	// Spawn points under each parent: "Start"/"Exit" with s0/e0 for point-A-to-B, plain children
	// otherwise.
	static LevelPositionData Positions(bool pab, Vector3 start, Vector3 exit)
	{
		var data = Make<LevelPositionData>("Positions");
		GameObject Parent()
		{
			Transform p = At("Spawns", Vector3.zero);
			if (!pab) At("p0", start, p);
			else { At("s0", start, At("Start", Vector3.zero, p)); At("e0", exit, At("Exit", Vector3.zero, p)); }
			return p.gameObject;
		}
		data.SoldierSpawnPointParent = Parent();
		data.TankSpawnPointParent = Parent();
		data.CopterSpawnPointParent = Parent();
		return data;
	}

	/// <summary>
	/// counts follows the order of enemyData: SoldierMg, SoldierRocket, Car, Tank, Helicopter. For
	/// example, {1,0,0,2,1} gives one soldier, two tanks and one copter, 4 units in all.
	/// </summary>
	void WaveMission(LevelData.MissionType type, int[] counts, int escapes = 3, float exitDistance = 80)
	{
		Level();
		var data = new LevelData { missionType = type, startDelay = 1, levelTime = 2, enemyCount = counts, PABEscapeCount = escapes };
		data.enemyData = new[] { Data(EnemyDO.Type.SoldierMg, 100), Data(EnemyDO.Type.SoldierRocket, 100), Data(EnemyDO.Type.Car, 300),
			Data(EnemyDO.Type.Tank, 500), Data(EnemyDO.Type.Helicopter, 400) };
		LMC.currentLevelData = data;

		// The spawner's object stays inactive until every field below is set, so its Awake and
		// OnEnable run with the fields already filled.
		var go = new GameObject("SpawnManager");
		go.SetActive(false);
		spawner = go.AddComponent<EnemySpawnManager>();
		// The same positions serve both mission kinds, with start (0,0,60) and exit
		// (exitDistance,0,60).
		var positions = new[] { Positions(type == LevelData.MissionType.PointAtoB, new Vector3(0, 0, 60), new Vector3(exitDistance, 0, 60)) };
		spawner.SADlevelPositionData = spawner.PABlevelPositionData = positions;
		spawner.levelCompleteOrBossShowDelay = 1;
		spawner.hud = hud;
		spawner.player = player;
		var soldier = Prefab<EnemySoldierScript>("Soldier");
		soldier.fireSound = soldier.stepsSound = soldier.gameObject.AddComponent<AudioSource>();
		soldier.HeadArea = soldier.gunObject = soldier.OriginalModel = new GameObject("Model");
		soldier.OriginalModel.transform.SetParent(soldier.transform, false);
		spawner.simpleSoldierPrefab = soldier;
		var tank = Prefab<EnemyTankScript>("Tank");
		tank.isVehical = true;
		tank.tankBarrel = tank.tankTop = new GameObject("Turret");
		spawner.tankPrefab = tank;
		spawner.helicopterPrefab = Prefab<EnemyCopterScript>("Copter", false);
		spawner.helicopterPrefab.isVehical = true;
		go.SetActive(true);

		levelSwitch = Make<LevelSwitchHandler>("LevelSwitch");
		levelSwitch.player = player;
		levelSwitch.hud = hud;
		levelSwitch.levelSpawnManager = spawner;
		levelSwitch.SADstartingPos = levelSwitch.PABstartingPos = new[] { At("PlayerStart", new Vector3(0, 5, -5)) };
		EnemySpawnManager.OnLevelCompleted += () => completions++;

		// The player is placed at PlayerStart before movement starts, and the next test checks
		// that position right away.
		levelSwitch.setStartingPosition();
		levelSwitch.startMovement();
	}

	[Fact]
	public void StandAndDeliverWaveIsWonWhenEveryUnitIsDown()
	{
		WaveMission(LevelData.MissionType.StandAndDeliver, new[] { 1, 0, 0, 2, 1 });
		Assert.Equal(new Vector3(0, 5, -5), player.transform.position);
		// The inactive templates are not counted, so 4 means exactly the spawned units (1 + 2 +
		// 1).
		Assert.True(RunUntil(() => UnityEngine.Object.FindObjectsOfType<EnemyScript>().Length == 4, 10f));  // prefabs are inactive
		EnemySoldierScript soldier = UnityEngine.Object.FindObjectOfType<EnemySoldierScript>();
		EnemyTankScript[] tanks = UnityEngine.Object.FindObjectsOfType<EnemyTankScript>();
		EnemyCopterScript copter = UnityEngine.Object.FindObjectOfType<EnemyCopterScript>();
		Assert.NotNull(soldier);
		Assert.Equal(2, tanks.Length);  // the level data's types, in EnemyDO.Type order
		Assert.NotNull(copter);

		// They close in and fire at the player.
		Assert.True(RunUntil(() => HealthManager.HealthValue < 100f, 15f));
		// Closing in within 25 units is consistent with each unit's stop distance of 10.
		Assert.True(Vector3.Distance(soldier.transform.position, player.transform.position) < 25f);

		// The first shot kills and counts, leaving 3. A second shot at the same body returns false
		// and leaves the count at 3.
		Assert.True(soldier.setDamage(100, player.transform.position));
		Assert.Equal(3, LMC.g_enemyUnitsRemaining);
		Assert.False(soldier.setDamage(100, player.transform.position));  // a second shot at the body
		Assert.Equal(3, LMC.g_enemyUnitsRemaining);
		foreach (var tank in tanks)
			tank.setDamage(500, player.transform.position);
		copter.setDamage(400, player.transform.position);
		Assert.Equal(0, LMC.g_enemyUnitsRemaining);
		float health = HealthManager.HealthValue;

		// 1.5 s covers the spawner's 1 s levelCompleteOrBossShowDelay before completion is
		// reported once.
		RunFor(1.5f);  // the results show after the HUD's own delay
		Assert.Equal(1, completions);
		Assert.True(hud.IsInvoking("lvlCompleteFunctionality"));
		Assert.False(player.controlScript.enabled);
		// Health may only rise after every unit is dead, so none of them fired again.
		Assert.True(HealthManager.HealthValue >= health);  // the dead hold their fire (health only refills)
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void PointAtoBWaveIsWonWhenTheUnitsAreShotBeforeTheyEscape()
	{
		WaveMission(LevelData.MissionType.PointAtoB, new[] { 2, 0, 0, 0, 0 });
		Assert.True(RunUntil(() => UnityEngine.Object.FindObjectsOfType<EnemySoldierScript>().Length == 2, 10f));
		EnemySoldierScript[] soldiers = UnityEngine.Object.FindObjectsOfType<EnemySoldierScript>();
		RunFor(1f);
		// They run for their exit, not at the player.
		Assert.True(soldiers[0].transform.position.x > 5f);
		Assert.Equal(60f, soldiers[0].transform.position.z, 1);

		foreach (var s in soldiers)
			s.setDamage(100, player.transform.position);
		Assert.True(LMC.gameplayOver);
		Assert.True(RunUntil(() => completions > 0, 3f));
		Assert.Equal(0, LMC.g_enemiesEscaped);
		Assert.False(player.isPlayerDead());
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void PointAtoBWaveIsLostWhenTooManyUnitsEscape()
	{
		// With the exit only 20 units away and the loss set at 2 escapes, three soldiers reach it
		// quickly. The first escape must not end the mission; the second must.
		WaveMission(LevelData.MissionType.PointAtoB, new[] { 3, 0, 0, 0, 0 }, escapes: 2, exitDistance: 20);
		Assert.True(RunUntil(() => LMC.g_enemiesEscaped == 1, 10f));
		RunFor(0.3f);
		// For 0.3 s after the first escape the count stays at 1, so a unit standing at the exit is
		// counted once.
		Assert.Equal(1, LMC.g_enemiesEscaped);  // one escape counts once
		Assert.False(player.isPlayerDead());
		Assert.True(RunUntil(() => player.isPlayerDead(), 10f));
		Assert.Equal(2, LMC.g_enemiesEscaped);
		Assert.True(LMC.gameplayOver);
		Assert.Equal(0, completions);
		Assert.Empty(EngineHost.Exceptions);
	}

	// ---- Enemy fire ----

	[Fact]
	public void EnemyFireWoundsThePlayerAndZeroHealthLosesTheMission()
	{
		WaveMission(LevelData.MissionType.StandAndDeliver, new[] { 1, 0, 0, 0, 0 });
		// Damage per shot is raised on the shared level data right after setup. From 100, a hit
		// leaves 60 and the player still alive, a second leaves 20, and a third kills.
		LMC.currentLevelData.enemyData[0].fireDamage = 40;
		bool over = false;
		PlayerScript.OnGameOver += () => over = true;
		Assert.True(RunUntil(() => HealthManager.HealthValue < 100f, 15f));
		Assert.False(player.isPlayerDead());
		Assert.True(RunUntil(() => player.isPlayerDead(), 5f));
		Assert.True(over);
		Assert.True(LMC.gameplayOver);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void OnAnEarlyLevelEnemiesHoldFireForThePlayersFirstShotThenFireAtTheirRate()
	{
		WaveMission(LevelData.MissionType.StandAndDeliver, new[] { 2, 0, 0, 0, 0 });
		// This undoes the true set in Level, so spawned soldiers must wait for the player's first
		// shot.
		Constants.IsFirstBulletFired = false;
		Assert.True(RunUntil(() => UnityEngine.Object.FindObjectsOfType<EnemySoldierScript>().Length == 2, 5f));
		EnemySoldierScript[] soldiers = UnityEngine.Object.FindObjectsOfType<EnemySoldierScript>();
		Assert.True(RunUntil(() => Array.TrueForAll(soldiers, s => Vector3.Distance(s.transform.position, player.transform.position) < 20f), 15f));
		RunFor(2f);
		// Both soldiers are in range, yet health is still full after 2 s.
		Assert.Equal(100f, HealthManager.HealthValue);   // in range, holding fire

		// One is killed before the first shot; the other then fires once a second.
		Assert.True(soldiers[0].setDamage(100, player.transform.position));
		Constants.IsFirstBulletFired = true;
		RunFor(0.5f);
		Assert.InRange(HealthManager.HealthValue, 89f, 91f);
		RunFor(1f);
		Assert.InRange(HealthManager.HealthValue, 79f, 81f);
		Assert.Empty(EngineHost.Exceptions);
	}
}
