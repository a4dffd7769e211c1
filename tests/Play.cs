using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the game in this process as the start does: host/'s levels from "Initial", frames of a sixtieth of a second,
// typed commands, and what the game printed.
static class Play {
	public static StringWriter output;

	public static void Start(string prefs = null) {
		Engine.Reset();
		Network.Disconnect();
		PlayerPrefs.path = prefs ?? Path.GetTempFileName();
		output = new StringWriter();
		Console.SetOut(output);
		Levels.Fill();
		Engine.Load("Initial");
		Until(() => Application.loadedLevelName == "MainMenu");
		Run(0.1f);
	}

	public static void Run(float seconds) {
		for (float t = 0; t < seconds; t += 1 / 60f)
			Engine.Frame(1 / 60f);
	}

	public static void Until(Func<bool> done, float seconds = 20) {
		for (float t = 0; !done(); t += 1 / 60f) {
			Assert.True(t < seconds, "timed out");
			Engine.Frame(1 / 60f);
		}
	}

	// A typed command, then a few frames for it to take effect.
	public static void Type(string command) {
		Program.Command(command);
		Run(0.1f);
		Assert.DoesNotContain("Error:", output.ToString());
	}

	// A new game through the menus.
	public static Jogo Game(params string[] taps) {
		Start();
		foreach (string tap in taps)
			Type(tap);
		return Jogo.Instance();
	}

	public static T Find<T>() where T : Component {
		return (T)Engine.Find(typeof(T).Name);
	}

	public static void Click(Tile tile) {
		Vector3 p = Camera.mainCamera.WorldToScreenPoint(tile.transform.position);
		Type("click " + p.x + " " + p.y);
	}
}
