/*
 * Drives the game's scripted mission pieces in the test engine: bosses, spawners and wave
 * managers, vehicle and helicopter scenes, a turret, aircraft, power-ups, projectiles, bullets and
 * exits. Small builders assemble each scene from components: Obj places objects, Trigger makes
 * trigger boxes, Mover makes rigidbody bodies that enter them, Enemy and Prisoner make characters,
 * and Level makes the enemy handler and player. The tests then advance time with Frames, RunFor
 * and RunUntil and check positions, animator State values, health, counters and flags. Many tests
 * set Constants.BeginPressed before running, and most finish with NoErrors, which fails while
 * listing every exception the engine host recorded.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityStandardAssets.Vehicles.Aeroplane;
using UnityStandardAssets.Vehicles.Car;
using Xunit;

public class SpecialMissionTests : GameTest
{
	static GameObject Obj(string name, Vector3 pos, string tag = null, Transform parent = null)
	{
		var go = new GameObject(name);
		// The parent is attached without keeping world position, and the position is set after
		// that, so pos ends up as the world position wherever the parent sits.
		if (parent != null) go.transform.SetParent(parent, false);
		go.transform.position = pos;
		if (tag != null) go.tag = tag;
		return go;
	}

	// A trigger box at pos; the one that enters carries a rigidbody.
	static T Trigger<T>(Vector3 pos, float size = 4f) where T : MonoBehaviour
	{
		// The box is size units on each side (4 by default), so a Mover placed within 2 units of
		// pos along each axis is inside it.
		var go = Obj(typeof(T).Name, pos);
		var box = go.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = Vector3.one * size;
		return go.AddComponent<T>();
	}

	static GameObject Mover(string name, Vector3 pos, string tag)
	{
		// A solid box with a rigidbody; the rigidbody is what makes entering a Trigger box raise
		// its enter event.
		var go = Obj(name, pos, tag);
		go.AddComponent<BoxCollider>();
		go.AddComponent<Rigidbody>();
		return go;
	}

	// The HUD the enemies look up by tag once they start (its own Start is not part of these jobs).
	static HudScript Hud()
	{
		// It is disabled at once so its Start never runs; hudItems and hitSprite are the children
		// the boss marker and the bullet test rely on.
		var hud = Obj("Hud", Vector3.zero, "Hud").AddComponent<HudScript>();
		hud.enabled = false;
		hud.hudItems = Obj("HudItems", Vector3.zero, null, hud.transform);
		hud.hitSprite = Obj("Hit", Vector3.zero, null, hud.transform).AddComponent<UnityEngine.UI.Image>();
		return hud;
	}

	// An enemy with health, a collider and a model with an Animator.
	static T Enemy<T>(string name, Vector3 pos, float health = 100f) where T : EnemyScript
	{
		// Tagged "enemy"; the Animator is on the child Model, which is where State reads it, and
		// MAX_HEALTH defaults to 100.
		var go = Obj(name, pos, "enemy");
		go.AddComponent<CapsuleCollider>();
		Obj("Model", pos, null, go.transform).AddComponent<Animator>();
		var e = go.AddComponent<T>();
		e.MAX_HEALTH = health;
		return e;
	}

	// A character model driven through ModelAnimatorScript.
	static void Actor(GameObject go)
	{
		Obj("Model", go.transform.position, null, go.transform).AddComponent<Animator>();
		go.AddComponent<ModelAnimatorScript>();
	}

	/// <summary>
	/// The failure message joins all recorded exceptions, one per line.
	/// </summary>
	static void NoErrors() => Assert.True(EngineHost.Exceptions.Count == 0, string.Join("\n", EngineHost.Exceptions));

	// The level's enemy handler with its player (the prisoners look the player up through it).
	static Sniper3DEnemyHandler Level(int enemies)
	{
		// totalEnemies should match the enemies the test kills; the player stands 50 units back
		// along z.
		var handler = Make<Sniper3DEnemyHandler>();
		handler.totalEnemies = enemies;
		handler.player = Obj("Player", new Vector3(0, 0, -50), "Player").AddComponent<PlayerScript>();
		var camera = Obj("Camera", Vector3.zero);
		camera.SetActive(false);
		// The camera object carrying MouseLook is made inactive and handed to GameManager as its
		// input controller; one frame then lets the handler and player start.
		GameManager.Instance.InputController = camera.AddComponent<MouseLook>();
		Frames(1);
		return handler;
	}

	// A scripted enemy: its PrisonerBehaviour waits switched off until its scene wakes it.
	static PrisonerBehaviour Prisoner(string name, Vector3 pos)
	{
		// Gives the enemy the nav agent, damage manager and animator driver that scripted enemies
		// use. Its indicator and PrisonerBehaviour start disabled, and its route target is a Point
		// at its own position.
		var e = Enemy<EnemyScript>(name, pos);
		e.gameObject.AddComponent<NavMeshAgent>();
		e.gameObject.AddComponent<DamageManager>();
		e.gameObject.AddComponent<ModelAnimatorScript>();
		e.gameObject.AddComponent<EnemyIndicator>().enabled = false;
		var p = e.gameObject.AddComponent<PrisonerBehaviour>();
		p.enabled = false;
		p.TargetGO = Obj("Route", pos);
		p.TargetGO.AddComponent<Point>();
		return p;
	}

	/// <summary>
	/// Reads the integer State from the first Animator under the component; tests compare it with
	/// raw numbers or ANIMATIONSTATES values.
	/// </summary>
	static int State(Component c) => c.GetComponentInChildren<Animator>().GetInteger("State");

	/// <summary>
	/// An event can't be raised from outside its class, so this reads the event's backing delegate
	/// field by reflection and invokes it. A handler must already be subscribed, because with none
	/// the field reads as null.
	/// </summary>
	static void RaiseStatic(System.Type type, string evt, params object[] args) =>
		((System.Delegate)type.GetField(evt, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).GetValue(null)).DynamicInvoke(args);

	[Fact]
	public void BossComesInSitsPanicsToTheNearestHidePointAndIsMarkedEliminated()
	{
		var hud = Hud();
		var boss = Enemy<EnemyScript>("Boss", new Vector3(0, 0, 0));
		boss.gameObject.AddComponent<NavMeshAgent>().speed = 5f;
		var points = Obj("Points", Vector3.zero);
		// The route under Points has a SIT bench at z=10 with a 20 s stay, a plain point at z=60,
		// and two HidePoints. HideFar is 30 units from the bench and HideNear, which ducks, is
		// only 6 units away.
		var sit = Obj("Bench", new Vector3(0, 0, 10), null, points.transform).AddComponent<AnimationType>();
		sit.animType = AnimationType.Type.SIT;
		sit.stayTime = 20f;
		Obj("Far", new Vector3(0, 0, 60), null, points.transform).AddComponent<AnimationType>();
		Obj("HideFar", new Vector3(30, 0, 10), null, points.transform).AddComponent<HidePoint>();
		var near = Obj("HideNear", new Vector3(-6, 0, 10), null, points.transform).AddComponent<HidePoint>();
		near.animType = HidePoint.Type.DUCK;
		var bb = boss.gameObject.AddComponent<BossBehaviour>();
		bb.TargetGO = points;
		// BossTarget sits on a child of Marker, so the later check expects Marker itself to be
		// moved under the HUD's items.
		var targetGo = Obj("BossTarget", Vector3.zero, null, Obj("Marker", Vector3.zero).transform);
		targetGo.AddComponent<tk2dSprite>();
		var target = targetGo.AddComponent<BossTarget>();
		target.Enemy = boss;
		var eliminated = Obj("Eliminated", Vector3.zero, null, target.transform);
		eliminated.SetActive(false);
		// The boss starts inactive; EnableBoss activates it after SpawnAfterTime of 2 s, so it is
		// still inactive at 1.5 s.
		boss.gameObject.SetActive(false);
		var enable = Make<EnableBoss>();
		enable.Boss = boss.gameObject;
		enable.SpawnAfterTime = 2f;
		Level(1);

		Constants.BeginPressed = true;
		RunFor(1.5f);
		Assert.False(boss.gameObject.activeSelf);
		Assert.Equal(hud.hudItems.transform, targetGo.transform.parent.parent);   // the marker sits on the HUD
		RunFor(1f);
		Assert.True(RunUntil(() => State(boss) == 3, 5f));           // walked to the bench and sat
		Assert.InRange(Vector3.Distance(boss.transform.position, sit.transform.position), 0f, 1f);

		// The shot is raised through HudScript's static PlayerFire. The boss runs (State 7), then
		// ducks (State 6) at HideNear, the nearer cover at 6 units against 30.
		RaiseStatic(typeof(HudScript), "PlayerFire");
		Frames(2);
		Assert.Equal(7, State(boss));                                 // runs
		Assert.True(RunUntil(() => State(boss) == 6, 5f));           // ducks at the nearest cover
		Assert.InRange(Vector3.Distance(boss.transform.position, near.transform.position), 0f, 1f);

		// setDamage reports true for the killing hit; 1.5 s later the boss is dead, the marker's
		// Eliminated child shows and the level is won.
		Assert.True(boss.setDamage(1000, Vector3.zero));
		RunFor(1.5f);
		Assert.True(boss.IsDead);
		Assert.True(eliminated.activeSelf);
		Assert.True(LMC.gameplayOver);                                 // the level is won
		NoErrors();
	}

	[Fact]
	public void BossStaysAtEachPointInItsPoseAndAShotWithoutCoverChangesNothing()
	{
		Hud();
		var boss = Enemy<EnemyScript>("Boss", Vector3.zero);
		boss.gameObject.AddComponent<NavMeshAgent>().speed = 10f;
		var points = Obj("Points", Vector3.zero);
		var types = new[] { AnimationType.Type.DRINK, AnimationType.Type.PHONE, AnimationType.Type.TALK, AnimationType.Type.LOOKAROUND };
		for (int i = 0; i < types.Length; i++)
		{
			// Four points sit 10 units apart along z, each with its own pose and a 3 s stay; at
			// speed 10 each walk covers 10 units.
			var p = Obj("P" + i, new Vector3(0, 0, 10 * (i + 1)), null, points.transform).AddComponent<AnimationType>();
			p.animType = types[i];
			p.stayTime = 3f;
		}
		var bb = boss.gameObject.AddComponent<BossBehaviour>();
		bb.TargetGO = points;
		Constants.BeginPressed = true;
		var seen = new System.Collections.Generic.List<int>();
		// t advances 0.1 for every 6 frames up to 20, and only changes of State are recorded, so
		// seen holds the order of distinct poses.
		for (float t = 0; t < 20f; t += 0.1f)
		{
			Frames(6);
			if (seen.Count == 0 || seen[^1] != State(boss)) seen.Add(State(boss));
			// The shot is raised only while t falls between 2 and 2.2. The route has no HidePoint,
			// so panic stays false and the pose order is unchanged.
			if (t > 2f && t < 2.2f) RaiseStatic(typeof(HudScript), "PlayerFire");
		}
		// Walk, then drink; walk, phone, call ended a second early; walk, talk; walk, look around.
		Assert.Equal(new[] { 1, 5, 1, 4, 11, 1, 12, 1, 15 }, seen.Take(9));
		Assert.False(bb.panic);
		NoErrors();
	}

	[Fact]
	public void SurvivalSpawnerSendsGrowingWavesUntilTheGameIsOver()
	{
		Hud();
		// The prefab waits at y=-100 and is left out of Count, so Count sees spawned soldiers
		// only.
		var prefab = Enemy<EnemySoldierScript>("Soldier", new Vector3(0, -100, 0));
		prefab.gameObject.AddComponent<NavMeshAgent>();
		var spawner = Make<SurvivalSpawner>();
		spawner.EnemyPrefabs = new[] { prefab.gameObject };
		// Four spawn points 100 units apart along x, and four targets, all at the origin.
		spawner.SpawnPoints = Enumerable.Range(0, 4).Select(i => Obj("Spawn" + i, new Vector3(100 * i, 0, 100)).transform).ToArray();
		spawner.Targets = Enumerable.Range(0, 4).Select(i => Obj("Target" + i, new Vector3(0, 0, 0)).transform).ToArray();
		int Count() => Object.FindObjectsOfType<EnemySoldierScript>().Count(e => e != prefab);

		Constants.BeginPressed = true;
		// The total alive is 1 after 1.5 s, 2 after 16.5 s and 4 after 41.5 s.
		RunFor(1.5f);
		Assert.Equal(1, Count());
		RunFor(15f);
		Assert.Equal(2, Count());
		RunFor(25f);
		Assert.Equal(4, Count());                                      // the third wave brings two
		var soldier = Object.FindObjectsOfType<EnemySoldierScript>().First(e => e != prefab);
		// A spawned soldier's agent runs at speed 4 and already has a path.
		Assert.Equal(4f, soldier.GetComponent<NavMeshAgent>().speed);
		Assert.True(soldier.GetComponent<NavMeshAgent>().hasPath);     // heading for its target

		// With isGameOver set, thirty more seconds bring no new soldier.
		Constants.isGameOver = true;
		RunFor(30f);
		Assert.Equal(4, Count());
		NoErrors();
	}

	[Fact]
	public void WaveManagerSpawnsTheWaveThroughItsSpawnersUpToItsCap()
	{
		// Both templates spawn at the point (50, 0, 50); they carry the Enemy tag themselves, so
		// they are filtered out of the count.
		var point = Obj("Point", new Vector3(50, 0, 50));
		var templates = Enumerable.Range(0, 2).Select(i =>
		{
			var s = Obj("Spawner" + i, Vector3.zero, "Enemy").AddComponent<Spawner>();
			s.spawnPoint = point.transform;
			return s.gameObject;
		}).ToArray();
		var waves = Make<WaveManager>();
		waves.SpawnerList = templates;
		// With waves { 0, 3 } and a spawn every second, ten seconds yield exactly three enemies,
		// all within 5 units of the point.
		waves.NumEenemyWave = new[] { 0, 3 };
		waves.TimeSpawn = 1f;

		RunFor(10f);
		var spawned = GameObject.FindGameObjectsWithTag("Enemy").Where(g => !templates.Contains(g)).ToArray();
		Assert.Equal(3, spawned.Length);
		Assert.All(spawned, g => Assert.InRange(Vector3.Distance(g.transform.position, point.transform.position), 0f, 5f));
		NoErrors();
	}

	[Fact]
	public void WaveManagerStartsTheNextWaveOnceTheLastIsSpentAndCleared()
	{
		var templates = Enumerable.Range(0, 2).Select(i => Obj("Spawner" + i, Vector3.zero, "Enemy")).ToArray();
		// FindGameObjectsWithTag only finds active objects, so the inactive templates drop out and
		// Alive counts spawned enemies alone.
		foreach (var t in templates) { t.AddComponent<Spawner>(); t.SetActive(false); }   // prefabs, out of the scene
		var waves = Make<WaveManager>();
		waves.SpawnerList = templates;
		waves.NumEenemyWave = new[] { 0, 4, 6 };
		waves.TimeSpawn = 1f;
		waves.TimeBeforeStartWave = 3f;
		GameObject[] Alive() => GameObject.FindGameObjectsWithTag("Enemy");

		// By 5 s the first wave's four are out; destroying them all clears the wave.
		RunFor(5f);
		Assert.Equal(4, Alive().Length);
		foreach (var e in Alive()) Object.Destroy(e);
		// 3.5 s after the clear nothing has spawned yet, against TimeBeforeStartWave of 3 s; one
		// more second gives WaveNum 2 and two enemies.
		RunFor(3.5f);
		Assert.Empty(Alive());                                          // the pause between waves
		RunFor(1f);
		Assert.Equal(2, waves.WaveNum);
		Assert.Equal(2, Alive().Length);
		RunFor(5f);
		// Wave 2 asks for 6, but no more than 5 are alive at once.
		Assert.Equal(5, Alive().Length);                                // the scene's cap
		NoErrors();
	}

	/// <summary>
	/// Tagged Vehicle, its CarController capped at maxSpeed (40 unless given), and the AI control
	/// returned so the test can set its target.
	/// </summary>
	static CarAIControl Car(string name, Vector3 pos, float maxSpeed = 40f)
	{
		var go = Mover(name, pos, "Vehicle");
		go.AddComponent<CarController>().MaxSpeed = maxSpeed;
		return go.AddComponent<CarAIControl>();
	}

	[Fact]
	public void CarTheftStartsTheChaseAndKillingTheDriverStopsTheCar()
	{
		Hud();
		// A thief entering the trigger starts the scene: the thief is hidden, the backup enemies
		// appear, both cars start, and the helicopter leaves its loop for the waypoint at z=400.
		var module = Trigger<CarTheftModule>(Vector3.zero);
		var thiefCar = Car("ThiefCar", new Vector3(0, 0, 20));
		thiefCar.SetTarget(Obj("Road", new Vector3(0, 0, 500)).transform);
		var police = Car("Police", new Vector3(0, 0, -20));
		police.SetTarget(thiefCar.transform);
		var heli = Obj("Heli", new Vector3(0, 50, 0)).AddComponent<AeroplaneAiControl>();
		heli.StopHeli = true;
		heli.gameObject.AddComponent<MainMenuAIController>().targets = new[] { Obj("Loop", new Vector3(200, 50, 0)).transform };
		// The driver shares the thief car's spot and has isDriver set; killing him is what turns
		// the car off.
		var driver = Enemy<EnemyScript>("Driver", new Vector3(0, 0, 20));
		driver.isDriver = true;
		var backup = Obj("Backup", Vector3.zero);
		backup.SetActive(false);
		module.TheifCar = thiefCar; module.PoliceCar = police; module.PoliceHelicopter = heli; module.NewHeliWayPoint = Obj("HeliPoint", new Vector3(0, 50, 400)).transform;
		module.EnemiesToActivate = new[] { backup }; module.EnemiesToDeactivate = new GameObject[0];
		Frames(2);

		var thief = Mover("Thief", new Vector3(0, 0, 1), "enemy");
		Frames(3);
		Assert.False(thief.activeSelf);
		Assert.True(backup.activeSelf);
		Assert.True(thiefCar.isCarOn && police.isCarOn);
		RunFor(1f);
		Assert.True(thiefCar.transform.position.z > 25f);
		Assert.True(heli.transform.position.z > 10f);                 // off its loop, after the car

		// 2.5 s after the driver dies the car is off, and its z then holds exactly still for a
		// further second.
		driver.setDamage(1000, Vector3.zero);
		RunFor(2.5f);
		Assert.False(thiefCar.isCarOn);
		float z = thiefCar.transform.position.z;
		RunFor(1f);
		Assert.Equal(z, thiefCar.transform.position.z);
		NoErrors();
	}

	[Fact]
	public void DroneVersionLaunchesTheHoverboardOnItsWaypoint()
	{
		var module = Trigger<CarTheftModuleForDrone>(Vector3.zero);
		module.TheifCar = Car("ThiefCar", new Vector3(0, 0, 20));
		module.PoliceCar = Car("Police", new Vector3(0, 0, -20));
		var drone = Obj("Drone", new Vector3(0, 10, 0));
		drone.AddComponent<Rigidbody>().isKinematic = true;
		// The drone's movement, controller and AI all start disabled. The thief's entry turns the
		// AI on with autopilot, and the drone must pass z=55 on its way to the waypoint at z=60
		// within ten seconds.
		drone.AddComponent<DroneMovementScript>().enabled = false;
		drone.AddComponent<MainMenuAIController>().enabled = false;
		module.HoverBoard = drone.AddComponent<DroneAIControl>();
		module.HoverBoard.enabled = false;
		module.NewDroneWayPoint = Obj("Waypoint", new Vector3(0, 10, 60)).transform;
		module.EnemiesToActivate = module.EnemiesToDeactivate = new GameObject[0];
		Frames(2);

		Mover("Thief", Vector3.zero, "enemy");
		RunFor(1f);
		Assert.True(module.TheifCar.isCarOn);
		Assert.True(module.HoverBoard.enabled && drone.GetComponent<DroneMovementScript>().is_autoPilot);
		Assert.True(RunUntil(() => drone.transform.position.z > 55f, 10f));
		NoErrors();
	}

	[Fact]
	public void HeliTheftPlaysTheSceneThenReleasesTheHelicopters()
	{
		var module = Trigger<HeliFlyModule>(Vector3.zero);
		var owner = Obj("Owner", Vector3.zero);
		Actor(owner);
		var heli = Obj("Heli", new Vector3(0, 0, 10)).AddComponent<AeroplaneAiControl>();
		heli.StopHeli = true;
		module.TheifCar = heli;
		module.HeliOwner = owner;
		// The thief's animation starts 1 s after entry and the owner's at 2 s, so at 2.5 s the
		// thief punches and the owner reacts while the helicopter is still held.
		module.ThiefAnimStartTime = 1f; module.HeliOwnerAnimStartTime = 2f;
		module.EnemiesToActivate = module.EnemiesToDeactivate = new GameObject[0];
		Frames(2);

		var thief = Mover("Thief", Vector3.zero, "enemy");
		Actor(thief);
		RunFor(2.5f);
		Assert.Equal((int)ANIMATIONSTATES.Infantry.HITPUNCHKICK, State(thief.transform));
		Assert.Equal((int)ANIMATIONSTATES.Infantry.HITREACTION, State(owner.transform));
		Assert.True(heli.StopHeli);
		// By 5.5 s the thief is hidden and the helicopter is released.
		RunFor(3f);
		Assert.False(thief.activeSelf);
		Assert.False(heli.StopHeli);
		NoErrors();
	}

	[Fact]
	public void KissOfDeathKillsTheCivilian()
	{
		Hud();
		var module = Trigger<KissModule>(Vector3.zero);
		var killer = Mover("Killer", new Vector3(0, 0, 10), "enemy");
		Actor(killer);
		var civilian = Enemy<EnemyScript>("Civilian", new Vector3(0, 0, 10));
		civilian.isCivilian = true;
		module.Killer = killer; module.Civilian = civilian.gameObject;
		// Both animations start 1 s after the killer enters, yet the civilian dies only after 2 s
		// have passed and before 6 s.
		module.KillerAnimStartTime = 1f; module.CivilianAnimStartTime = 1f;
		int civiliansKilled = 0;
		// The static event adds one for each civilian killed.
		EnemyScript.OnCivilianKilled += () => civiliansKilled++;
		Frames(2);

		// The killer started 10 units away, outside the 4-unit trigger, so the scene begins only
		// once it is moved onto the box here.
		killer.transform.position = Vector3.zero;
		RunFor(2f);
		Assert.Equal((int)ANIMATIONSTATES.Infantry.KISS, State(killer.transform));
		Assert.Equal(0, civiliansKilled);
		RunFor(4f);
		Assert.Equal(1, civiliansKilled);
		Assert.True(civilian.currentHealth <= 0);
		NoErrors();
	}

	[Fact]
	public void LaserTurretFiresAtThePlayerWhileItsDriverLives()
	{
		Hud();
		var player = Make<PlayerScript>();
		player.transform.position = new Vector3(0, 0, 50);
		var car = Obj("Car", Vector3.zero);
		car.AddComponent<CarController>().MaxSpeed = 30;
		var turret = Obj("Turret", Vector3.zero, null, car.transform).AddComponent<LaserTurret>();
		var laser = Obj("Laser", Vector3.zero, null, turret.transform).AddComponent<WSP_HighRezLaser>();
		turret._enemyDriver = Enemy<EnemyScript>("Driver", Vector3.zero);
		turret._burnEffect = Obj("Burn", Vector3.zero);
		turret._burnEffect.SetActive(false);
		turret.startDelay = 0.5f;
		// A fixed seed makes the turret's random draws repeat from run to run.
		Random.InitState(1);
		Constants.BeginPressed = true;

		// Facing 20 degrees left of the player, it turns right to face him, not back round.
		turret.transform.eulerAngles = new Vector3(0, 340, 0);
		// widest tracks the largest angle between the turret's heading and +z over 60 frames.
		// Turning the short way keeps it at the starting 20, while swinging back round would push
		// it past 20.
		float widest = 0;
		for (int i = 0; i < 60; i++)
		{
			widest = Mathf.Max(widest, Mathf.Abs(Mathf.DeltaAngle(turret.transform.eulerAngles.y, 0)));
			Frames(1);
		}
		Assert.Equal(20f, widest, 1);
		Assert.True(Mathf.Abs(Mathf.DeltaAngle(turret.transform.eulerAngles.y, 0)) < 1f);
		// After 19 s of firing, the player has lost health and is the laser's target.
		RunFor(19f);
		Assert.True(player.playerCurrentHealth < 100f);                 // some shots landed
		Assert.Equal(player.transform, laser.CurrentTarget);
		// Killing the driver stops the laser, cuts the car's MaxSpeed to 0 and shows the burn
		// effect; ten more seconds leave the player's health unchanged.
		turret._enemyDriver.setDamage(1000, Vector3.zero);
		RunFor(9f);
		NoErrors();
		Assert.False(laser.IsFiring);
		Assert.Equal(0f, car.GetComponent<CarController>().MaxSpeed);
		Assert.True(turret._burnEffect.activeSelf);
		float health = player.playerCurrentHealth;
		RunFor(10f);
		Assert.Equal(health, player.playerCurrentHealth);
		NoErrors();
	}

	[Fact]
	public void RescueHelicopterTurnedAwayStillFliesToItsLandingPoint()
	{
		// The gameplay tutorial is marked done before the helicopter starts.
		Sniper3DTutorialPreferenceManager.SetHasBeenThroughGamePlayTutorial(true);
		var heli = Obj("Heli", new Vector3(0, 40, 0)).AddComponent<HeliMovement>();
		heli.transform.rotation = Quaternion.Euler(0, 90, 0);           // faces +x
		heli.EndPoint = Obj("Pad", new Vector3(200, 0, 0)).transform;
		heli.initialPoint = Obj("Start", new Vector3(0, 40, 0)).transform;
		heli.shouldComeFlying = true;
		heli.PrisonerScript = new PrisonerBehaviour[0];
		Constants.BeginPressed = true;

		// The pad is 200 units along x and 40 below the start, and the helicopter must come within
		// 5 units of it inside 15 seconds.
		Assert.True(RunUntil(() => Vector3.Distance(heli.transform.position, heli.EndPoint.position) <= 5f, 15f));

		// Then it flies back to its start and stops there.
		heli.HeliFlyBack();
		Assert.True(RunUntil(() => Vector3.Distance(heli.transform.position, heli.initialPoint.position) <= 5f, 30f));
		// Once it is back at its start, two more seconds leave its position exactly the same.
		Vector3 back = heli.transform.position;
		RunFor(2f);
		Assert.Equal(back, heli.transform.position);
		NoErrors();
	}

	[Fact]
	public void VehicleStarterStartsTheCarAndABikerKilledDropsHisBike()
	{
		var starter = Trigger<VehicleStarter>(Vector3.zero);
		starter._VehicleToStart = Car("Car", new Vector3(0, 0, 100));
		starter._VehicleToStart.SetTarget(Obj("Road", new Vector3(0, 0, 300)).transform);
		starter.EnemyToActivate = Obj("Gunman", Vector3.zero);
		starter.EnemyToActivate.SetActive(false);
		starter._timeToStart = 1f;
		// The chaser waits 20 units out, beyond the trigger, until it is moved in. With
		// _timeToStart of 1 s the car is still off at 0.5 s, then on with the gunman active by 1.5
		// s.
		var chaser = Mover("Chaser", new Vector3(0, 0, -20), "Vehicle");
		Frames(2);
		chaser.transform.position = Vector3.zero;
		RunFor(0.5f);
		Assert.False(starter._VehicleToStart.isCarOn);
		RunFor(1f);
		Assert.True(starter._VehicleToStart.isCarOn && starter.EnemyToActivate.activeSelf);

		var bike = Car("Bike", new Vector3(50, 0, 0));
		bike.gameObject.AddComponent<MainMenuAIController>();
		var rider = Obj("Rider", new Vector3(50, 1, 0), null, bike.transform);
		// The rider has 10 hp, so 20 damage kills him at once: he is unparented from the bike and
		// its MaxSpeed drops to 0.
		rider.AddComponent<DamageManager>().hp = 10;
		var effects = rider.AddComponent<VehicleEffectManager>();
		effects.isBiker = true; effects.bike = bike.gameObject;
		effects.bikeSteeringWheel = bike.gameObject.AddComponent<WheelEffects>();
		rider.GetComponent<DamageManager>().ApplyDamage(20, Vector3.zero, 0);
		Assert.Null(rider.transform.parent);
		Assert.Equal(0f, bike.GetComponent<CarController>().MaxSpeed);
		RunFor(0.5f);
		Assert.False(bike.GetComponent<CarController>().enabled);      // released once the bike tips over
		Assert.False(bike.enabled);
		NoErrors();
	}

	[Fact]
	public void CopterFlyingARandomMovementPathCirclesThePlayerAtItsSpeedOnceThePathEnds()
	{
		Hud();
		var player = Obj("Player", Vector3.zero, "Player").AddComponent<PlayerScript>();
		var copter = Enemy<EnemyCopterScript>("Copter", new Vector3(0, 20, 50));
		// The copter takes its move speed of 30 from the EnemyDO.
		copter.onCopterSpawnSAD(new EnemyDO { moveSpeed = 30 });
		var path = Obj("Path", Vector3.zero);
		Obj("A", new Vector3(0, 20, 50), null, path.transform);
		Obj("B", new Vector3(30, 20, 40), null, path.transform);
		var move = copter.gameObject.AddComponent<RandomMovement>();
		// The path's two children, A and B, are the route, and A sits at the copter's own
		// position.
		move.source = path;
		move.useSourceAsPath = true;
		move.time = 1;
		move.copter = copter;
		// After 1.5 s the one-second path is over. The next second is measured as the angle
		// between position vectors about the origin, where the player stands.
		RunFor(1.5f);
		Vector3 from = copter.transform.position;
		RunFor(1f);
		Assert.InRange(Vector3.Angle(from, copter.transform.position), 25f, 35f);   // 30 degrees a second
		NoErrors();
	}

	[Fact]
	public void AttackHelicopterClosesInAndFiresItsGunsAndRockets()
	{
		Hud();
		var player = Obj("Player", Vector3.zero, "Player").AddComponent<PlayerScript>();
		Make<HealthManager>();
		var poolGo = Obj("Pools", Vector3.zero);
		// The pool is filled while inactive and activated only after every prefab is set, since
		// component setup runs on activation.
		poolGo.SetActive(false);
		var pool = poolGo.AddComponent<PoolHandler>();
		pool.bslpatPrefab = Obj("Splat", Vector3.zero).AddComponent<BloodSplatScript>();
		pool.bulletPrefab = Obj("Shell", Vector3.zero).AddComponent<DestroyBullet>();
		pool.fireEffectPrefab = Obj("Fire", Vector3.zero).AddComponent<FireEffectParticleScript>();
		// The rocket prefab waits at y=-100 and is left out when counting fired rockets.
		var rocket = Obj("Rocket", new Vector3(0, -100, 0)).AddComponent<RocketScript>();
		rocket.movementSpeed = 30f;
		pool.rocketPrefab = rocket;
		poolGo.SetActive(true);
		Frames(1);
		// Health values are set after the first frame, and the starting value is kept for the
		// comparison.
		HealthManager.SetHealthValues(100, 100, 60);
		float health = HealthManager.HealthValue;

		// Builds an inactive craft whose cannon fires once a second for 5 damage and whose mover
		// flies at 20. Only Helicopter_Circle craft are marked as copters; they stop 40 units out
		// and circle at 10. The object is activated last.
		GenericMovementScript Craft(GenericCannonScript.GunType gun, Vector3 pos, GenericMovementScript.MovementType path)
		{
			var go = Obj("Craft", pos);
			go.SetActive(false);
			var cannon = go.AddComponent<GenericCannonScript>();
			cannon.Muzzle = Obj("Muzzle", pos, null, go.transform);
			cannon.fireTransform = go.transform;
			cannon.Gun = gun; cannon.damage = 5; cannon.fireRate = 1f; cannon.planeMgShots = 3;
			var move = go.AddComponent<GenericMovementScript>();
			move.cannon = cannon; move.Movement = path; move.isCopter = path == GenericMovementScript.MovementType.Helicopter_Circle;
			move.movementSpeed = 20f; move.copterStopDistance = 40f; move.circleSpeed = 10f;
			go.SetActive(true);
			return move;
		}
		// The gunship starts 200 units along +z, the rocket copter 200 along +x, and the
		// straight-flying jet 200 along -z, heading over the player.
		var gunship = Craft(GenericCannonScript.GunType.MachineGun, new Vector3(0, 20, 200), GenericMovementScript.MovementType.Helicopter_Circle);
		Craft(GenericCannonScript.GunType.Rocket, new Vector3(200, 20, 0), GenericMovementScript.MovementType.Helicopter_Circle);
		var jet = Craft(GenericCannonScript.GunType.MachineGun, new Vector3(30, 50, -200), GenericMovementScript.MovementType.Straight);

		RunFor(12f);
		NoErrors();
		// After 12 s the gunship holds 35 to 41 units from the player, around its stop distance of
		// 40.
		Assert.InRange(Vector3.Distance(gunship.transform.position, player.transform.position), 35f, 41f);
		Assert.True(HealthManager.HealthValue < health);
		Assert.NotEmpty(Object.FindObjectsOfType<RocketScript>().Where(r => r != rocket));
		Assert.True(jet.transform.position.z > 0f);                    // the jet passed over the player
		Assert.Equal(0, jet.cannon.planeMgShots);                      // after its three shots

		player.setDamage(1000);                                        // a dead player is no longer shot at
		// Rockets are counted once the player is dead, and the count must not grow.
		var shots = Object.FindObjectsOfType<RocketScript>().Length;
		RunFor(5f);
		Assert.Equal(shots, Object.FindObjectsOfType<RocketScript>().Length);
		NoErrors();
	}

	// The air strike power-up over player, its jet at jetAt, dropping copies of bomb.
	static AirStrikeScript Strike(GameObject player, Vector3 jetAt, AirStrikeBomb bomb)
	{
		// The bomb gets a Renderer before the strike is made, and one frame lets the strike start.
		bomb.gameObject.AddComponent<Renderer>();
		var strike = Make<AirStrikeScript>();
		strike.player = player; strike.jet = Obj("Jet", jetAt); strike.bombPrefab = bomb;
		Frames(1);
		return strike;
	}

	[Fact]
	public void PowerUpsLayMinesSendTheJetAndHomeTheRocket()
	{
		var player = Obj("Player", new Vector3(0, 0, 0), "Player");
		var mine = Obj("Mine", new Vector3(0, -100, 0)).AddComponent<MineItemScript>();
		mine.gameObject.AddComponent<SphereCollider>().isTrigger = true;
		var mines = Make<PowerMineScript>();
		mines.player = player; mines.minePrefab = mine;
		Frames(1);
		// One deployment lays 15 mines, each 10 units from the player at the origin.
		mines.deployMines();
		var laid = Object.FindObjectsOfType<MineItemScript>().Where(m => m != mine).ToArray();
		Assert.Equal(15, laid.Length);
		Assert.All(laid, m => Assert.InRange(Vector3.Distance(m.transform.position, Vector3.zero), 9.99f, 10.01f));
		Hud();
		var walker = Enemy<EnemyScript>("Walker", new Vector3(0, 0, 50));
		walker.gameObject.AddComponent<Rigidbody>();
		Frames(1);
		walker.transform.position = laid[3].transform.position;        // steps on a mine
		Frames(2);
		Assert.Equal(100f - 13f, walker.currentHealth);                 // 12 on the first row, plus mine level 1
		Assert.False(laid[3].gameObject.activeSelf);
		walker.transform.position = new Vector3(0, 0, 50);
		mines.deployMines();                                            // only the blown slot is laid again
		Assert.Equal(15, Object.FindObjectsOfType<MineItemScript>().Count(m => m != mine));

		// At the higher mines level, a fresh PowerMineScript lays 45 mines on top of the 15
		// already out.
		PreferenceManager.setMinesLevel(Constants.LV_AIRSTRIKE_2);
		var mines3 = Make<PowerMineScript>();
		mines3.player = player; mines3.minePrefab = mine;
		Frames(1);
		mines3.deployMines();
		Assert.Equal(15 + 45, Object.FindObjectsOfType<MineItemScript>().Count(m => m != mine));

		var bomb = Obj("Bomb", new Vector3(0, -100, 0)).AddComponent<AirStrikeBomb>();
		var strike = Strike(player, new Vector3(0, 50, -300), bomb);
		// Within 4 s, 10 bombs are dropped and the jet, which started at z=-300, has passed the
		// player.
		strike.launchStrike();
		RunFor(4f);
		Assert.Equal(10, Object.FindObjectsOfType<AirStrikeBomb>().Count(b => b != bomb));
		Assert.True(strike.jet.transform.position.z > 0f);

		var rocket = Obj("Rocket", Vector3.zero).AddComponent<PlayerRocketScript>();
		rocket.movementSpeed = 30f; rocket.rotationSpeed = 5f;
		// The rocket homes on the walker. Once the walker is destroyed and no other enemy is left,
		// the rocket is gone two frames later.
		rocket.fire(10, -30f);
		Assert.True(RunUntil(() => Vector3.Distance(rocket.transform.position, walker.transform.position) < 2f, 5f));
		Object.Destroy(walker.gameObject);                              // its target gone, no other enemy about
		Frames(2);
		Assert.True(rocket == null);                                    // the rocket goes back
		NoErrors();
	}

	// A rocket or bomb: a small trigger carrying a rigidbody.
	static T Projectile<T>(Vector3 pos) where T : MonoBehaviour
	{
		// A 1-unit trigger with a rigidbody, so it raises trigger events against plain colliders
		// such as the characters'.
		var p = Trigger<T>(pos, 1f);
		p.gameObject.AddComponent<Rigidbody>();
		return p;
	}

	[Fact]
	public void RocketsAndBombsThatReachACharacterDoTheirDamageOnceAndGoBack()
	{
		Hud();
		var player = Obj("Player", Vector3.zero, "Player").AddComponent<PlayerScript>();
		player.gameObject.AddComponent<CapsuleCollider>();
		Make<HealthManager>();
		var walker = Enemy<EnemyScript>("Walker", new Vector3(0, 0, 50));
		Frames(1);
		HealthManager.SetHealthValues(100, 100, 60);

		// An enemy helicopter's rocket, fired at the player as its cannon does.
		var rocket = Projectile<RocketScript>(new Vector3(0, 0, 30));
		rocket.movementSpeed = 30f;
		// Aimed from 30 units out at speed 30, the rocket reaches the player in about a second,
		// and its 10 damage leaves health at 90.
		rocket.transform.LookAt(player.transform.position);
		rocket.fire(10);
		RunFor(2f);
		Assert.Equal(90f, HealthManager.HealthValue, 0);                // (health refills slowly)
		Assert.True(rocket == null);                                    // not pooled: destroyed

		// The player's homing rocket.
		var homing = Projectile<PlayerRocketScript>(Vector3.zero);
		homing.movementSpeed = 30f; homing.rotationSpeed = 5f;
		// The homing rocket's 25 damage takes the walker from 100 to 75, once, and then the rocket
		// is gone.
		homing.fire(25, -30f);
		RunFor(4f);
		Assert.Equal(75f, walker.currentHealth);
		Assert.True(homing == null);

		// The air strike's bombs fall around the player; one reaches the guard beside him.
		var guard = Enemy<EnemyScript>("Guard", new Vector3(1, 0, 0), 60f);
		var bomb = Projectile<AirStrikeBomb>(new Vector3(0, -100, 0));
		var strike = Strike(player.gameObject, new Vector3(0, 8, -300), bomb);
		strike.launchStrike();
		// The guard stands 1 unit from the player with 60 health. Only one bomb's AIRSTRIKE_DAMAGE
		// lands on him, and three more seconds leave that total unchanged.
		Assert.True(RunUntil(() => guard.currentHealth < 60f, 5f));
		Frames(1);
		Assert.Equal(60f - Constants.AIRSTRIKE_DAMAGE, guard.currentHealth);
		Assert.Equal(1, ObjectPool.Count(bomb));                        // back at once; the others explode first
		RunFor(3f);
		Assert.Equal(60f - Constants.AIRSTRIKE_DAMAGE, guard.currentHealth);
		NoErrors();
	}

	[Fact]
	public void AirStrikeDropsOnceAsTheJetPassesOverThePlayerWhateverTheStartDistance()
	{
		var bomb = Obj("Bomb", new Vector3(0, -100, 0)).AddComponent<AirStrikeBomb>();
		// The player stands at z=13 and the jet starts at z=-300. The pool empties on the frame
		// the jet passes over, so the jet is then at most 2 * SPEED / 60 past z=13.
		var strike = Strike(Obj("Player", new Vector3(0, 0, 13)), new Vector3(0, 50, -300), bomb);
		int completed = 0;
		AirStrikeScript.OnAirstrikeComplete += () => completed++;
		strike.launchStrike();
		Assert.True(RunUntil(() => ObjectPool.Count(bomb) == 0, 5f));   // all ten bombs out
		Assert.InRange(strike.jet.transform.position.z - 13f, 0f, 2 * strike.SPEED / 60f);   // on the frame it passed over
		// Completion fires once, the jet is hidden, and all 10 bombs are back in the pool.
		Assert.True(RunUntil(() => completed == 1, 6f));
		Assert.False(strike.jet.activeSelf);
		Assert.Equal(10, ObjectPool.Count(bomb));

		// At 10 frames a second each bomb falls past the player's height in one frame, and still goes off.
		strike.launchStrike();
		Assert.True(RunUntil(() => completed == 2, 10f, 0.1f));
		Assert.True(RunUntil(() => ObjectPool.Count(bomb) == 10, 2f, 0.1f));
		NoErrors();
	}

	[Fact]
	public void EnemyBulletsHitThePlayerOrTheSceneryAndEndTheGameOnce()
	{
		var hud = Hud();
		var player = Obj("Player", Vector3.zero, "Player").AddComponent<PlayerScript>();
		var body = player.gameObject.AddComponent<CapsuleCollider>();
		var wall = Obj("Wall", new Vector3(0, 0, 5)).AddComponent<BoxCollider>();
		var sparks = Make<PoolingSystem>();
		sparks.prefabs.Add(Obj("Spark", Vector3.zero));
		// The bullet deals 30, and its hit effect is the spark prefab from the pooling system.
		var bullet = Obj("Bullet", new Vector3(0, 0, 10)).AddComponent<BulletScript>();
		bullet.damage = 30f;
		bullet.explosionParticle = sparks.prefabs[0];
		int overs = 0;
		PlayerScript.OnGameOver += () => overs++;
		Frames(1);
		// Reactivates the bullet and delivers OnCollisionEnter by message with a one-contact
		// Collision on the given collider.
		void Hit(Collider c)
		{
			bullet.gameObject.SetActive(true);
			bullet.SendMessage("OnCollisionEnter", new Collision { collider = c, contacts = new ContactPoint[1] });
		}
		void Land()                                                    // one hit in three lands
		{
			// Keeps hitting until health changes, however many misses that takes.
			float health = player.playerCurrentHealth;
			while (player.playerCurrentHealth == health) Hit(body);
		}

		Hit(wall);                                                     // scenery: back to its pool at once
		Assert.False(bullet.gameObject.activeSelf);
		NoErrors();
		Land();                                                        // a hit flashes the screen
		Assert.True(hud.hitSprite.gameObject.activeSelf);
		Land();                                                        // a second one during the flash stops it
		Assert.False(hud.hitSprite.gameObject.activeSelf);
		RunFor(1f);
		Land();                                                        // the next one flashes again
		Assert.True(hud.hitSprite.gameObject.activeSelf);
		Land();
		Assert.True(player.isPlayerDead());
		for (int i = 0; i < 6; i++) Hit(body);                         // later hits change nothing
		Assert.Equal(1, overs);
		// Four landed hits of 30 from 100 give -20; the six later hits add no damage and no second
		// game over.
		Assert.Equal(-20f, player.playerCurrentHealth);
		NoErrors();
	}

	[Fact]
	public void ABodysBloodSpillGrowsInSight()
	{
		var body = Obj("Body", new Vector3(3, 1, 8));
		var spill = body.AddComponent<bloodSpillScript>();
		spill.bloodSpill = Obj("Spill", Vector3.zero, null, body.transform);
		var sprite = spill.bloodSpill.AddComponent<SpriteRenderer>();
		Frames(1);
		// spillBlood detaches the spill from the body; 5 s later it has grown to a scale of 0.6 to
		// 0.8 at full opacity.
		spill.spillBlood(body.transform);
		RunFor(5f);
		Assert.Null(spill.bloodSpill.transform.parent);
		Assert.InRange(spill.bloodSpill.transform.localScale.x, 0.6f, 0.8f);
		Assert.Equal(1f, sprite.color.a);
		NoErrors();
	}

	[Fact]
	public void F22HoldsItsPathWithoutStoppingTheGame()
	{
		var f22 = Make<F22Script>();
		f22.WayPoints = new[] { Obj("A", Vector3.zero).transform, Obj("B", new Vector3(0, 0, 100)).transform };
		// Three frames on a two-point path leave the jet exactly on the second waypoint, z=100.
		Frames(3);
		Assert.Equal(new Vector3(0, 0, 100), f22.transform.position);
	}

	[Fact]
	public void EncounterSlowsTheVehicleWhileItsEnemiesAttackAndHelicopterWaitsForItsOwn()
	{
		Hud();
		// Level(4) matches the four prisoners split between the two encounters.
		Level(4);
		var car = Car("Car", new Vector3(0, 0, -10));
		car.SetTarget(Obj("Road", new Vector3(0, 0, 500)).transform);
		// Heading from z=-10 to z=500, the car crosses the encounter trigger at the origin, where
		// its speed drops to speedOfEncounter, 5.
		car.isCarOn = true;
		var encounter = Trigger<EnemyEncounterScript>(Vector3.zero);
		encounter.EnemiesToBeActivated = new[] { Prisoner("A", new Vector3(10, 0, 0)), Prisoner("B", new Vector3(-10, 0, 0)) };
		encounter.speedOfEncounter = 5f;
		var heli = Obj("Heli", new Vector3(100, 30, -20)).AddComponent<AeroplaneAiControl>();
		heli.SetTarget(Obj("Sky", new Vector3(100, 30, 500)).transform);
		// A Vehicle-tagged body rides under the helicopter, so it enters the HeliToEnemyEncounter
		// box at z=0 on the way along z.
		Mover("Body", Vector3.zero, "Vehicle").transform.SetParent(heli.transform, false);
		var heliStop = Trigger<HeliToEnemyEncounter>(new Vector3(100, 30, 0));
		heliStop.EnemiesToBeActivated = new[] { Prisoner("C", new Vector3(90, 0, 0)), Prisoner("D", new Vector3(110, 0, 0)) };
		Constants.BeginPressed = true;

		RunFor(2.5f);
		Assert.Equal(5f, car.GetComponent<CarController>().MaxSpeed);
		Assert.All(encounter.EnemiesToBeActivated, p => Assert.True(p.enabled));
		Assert.True(heli.StopHeli);
		float z = heli.transform.position.z;
		RunFor(1f);
		Assert.Equal(z, heli.transform.position.z);

		// Killing all four enemies restores the car's MaxSpeed to 40 and releases the helicopter,
		// which then covers more than 10 units in a second.
		foreach (var p in encounter.EnemiesToBeActivated.Concat(heliStop.EnemiesToBeActivated))
			p.GetComponent<EnemyScript>().setDamage(1000, Vector3.zero);
		Assert.Equal(40f, car.GetComponent<CarController>().MaxSpeed);
		Assert.False(heli.StopHeli);
		RunFor(1f);
		Assert.True(heli.transform.position.z > z + 10f);
		NoErrors();
	}

	[Fact]
	public void ParatroopersDropOneByOneAndLandReadyToFight()
	{
		Hud();
		Level(2);
		var heli = Obj("Transport", new Vector3(0, 80, 0));
		heli.SetActive(false);
		heli.AddComponent<Animator>();
		var troopers = new[] { Prisoner("P1", new Vector3(0, 80, 0)), Prisoner("P2", new Vector3(0, 80, 0)) };
		foreach (var t in troopers)
		{
			t.gameObject.AddComponent<Rigidbody>();
			// Each trooper gets a rigidbody, a disabled agent and a chute child, and starts
			// inactive at y=80.
			t.GetComponent<NavMeshAgent>().enabled = false;
			Obj("Chute", Vector3.zero, null, t.transform).AddComponent<ParachutModel>();
			t.gameObject.SetActive(false);
		}
		var jump = heli.AddComponent<EnemyParachutJump>();
		jump.ParatroopersEnemyList = troopers.Select(t => t.gameObject).ToArray();
		heli.SetActive(true);
		Trigger<ParachutLanding>(Vector3.zero, 10f);
		Constants.BeginPressed = true;
		Frames(2);
		// Two frames after the start, the transport's animator has HeliFly set.
		Assert.True(heli.GetComponent<Animator>().GetBool("HeliFly"));

		// Each DropEnemy activates the next trooper in list order, and a third call finds none
		// left.
		jump.DropEnemy();
		Assert.True(troopers[0].gameObject.activeSelf && !troopers[1].gameObject.activeSelf);
		jump.DropEnemy();
		jump.DropEnemy();                                               // no one is left: nothing happens
		foreach (var t in troopers) t.transform.position = Vector3.zero;   // touched down
		// On the 10-unit ParachutLanding box, each trooper's behaviour and agent are turned on,
		// its body made kinematic and its chute hidden.
		RunFor(1.5f);
		foreach (var t in troopers)
		{
			Assert.True(t.enabled && t.GetComponent<NavMeshAgent>().enabled);
			Assert.True(t.GetComponent<Rigidbody>().isKinematic);
			Assert.False(t.GetComponentInChildren<ParachutModel>(true).gameObject.activeSelf);
		}
		NoErrors();
	}

	[Fact]
	public void BullyHarassesThenKillsHisVictimAndGoesBackToHisRoute()
	{
		Hud();
		Level(2);
		var victim = Prisoner("Victim", new Vector3(2, 0, 0));
		var bully = Prisoner("Bully", Vector3.zero);
		bully.enemyTarget = victim.transform;
		// The victim stands 2 units away, and BullyBehavior's BullyTime of 6 s is how long the
		// harassment lasts.
		bully.AttackAfterTime = 60f;
		var script = bully.gameObject.AddComponent<BullyBehavior>();
		script.BullyTime = 6f;
		Constants.BeginPressed = true;
		RunFor(1f);
		// The bully is at State 17 after 1 s and 14 by 6.5 s. The victim reaches 41 and is
		// disabled by 8.5 s, and by 9.5 s the bully's route behaviour is back on with
		// BullyBehavior off.
		Assert.Equal(17, State(bully));
		RunFor(5.5f);
		Assert.Equal(14, State(bully));
		RunFor(2f);
		Assert.Equal(41, State(victim));
		Assert.False(victim.enabled);
		RunFor(1f);
		Assert.True(bully.enabled);
		Assert.False(script.enabled);
		NoErrors();
	}

	[Fact]
	public void ExitsLoseTheMissionOrCompleteItWhenTheLastCivilianIsOut()
	{
		var hud = Hud();
		int lost = 0;
		// Subscribed before anything exits, so the Disable exit's game over is counted exactly
		// once.
		ExitBehavior.OnGameOver += () => lost++;
		var exit = Trigger<ExitBehavior>(Vector3.zero);
		exit._ExitType = ExitBehavior.ExitType.Disable;
		var heli = Obj("Rescue", new Vector3(100, 0, 0)).AddComponent<HeliMovement>();
		// The rescue helicopter is its own end point, and the CiviliansEscape exit is parented to
		// it at the same spot.
		heli.EndPoint = heli.transform;
		var escape = Trigger<ExitBehavior>(new Vector3(100, 0, 0));
		escape.transform.SetParent(heli.transform, true);
		escape._ExitType = ExitBehavior.ExitType.CiviliansEscape;
		escape.numOfCivilians = 2;
		Frames(2);

		// A prisoner that is not a civilian, moved onto the Disable exit, is hidden and loses the
		// game.
		var runner = Prisoner("Runner", new Vector3(0, 0, 30));
		runner.gameObject.AddComponent<Rigidbody>();
		runner.transform.position = Vector3.zero;
		Frames(2);
		Assert.False(runner.gameObject.activeSelf);
		Assert.Equal(1, lost);

		var civilians = new[] { Prisoner("C1", new Vector3(0, 0, 30)), Prisoner("C2", new Vector3(0, 0, 30)) };
		foreach (var c in civilians) { c.GetComponent<EnemyScript>().isCivilian = true; c.gameObject.AddComponent<Rigidbody>(); }
		// With numOfCivilians 2, the first civilian out is only hidden. The second starts the
		// HUD's lvlCompleteFunctionality, and no further loss is counted.
		civilians[0].transform.position = new Vector3(100, 0, 0);
		Frames(2);
		Assert.False(civilians[0].gameObject.activeSelf);
		Assert.False(hud.IsInvoking("lvlCompleteFunctionality"));
		civilians[1].transform.position = new Vector3(100, 0, 0);
		Frames(2);
		Assert.False(civilians[1].gameObject.activeSelf);
		Assert.True(hud.IsInvoking("lvlCompleteFunctionality"));        // the mission is complete
		Assert.Equal(1, lost);
		NoErrors();
	}
}
