// Stand-in for the Unity engine's player: runs the frames and shows the GUI as text. After each frame
// whose GUI differs from the last one printed it prints "--- screen" and a line per control; commands
// read from standard input click, type, slide, hold buttons and axes, send keys and wait.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;

namespace UnityEngine
{
	public static class ConsolePlayer
	{
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static List<string> printed = new List<string>();
		static string scene;
		static int sceneIndex;

		/// <summary>Every line printed so far.</summary>
		public static List<string> Output = new List<string>();
		/// <summary>The GUI lines of the last frame.</summary>
		public static List<string> Screen { get { return GUI.lines; } }
		public static bool RealTime;

		internal static void Out(string line)
		{
			lock (Output) Output.Add(line);
			Console.WriteLine(line);
		}

		/// <summary>Clears the whole engine; the prefs file and the hosts' folder come from the environment unless given.</summary>
		public static void Reset(string prefsFile = null, string hostsFolder = null)
		{
			Network.Reset();
			Engine.objects.Clear(); Engine.destroyQueue.Clear(); Engine.coroutines.Clear(); Engine.invokes.Clear();
			Physics.Reset();
			scenes.Clear(); prefabs.Clear(); printed.Clear(); Output.Clear();
			GUI.lines = new List<string>(); GUI.EndFrame(); GUI.skin = null;
			Input.held.Clear(); Input.wasHeld.Clear(); Input.axes.Clear();
			Time.time = 0; Application.pendingLevel = null; sceneIndex = 0;
			UnityEngine.Screen.lockCursor = false; UnityEngine.Screen.showCursor = true;
			QualitySettings.currentLevel = QualityLevel.Good;
			PlayerPrefs.Reload(prefsFile ?? Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"));
			MasterServer.folder = hostsFolder ?? Environment.GetEnvironmentVariable("MASTERSERVER_DIR") ?? Path.Combine(Path.GetTempPath(), "masterserver");
		}

		public static void AddScene(string name, Action build) { scenes[name] = build; }
		internal static bool HasScene(string name) { return scenes.ContainsKey(name); }

		/// <summary>Builds a prefab: kept out of the scene, found by name by Network.Instantiate.</summary>
		public static GameObject AddPrefab(Func<GameObject> build)
		{
			GameObject root = null;
			Engine.Build(() => root = build(), () =>
			{
				foreach (Transform t in root.transform.Hierarchy()) { t.gameObject.isPrefab = true; Engine.objects.Remove(t.gameObject); }
			});
			return prefabs[root.name] = root;
		}

		internal static GameObject Instantiate(GameObject prefab, Vector3 position, Quaternion rotation)
		{
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject clone = null;
			Engine.Build(() =>
			{
				clone = Clone(prefab, null, map);
				clone.transform.position = position;
				clone.transform.rotation = rotation;
				foreach (Component c in map.Values.OfType<Component>())
					for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
						foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
						{
							object v = f.GetValue(c);
							// Only fields that directly hold an engine Object are remapped to the
							// clone. References inside arrays or lists still point into the
							// prefab, unlike Unity's Instantiate, which remaps those too.
							if (v is Object && map.ContainsKey(v)) f.SetValue(c, map[v]);
						}
			});
			return clone;
		}

		static GameObject Clone(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			GameObject g = new GameObject(src.name) { tag = src.tag, layer = src.layer };
			map[src] = g; map[src.transform] = g.transform;
			g.transform.parent = parent;
			g.transform.localPosition = src.transform.localPosition;
			g.transform.localRotation = src.transform.localRotation;
			g.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components.Where(c => !(c is Transform)))
				g.Attach((Component)(map[c] = c.Clone()));
			foreach (Transform child in src.transform.children) Clone(child.gameObject, g.transform, map);
			return g;
		}

		/// <summary>Loads the first scene; as in the engine, OnLevelWasLoaded is not sent for it.</summary>
		public static void Start(string firstScene) { LoadScene(firstScene, false); }

		static void LoadScene(string name, bool notify = true)
		{
			Application.pendingLevel = null;
			foreach (GameObject g in Engine.Live().Where(g => g.transform.parent == null && !g.keep)) Engine.Destroy(g);
			HashSet<GameObject> before = new HashSet<GameObject>(Engine.objects);
			scene = name;
			Engine.Build(scenes[name], () =>
			{
				int id = (name.Aggregate(7, (h, c) => (h * 31 + c) % 9973) + 1) * 1000000;
				foreach (GameObject g in Engine.objects.Where(g => !before.Contains(g)).ToList())
					foreach (NetworkView v in g.components.OfType<NetworkView>()) v.id = ++id;
			});
			if (notify) Engine.Broadcast("OnLevelWasLoaded", sceneIndex);
			sceneIndex++;
		}

		/// <summary>Runs one frame: FixedUpdate and physics, Update, coroutines, LateUpdate, OnGUI.</summary>
		public static void Step()
		{
			DateTime began = DateTime.UtcNow;
			Time.time += Time.deltaTime;
			Network.Poll();
			foreach (MonoBehaviour b in Engine.Behaviours().Where(b => b.enabled && !b.started)) { b.started = true; Engine.Call(b, "Start", null); }
			// FixedUpdate and Physics.Step run exactly once per frame here. In Unity the fixed
			// timestep can run them zero or several times in one frame.
			Each("FixedUpdate");
			Physics.Step();
			Each("Update");
			Engine.RunCoroutines();
			Each("LateUpdate");
			AudioSource.Tick();
			GUI.BeginFrame();
			Each("OnGUI");
			GUI.EndFrame();
			if (!GUI.lines.SequenceEqual(printed))
			{
				printed = GUI.lines;
				Out("--- screen");
				foreach (string l in printed) Out(l);
			}
			Input.wasHeld = new HashSet<string>(Input.held);
			Engine.EndFrame();
			if (Application.pendingLevel != null) LoadScene(Application.pendingLevel);
			Network.Sync();
			if (RealTime)
			{
				TimeSpan rest = TimeSpan.FromSeconds(Time.deltaTime) - (DateTime.UtcNow - began);
				if (rest > TimeSpan.Zero) Thread.Sleep(rest);
			}
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour b in Engine.Behaviours().Where(b => b.enabled && b.started && !b.gameObject.destroyed)) Engine.Call(b, message, null);
		}

		static void Frames(float seconds) { for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++) Step(); }

		static string Find(string text)
		{
			List<string> controls = GUI.lines.Where(l => l.StartsWith("button: ") || l.StartsWith("toggle: "))
				.Select(l => (l.StartsWith("toggle: ") ? l.Substring(12) : l.Substring(8)).Trim()).ToList();
			return controls.FirstOrDefault(c => c == text) ?? controls.FirstOrDefault(c => c.Contains(text));
		}

		/// <summary>Carries out one command of the console player; false for quit.</summary>
		public static bool Command(string line)
		{
			string[] w = line.Trim().Split(new[] { ' ' }, 2);
			string rest = w.Length > 1 ? w[1] : "";
			string[] a = rest.Split(' ');
			Func<string, float> num = s => float.Parse(s, CultureInfo.InvariantCulture);
			switch (w[0])
			{
				case "click":
					for (int i = 0; i < 500; i++)
					{
						string found = Find(rest.Trim());
						if (found != null) { GUI.click = found; Step(); Step(); return true; }
						Step();
					}
					Out("error: no button or toggle '" + rest + "' on the screen");
					break;
				case "type":
					string[] t = rest.Split(new[] { ' ' }, 2);
					GUI.typed[int.Parse(t[0])] = t.Length > 1 ? t[1] : "";
					Step();
					break;
				case "slide": GUI.slid[int.Parse(a[0])] = num(a[1]); Step(); break;
				case "hold":
				case "press":
					string button = w[0] == "press" ? rest : string.Join(" ", a.Take(a.Length - 1));
					Input.held.Add(button);
					if (w[0] == "press") Step(); else Frames(num(a[a.Length - 1]));
					Input.held.Remove(button);
					Step();
					break;
				case "axis":
					string axis = string.Join(" ", a.Take(a.Length - 2));
					Input.axes[axis] = num(a[a.Length - 2]);
					Frames(num(a[a.Length - 1]));
					Input.axes.Remove(axis);
					break;
				case "key":
					Event.now = new Event { type = EventType.KeyDown, keyCode = (KeyCode)Enum.Parse(typeof(KeyCode), rest.Trim()) };
					Step();
					break;
				case "wait": Frames(num(rest)); break;
				case "quit": return false;
				case "": break;
				default: Out("error: unknown command '" + line + "'"); break;
			}
			return true;
		}

		/// <summary>Plays in real time, carrying out the commands read from input; ends at its end.</summary>
		public static void Run(TextReader input)
		{
			RealTime = true;
			BlockingCollection<string> commands = new BlockingCollection<string>();
			new Thread(() =>
			{
				string l;
				while ((l = input.ReadLine()) != null) commands.Add(l);
				commands.CompleteAdding();
			}) { IsBackground = true }.Start();
			while (!commands.IsCompleted)
			{
				string c;
				if (commands.TryTake(out c)) { if (!Command(c)) break; }
				else Step();
			}
			Network.Reset();
		}
	}
}
