/*
 * Drives the main menu flow: the first-run Play route into the tutorial level, the Back button's
 * screen stack, episode and level selection, the missions screen tabs, starting levels against
 * their energy cost, and the options toggles. Screens are built by hand on top of the menu from
 * Menu(), and prefabs such as the level window and episode panel get just the fields their code
 * reads. LevelsDone decides which episodes and level buttons are open through the latest won
 * level. Results are read from the static Constants, the active scene, and
 * SwitchScreenScript.Target, the scene name the loading scene is given.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	// The episode screen: the level manager with two episodes of ten levels and a window prefab.
	static Sniper3DLevelManager LevelScreen()
	{
		// ContentWindow is the container itself, so the level windows created for an episode end
		// up under the level manager, where GetComponentsInChildren finds them.
		var levels = Panel("LevelsEpisode").gameObject.AddComponent<Sniper3DLevelManager>();
		levels._EpisodeInfo = Episodes(2, 10);
		levels.LevelButtonContainer = new GameObject("Container");
		levels.LevelButtonContainer.transform.SetParent(levels.transform, false);
		levels.ContentWindow = levels.LevelButtonContainer.transform;
		var window = Make<Sniper3DLevelWindow>("LevelWindow");
		window._LevelButton = window.gameObject.AddComponent<Button>();
		window.LevelTitle = Make<Text>("Title", window.transform);
		levels.LevelButtonPrefab = window.gameObject;
		return levels;
	}

	static GameModes ModesScreen()
	{
		// Episode panels are created from EpisodePanelPrefab under ContentPanel. Their ActivePanel
		// starts hidden, so the tests can see which episodes the screen opens; the Open button is
		// what a tap on an episode invokes.
		var modes = Panel("GameModes").gameObject.AddComponent<GameModes>();
		modes.ContentPanel = new GameObject("Content", typeof(RectTransform));
		modes.ContentPanel.transform.SetParent(modes.transform, false);
		var episode = new GameObject("EpisodePanel", typeof(RectTransform)).AddComponent<EpisodePanelData>();
		Fill(episode);
		// One sprite slot per episode, matching the two episodes LevelScreen defines.
		episode._EpisodeImages = new Sprite[2];
		episode.ActivePanel.SetActive(false);
		Make<Button>("Open", episode.transform);
		modes.EpisodePanelPrefab = episode.gameObject;
		return modes;
	}

	static EnergyManager Energy(float units)
	{
		var energy = Make<EnergyManager>();
		// The frame passes before the energy is set, so the value the test starts from is the one
		// set here.
		Frames(1);
		EnergyManager.SetEnergyValues(units);
		return energy;
	}

	// A returning player: tutorials done and the given number of levels won.
	static void LevelsDone(int latest)
	{
		Sniper3DTutorialPreferenceManager.SetHasBeenThroughGamePlayTutorial(true);
		Sniper3DTutorialPreferenceManager.SetHasBeenThroughMenuTutorial(true);
		PreferenceManager.setGameTutorialShown();
		PreferenceManager.setLatestLevel(latest);
	}

	[Fact]
	public void PlayOnTheFirstRunStartsTheTutorialLevel()
	{
		// With no tutorial flags set, Play goes straight to the loading scene bound for Level0, as
		// level 1 with a 100 cash reward, instead of opening the episode screen.
		MainMenuManager menu = Menu();
		LevelScreen();
		BottomBarScript bar = menu.MainMenuBottomBar.gameObject.AddComponent<BottomBarScript>();
		Frames(2);

		bar.onPlay();
		Frames(1);

		Assert.Equal("LoadingScene", SceneManager.GetActiveScene().name);
		Assert.Equal("Level0", SwitchScreenScript.Target);
		Assert.Equal(1, Constants.Selected_Level);
		Assert.Equal(100, Constants.CashReward);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void BackUndoesEachScreenInTurn()
	{
		LevelsDone(12);
		MainMenuManager menu = Menu();
		BottomBarScript bar = menu.MainMenuBottomBar.gameObject.AddComponent<BottomBarScript>();
		Energy(50);
		RunFor(1);
		Assert.True(Shown(menu.MainMenuBottomBar) && Shown(menu.TopBar));

		// Play, episode 2 and the energy button push three screens. Each Back pops one and
		// restores the screen beneath: first the level list, then the modes screen with its
		// background and Back button, then the bottom bar.
		bar.onPlay();
		menu.OnEpisode(2);
		menu.OnEnergyPressed();
		RunFor(1);
		Assert.True(Shown(menu.Energy) && Shown(menu.LevelsEpisode) && !Shown(menu.LevelModes) && !Shown(menu.MainMenuBottomBar));
		Assert.Equal(2, Constants.CURRENT_EPISODE);

		menu.OnBackButtonPressed();
		RunFor(1);
		Assert.True(!Shown(menu.Energy) && Shown(menu.LevelsEpisode));
		menu.OnBackButtonPressed();
		RunFor(1);
		Assert.True(!Shown(menu.LevelsEpisode) && Shown(menu.LevelModes) && Shown(menu.BG) && Shown(menu.BackButton));
		menu.OnBackButtonPressed();
		RunFor(1);
		Assert.True(!Shown(menu.LevelModes) && !Shown(menu.BackButton) && Shown(menu.MainMenuBottomBar));
		// The stack is empty now: Back changes nothing.
		menu.OnBackButtonPressed();
		RunFor(1);
		Assert.True(Shown(menu.MainMenuBottomBar));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void ChoosingAMissionOfTheSecondEpisodeShowsItsOwnData()
	{
		// With 12 levels won, episode 2 opens: its ActivePanel shows and its Open button leads to
		// the level list.
		LevelsDone(12);
		MainMenuManager menu = Menu();
		Sniper3DLevelManager levels = LevelScreen();
		levels.isScrollablePanel = true;
		GameModes modes = ModesScreen();
		RunFor(0.5f);

		EpisodePanelData[] episodes = modes.GetComponentsInChildren<EpisodePanelData>();
		Assert.Equal(new[] { 1, 2 }, episodes.Select(e => e.EpiNum));
		Assert.True(episodes[1].ActivePanel.activeSelf);
		episodes[1].GetComponentInChildren<Button>().onClick.Invoke();
		RunFor(1);

		Assert.True(Shown(menu.LevelsEpisode) && !Shown(modes.GetComponent<AnimateTweenUsingPositionArray>()));
		Sniper3DLevelWindow[] windows = levels.GetComponentsInChildren<Sniper3DLevelWindow>();
		// Episode 2's windows carry LevelIDs 10 to 19. Clicking LevelID 11 later selects level 12,
		// so a window's level is its LevelID plus one. The first three buttons (levels 11 to 13)
		// are interactable and level 14's is not, and level 13, the one after the latest win,
		// starts highlighted.
		Assert.Equal(Enumerable.Range(10, 10), windows.Select(w => w.LevelID));
		Assert.Equal(new[] { true, true, true, false }, windows.Take(4).Select(w => w._LevelButton.interactable));
		Assert.True(windows[2].IsSelected);
		// The panel scrolls to the latest level, 12.
		Assert.Equal(-2550f, levels.ContentWindow.localPosition.x, 2);

		// The click moves the highlight from level 13 to 12 and copies level 12's data from the
		// episode info into Constants: cash 1200 and XP 12.
		windows[1].OnLevelWindowClicked();

		Assert.Equal(12, Constants.Selected_Level);
		Assert.Equal("Level", Constants.LevelType);
		Assert.True(windows[1].IsSelected && !windows[2].IsSelected);
		Assert.Equal(("Mission 12", "Objective 12", "Target 12", "Intel 12"), (Constants.MissionTitle, Constants.Objective, Constants.Target, Constants.Intel));
		Assert.Equal((1200, "Message 12", 12), (Constants.CashReward, Constants.Level_Message, Constants.Level_XP));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void ANewPlayerSeesOnlyTheFirstEpisodeAndItsFirstLevelsOpen()
	{
		// With no progress saved, episode 2's panel stays locked, and in episode 1 only the first
		// two level buttons are interactable.
		Menu();
		Sniper3DLevelManager levels = LevelScreen();
		GameModes modes = ModesScreen();
		RunFor(0.5f);

		EpisodePanelData[] episodes = modes.GetComponentsInChildren<EpisodePanelData>();
		Assert.True(episodes[0].ActivePanel.activeSelf);
		Assert.False(episodes[1].ActivePanel.activeSelf);
		modes.OnEpisode(1);
		Sniper3DLevelWindow[] windows = levels.GetComponentsInChildren<Sniper3DLevelWindow>();
		Assert.Equal(new[] { true, true, false }, windows.Take(3).Select(w => w._LevelButton.interactable));
		Assert.Equal("Mission 1", windows[0].LevelTitle.text);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void TheMissionsScreenStepsMissionsAndSwitchesTabs()
	{
		LevelsDone(12);
		Menu();
		LevelWindowManager missions = MissionsScreen();
		RunFor(1);

		// The title is the selected mission over 30. Boss and Endless stay locked at 12 missions.
		Assert.Equal("12/30", missions.MissionTitle.text);
		Assert.True(missions.BossLockedButton.activeSelf && missions.EndlessLockedButton.activeSelf);
		// Previous and next move the selection held by LevelInfoManager, so one step each way
		// returns to 12.
		missions.OnPreviousMission();
		Assert.Equal(("11/30", "Target 11", "1100"), (missions.MissionTitle.text, missions.MissionTarget.text, missions.GoldValue.text));
		missions.OnNextMission();
		Assert.Equal(12, LevelInfoManager.Instance.SelectedSniperLevel);

		// While locked, the Boss and Endless tabs show an overlay with the requirement text and
		// hide Start instead of switching the level type.
		missions.showBossUnlockRequirementMsg();
		Assert.True(missions.bossOverlay.activeSelf && !missions.StartButton.activeSelf);
		Assert.Equal("Play 30 Missions to unlock", missions.bossOverlayText.text);
		missions.showEndlessUnlockRequirementMsg();
		Assert.Equal("Play 30 Missions to unlock", missions.EndlessOverlayText.text);

		// An offer is set directly so the special offer tab has one to show. gunModelIndex 1
		// selects the second gun model, and the discounted price is the one displayed.
		SmartDiscountManager.Instance.RunningOfferObject = new SmartDiscountManager.DiscountedGunData { OriginalPrice = 900, DiscountedPrice = 450, DiscountPercentage = 50, GunName = "Scout", gunModelIndex = 1 };
		missions.onSpecialOffersClicked();
		RunFor(1);
		Assert.True(missions.BuyButton.activeSelf && !missions.StartButton.activeSelf && missions.GunsModels[1].activeSelf && !missions.GunsModels[0].activeSelf);
		Assert.Equal(("Scout", "450"), (missions.SniperName.text, missions.DiscountedPriceText.text));
		Assert.True(Shown(missions.SpecialOfferPanel) && !Shown(missions.MissionsPanel));

		// Going back to missions restores Start and the 12/30 title.
		missions.onNormalMissionsClicked();
		RunFor(1);
		Assert.True(Shown(missions.MissionsPanel) && !Shown(missions.SpecialOfferPanel) && missions.StartButton.activeSelf);
		Assert.Equal("12/30", missions.MissionTitle.text);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void WinningTheLastMissionOpensTheBossAndEndlessTabs()
	{
		LevelsDone(30);
		LevelInfoManager.Instance.SetPreferenceForOldPlayers = 1;
		LevelInfoManager.Instance.UnlockedSniperLevel = 30;
		LevelInfoManager.Instance.SelectedSniperLevel = 30;
		// With level 30 unlocked and selected, IncrementSelectedLevel raises the unlock to 31 but
		// leaves the selection at 30.
		LevelInfoManager.Instance.IncrementSelectedLevel();
		Assert.Equal((31, 30), (LevelInfoManager.Instance.UnlockedSniperLevel, LevelInfoManager.Instance.SelectedSniperLevel));

		Menu();
		LevelWindowManager missions = MissionsScreen();
		RunFor(1);
		Assert.False(missions.BossLockedButton.activeSelf || missions.EndlessLockedButton.activeSelf);

		// Once unlocked, the same handlers switch the level type and keep Start shown; the boss
		// title counts 1 of 5.
		missions.showBossUnlockRequirementMsg();
		Assert.Equal(LevelInfoManager.LevelType.Boss, LevelInfoManager.Instance.SelectedLevelType);
		Assert.True(missions.StartButton.activeSelf && !missions.bossOverlay.activeSelf);
		Assert.Equal("1/5", missions.MissionTitle.text);
		missions.showEndlessUnlockRequirementMsg();
		Assert.Equal(LevelInfoManager.LevelType.Endless, LevelInfoManager.Instance.SelectedLevelType);
		Assert.True(missions.StartButton.activeSelf && !missions.EndlessOverlay.activeSelf);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void StartingTheChosenLevelSpendsEnergyAndLoadsItsScene()
	{
		LevelsDone(12);
		LevelInfoManager.Instance.UnlockedSniperLevel = 12;
		Menu();
		LevelScreen();
		var play = Make<LevelPlayScript>();
		Energy(50);

		// Level 12 loads scene Level11, as level 1 loaded Level0, so scene names run one below the
		// level number. Starting takes 10 of the 50 energy units.
		play.OnLevelPlay();
		Frames(1);

		Assert.Equal("LoadingScene", SceneManager.GetActiveScene().name);
		Assert.Equal("Level11", SwitchScreenScript.Target);
		Assert.Equal(12, Constants.Selected_Level);
		Assert.Equal(("Mission 12", 1200), (Constants.MissionTitle, Constants.CashReward));
		Assert.Equal(40f, EnergyManager.EnergyValue, 0);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void AChosenSurvivalLevelStartsAfterTheMenuSpendsTheEnergy()
	{
		LevelsDone(12);
		MainMenuManager menu = Menu();
		Sniper3DLevelManager levels = LevelScreen();
		var survival = Make<Sniper3DLevelWindow>("Survival");
		survival.selectedLevelType = Sniper3DLevelWindow.LevelType.Survival;
		Energy(50);
		RunFor(0.5f);

		// Clicking the survival window selects it. OpenSurvivalLevel takes the 10 energy at once,
		// but the scene change comes later, so the test waits 3.2 seconds before checking it.
		survival.OnLevelWindowClicked();
		levels.OpenSurvivalLevel();
		Assert.Equal(40f, EnergyManager.EnergyValue, 0);
		RunFor(3.2f);

		Assert.Equal("LoadingScene", SceneManager.GetActiveScene().name);
		Assert.Equal("SurvivalLevel", SwitchScreenScript.Target);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void PlayWithTooLittleEnergyOpensTheEnergyScreenAndSpendsNothing()
	{
		LevelsDone(12);
		MainMenuManager menu = Menu();
		var play = Make<LevelPlayScript>();
		// 8 units is less than the 10 a level costs elsewhere in these tests, so Play opens the
		// energy screen. The scene stays Splash, the target stays Menu, and nothing is spent.
		Energy(8);
		RunFor(0.5f);

		menu.OnPlayButtonPressedNew();
		play.OnLevelPlay();
		RunFor(1);

		Assert.True(Shown(menu.Energy));
		Assert.Equal(8f, EnergyManager.EnergyValue, 0);
		Assert.Equal("Splash", SceneManager.GetActiveScene().name);
		Assert.Equal("Menu", SwitchScreenScript.Target);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void PickingAnOlderMissionButtonStartsThatMission()
	{
		LevelsDone(12);
		Menu();
		LevelScreen();
		var buttons = Make<LevelButtonsInitializer>();
		buttons.message = Make<TextMesh>("Message");
		buttons.reward = Make<TextMesh>("Reward");
		var loader = Make<LevelDataLoader>();
		loader.ep1 = new[] { new LevelData(), new LevelData() };
		// The button object is named 2, and the test expects level 2, scene Level1, with the
		// button's own 250 as the cash reward. The two LevelData entries cover levels 1 and 2.
		var mission = Make<LevelButtonController>("2");
		mission.reward = 250;
		Energy(50);
		RunFor(0.5f);

		buttons.LevelSelected(mission);
		RunFor(3.2f);

		Assert.Equal("LoadingScene", SceneManager.GetActiveScene().name);
		Assert.Equal("Level1", SwitchScreenScript.Target);
		Assert.Equal((2, "Level", 250), (Constants.Selected_Level, Constants.LevelType, Constants.CashReward));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void PlayOnTheMissionListOpensOneEnergyScreenThenStartsTheHighlightedMission()
	{
		LevelsDone(12);
		MainMenuManager menu = Menu();
		LevelScreen();
		GameModes modes = ModesScreen();
		Energy(8);
		RunFor(0.5f);

		modes.OnEpisode(2);
		// With 8 energy, Play opens the energy screen over the level list, and Back closes only
		// that screen.
		menu.OnPlayButtonPressed();
		RunFor(1);
		Assert.True(Shown(menu.Energy) && Shown(menu.LevelsEpisode) && !Shown(menu.LevelModes));
		menu.OnBackButtonPressed();
		RunFor(1);
		Assert.True(!Shown(menu.Energy) && Shown(menu.LevelsEpisode) && !Shown(menu.LevelModes));
		Assert.Equal(8f, EnergyManager.EnergyValue, 0);

		// With energy again, Play starts the mission the list highlights, 13, without a tap.
		EnergyManager.SetEnergyValues(50);
		menu.OnPlayButtonPressed();
		// The energy is taken straight away. The scene load comes later, which the 3.2 seconds
		// allow for.
		Assert.Equal(40f, EnergyManager.EnergyValue, 0);
		RunFor(3.2f);
		Assert.Equal("LoadingScene", SceneManager.GetActiveScene().name);
		Assert.Equal("Level12", SwitchScreenScript.Target);
		Assert.Equal((13, "Level"), (Constants.Selected_Level, Constants.LevelType));
		Assert.Equal(("Mission 13", "Target 13", 1300), (Constants.MissionTitle, Constants.Target, Constants.CashReward));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void LevelUpScreenLikeRestoreAndTheOptionToggles()
	{
		MainMenuManager menu = Menu();
		var levelUp = menu.LevelUp.gameObject.AddComponent<LevelUpScript>();
		Fill(levelUp);
		RunFor(1);

		// The level-up panel shows only after ShouldShowLevelUp is set, and it shows the stored XP
		// level.
		Constants.ShouldShowLevelUp = true;
		levelUp.GetLevelUpPanel();
		RunFor(1);
		Assert.True(Shown(menu.LevelUp));
		Assert.Equal(PreferenceManager.getXP_LEVEL().ToString(), levelUp._LevelNo.text);
		levelUp.OnProceed();
		RunFor(1);
		Assert.False(Shown(menu.LevelUp));

		// The host records the link that was opened. Restore is called only to check that it does
		// not throw.
		menu.OnFBLikePressed();
		Assert.Equal(new[] { "https://www.facebook.com/SampleGameStudio" }, EngineHost.OpenedUrls);
		menu.OnRestorePressed();

		// Each toggle flips its preference and its label. Pressing sound and music again turns
		// both back on, and music resumes on the menu background's AudioSource, while
		// notifications stay off.
		menu.OnSoundsPressed();
		menu.OnMusicPressed();
		menu.OnNotificationPressed();
		Assert.Equal(("Sounds / Off", "Music / Off", "Notification / Off"), (menu.soundLabel.text, menu.musicLabel.text, menu.notificationLabel.text));
		Assert.False(PreferenceManager.getSoundStatus() || PreferenceManager.getMusicStatus() || PreferenceManager.getNotificationStatus() || Methods.isSoundEnabled);
		menu.OnSoundsPressed();
		menu.OnMusicPressed();
		Assert.True(PreferenceManager.getSoundStatus() && Methods.isMusicEnabled && menu.BG.GetComponent<AudioSource>().isPlaying);
		Assert.Equal("Music / On", menu.musicLabel.text);
		Assert.Empty(EngineHost.Exceptions);
	}
}
