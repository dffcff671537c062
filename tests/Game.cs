using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine and PlayerPrefs are shared by the whole run, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game through the host, as a player would.
/// </summary>
static class Game
{
	// A medium new game from the menu: on the map with food 20, ammo 12, med 3, fuel 20, junk 5,
	// cash 150 and health 50/100.
	public static void NewGame()
	{
		Host.Start(1);
		Play("NewGame", "Done");
	}

	public static void Play(params string[] commands)
	{
		foreach (string command in commands)
		{
			Host.Do(command);
		}
	}

	// Loads the scene through the host's builder and plays its first frame.
	public static void Load(string level)
	{
		Application.LoadLevel(level);
		Play("wait 0.02");
	}

	public static string Text(string name)
	{
		return GameObject.Find(name).GetComponent<Text>().text;
	}

	public static bool Shown(string name)
	{
		return GameObject.Find(name) != null;
	}

	public static int Get(string key)
	{
		return PlayerPrefs.GetInt(key);
	}

	public static void Set(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
	}

	public static string Level
	{
		get { return Application.loadedLevelName; }
	}
}
