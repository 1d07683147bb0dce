using UnityEngine;
using System.Collections;

/// <summary>
/// Shared helpers: pause, sound and music, the player, random numbers.
/// </summary>
public static class Methods
{
	public static bool isPausedVar;
	// Start from the player's saved settings.
	public static bool isSoundEnabled = PreferenceManager.getSoundStatus();
	public static bool isMusicEnabled = PreferenceManager.getMusicStatus();

	public static void pauseGame()
	{
		isPausedVar = true;
		Time.timeScale = 0f;
	}

	public static void resumeGame()
	{
		isPausedVar = false;
		Time.timeScale = 1f;
	}

	public static bool isPaused()
	{
		return isPausedVar;
	}

	/// <summary>
	/// Yielded once per step by movement and firing coroutines: holds them while the game is paused.
	/// </summary>
	public static Coroutine _sync(MonoBehaviour obj)
	{
		return obj.StartCoroutine(waitWhilePaused());
	}

	static IEnumerator waitWhilePaused()
	{
		while (isPausedVar)
			yield return null;
	}

	public static void playSound(AudioSource source)
	{
		if (isSoundEnabled && source != null)
			source.Play();
	}

	public static void stopSound(AudioSource source)
	{
		if (source != null)
			source.Stop();
	}

	public static void playMusic(AudioSource source)
	{
		if (isMusicEnabled && source != null && !source.isPlaying)
			source.Play();
	}

	public static void stopMusic(AudioSource source)
	{
		stopSound(source);
	}

	public static GameObject getPlayer()
	{
		return GameObject.FindGameObjectWithTag("Player");
	}

	/// <summary>
	/// A whole number from min to max, both included.
	/// </summary>
	public static int getRandomNumber(int min, int max)
	{
		return Random.Range(min, max + 1);
	}

	/// <summary>
	/// A whole number from 0 to max - 1.
	/// </summary>
	public static int getRandomNumber(int max)
	{
		return Random.Range(0, max);
	}

	public static int calculateSum(int[] values)
	{
		int sum = 0;
		if (values != null)
			foreach (int v in values)
				sum += v;
		return sum;
	}

	/// <summary>
	/// Shuffles the array in place (Fisher-Yates).
	/// </summary>
	public static void Shuffle(int[] values)
	{
		for (int i = values.Length - 1; i > 0; i--)
		{
			int j = Random.Range(0, i + 1);
			int tmp = values[i];
			values[i] = values[j];
			values[j] = tmp;
		}
	}
}
