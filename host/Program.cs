// The start: the engine's part that no script does. It loads the first level, runs 60 frames a second and reads
// typed commands between frames; the end of input or Application.Quit ends it.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;

static class Program {
	static ConcurrentQueue<string> commands = new ConcurrentQueue<string>();
	static volatile bool ended;

	static void Main() {
		new Thread(() => {
			for (string line; (line = Console.ReadLine()) != null;)
				commands.Enqueue(line);
			ended = true;
		}) { IsBackground = true }.Start();
		Levels.Fill();
		Engine.Load("Initial");
		Stopwatch clock = Stopwatch.StartNew();
		for (long frame = 1; !Engine.quit; frame++) {
			string command;
			while (commands.TryDequeue(out command))
				Command(command);
			if (ended && commands.IsEmpty)
				break;
			Engine.Frame(1 / 60f);
			long wait = frame * 1000 / 60 - clock.ElapsedMilliseconds;
			if (wait > 0)
				Thread.Sleep((int)wait);
		}
		Network.Disconnect();
	}// end Main

	internal static void Command(string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float x, y;
		KeyCode key;
		if (words.Length == 3 && words[0] == "tap") {
			// A tap on a scene's button: it calls that method of the active script.
			Component script = Engine.Find(words[1]);
			if (script == null || !Engine.Send(script, words[2]))
				Console.WriteLine("no active " + words[1] + " with " + words[2]);
		} else if (words.Length == 3 && words[0] == "click" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
				&& float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y)) {
			Input.Click(x, y);
		} else if (words.Length == 2 && words[0] == "key" && Enum.TryParse(words[1], out key)) {
			Input.Press(key);
		} else if (words.Length == 1 && words[0] == "look") {
			Look();
		} else {
			Console.WriteLine("commands: tap SCRIPT METHOD | click X Y | key Escape | look");
		}
	}// end Command

	// Each shown object: its path, its screen position (origin bottom-left), its rotation and any text.
	static void Look() {
		Console.WriteLine("level " + Application.loadedLevelName);
		foreach (GameObject go in Engine.scene) {
			if (!go.activeInHierarchy || go.renderer == null || !go.renderer.enabled)
				continue;
			string path = go.name;
			for (Transform t = go.transform.parent; t != null; t = t.parent)
				path = t.name + "/" + path;
			Vector3 p = Camera.mainCamera.WorldToScreenPoint(go.transform.position);
			SpriteText text = go.GetComponent<SpriteText>();
			Console.WriteLine(path + " at " + (int)p.x + " " + (int)p.y + " rotation " + go.transform.eulerAngles + (text == null ? "" : " \"" + text.Text + "\""));
		}
		Console.WriteLine("end look");
	}// end Look
}
