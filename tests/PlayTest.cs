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

	protected static void Play(params string[] commands)
	{
		foreach (string c in commands)
			Player.Do(c);
	}

	protected static bool Logged(string e) { return Host.events.Contains(e); }

	protected static GameObject Find(string name) { return GameObject.Find(name); }
}
