/*
 * Drives the level and menu tutorials through their steps by calling the same entry points the
 * game's buttons and level flow call, then checks which prompts are shown, which input overrides
 * are set and which tutorial flags are saved. BuildLevel and BuildMenu put together a small scene
 * around each tutorial manager. Fill gives every unset prompt field its own object, so On can read
 * whether the tutorial has shown it. Some tests reset the engine mid-test and rebuild the scene to
 * check that a saved flag stops the tutorial on a later visit.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;
using Prefs = Sniper3DTutorialPreferenceManager;

public class TutorialTests : GameTest
{
	// Gives every unset public Transform, GameObject and Text field of a script a fresh object; the
	// Transforms (a tutorial's prompts) start hidden.
	static T Fill<T>(T c) where T : Component
	{
		// Only public instance fields are visited, and a field that already holds an object keeps
		// it, so anything assigned before Fill survives.
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			// Unity's overloaded != treats a destroyed object as null, so such a field is replaced
			// as well.
			if (f.GetValue(c) is Object o && o != null) continue;
			// Transforms get an inactive object, so On reads false until the tutorial shows that
			// prompt; GameObject and Text fields stay active, and fields of other types are left
			// alone.
			if (f.FieldType == typeof(Transform)) { var go = new GameObject(f.Name); go.SetActive(false); f.SetValue(c, go.transform); }
			else if (f.FieldType == typeof(GameObject)) f.SetValue(c, new GameObject(f.Name));
			else if (f.FieldType == typeof(Text)) f.SetValue(c, Make<Text>(f.Name));
		}
		return c;
	}

	/// <summary>
	/// Reads the object's own active flag rather than activeInHierarchy, so a prompt counts as
	/// shown even when a parent is inactive.
	/// </summary>
	static bool On(Transform t) => t.gameObject.activeSelf;

	/// <summary>
	/// The camera's MouseLook from the latest BuildLevel; tests read its MovementTutorialOverride.
	/// </summary>
	MouseLook look;
	/// <summary>
	/// The tutorial enemy's head collider, which the slow-motion test uses as its aim target.
	/// </summary>
	GameObject enemyHead;

	// A level's tutorial objects: the manager with its prompts, the player's view (GameManager,
	// FPSController, MouseLook held still) and the level's tutorial enemy with its head collider.
	Sniper3DGameplayTutorialManager BuildLevel()
	{
		// The manager's object stays inactive while its fields are wired, and it is switched on
		// only after the player, camera and activator exist, so its startup code sees a complete
		// scene.
		var tm = new GameObject("Tutorial");
		tm.SetActive(false);
		var m = Fill(tm.AddComponent<Sniper3DGameplayTutorialManager>());
		m.BreatherHighlight.SetParent(new GameObject("Breather").transform);
		m.szs = Make<ScopeZoomScript>();
		m._squadIcon = Make<RectTransform>("SquadIcon");
		// Starts hidden; the slow-motion test expects it to be shown once the game waits for the
		// player.
		m.SlowMoBlockers.SetActive(false);
		// At resolves each int array against the manager's transform, and a Text is added to the
		// object it returns.
		foreach (int[] p in new[] { new[] { 1, 1, 0, 0 }, new[] { 6, 0, 0, 0 }, new[] { 4, 1, 0, 0 }, new[] { 2, 0, 0, 0 }, new[] { 3, 0, 0, 0 } })
			At(tm.transform, p).gameObject.AddComponent<Text>();
		m.SlowMOTutorialEnemy.AddComponent<DamageManager>();
		m.SlowMOTutorialEnemy.AddComponent<NavMeshAgent>();
		// The enemy stands at (50, 0, 100), off the view's axis, so the view has a measurable turn
		// to make toward it.
		m.SlowMOTutorialEnemy.transform.position = new Vector3(50, 0, 100);
		enemyHead = Make<BoxCollider>("Head", m.SlowMOTutorialEnemy.transform).gameObject;
		enemyHead.transform.localPosition = new Vector3(0, 1.6f, 0);

		Make<GameManager>();
		Make<FPSController>("Player");
		look = Disabled<MouseLook>("Camera");
		Make<TutorialActivator>();
		// One frame after activation lets the components' startup code run before the caller uses
		// the manager.
		tm.SetActive(true);
		Frames(1);
		return m;
	}

	[Fact]
	public void FirstLevelTutorialLeadsFromBeginToFireAndIsNotShownAgainOnceTheLevelIsWon()
	{
		// Selecting the zoom-and-shoot level number makes this level run the first-level tutorial.
		Constants.Selected_Level = Sniper3DGameplayTutorialManager.ZoomShootTutorialNum;
		var m = BuildLevel();
		var dialog = m.Drag.gameObject.AddComponent<Sniper3DTutorialDialog>();
		dialog.DescriptionText = "Drag to aim";
		dialog.DescriptionTextMesh = Make<Text>();
		// With nothing saved yet, the Begin prompt is up as soon as the level is built, before any
		// input.
		Assert.True(On(m.BeginButton));

		TutorialActivator.Instance.ActivateTutorialOnBegin();           // Begin
		Assert.False(On(m.BeginButton));
		Assert.True(On(m.Drag));
		// The dialog's description reaches its text mesh within 1.5 s.
		RunFor(1.5f);
		Assert.Equal("Drag to aim", dialog.DescriptionTextMesh.text);

		m.ForceZoomButton();                                             // the aim reached the target
		Assert.True(On(m.ZoomButton) && !On(m.Drag));
		Assert.True(look.MovementTutorialOverride);
		m.ForceZoomButton();                                             // a second time: nothing
		Assert.True(On(m.ZoomButton));

		TutorialActivator.Instance.ActivateTutorialOnZoom();             // zoom pressed
		Assert.True(On(m.FireButton) && On(m.FireHighlight) && !On(m.ZoomButton));

		// Winning saves the first gameplay tutorial's flag only; the second tutorial's flag stays
		// false.
		EndLevel();
		Assert.True(Prefs.GetHasBeenThroughGamePlayTutorial());
		Assert.False(Prefs.GetHasBeenThroughGamePlayTutorial2());
		Assert.Empty(EngineHost.Exceptions);

		// The next visit of the level.
		EngineHost.Reset("Level0", DataDir);
		m = BuildLevel();
		Assert.False(On(m.BeginButton));
		TutorialActivator.Instance.ActivateTutorialOnBegin();
		TutorialActivator.Instance.ActivateTutorialOnZoom();
		Assert.False(On(m.Drag) || On(m.FireButton));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void SlowMotionTutorialTurnsTheViewToTheEnemyAndEndsWithTheElimination()
	{
		// Both earlier gameplay tutorials are marked done, so this level runs only the slow-motion
		// tutorial.
		Prefs.SetHasBeenThroughGamePlayTutorial(true);
		Prefs.SetHasBeenThroughGamePlayTutorial2(true);
		Constants.Selected_Level = Sniper3DGameplayTutorialManager.SlowMoTutorialNum;
		LMC.g_enemyUnitsRemaining = 1;
		var m = BuildLevel();
		// The forward direction of this transform is compared with the direction to the enemy's
		// head.
		Transform view = GameManager.Instance.fpsController.FPSmain.transform;
		RunFor(1f);

		TutorialActivator.Instance.ActivateTutorialOnBegin();
		Assert.True(On(m.ZoomButton));
		RunFor(1.1f);                                                    // the view follows the enemy
		Assert.True(m.CameraFollowingEnemy);
		// Aims 0.2 above the head collider, at world (50, 1.8, 100), because the enemy stands at y
		// 0 and the head sits 1.6 above it.
		Vector3 toHead = (enemyHead.transform.position + new Vector3(0, 0.2f, 0) - view.position).normalized;
		float turned = Vector3.Angle(view.forward, toHead);
		Assert.InRange(turned, 0.5f, 30f);                               // turning, not snapped
		RunFor(1f);
		// One more second must bring the angle down again, which shows the view is still turning
		// toward the head rather than jumping there.
		Assert.True(Vector3.Angle(view.forward, toHead) < turned);
		RunFor(2.5f);                                                    // no zoom within 3 s: the game waits
		Assert.Equal(0f, Time.timeScale);
		Assert.True(m.SlowMoBlockers.activeSelf);
		// Time scale is set back by hand so that time passes again in the steps that follow.
		Time.timeScale = 1f;

		TutorialActivator.Instance.ActivateTutorialOnZoom();             // zoom in: use the scope
		Assert.True(On(m.ZoomScope));
		// The activator branches on Constants.isZoomed. The same zoom call leads to the
		// slow-motion step when the flag is true, and to elimination when it is false after that
		// step.
		Constants.isZoomed = true;
		TutorialActivator.Instance.ActivateTutorialOnZoom();             // zoom out: slow motion
		Assert.True(On(m.SlowMO) && m.TutorialZoomPressed);
		Constants.isZoomed = false;
		TutorialActivator.Instance.ActivateTutorialOnZoom();             // zoom in again: eliminate
		Assert.True(m.DisableAllTutorials);
		Assert.True(On(m.Elimination) && On(m.FireHighlight));

		// Stopping the running enemy disables its NavMeshAgent, and DisableAll clears the prompts
		// before the level ends.
		TutorialActivator.Instance.stopSlowMoEnemyRunning();             // the kill shot starts
		Assert.False(m.SlowMOTutorialEnemy.GetComponent<NavMeshAgent>().enabled);
		TutorialActivator.Instance.TutorialManager.DisableAll();
		EndLevel();
		// Ending the level saves the third gameplay tutorial's flag.
		Assert.True(Prefs.GetHasBeenThroughGamePlayTutorial3());
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void MovementTutorialsLeftTurnFreesTheLeftTurnAndMovesOnOnceTheTurnIsMade()
	{
		Constants.Selected_Level = Sniper3DGameplayTutorialManager.MovementTutorialNum;
		var m = BuildLevel();
		// Prisoner2 starts at a 90° yaw.
		m.Prisoner2.transform.rotation = Quaternion.Euler(0, 90, 0);
		// With 30 passed in, the rotate prompt appears, right turns are overridden and left turns
		// stay free.
		m.enforceRotateLeft(30);
		Assert.True(On(m.Rotate));
		Assert.True(!m.OverrideRotateLeft && m.OverrideRotateRight);
		// A yaw of 40 still counts as short of the turn, while 20 counts as made.
		m.Prisoner2.transform.rotation = Quaternion.Euler(0, 40, 0);      // turning left, not there yet
		RunFor(0.5f);
		Assert.False(On(m.MoveForward) || On(m.HoverUp));
		m.Prisoner2.transform.rotation = Quaternion.Euler(0, 20, 0);
		RunFor(0.5f);
		Assert.True(On(m.MoveForward) && !On(m.HoverUp));
		// After the turn, the forward override is cleared and the left-rotation override is set.
		Assert.True(!m.OverrideForwardMovement && m.OverrideRotateLeft);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void SquadChangeTutorialShowsTheSquadButtonUntilItsLevelIsFinished()
	{
		// All three gameplay tutorials are done and level 4 is selected. In that setup, the squad
		// change tutorial runs and the Begin prompt does not.
		Prefs.SetHasBeenThroughGamePlayTutorial(true);
		Prefs.SetHasBeenThroughGamePlayTutorial2(true);
		Prefs.SetHasBeenThroughGamePlayTutorial3(true);
		Constants.Selected_Level = 4;
		var m = BuildLevel();
		Assert.False(m._squadIcon.gameObject.activeSelf);
		Assert.False(On(m.BeginButton));

		m.ForceSquadMemberChangeButton();                                // the player reached the shield
		// The force call shows both the squad icon and the squad button, and sets the camera's
		// movement override.
		Assert.True(m._squadIcon.gameObject.activeSelf && On(m.SquadButton));
		Assert.True(look.MovementTutorialOverride);

		EndLevel();
		Assert.True(Prefs.GetHasBeenThroughSquadChangeTutorial());
		// Finishing the level saves the squad change flag, but not the hire-squad flag, which the
		// hire-squad tutorial saves at its own play step.
		Assert.False(Prefs.GetHasBeenThroughStoreTutorialHireSquad());
		Assert.Empty(EngineHost.Exceptions);
	}

	/// <summary>
	/// A tween whose positionTarget is an empty array rather than null, used for each menu panel
	/// field.
	/// </summary>
	static AnimateTweenUsingPositionArray Panel(string name)
	{
		var p = Make<AnimateTweenUsingPositionArray>(name);
		p.positionTarget = new Vector3[0];
		return p;
	}

	/// <summary>
	/// The menu manager from the latest BuildMenu, used to press Play and Start.
	/// </summary>
	MainMenuManager menu;

	// The menu scene: the manager and its panels, the level list and the menu tutorial.
	Sniper3DMenuTutorialManager BuildMenu()
	{
		menu = Make<MainMenuManager>("Menu");
		menu.TopBar = Panel("TopBar");
		menu.MainMenuBottomBar = Panel("BottomBar");
		menu.BackButton = Panel("Back");
		menu.LevelModes = Panel("Modes");
		menu.Energy = Panel("Energy");
		menu.SwapOutBtn = Make<ScaleAnimation>("Swap").gameObject;
		menu.MainMenuBottomBar.gameObject.AddComponent<BottomBarScript>();
		var levels = Make<Sniper3DLevelManager>("Levels");
		levels._EpisodeInfo = Make<Sniper3dEpisodeInfo>();
		// One episode with no levels, so the level manager has episode data without any level
		// entries.
		levels._EpisodeInfo._EpisodeData = new[] { new Sniper3DLevelInfo { _LevelData = new Sniper3DLevelData[0] } };
		var tutorial = Fill(Make<Sniper3DMenuTutorialManager>("MenuTutorial"));
		// One frame lets the menu tutorial's startup code pick its first step.
		Frames(1);
		return tutorial;
	}

	[Fact]
	public void MenuTutorialAfterTheFirstMissionPointsAtPlayThenTheLevelStartAndIsSavedAtStart()
	{
		// Only the first gameplay tutorial is done and energy is 0 when the menu tutorial starts,
		// and it opens on the Play prompt.
		Prefs.SetHasBeenThroughGamePlayTutorial(true);
		PreferenceManager.setEnergyValue(0);
		Make<EnergyManager>();
		var t = BuildMenu();
		Assert.True(On(t.PlayButton));
		RunFor(0.25f);
		Assert.NotEqual(Vector3.one, t.LevelButton.localScale);          // Play pulses

		menu.MainMenuBottomBar.GetComponent<BottomBarScript>().onPlay();
		Assert.True(On(t.LevelStart) && !On(t.PlayButton));
		// Leaving a step resets that step's button scale to one, so only the current step's button
		// pulses.
		Assert.Equal(Vector3.one, t.LevelButton.localScale);
		RunFor(0.25f);
		Assert.NotEqual(Vector3.one, t.StartButton.localScale);

		menu.OnPlayButtonPressed();                                      // the level's Start
		Assert.False(On(t.LevelStart));
		// Pressing Start ends the menu tutorial and saves its flag at once, and the tutorial event
		// string ends with the TapStart step.
		Assert.True(Prefs.GetHasBeenThroughMenuTutorial());
		Assert.EndsWith(":TapStart", Constants.EventTutorialString);

		t.ForceWeaponSwipe();                                            // the store's weapons, first time
		RunFor(2.1f);
		// About two seconds after ForceWeaponSwipe, the swipe prompt is up and the store tutorial
		// flag is saved.
		Assert.True(On(t.WeaponSwipe));
		Assert.True(Prefs.GetHasBeenThroughStoreTutorial());
		Assert.Empty(EngineHost.Exceptions);

		EngineHost.Reset("Menu", DataDir);                               // the next visit
		Make<EnergyManager>();
		t = BuildMenu();
		menu.MainMenuBottomBar.GetComponent<BottomBarScript>().onPlay();
		// With the flag saved, Play on a later visit shows neither the Play nor the level-start
		// prompt.
		Assert.False(On(t.PlayButton) || On(t.LevelStart));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void GunBuyStoreTutorialLeadsToPlayOnceAndLaterStepsDoNothing()
	{
		var t = Fill(Make<GunBuyStoreTutorial>());
		t.enforceWelcomeDialogue();
		Assert.True(On(t.Welcome));
		// Each step shows its own prompt and hides the one before it.
		t.EnforceGunSelection();                                          // NewStoreScript's steps in order
		t.EnforceGunBuy();
		Assert.True(On(t.GunBuy) && !On(t.GunSelection) && !On(t.Welcome));
		t.EnforceGunEquip();
		t.EnforceGunBuyConfirmation();
		Assert.True(On(t.GunBuyConfirmation) && !On(t.GunEquip));
		t.enforcePlay();
		Assert.True(On(t.PlayPanel) && !On(t.GunBuyConfirmation));
		// The buy-gun flag is saved at the play step, and the Start button then pulses.
		Assert.True(Prefs.GetHasBeenThroughStoreTutorialBuyGun());
		RunFor(0.25f);
		Assert.NotEqual(Vector3.one, t.StartButtonEp1.localScale);

		t.EnforceGunBuy();                                                // a step out of order, once done
		Assert.True(On(t.PlayPanel) && !On(t.GunBuy));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void GunBuyStoreTutorialPlayedInTheStoreShowsBuyForItsGunAndEquipOnceBought()
	{
		// Latest level 3, reached from gameplay, is the setup in which opening the store starts
		// this tutorial.
		PreferenceManager.setLatestLevel(3);
		Constants.isComingFromGameplay = true;
		var t = Fill(Make<GunBuyStoreTutorial>());
		Menu();
		var go = new GameObject("Store");
		// The store stays inactive while GameTest.Fill wires its fields and Gold and Cash children
		// are added under the buy button, so its startup code sees every reference in place.
		go.SetActive(false);
		var store = go.AddComponent<NewStoreScript>();
		GameTest.Fill(store);
		foreach (string currency in new[] { "Gold", "Cash" }) new GameObject(currency).transform.SetParent(store.ButtonBuyGun.transform, false);
		store.txtPlayerCoins.text = store.txtPlayerCash.text = "0";
		go.SetActive(true);
		// The welcome prompt is up within 3.1 s of the store opening.
		RunFor(3.1f);
		Assert.True(On(t.Welcome));

		store.ForceStore();                                               // the welcome's button
		RunFor(1.5f);
		Assert.True(On(t.GunSelection));
		store.Sniper2Tutorial();                                          // the tutorial's gun
		Assert.True(On(t.GunBuy) && !On(t.GunSelection));
		store.OnBuyGun();                                                 // 5 gold for a 20 gold gun: nothing bought
		Assert.True(On(t.GunBuy) && !On(t.GunEquip));
		// With 25 gold the 20 gold gun is bought, leaving 25 − 20 = 5 gold; the equip button
		// appears and the tutorial moves on to its equip step.
		ServerPreference.SetGold(25);
		store.OnBuyGun();
		Assert.True(On(t.GunEquip) && store.ButtonquipGun.activeSelf);
		Assert.Equal(5, ServerPreference.GetGold());
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void HireSquadTutorialLeadsThroughHiringAndIsSavedAtItsPlayStep()
	{
		var t = Fill(Make<HireSquadTutorial>());
		var m = Make<MainMenuManager>();
		m.SquadScreen = Panel("Squad");
		m.TopBar = Panel("TopBar");
		m.MainMenuBottomBar = Panel("BottomBar");
		t.enforceWelcomeDialogue();
		Assert.True(On(t.Welcome));
		// The menu's hire-squad handler moves the tutorial on to the tap-character step and starts
		// the hand animation.
		m.ForceHireSquad();                                               // the squad button
		Assert.True(On(t.TapSquadChar) && t.HandAnimation.activeSelf && !On(t.Welcome));
		t.EnforceSquadMemberSelection();                                  // a member opened
		Assert.True(On(t.SelectSquadMember) && !On(t.selectScreenCancelButton));
		t.enforcePlay();                                                  // the member hired
		Assert.True(On(t.PlayPanel) && !On(t.SelectSquadMember));
		// The hire-squad flag is saved at the play step.
		Assert.True(Prefs.GetHasBeenThroughStoreTutorialHireSquad());

		// Once the flag is saved, the squad button and member selection bring back neither step.
		m.ForceHireSquad();                                               // the next visit of the squad screen
		t.EnforceSquadMemberSelection();
		Assert.False(On(t.TapSquadChar) || On(t.SelectSquadMember));
		Assert.Empty(EngineHost.Exceptions);
	}
}
