// Stand-in for the game engine's runtime (UnityEngine, which is not rebuilt here). Engine is the stand-in's own
// loop: the objects of the loaded level, the level table that host/ fills, Awake, Start, Update, FixedUpdate,
// OnGUI and Invoke found by name, and level loads at the end of a frame. Beside it the engine's static services:
// Application, Input, Time, Screen, PlayerPrefs (a file), Debug (the console), Resources, Random and Mathf.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		internal static List<GameObject> scene = new List<GameObject>();
		internal static Dictionary<string, System.Action> levels = new Dictionary<string, System.Action>();
		// While set, new objects are prefabs: outside the level, with no messages.
		internal static bool asset;
		internal static bool quit;
		internal static string nextLevel;
		static List<MonoBehaviour> awaking;
		static List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static float fixedTime;

		internal static void Add(GameObject go) {
			if (!asset)
				scene.Add(go);
		}// end Add

		// Awake runs once the whole level or copy is built, so that the fields a scene sets are there.
		internal static T Build<T>(System.Func<T> make) {
			if (awaking != null)
				return make();
			awaking = new List<MonoBehaviour>();
			T made = make();
			List<MonoBehaviour> built = awaking;
			awaking = null;
			foreach (MonoBehaviour b in built)
				Send(b, "Awake");
			return made;
		}// end Build

		internal static void Awake(Component c) {
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || asset)
				return;
			if (awaking != null)
				awaking.Add(b);
			else
				Send(b, "Awake");
		}// end Awake

		internal static void Load(string level) {
			foreach (GameObject go in scene.ToArray())
				if (!go.Kept)
					Destroy(go);
			invokes.RemoveAll(i => i.target.dead);
			Application.loadedLevelName = level;
			Debug.Log("Loading level " + level);
			Build(() => { levels[level](); return level; });
		}// end Load

		static void Destroy(GameObject go) {
			go.destroyed = true;
			scene.Remove(go);
		}// end Destroy

		internal static void Reset() {
			foreach (GameObject go in scene.ToArray())
				Destroy(go);
			invokes.Clear();
			nextLevel = null;
			quit = false;
		}// end Reset

		internal static void Invoke(MonoBehaviour target, string method, float time) {
			invokes.Add((target, method, Time.time + time));
		}// end Invoke

		internal static List<T> All<T>() where T : Component {
			List<T> all = new List<T>();
			foreach (GameObject go in scene.ToArray())
				if (go.activeInHierarchy)
					all.AddRange(go.components.OfType<T>());
			return all;
		}// end All

		// Called by every tile each frame through Camera.mainCamera, so it stops at the first match.
		internal static Component Find(string type) {
			foreach (GameObject go in scene)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c.GetType().Name == type)
							return c;
			return null;
		}// end Find

		internal static MethodInfo Method(System.Type type, string name, int args) {
			string key = type.FullName + "." + name + "/" + args;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m)) {
				for (System.Type t = type; m == null && t != null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
				methods[key] = m;
			}
			return m;
		}// end Method

		// Calls a message by name, private or inherited; as in the engine, an exception is logged and the game goes on.
		internal static bool Send(Component target, string name, params object[] args) {
			MethodInfo m = Method(target.GetType(), name, args.Length);
			if (m == null)
				return false;
			try {
				m.Invoke(target, args);
			} catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException);
			}
			return true;
		}// end Send

		// To every active behaviour, as the engine sends the network events.
		internal static void Broadcast(string name, params object[] args) {
			foreach (MonoBehaviour b in All<MonoBehaviour>())
				if (!b.dead)
					Send(b, name, args);
		}// end Broadcast

		static void Each(List<MonoBehaviour> behaviours, string name) {
			foreach (MonoBehaviour b in behaviours)
				if (!b.dead && b.gameObject.activeInHierarchy)
					Send(b, name);
		}// end Each

		// One frame of the given length, in the engine's order.
		public static void Frame(float deltaTime) {
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			List<MonoBehaviour> live = All<MonoBehaviour>();
			foreach (MonoBehaviour b in live) {
				if (!b.started && !b.dead && b.gameObject.activeInHierarchy) {
					b.started = true;
					Send(b, "Start");
				}
			}
			Network.Poll();
			for (fixedTime += deltaTime; fixedTime >= 0.02f; fixedTime -= 0.02f)
				Each(live, "FixedUpdate");
			Each(live, "Update");
			foreach (var due in invokes.Where(i => i.time <= Time.time).ToList())
				if (invokes.Remove(due) && !due.target.dead)
					Send(due.target, due.method);
			Each(live, "OnGUI");
			Input.EndFrame();
			if (nextLevel != null) {
				string level = nextLevel;
				nextLevel = null;
				Load(level);
			}
		}// end Frame
	}

	public static class Application {
		public static string loadedLevelName;

		public static void LoadLevel(string name) { Engine.nextLevel = name; }
		public static void OpenURL(string url) { Debug.Log("Open URL " + url + " (no browser here)"); }
		public static void Quit() { Engine.quit = true; }
	}

	public enum KeyCode { None, Escape }

	// A click or a key lasts one frame.
	public static class Input {
		public static Vector3 mousePosition;
		static bool mouseDown;
		static KeyCode key;

		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetKeyDown(KeyCode k) { return k == key; }

		internal static void Click(float x, float y) {
			mousePosition = new Vector3(x, y, 0);
			mouseDown = true;
		}// end Click

		internal static void Press(KeyCode k) { key = k; }

		internal static void EndFrame() {
			mouseDown = false;
			key = KeyCode.None;
		}// end EndFrame
	}

	public static class Time {
		public static float deltaTime;
		public static float time;
	}

	public static class Screen {
		public static int width = 320;
		public static int height = 480;

		public static void SetResolution(int width, int height, bool fullscreen) {
			Screen.width = width;
			Screen.height = height;
		}// end SetResolution
	}

	// Kept in a file, so that a setting lasts to the next run: PLAYERPREFS names it, else one in the user's data folder.
	public static class PlayerPrefs {
		static string _path = System.Environment.GetEnvironmentVariable("PLAYERPREFS")
			?? Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "game", "playerprefs.txt");
		static Dictionary<string, int> values;

		internal static string path { get { return _path; } set { _path = value; values = null; } }

		static Dictionary<string, int> Values() {
			if (values == null) {
				values = new Dictionary<string, int>();
				if (File.Exists(_path))
					foreach (string line in File.ReadAllLines(_path))
						values[line.Split('=')[0]] = int.Parse(line.Split('=')[1]);
			}
			return values;
		}// end Values

		public static int GetInt(string key) {
			int value;
			Values().TryGetValue(key, out value);
			return value;
		}// end GetInt

		public static void SetInt(string key, int value) {
			Values()[key] = value;
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(_path)));
			File.WriteAllLines(_path, values.Select(v => v.Key + "=" + v.Value));
		}// end SetInt
	}

	public static class Debug {
		public static void Log(object message) { System.Console.WriteLine(message); }
		public static void LogError(object message) { System.Console.WriteLine("Error: " + message); }
	}

	public static class Resources {
		public static void UnloadUnusedAssets() {
		}
	}

	public static class Random {
		static System.Random random = new System.Random();

		internal static int seed { set { random = new System.Random(value); } }

		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Mathf {
		public static float Lerp(float a, float b, float t) { return a + (b - a) * System.Math.Clamp(t, 0f, 1f); }
	}
}
