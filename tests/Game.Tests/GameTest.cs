// Base of every test: a reset world (engine, a fresh PlayerPrefs folder, the game's static state).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected readonly string DataDir;

	protected GameTest()
	{
		DataDir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(DataDir);
		EngineHost.Reset("Splash", DataDir);
		ResetStatics();
	}

	static List<(FieldInfo field, object value)> initialStatics;

	// Puts every static field of the game and of the outside-code stand-ins back to its value at the
	// program's start (arrays and collections as copies, so a test's changes do not carry over).
	static void ResetStatics()
	{
		if (initialStatics == null)
		{
			initialStatics = new List<(FieldInfo, object)>();
			foreach (Type type in typeof(Constants).Assembly.GetTypes().Concat(typeof(EngineHost).Assembly.GetTypes()))
			{
				if (type.ContainsGenericParameters || type.Name.StartsWith("<") || (type.Namespace ?? "").StartsWith("UnityEngine"))
					continue;
				RuntimeHelpers.RunClassConstructor(type.TypeHandle);
				foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly)
						initialStatics.Add((f, Copy(f.GetValue(null))));
			}
		}
		foreach (var (field, value) in initialStatics)
			field.SetValue(null, Copy(value));
	}

	static object Copy(object value)
	{
		if (value is Array array)
			return array.Clone();
		Type t = value?.GetType();
		if (t != null && t.IsGenericType && (t.GetGenericTypeDefinition() == typeof(List<>) || t.GetGenericTypeDefinition() == typeof(Dictionary<,>)))
			return Activator.CreateInstance(t, value);
		return value;
	}

	// A menu panel: hidden at positionTarget[1], shown at positionTarget[0].
	protected static AnimateTweenUsingPositionArray Panel(string name)
	{
		var panel = new GameObject(name, typeof(RectTransform)).AddComponent<AnimateTweenUsingPositionArray>();
		panel.positionTarget = new[] { Vector3.zero, new Vector3(0, 10, 0) };
		panel.transform.localPosition = panel.positionTarget[1];
		return panel;
	}

	protected static bool Shown(AnimateTweenUsingPositionArray panel) => Vector3.Distance(panel.transform.localPosition, panel.positionTarget[0]) < 0.01f;

	// Gives every unset public inspector field of the plain scene types its own object, as a scene would.
	protected static void Fill(Component owner)
	{
		foreach (FieldInfo f in owner.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (f.GetValue(owner) != null && !(f.GetValue(owner) is UnityEngine.Object o && o == null)) continue;
			Type t = f.FieldType;
			object made = null;
			if (t == typeof(AnimateTweenUsingPositionArray)) made = Panel(f.Name);
			else if (t == typeof(GameObject)) made = new GameObject(f.Name);
			else if (t == typeof(Transform)) made = new GameObject(f.Name).transform;
			else if (t == typeof(GameObject[])) made = Enumerable.Range(0, 29).Select(i => Make<Button>(f.Name + i, owner.transform).gameObject).ToArray();
			else if (t == typeof(Sprite[])) made = new Sprite[3];
			else if (t == typeof(Text[])) made = new Text[0];
			else if (t == typeof(Text) || t == typeof(TextMesh) || t == typeof(Image) || t == typeof(AudioSource)) made = new GameObject(f.Name).AddComponent(t);
			else continue;
			f.SetValue(owner, made);
			(made as GameObject)?.transform.SetParent(owner.transform, false);
			(made as Component)?.transform.SetParent(owner.transform, false);
		}
	}

	// The menu scene's manager with its inspector fields filled.
	protected static MainMenuManager Menu()
	{
		var menu = Make<MainMenuManager>("MainMenu");
		Fill(menu);
		menu.BG.gameObject.AddComponent<AudioSource>();
		Make<Animation>("Flash", menu.EnergyBar);
		menu.SwapOutBtn.AddComponent<ScaleAnimation>();
		return menu;
	}

	// A script on an active object, added disabled (its Awake has run, its Update does not).
	protected static T Disabled<T>(string name) where T : MonoBehaviour
	{
		var go = new GameObject(name);
		go.SetActive(false);
		T c = go.AddComponent<T>();
		c.enabled = false;
		go.SetActive(true);
		return c;
	}

	// Level data of count episodes of size levels each; level n is "Mission n" and pays 100 * n.
	protected static Sniper3dEpisodeInfo Episodes(int count, int size)
	{
		var info = Make<Sniper3dEpisodeInfo>();
		info._EpisodeData = new Sniper3DLevelInfo[count];
		for (int e = 0; e < count; e++)
		{
			info._EpisodeData[e] = new Sniper3DLevelInfo { LevelToUnlockEpisode = e * size, _LevelData = new Sniper3DLevelData[size] };
			for (int i = 0; i < size; i++)
			{
				int n = e * size + i + 1;
				info._EpisodeData[e]._LevelData[i] = new Sniper3DLevelData { Title = "Mission " + n, Objective = "Objective " + n, Target = "Target " + n, Intel = "Intel " + n, CashCost = 100 * n, EnergyCost = 10, Message1 = "Message " + n, MinimumXP = n };
			}
		}
		return info;
	}

	// The missions screen: 30 missions and 5 boss levels, the boss and endless lock buttons hidden.
	protected static LevelWindowManager MissionsScreen()
	{
		var missions = Panel("Missions").gameObject.AddComponent<LevelWindowManager>();
		missions.NormalLevelsInfo = Episodes(1, 30);
		missions.BossLevelInfo = Episodes(1, 5);
		missions.missionTutorialManager = Make<MissionsScreenTutorialManager>();
		missions.missionTutorialManager.PlayButton = new GameObject("Play").transform;
		Fill(missions);
		missions.BossLockedButton.SetActive(false);
		missions.EndlessLockedButton.SetActive(false);
		return missions;
	}

	// A level's results panel, shown as the mission ends: it books the result.
	protected static void EndLevel()
	{
		ServerCallHandler.LoginIMEI(null, (c, msg) => { });
		Make<LevelInfoManager>();
		Disabled<Sniper3DEnemyHandler>("Enemies");
		var go = new GameObject("Results");
		go.SetActive(false);
		foreach (int[] p in new[] { new[] { 0, 7 }, new[] { 0, 4 }, new[] { 0, 5, 1, 0 }, new[] { 0, 5, 2, 0 }, new[] { 0, 5, 3, 0 }, new[] { 0, 5, 4, 0, 0 } })
			At(go.transform, p).gameObject.AddComponent<Text>();
		var r = go.AddComponent<LevelWinFail>();
		Fill(r);
		r.WinContextComponents = r.FailContextComponents = new Transform[0];
		go.SetActive(true);
		Frames(1);
	}

	// The child at each index of path, with empty children added where the scene has none.
	protected static Transform At(Transform t, params int[] path)
	{
		foreach (int i in path)
		{
			while (t.childCount <= i) new GameObject("c").transform.SetParent(t, false);
			t = t.GetChild(i);
		}
		return t;
	}

	// The labels the HUD's Update reaches by child path.
	protected static void HudLabels(Transform hud)
	{
		At(hud, 1, 0, 1, 2).gameObject.AddComponent<Image>();
		foreach (var p in new[] { new[] { 4, 0, 7, 0 }, new[] { 4, 0, 1, 3, 1 }, new[] { 4, 0, 6, 0 }, new[] { 6, 1, 1, 0, 0 }, new[] { 6, 1, 1, 1, 0 }, new[] { 11, 5, 0, 0, 0 } })
			At(hud, p).gameObject.AddComponent<Text>();
	}

	protected static T Make<T>(string name = null, Transform parent = null) where T : Component
	{
		GameObject go = new GameObject(name ?? typeof(T).Name);
		if (parent != null) go.transform.SetParent(parent, false);
		return go.AddComponent<T>();
	}

	protected static void Frames(int n, float dt = 1f / 60f) => EngineHost.Step(n, dt);

	protected static void RunFor(float seconds) => EngineHost.RunFor(seconds);

	protected static bool RunUntil(Func<bool> done, float maxSeconds = 10f, float dt = 1f / 60f)
	{
		for (float t = 0; t < maxSeconds; t += dt)
		{
			if (done()) return true;
			EngineHost.Step(dt);
		}
		return done();
	}

	public virtual void Dispose()
	{
		EngineHost.Reset("Splash", DataDir);
		try { Directory.Delete(DataDir, true); } catch (IOException) { }
	}
}
