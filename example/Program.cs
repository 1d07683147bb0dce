// The start: does the host's part of a launch. It builds the splash scene's objects, steps frames,
// and on each scene load creates that scene's entry objects, until the menu scene runs.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Program
{
	static bool menuRunning;

	static int Main()
	{
		EngineHost.Reset("Splash");
		Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
		SceneManager.sceneLoaded += OnSceneLoaded;

		new GameObject("GameState").AddComponent<GameState>();
		new GameObject("Splash").AddComponent<Sniper3DSplashScript>();

		for (int frame = 0; frame < 3600 && !menuRunning; frame++)
			EngineHost.Step(1f / 60f);
		if (!menuRunning)
		{
			Console.WriteLine("the menu scene was not reached");
			return 1;
		}
		EngineHost.Step(60, 1f / 60f);

		var guns = LoadGunData.Instance.GunDataList;
		Console.WriteLine("guns loaded: " + guns.Count);
		Console.WriteLine("first: " + guns[0].name + ", price " + guns[0].price);
		Console.WriteLine("last: " + guns[guns.Count - 1].name + ", price " + guns[guns.Count - 1].price);
		return 0;
	}

	// A menu panel that slides between a hidden and a shown position.
	static AnimateTweenUsingPositionArray Panel(string name)
	{
		var panel = new GameObject(name, typeof(RectTransform)).AddComponent<AnimateTweenUsingPositionArray>();
		panel.positionTarget = new[] { new Vector3(0, 10, 0), Vector3.zero };
		return panel;
	}

	static void OnSceneLoaded(Scene scene, LoadSceneMode mode)
	{
		Console.WriteLine("scene: " + scene.name);
		if (scene.name == "EnvironmentLoader1")
		{
			var environment = new GameObject("EnvironmentManager").AddComponent<EnvironmentManager>();
			environment.Env1 = new GameObject("Env1");
			environment.Env2 = new GameObject("Env2");
			new GameObject("EnvironmentLoadingManager").AddComponent<EnvironmentLoadingManager>()._Environment = environment;
			var loader = new GameObject("Loader");
			loader.AddComponent<SwitchScreenScript>().loading = loader.AddComponent<TextMesh>();
		}
		else if (scene.name == "Menu")
		{
			var menu = new GameObject("MainMenu").AddComponent<MainMenuManager>();
			menu.TopBar = Panel("TopBar");
			menu.MainMenuBottomBar = Panel("BottomBar");
			menuRunning = true;
		}
	}
}
