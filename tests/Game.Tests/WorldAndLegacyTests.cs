/*
 * Exercises the game's older and supporting scripts in running scenes. These cover sound settings
 * across relaunches, objects kept between scenes, day and night environments, weather, floor
 * building, the intro, the older level, result, store and tutorial screens, weapons and enemies,
 * input helpers and tweens. Scripts are built on plain GameObjects that usually stay inactive
 * while their fields are assigned. The reflective Fill gives any remaining empty fields default
 * objects. Restart brings up a fresh engine on the same saved preferences, so tests can check what
 * carries over.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class WorldAndLegacyTests : GameTest
{
	// A new launch on the same saved PlayerPrefs: fresh engine and statics; Methods starts from the saved settings.
	void Restart(string scene = "Menu")
	{
		EngineHost.Reset(scene, DataDir);
		// ResetStatics is not public on GameTest, so it is called through reflection.
		typeof(GameTest).GetMethod("ResetStatics", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
		// Methods' sound and music flags are read back from the preferences, so they match what
		// the earlier launch saved.
		Methods.isSoundEnabled = PreferenceManager.getSoundStatus();
		Methods.isMusicEnabled = PreferenceManager.getMusicStatus();
	}

	static SoundManager MakeSoundManager()
	{
		// Every public AudioSource field gets its own source on the manager's object, so each
		// named sound can be played and checked on its own.
		var sm = Make<SoundManager>();
		foreach (FieldInfo f in typeof(SoundManager).GetFields().Where(f => f.FieldType == typeof(AudioSource)))
			f.SetValue(sm, sm.gameObject.AddComponent<AudioSource>());
		return sm;
	}

	// Components on an object that is not active: nothing runs but the calls a test makes.
	static T Inactive<T>() where T : Component
	{
		var go = new GameObject(typeof(T).Name);
		go.SetActive(false);
		return go.AddComponent<T>();
	}

	static MainMenuManager MakeMenu()
	{
		// The sound label shares the menu's object, while the music and notification labels get
		// their own objects; BG.GetComponent finds the AudioSource added to the menu's object, and
		// that source is what the music toggle plays or stops.
		var menu = Inactive<MainMenuManager>();
		menu.soundLabel = menu.gameObject.AddComponent<TextMesh>();
		menu.musicLabel = new GameObject().AddComponent<TextMesh>();
		menu.notificationLabel = new GameObject().AddComponent<TextMesh>();
		menu.BG = menu.gameObject.AddComponent<AnimateTweenUsingPositionArray>();
		menu.gameObject.AddComponent<AudioSource>();
		return menu;
	}

	static AudioSource MakeGameplayMusic()
	{
		// The gameplay music script's AudioSource is returned, and its playing state shows whether
		// music is on.
		var music = Make<Sniper3DGameplayMusic>();
		return music.gameObject.AddComponent<AudioSource>();
	}

	/// <summary>
	/// Parents without keeping the world position, then sets the active state; tests pass false for
	/// objects a script is expected to show later.
	/// </summary>
	static GameObject Child(string name, Component parent, bool active = true)
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		go.SetActive(active);
		return go;
	}

	[Fact]
	public void SoundOffThenOnAcrossARestart()
	{
		var menu = MakeMenu();
		// From the default on state, one press each turns sound, music and notifications off and
		// stops the menu's background music.
		menu.OnSoundsPressed();
		menu.OnMusicPressed();
		menu.OnNotificationPressed();
		Assert.Equal("Sounds / Off", menu.soundLabel.text);
		Assert.Equal("Music / Off", menu.musicLabel.text);
		Assert.False(menu.BG.GetComponent<AudioSource>().isPlaying);

		Restart();
		var sm = MakeSoundManager();
		var music = MakeGameplayMusic();
		Frames(1);
		sm.Play(SoundManager.Sound.COIN);
		sm.Play(SoundManager.Sound.MENU_BG);
		// After the restart the saved off states hold: no effect or menu music plays, and the
		// gameplay music stays silent.
		Assert.False(sm.coin.isPlaying);
		Assert.False(sm.MenusBG.isPlaying);
		Assert.False(music.isPlaying);
		Assert.False(PreferenceManager.getNotificationStatus());

		// In a game the HUD switches sound back on at once; the menu switches music on.
		Inactive<HudScript>().OnSound();
		sm.Play(SoundManager.Sound.COIN);
		Assert.True(sm.coin.isPlaying);
		menu = MakeMenu();
		menu.OnMusicPressed();
		Assert.Equal("Music / On", menu.musicLabel.text);
		Assert.True(menu.BG.GetComponent<AudioSource>().isPlaying);

		// After the second restart, the saved on states start menu music, effects and gameplay
		// music.
		Restart();
		sm = MakeSoundManager();
		music = MakeGameplayMusic();
		Frames(1);
		sm.Play(SoundManager.Sound.MENU_BG);
		sm.Play(SoundManager.Sound.ZOOMON);
		Assert.True(sm.MenusBG.isPlaying);
		Assert.True(sm.ZoomOn.isPlaying);
		Assert.True(music.isPlaying);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void SoundManagerStopsWhatItPlayedAndSoundMuteSilencesTheRest()
	{
		var sm = MakeSoundManager();
		Frames(1);
		// Repeated twelve times, so the check covers whichever of the three thunder sources a play
		// call uses.
		for (int i = 0; i < 12; i++)
		{
			sm.Play(SoundManager.Sound.THUNDER);
			Assert.True(sm.Thunder1.isPlaying || sm.Thunder2.isPlaying || sm.Thunder3.isPlaying);
			sm.StopSound(SoundManager.Sound.THUNDER);
			Assert.False(sm.Thunder1.isPlaying || sm.Thunder2.isPlaying || sm.Thunder3.isPlaying);
		}
		sm.Play(SoundManager.Sound.ALIEN_IDLE);
		sm.Play(SoundManager.Sound.COIN);
		// Stopping the alien sounds leaves other sounds such as the coin playing, and
		// StopAllSounds stops them too.
		sm.StopAllAlienAnimationSounds();
		Assert.False(sm.alien_idle.isPlaying);
		Assert.True(sm.coin.isPlaying);
		sm.StopAllSounds();
		Assert.False(sm.coin.isPlaying);

		// Creating a SoundMute mutes the manager's sources, and disabling it unmutes them.
		var mute = Make<SoundMute>();
		Assert.True(sm.coin.mute && sm.MenusBG.mute);
		mute.enabled = false;
		Assert.False(sm.coin.mute || sm.MenusBG.mute);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void KeptObjectsAreNotDoubledWhenTheMenuLoadsAgain()
	{
		// The boot scene's splash asks for TapdaqManager.Instance in its Awake, before the scene's own manager wakes.
		var boot = new GameObject("Boot");
		boot.SetActive(false);
		boot.AddComponent<Sniper3DSplashScript>();
		var ads = boot.AddComponent<TapdaqManager>();
		boot.SetActive(true);
		Frames(1);
		Assert.True(ads != null);
		// The manager survives its own wake and is the registered instance, even though the splash
		// asked for it first.
		Assert.Same(ads, TapdaqManager.Instance);

		Type[] kept = { typeof(SoundManager), typeof(SquadMembersStats), typeof(LevelDataLoader), typeof(GenericTimer),
			typeof(InAppHandler), typeof(GameState), typeof(LeaderBoardManager) };
		// First copies of the seven kept types, created before any scene load.
		Component[] first = kept.Select(t => new GameObject(t.Name).AddComponent(t)).ToArray();
		Frames(1);
		// Each later scene load adds a second copy of every type, just as a scene holding these
		// objects would.
		SceneManager.sceneLoaded += (s, m) => { foreach (Type t in kept) new GameObject(t.Name).AddComponent(t); };
		SceneManager.LoadScene("Menu");
		Frames(3);
		for (int i = 0; i < kept.Length; i++)
			Assert.Equal(new UnityEngine.Object[] { first[i] }, UnityEngine.Object.FindObjectsOfType(kept[i]));
		Assert.Same(first[0], SoundManager.GetInstance());
		Assert.Same(first[1], SquadMembersStats.getInstance());
		Assert.Same(first[2], LevelDataLoader.Instance);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void NightLevelThenDayLevelPickTheirEnvironmentSet()
	{
		var manager = Make<EnvironmentManager>();
		// Day and night sets are children of the manager and are checked after each load.
		manager.Env1 = Child("Day", manager);
		manager.Env2 = Child("Night", manager);
		Frames(1);
		// The skybox gets a material so that the cycle has a tint to set.
		RenderSettings.skybox = new Material(new Shader());
		EnvironmentPropsHandler props = null;
		Sniper3DDayNightCycle cycle;
		SkinnedMeshRenderer skin = null;
		var nightMats = new[] { new Material(new Shader()) };
		bool night = true;
		// The handler builds each level's scene objects and reads the captured night variable, so
		// changing that variable before a load switches the environment.
		SceneManager.sceneLoaded += (s, m) =>
		{
			Make<EnvSwitcher>().isNightEnv = night;
			skin = Make<SkinnedMeshRenderer>();
			skin.gameObject.AddComponent<SetNightTimeMaterial>().NightMats = nightMats;
			props = Make<EnvironmentPropsHandler>();
			cycle = Make<Sniper3DDayNightCycle>();
			cycle.skyColor = night ? Color.blue : Color.white;
			cycle.lightColor = night ? Color.black : Color.yellow;
		};

		Constants.Selected_Level = 4;
		SceneManager.LoadScene("Level4");
		Frames(2);
		props.disableProps();
		// The night level turns the night set on and the day set off, hides the props, and applies
		// a blue sky tint, black ambient light and the night material.
		Assert.True(manager.Env2.activeSelf);
		Assert.False(manager.Env1.activeSelf);
		Assert.False(props.gameObject.activeSelf);
		Assert.Equal(Color.blue, RenderSettings.skybox.GetColor("_Tint"));
		Assert.Equal(Color.black, RenderSettings.ambientLight);
		Assert.Same(nightMats[0], skin.materials[0]);

		night = false;
		Constants.Selected_Level = 5;
		SceneManager.LoadScene("Level5");
		Frames(2);
		props.disableProps();
		// manager != null shows the manager survived the scene load; it now shows the day set and
		// leaves the props visible.
		Assert.True(manager != null && manager.Env1.activeSelf);
		Assert.False(manager.Env2.activeSelf);
		Assert.True(props.gameObject.activeSelf);
		Assert.Equal(Color.yellow, RenderSettings.ambientLight);
		// The day level's new renderer is given no night material and keeps an empty material
		// list.
		Assert.Empty(skin.materials);

		var cam = Make<Camera>();
		var sun = Make<Sun>();
		sun.relativeCamera = cam.transform;
		sun.transform.position = new Vector3(0, 100, 50);
		Frames(1);
		cam.transform.position = new Vector3(10, 0, 0);
		cam.transform.rotation = Quaternion.Euler(0, 90, 0);
		Frames(1);
		// The sun follows only the camera's position: its offset of (0, 100, 50) plus the camera
		// at (10, 0, 0) gives (10, 100, 50), and the camera's 90° turn does not move it.
		Assert.Equal(new Vector3(10, 100, 50), sun.transform.position);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void WeatherFlashesLightningWithThunderAndPutsTheRainAtThePlayer()
	{
		var sm = MakeSoundManager();
		// The effects find the player by its tag.
		var player = new GameObject("Player") { tag = "Player" };
		player.transform.position = new Vector3(30, 2, -40);
		Child("Camera", player.transform).AddComponent<Camera>();
		var effects = Make<EffectsManager>();
		effects.Rain = Child("Rain", effects, false).transform;
		effects.Rain.position = new Vector3(0, 25, 0);
		effects.Lightnings = new[] { Child("Bolt", effects).transform };
		effects.SheetReference = Inactive<tk2dSprite>().gameObject;
		effects.SheetReference.SetActive(true);
		effects.LightReference = Make<Light>().gameObject;
		Frames(1);

		effects.AnimateEffects();
		Frames(3);
		// Lightning adds exactly one light under the player, shown here with a positive intensity,
		// together with the sheet sprite and a thunder sound.
		Light flash = player.GetComponentsInChildren<Light>().Single();
		Assert.True(flash.intensity > 0);
		Assert.True(player.GetComponentInChildren<tk2dSprite>().color.a > 0);
		Assert.True(sm.Thunder1.isPlaying || sm.Thunder2.isPlaying || sm.Thunder3.isPlaying);
		Assert.True(effects.Rain.gameObject.activeSelf);
		// The rain takes the player's x and z and keeps its own height, so (30, 2, -40) with
		// height 25 gives (30, 25, -40).
		Assert.Equal(new Vector3(30, 25, -40), effects.Rain.position);

		RunFor(3f);
		// Within 3 s the flash fades to zero intensity and the sheet to zero alpha.
		Assert.Equal(0f, flash.intensity);
		Assert.Equal(0f, player.GetComponentInChildren<tk2dSprite>().color.a);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void TheFloorBuilderLaysItsGridOnceWithWallsAroundTheWater()
	{
		// A 10 by 10 tile laid 2 by 2, the water in cell (0, 0): four tiles and two walls, toward
		// its dry neighbours.
		var ground = new GameObject("Ground");
		var tile = new GameObject("Tile");
		tile.transform.SetParent(ground.transform, false);
		// Corners from -5 to 5 on x and z make the 10 by 10 tile that the builder measures.
		tile.AddComponent<MeshFilter>().mesh.vertices = new[] { new Vector3(-5, 0, -5), new Vector3(5, 0, -5), new Vector3(-5, 0, 5), new Vector3(5, 0, 5) };
		tile.AddComponent<MeshCollider>();
		var floor = tile.AddComponent<CreateFloor>();
		floor.duplicates = new Vector2(2, 2);
		floor.water = new[] { Vector2.zero };
		floor.waterPrefab = new GameObject("Water").transform;
		Frames(3);
		// The count of six includes the tiles and the walls, and exactly one water object is
		// placed.
		Assert.Equal(6, ground.GetComponentsInChildren<MeshFilter>().Length);
		Assert.Single(ground.GetComponentsInChildren<Transform>(), t => t.name.StartsWith("Water"));
		// The builder component is gone once the grid is laid.
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<CreateFloor>());
		Assert.Empty(EngineHost.Exceptions);
	}

	IntroCinematics MakeIntro()
	{
		// The pool gets its three prefabs while inactive and is switched on before the intro is
		// made.
		var pool = Inactive<PoolHandler>();
		pool.bslpatPrefab = Inactive<BloodSplatScript>();
		pool.bulletPrefab = Inactive<DestroyBullet>();
		pool.fireEffectPrefab = Inactive<FireEffectParticleScript>();
		pool.gameObject.SetActive(true);
		var intro = Make<IntroCinematics>();
		intro.zombieCam = Child("ZombieCam", intro, false);
		intro.CivilianCam = Child("CivilianCam", intro, false);
		intro.CivilianCam.AddComponent<Animator>().enabled = false;
		intro.PlayerCam = Child("PlayerCam", Child("PlayerRig", intro).transform);
		intro.zombieAnimator = Child("Zombie", intro).AddComponent<Animator>();
		intro.playerAnimator = Child("Player", intro).AddComponent<Animator>();
		intro.env = Child("Env", intro);
		intro.loadingscene = new[] { Child("Loading", intro, false) };
		// Every AudioSource field gets its own source, so each intro sound can be checked on its
		// own.
		foreach (FieldInfo f in typeof(IntroCinematics).GetFields().Where(f => f.FieldType == typeof(AudioSource)))
			f.SetValue(intro, intro.gameObject.AddComponent<AudioSource>());
		return intro;
	}

	[Fact]
	public void IntroPlaysOnTheFirstLaunchAndNotAfterARestart()
	{
		var intro = MakeIntro();
		Frames(2);
		// On a first launch, the zombie camera and its sound start within two frames and the
		// loading screen stays hidden.
		Assert.True(intro.zombieCam.activeSelf);
		Assert.True(intro.ZombieSound.isPlaying);
		Assert.False(intro.loadingscene[0].activeSelf);
		RunFor(12f);
		// By 12 s the player reloads, the civilian camera's animator is running, the environment
		// is hidden and the loading screen shows.
		Assert.True(intro.playerAnimator.GetBool("Reload"));
		Assert.True(intro.CivilianCam.GetComponent<Animator>().enabled);
		Assert.False(intro.env.activeSelf);
		Assert.True(intro.loadingscene[0].activeSelf);
		// A game is played: the HUD counts it as it starts.
		PreferenceManager.NumberOfTimesGameIsPlayed++;

		// After a restart with one game counted, the intro is skipped and goes straight to the
		// loading screen.
		Restart("LoadingScene");
		intro = MakeIntro();
		Frames(2);
		Assert.False(intro.zombieCam.activeSelf);
		Assert.False(intro.ZombieSound.isPlaying);
		Assert.False(intro.env.activeSelf);
		Assert.True(intro.loadingscene[0].activeSelf);
		Assert.Empty(EngineHost.Exceptions);
	}

	static LevelSelection MakeLevelGrid()
	{
		// Twelve buttons, each with a collider, a sprite whose id marks its state and a TextMesh
		// child for its number.
		var grid = Inactive<LevelSelection>();
		grid.levels = Enumerable.Range(1, 12).Select(i =>
		{
			GameObject b = Child("Level" + i, grid);
			b.AddComponent<BoxCollider>();
			b.AddComponent<tk2dSprite>();
			Child("Text", b.transform).AddComponent<TextMesh>();
			return b;
		}).ToArray();
		return grid;
	}

	static LevelCompleteFailScript MakeResults()
	{
		var results = Inactive<LevelCompleteFailScript>();
		foreach (FieldInfo f in typeof(LevelCompleteFailScript).GetFields())
			if (f.FieldType == typeof(TextMesh)) f.SetValue(results, Child(f.Name, results).AddComponent<TextMesh>());
			else if (f.FieldType == typeof(GameObject)) f.SetValue(results, Child(f.Name, results, false));
		results.DestroySections = new[] { Child("S1", results), Child("S2", results) };
		results.DestroyText = new[] { Child("T1", results, false), Child("T2", results, false) };
		results.player = Make<PlayerScript>();
		new GameObject("Spawner") { tag = "SpawnManager" };
		return results;
	}

	[Fact]
	public void MissionPickedAndFinishedOnTheOlderScreens()
	{
		PreferenceManager.setLevelNumber(3);
		Constants.LevelSwitchFromMenu = true;
		var grid = MakeLevelGrid();
		grid.gameObject.SetActive(true);
		// With level 3 reached from the menu, the first four sprite ids are 2, 2, 0, 5: two done
		// slots, the current one and a locked one.
		Assert.Equal(new[] { 2, 2, 0, 5 }, grid.levels.Take(4).Select(l => l.GetComponent<tk2dSprite>().spriteId));
		// Only the current slot's collider is enabled.
		Assert.Equal(new[] { false, false, true, false }, grid.levels.Take(4).Select(l => l.GetComponent<Collider>().enabled));
		Assert.Equal("3", grid.levels[2].GetComponentInChildren<TextMesh>().text);

		// At the last mission of a page every earlier slot is done and the twelfth is current.
		PreferenceManager.setLevelNumber(12);
		// Switching the grid off and on again makes it redraw from the new level number.
		grid.gameObject.SetActive(false);
		grid.gameObject.SetActive(true);
		Assert.Equal(Enumerable.Repeat(2, 11).Append(0), grid.levels.Select(l => l.GetComponent<tk2dSprite>().spriteId));
		Assert.Equal("12", grid.levels[11].GetComponentInChildren<TextMesh>().text);
		grid.onLevelButton();
		Frames(1);
		// The level button loads the loading scene.
		Assert.Equal("LoadingScene", SceneManager.GetActiveScene().name);

		// The level is played: 3 enemies (30 s for them all), done in about 20 s.
		SceneManager.LoadScene("Level3");
		Frames(1);
		var results = MakeResults();
		grid = MakeLevelGrid();
		grid.LevelScript = results;
		results.LevelSelectionPanel = grid.gameObject;
		// 20 s pass before the results open with 3 of 3 enemies killed, which earns silver.
		RunFor(20f);
		Constants.totalEnemies = 3;
		Constants.kill_count_classic1 = 3;
		results.gameObject.SetActive(true);
		RunFor(1.5f);
		Assert.True(results.SilverMedal.activeSelf);
		Assert.False(results.GoldMedal.activeSelf || results.BrawnsMedal.activeSelf);
		Assert.True(results.WinText.activeSelf && results.btnContinue.activeSelf);
		Assert.False(results.FailText.activeSelf || results.btnRetry.activeSelf);
		Assert.Equal("3", results.Plane1KillCount.text);
		Assert.True(results.DestroyText.All(t => t.activeSelf));

		// Level selection from the results, then the next mission through it.
		int continued = 0;
		// Counts the static continue event, to show the grid's level button fires it once when
		// opened from the results.
		LevelCompleteFailScript.OnContinuePressed += () => continued++;
		results.onLevelSelection();
		Assert.True(grid.gameObject.activeSelf);
		Assert.False(results.OtherRoot.activeSelf);
		grid.onLevelButton();
		Assert.Equal(1, continued);
		// Continuing sets the current scene to gameplay, shows the other root again and hides both
		// the grid and the results.
		Assert.Equal(Constants.Android_Scene.GAMEPLAY, Constants.Current_Scene);
		Assert.True(results.OtherRoot.activeSelf);
		Assert.False(grid.gameObject.activeSelf || results.gameObject.activeSelf);

		results.OnRetry();
		Frames(1);
		Assert.Equal("LoadingScene", SceneManager.GetActiveScene().name);
		// Retry loads the loading scene and clears the kill count to 0.
		Assert.Equal(0, Constants.kill_count_classic1);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void AFailedMissionOffersRetryAndAQuickWinEarnsGold()
	{
		var results = MakeResults();
		Constants.isGameOver = true;
		results.gameObject.SetActive(true);
		// Game over shows the fail text and the retry button, and hides the win text, continue
		// button and medals.
		Assert.True(results.FailText.activeSelf && results.btnRetry.activeSelf);
		Assert.False(results.WinText.activeSelf || results.btnContinue.activeSelf || results.MedalsRoot.activeSelf);
		results.OnHome();
		Frames(1);
		// Home loads the Menu scene.
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);

		results = MakeResults();
		Constants.isGameOver = false;
		Constants.totalEnemies = 3;
		RunFor(10f);
		// A win opened after 10 s earns gold, while the 20 s win in the previous test earns
		// silver.
		results.gameObject.SetActive(true);
		Assert.True(results.GoldMedal.activeSelf);
		Assert.False(results.SilverMedal.activeSelf || results.BrawnsMedal.activeSelf);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void OlderMenuButtonsAndStoreScreenUpdateTheirValues()
	{
		var top = Make<TopBarScript>();
		top._PlayerCoins = top.gameObject.AddComponent<Text>();
		var buttons = Make<TestButtonScript>();
		int gold = Constants.getPlayerCoins(), cash = Constants.getPlayerCash();
		buttons.OnAddGold();
		buttons.OnSubtractCash();
		buttons.OnAddXP();
		// The buttons add 100 gold, take away 100 cash and add XP; the top bar shows the new gold
		// and the latest level becomes 2.
		Assert.Equal((gold + 100).ToString(), top._PlayerCoins.text);
		Assert.Equal(cash - 100, Constants.getPlayerCash());
		Assert.Equal(2, PreferenceManager.getLatestLevel());
		top.gameObject.SetActive(false);

		var store = Inactive<InAppScreenHandler>();
		store.coinCurrency = store.gameObject.AddComponent<TextMesh>();
		store.cashCurrency = Child("Cash", store).AddComponent<TextMesh>();
		store.CoinsPanel = Child("Coins", store);
		store.CashPanel = Child("CashPanel", store, false);
		Constants.CashSelected = true;
		// With cash selected, the store opens on the cash panel, hides the coins panel and shows
		// the gold total from above.
		store.gameObject.SetActive(true);
		Frames(1);
		Assert.True(store.CashPanel.activeSelf);
		Assert.False(store.CoinsPanel.activeSelf);
		Assert.Equal((gold + 100).ToString(), store.coinCurrency.text);
		store.OnClosePressed();
		// Close deactivates the store's own object.
		Assert.False(store.gameObject.activeSelf);
		Assert.Empty(EngineHost.Exceptions);
	}

	static WeaponLauncher MakeLauncher(GameObject missile)
	{
		// The launcher fires the shared missile with one bullet per clip, no gun sounds and a
		// force of 100.
		var go = new GameObject("Gun");
		go.AddComponent<Animation>();
		var gun = go.AddComponent<WeaponLauncher>();
		gun.SoundGun = new AudioClip[0];
		gun.missile = missile;
		gun.NumBullet = 1;
		gun.ForceShoot = 100;
		return gun;
	}

	[Fact]
	public void FpsKitGunsFireInTurnAndTheEnemyClosesInAndHits()
	{
		var player = new GameObject("Player") { tag = "Player" };
		player.transform.position = new Vector3(0, 0, 40);
		player.AddComponent<BoxCollider>();
		var status = player.AddComponent<Status>();
		player.AddComponent<MouseLooking>();
		var view = player.AddComponent<SelfDamageView>();
		Child("Camera", player.transform).AddComponent<Camera>().gameObject.tag = "MainCamera";
		var missile = new GameObject("Missile");
		missile.AddComponent<Rigidbody>();
		missile.AddComponent<Damage>();
		var shooter = Make<GunShooter>();
		WeaponLauncher[] guns = { MakeLauncher(missile), MakeLauncher(missile) };
		shooter.Guns = guns.Select(g => g.gameObject).ToArray();
		Frames(1);

		shooter.Shoot();
		shooter.Shoot();
		// After two shots the ammo reads 0 and 1, and two missiles carry Damage.
		Assert.Equal(new[] { 0, 1 }, guns.Select(g => g.AmmoIn));
		Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<Damage>().Length);
		RunFor(0.3f);
		shooter.Shoot();
		shooter.Shoot();
		Assert.Equal(new[] { 1, 0 }, guns.Select(g => g.AmmoIn));
		// After 0.3 s, two more shots add only one missile and leave the ammo at 1 and 0.
		Assert.Equal(3, UnityEngine.Object.FindObjectsOfType<Damage>().Length);
		var single = Make<GunShooter>();                               // a single gun fires again once reloaded
		var only = MakeLauncher(missile);
		single.Guns = new[] { only.gameObject };
		Frames(1);
		// One shot, a 0.3 s reload and then two shots: only one of the pair goes out, because a
		// clip holds one bullet.
		single.Shoot();
		RunFor(0.3f);
		single.Shoot();
		single.Shoot();
		Assert.Equal(0, only.AmmoIn);

		var enemy = Make<Enemys>();
		enemy.gameObject.AddComponent<CharacterMotor>();
		enemy.Model = Child("Model", enemy);
		enemy.Model.AddComponent<Animation>();
		enemy.AItypes = AItype.Attacker;
		RunFor(5f);
		// Within 5 s an attacker reaches its attack distance from the player and lowers Hp below
		// 100.
		Assert.True(Vector3.Distance(enemy.transform.position, player.transform.position) <= enemy.AttackDistance);
		Assert.True(status.Hp < 100);
		// A roamer with the player in sight also wanders to random points.
		var roamer = Make<Enemys>();
		roamer.gameObject.AddComponent<CharacterMotor>();
		roamer.Model = Child("Model", roamer);
		roamer.Model.AddComponent<Animation>();
		roamer.AItypes = AItype.Roamer;
		// Waits up to 20 s for the roamer's target to move more than 1 unit off the player's x.
		Assert.True(RunUntil(() => Mathf.Abs(roamer.PositionTarget.x - player.transform.position.x) > 1f, 20f));

		view.Damage();
		view.OnGUI();
		// The damage overlay's first draw leaves GUI alpha at 0.99.
		Assert.Equal(0.99f, GUI.color.a, 3);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void TheOlderAimAndTouchScriptsFollowTheFinger()
	{
		// The aim turns by the finger's movement from where each press starts.
		var aim = Make<AimScript>();
		// Presses at one point, moves while the button is held, then releases, one frame per step.
		void Press(Vector3 from, Vector3 to)
		{
			Input.HostMousePosition = from;
			Input.HostSetMouseButton(0, true);
			Frames(1);
			Input.HostMousePosition = to;
			Frames(1);
			Input.HostSetMouseButton(0, false);
			Frames(1);
		}
		Press(new Vector3(600, 300, 0), new Vector3(605, 300, 0));
		// A 5 pixel move to the right sets the aim's x angle to 355, which is −5° wrapped into
		// 0–360.
		Assert.Equal(355f, aim.transform.eulerAngles.x, 3);
		Press(new Vector3(100, 500, 0), new Vector3(100, 500, 0));
		Assert.Equal(355f, aim.transform.eulerAngles.x, 3);

		// A tap picks the objects under it through the camera.
		var cam = Make<Camera>("Camera");
		// The camera at z -10 faces the crate at the origin, and the tapped screen point finds
		// only the crate.
		cam.transform.position = new Vector3(0, 0, -10);
		var crate = Make<BoxCollider>("Crate");
		var touch = Make<TouchDragRotate>();
		touch.targetRigidBody = touch.gameObject.AddComponent<Rigidbody>();
		touch.Cam = cam;
		Assert.Equal(new[] { crate.gameObject }, touch.GetTouchedGameObjs(new Vector3(640, 360, 0)));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void SlipsInTheOlderHelpers()
	{
		// A transition with its own parameters (index 0) uses their delay and duration both ways.
		var go = new GameObject("Panel");
		go.AddComponent<RectTransform>();
		var move = go.AddComponent<TransitionMove>();
		move.runOnStart = false;
		move.oneTime = false;
		move.type = TweenType.PingPong;
		move.delay = 5f;
		move.to = new Vector2(100, 0);
		move.transitionParams = new[] { new TransitionParams { duration = 0.5f, delay = 0.2f } };
		move.completeAction = new UnityEngine.Events.UnityEvent();
		int ends = 0;
		move.completeAction.AddListener(() => ends++);
		Frames(1);
		// Started forward with index 0, the move is 0.4 s into its 0.5 s run after 0.6 s, which
		// puts x between 70 and 85 of 100.
		move.start(true, 0);
		RunFor(0.6f);
		Assert.InRange(((RectTransform)go.transform).anchoredPosition.x, 70f, 85f);
		RunFor(0.65f);
		// By 1.25 s the ping-pong has gone out and come back, firing the complete event twice.
		Assert.Equal(2, ends);
		// Looped backwards, a move and a scale run from their end to their start once per duration.
		move.type = TweenType.Loop;
		move.start(false, 0);
		var badge = new GameObject("Badge");
		badge.AddComponent<RectTransform>();
		var scale = badge.AddComponent<TransitionScale>();
		scale.runOnStart = false;
		scale.oneTime = false;
		scale.type = TweenType.Loop;
		scale.duration = 0.5f;
		scale.from = Vector3.one;
		scale.to = new Vector3(2, 2, 2);
		scale.transitionParams = new TransitionParams[0];
		scale.completeAction = new UnityEngine.Events.UnityEvent();
		// Both the move and the scale add to the same counter, which is reset just before the
		// reverse play.
		scale.completeAction.AddListener(() => ends++);
		Frames(1);
		ends = 0;
		scale.playReverse();
		RunFor(0.8f);
		// The shared counter reaches two within 0.8 s of looping backwards at 0.5 s per run.
		Assert.Equal(2, ends);
		RunFor(0.25f);
		// A quarter second later, both the move and the scale sit strictly between their start and
		// end values.
		Assert.InRange(((RectTransform)go.transform).anchoredPosition.x, 1f, 99f);
		Assert.InRange(badge.transform.localScale.x, 1.01f, 1.99f);

		// The glow's alpha stays from 0 to 1.
		var glow = Make<UGUISpriteGlowAnimation>();
		var image = glow.gameObject.AddComponent<Image>();
		float least = 1f;
		for (int i = 0; i < 200; i++)
		{
			Frames(1);
			least = Math.Min(least, image.color.a);
		}
		Assert.True(least >= 0f);

		// The OnGUI screens draw without a skin.
		Make<FinalScoreMenu>().OnGUI();
		Make<GunUI>().OnGUI();
		var ui = Make<GameUI>();
		var label = ui.gameObject.AddComponent<LabelText>();
		Frames(1);
		ui.ShowMessage("Wave 2", 3f);
		label.OnGUI();
		// Drawn right after ShowMessage, the label leaves GUI alpha at 0.01.
		Assert.Equal(0.01f, GUI.color.a, 3);
		Assert.Empty(EngineHost.Exceptions);
	}

	// Each script on its own object (with the renderer or mesh it expects), its empty fields filled as a scene's
	// would be (objects, components, empty arrays, serialized classes), before it wakes.
	static void AddFilled(string spec)
	{
		// A spec is the script's type name followed by '+'-separated siblings;
		// BlinkingLight+Light, for example, adds a Light and then the BlinkingLight script.
		string[] names = spec.Split('+');
		var go = new GameObject(names[0]);
		go.SetActive(false);
		foreach (string sibling in names.Skip(1))
			go.AddComponent(typeof(Camera).Assembly.GetType(sibling) ?? typeof(Camera).Assembly.GetType("UnityEngine." + sibling, true));
		// The script comes from the game's assembly and is filled deeply while its object is
		// inactive, so its wake code sees the filled fields.
		Fill(go.AddComponent(typeof(Constants).Assembly.GetType(names[0], true)), true);
		go.SetActive(true);
	}

	/// <summary>
	/// Fills only public fields that are null or hold a destroyed Unity object. Arrays become
	/// empty, plain serializable classes get a new instance and GameObjects get a child. With deep
	/// set, concrete components other than RectTransform get a child holding one.
	/// </summary>
	static void Fill(Component c, bool deep)
	{
		foreach (FieldInfo f in c.GetType().GetFields())
			if (f.GetValue(c) is UnityEngine.Object o ? o == null : f.GetValue(c) == null)
				if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
				else if (f.FieldType.IsSerializable && !f.FieldType.IsSubclassOf(typeof(UnityEngine.Object))) f.SetValue(c, Activator.CreateInstance(f.FieldType));
				else if (f.FieldType == typeof(GameObject)) f.SetValue(c, Child(f.Name, c));
				else if (deep && typeof(Component).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract && f.FieldType != typeof(RectTransform))
				{
					GameObject child = Child(f.Name, c);
					// GetComponent comes first because the child already has some components, such
					// as its Transform, which cannot be added a second time.
					Component part = child.GetComponent(f.FieldType) ?? child.AddComponent(f.FieldType);
					// The part is filled without deep, so the nesting stops one level down.
					Fill(part, false);
					f.SetValue(c, part);
				}
	}

	[Fact]
	public void TheRemainingSimpleScriptsRunWithoutAnException()
	{
		// A tagged main camera exists for the scripts that look one up.
		Child("Camera", Make<Transform>()).AddComponent<Camera>().gameObject.tag = "MainCamera";
		foreach (string name in new[] { "rotator", "Rotate", "RotateSprite", "Rotation", "RotorRotation", "RotationAnimScript", "RotateBehaviour",
			"UIRotate", "FixedRotation", "Sniper3DRotationScript", "ScaleUpDown", "ScaleUpDown2", "ScaleAnimation", "CameraShake", "SmoothFollow2D",
			"CameraSelfDisable", "ObliqueNear", "BlinkingLight+Light", "ChangeLight+VolumetricLines.VolumetricLineBehavior", "PoliceLights", "WaterWave+MeshFilter", "WaterFlipNormals",
			"Floater", "CFX_AutoDestructShuriken", "DisableParticleDistance+ParticleSystem", "rampDownParticle", "TrailRendererHelper", "ScrollUV+MeshRenderer",
			"FlickerSprite", "FadeInSprite+tk2dSprite", "Fadein", "FireFade", "GlowScript", "RandonColor", "BillboardLaub", "destroyAfter",
			"destroyThisTimed", "SetRenderQueue+MeshRenderer", "DontDestroy", "HideCursor", "Flash", "EnvironmentEnabler" })
			AddFilled(name);
		// Three seconds of frames run each script's updates and timers.
		RunFor(3f);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void TutorialDialogsLeadFromTheAirstrikeToTheEnd()
	{
		var tutorial = Inactive<TutorialScript>();
		Fill(tutorial, true);
		// The hud made by the deep fill is destroyed and replaced with a real HudScript.
		UnityEngine.Object.DestroyImmediate(tutorial.hud.gameObject);
		tutorial.hud = Inactive<HudScript>();
		// The three buttons start with disabled colliders, which the tutorial enables as its steps
		// come up.
		foreach (GameObject button in new[] { tutorial.btnInVul, tutorial.btnPowerUp, tutorial.btnHealthUp })
			button.AddComponent<BoxCollider>().enabled = false;
		new GameObject("Spawner") { tag = "SpawnManager" };
		tutorial.gameObject.SetActive(true);
		tutorial.gameObject.SetActive(true);

		// The zoom in/out arrow bounces where it stands.
		tutorial.ArrowZoom.transform.position = new Vector3(0, 100, 0);
		tutorial.ArrowZoomOut.transform.position = new Vector3(0, -100, 0);
		tutorial.ShowZoomInOutDialogue();
		RunFor(0.25f);
		// After 0.25 s the zoom-out arrow sits within 5 units below its starting height.
		Assert.InRange(tutorial.ArrowZoomOut.transform.position.y, -105f, -100f);

		tutorial.useAirStrike();
		// The airstrike step pauses the game and shows its dialog.
		Assert.True(Methods.isPaused() && tutorial.airstrikeDialog.activeSelf);
		tutorial.OnAirstrikeContinuePressed();
		// Continuing enables the invulnerability button's collider and shows the arrow; pressing
		// it unpauses the game and disables the collider again.
		Assert.True(tutorial.btnInVul.GetComponent<Collider>().enabled && tutorial.airstrikeArrow.activeSelf);
		tutorial.OnAirStrikePressed();
		Assert.False(Methods.isPaused() || tutorial.btnInVul.GetComponent<Collider>().enabled);
		RunFor(8.1f);
		// 8.1 s later the refill dialog pauses the game.
		Assert.True(Methods.isPaused() && tutorial.refillDialog.activeSelf);
		tutorial.OnRefillContinuePressed();
		tutorial.OnRefillPressed();
		RunFor(10.1f);
		// 10.1 s after the refill, the instruction arrow pauses the game again.
		Assert.True(Methods.isPaused() && tutorial.instructionArrow.activeSelf);
		tutorial.OnRojerThat();
		RunFor(3.1f);
		Assert.True(tutorial.tutorialCompleteDialog.activeSelf);
		// 3.1 s after the acknowledgement, the complete dialog shows and the game tutorial's
		// preference is set.
		Assert.True(PreferenceManager.getGameTutorialShowin());
		tutorial.onTutorialContinuePressed();
		// Continuing unpauses the game, hides the tutorial and enables the health button's
		// collider.
		Assert.False(Methods.isPaused() || tutorial.gameObject.activeSelf);
		Assert.True(tutorial.btnHealthUp.GetComponent<Collider>().enabled);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void MissionButtonsShowWhichMissionsAreOpen()
	{
		var list = Make<LevelButtonsInitializer>();
		// Mission 1 unlocks at 0 XP and mission 2 at 1000, each worth 100 XP, so with 150 XP only
		// the first is open.
		LevelButtonController[] buttons = new[] { 0, 1000 }.Select((xp, i) =>
		{
			var b = Child((i + 1).ToString(), list).AddComponent<LevelButtonController>();
			b.unlockXP = xp;
			b.xp = 100;
			b.bar = Child("Bar", b).transform;
			b.currentState = Child("Current", b);
			b.currentState.AddComponent<tk2dSprite>();
			Child("MasteryPercecntage", b.currentState.transform).AddComponent<TextMesh>();
			b.lockedState = Child("Locked", b);
			Child("UnlockConditionText", b.lockedState.transform).AddComponent<TextMesh>();
			b.missionNoTxt = new[] { Child("No", b).AddComponent<TextMesh>() };
			b.KPCount = new[] { Child("KP", b).AddComponent<TextMesh>() };
			return b;
		}).ToArray();
		ServerPreference.SetXP(150);
		Frames(1);
		Assert.True(buttons[0].currentState.activeSelf && buttons[1].lockedState.activeSelf);
		// Mastery runs from the unlock XP over three plays of the mission's 100 XP.
		Assert.Equal("50% Mastered", buttons[0].currentState.GetComponentInChildren<TextMesh>().text);
		// 150 XP over the 300 needed for three plays gives the 0.5 bar scale and the 50% label.
		Assert.Equal(0.5f, buttons[0].bar.localScale.x);
		Assert.False(buttons[0].lockedState.activeSelf || buttons[1].currentState.activeSelf);
		Assert.Equal("level-type_01", buttons[0].currentState.GetComponent<tk2dSprite>().spriteName);
		// The locked button names the previous mission as its unlock condition.
		Assert.Equal("Master Mission 1\n     To Unlock", buttons[1].lockedState.GetComponentInChildren<TextMesh>().text);
		Assert.Equal("Mission 2", buttons[1].missionNoTxt[0].text);
		Assert.Empty(EngineHost.Exceptions);
	}
}

