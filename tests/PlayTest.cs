using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game with its own, empty PlayerPrefs file, and plays it through the start's commands.
public abstract class PlayTest
{
	protected PlayTest()
	{
		Console.SetError(TextWriter.Null);
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
		Host.Reset();
	}

	protected static void Prefs(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.Save();
	}

	protected static void Start(bool android = false, int width = 800, int height = 480)
	{
		Player.Start(android, width, height);
	}

	// From the menu to a level as a player gets there: Play, the level's picture, the car (next taps on
	// the car picker), Play; then waits until the truck answers.
	protected static void StartLevel(int level = 1, int next = 0, bool android = false)
	{
		Start(android);
		Play("tap PlayButton", "wait 1", "tap Level" + level, "wait 0.1");
		for (int i = 0; i < next; i++)
			Play("tap next");
		Play("tap play", "wait 4.5");
	}

	protected static void Play(params string[] commands)
	{
		foreach (string c in commands)
			Player.Do(c);
	}

	protected static bool Logged(string e) { return Host.events.Contains(e); }

	protected static GameObject Find(string name) { return GameObject.Find(name); }
}
