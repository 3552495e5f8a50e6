// Stand-in for the Unity engine's time, input, screen, application, prefs, camera, textures,
// GUI elements, audio, particles, WWW and script attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class RPC : Attribute { }
	public class ExecuteInEditMode : Attribute { }
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
	public class RequireComponent : Attribute { public RequireComponent(Type t) { } }

	public static class Time
	{
		public static float time { get; internal set; }
		/// <summary>
		/// A fixed 0.02 here, so every frame advances game time by the same step, while Unity
		/// measures the real time each frame took.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
	}

	public static class Input
	{
		internal static HashSet<string> held = new HashSet<string>(), wasHeld = new HashSet<string>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static bool GetButton(string name) { return held.Contains(name); }
		public static bool GetButtonDown(string name) { return held.Contains(name) && !wasHeld.Contains(name); }
		public static bool GetButtonUp(string name) { return !held.Contains(name) && wasHeld.Contains(name); }
		public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0; }
	}

	public static class Screen
	{
		/// <summary>
		/// The screen is fixed at 1024 by 768 here and never changes, while Unity reports the real
		/// window or display size.
		/// </summary>
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
		public static bool lockCursor { get; set; }
		public static bool showCursor { get; set; }
		public static bool fullScreen { get { return false; } }
	}

	public static class Application
	{
		internal static string pendingLevel;
		public static string absoluteURL { get { return ""; } }
		public static void LoadLevel(string name)
		{
			if (ConsolePlayer.HasScene(name)) pendingLevel = name;
			else Debug.Log("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
		}
	}

	public enum QualityLevel { Fastest, Fast, Simple, Good, Beautiful, Fantastic }

	public static class QualitySettings
	{
		public static QualityLevel currentLevel = QualityLevel.Good;
		public static void IncreaseLevel() { if (currentLevel < QualityLevel.Fantastic) currentLevel++; }
		public static void DecreaseLevel() { if (currentLevel > QualityLevel.Fastest) currentLevel--; }
	}

	/// <summary>Kept in a file, one key a line.</summary>
	public static class PlayerPrefs
	{
		internal static string file;
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values()
		{
			if (values == null)
			{
				values = new Dictionary<string, string>();
				if (File.Exists(file))
					foreach (string line in File.ReadAllLines(file))
					{
						int i = line.IndexOf('=');
						if (i > 0) values[Uri.UnescapeDataString(line.Substring(0, i))] = Uri.UnescapeDataString(line.Substring(i + 1));
					}
			}
			return values;
		}
		internal static void Reload(string path) { file = path; values = null; }
		static void Save() { File.WriteAllLines(file, values.Select(kv => Uri.EscapeDataString(kv.Key) + "=" + Uri.EscapeDataString(kv.Value))); }

		public static bool HasKey(string key) { return Values().ContainsKey(key); }
		public static string GetString(string key) { string v; return Values().TryGetValue(key, out v) ? v : ""; }
		/// <summary>
		/// Each change rewrites the whole file at once in this stub, while Unity keeps changes in
		/// memory until PlayerPrefs.Save is called or the application quits.
		/// </summary>
		public static void SetString(string key, string value) { Values()[key] = value; Save(); }
		public static void DeleteKey(string key) { if (Values().Remove(key)) Save(); }
	}

	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public static Camera main
		{
			get { return (Camera)Engine.Live().Where(g => g.tag == "MainCamera").Select(g => g.camera).FirstOrDefault(c => c != null && c.enabled); }
		}
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public enum TextureFormat { ARGB32 }

	public class Texture2D : Texture
	{
		Color[] pixels;
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width; this.height = height;
			pixels = new Color[width * height];
		}
		public Color[] GetPixels(int x, int y, int w, int h, int mip)
		{
			Color[] r = new Color[w * h];
			for (int j = 0; j < h; j++) for (int i = 0; i < w; i++) r[j * w + i] = pixels[(y + j) * width + x + i];
			return r;
		}
		public void SetPixels(int x, int y, int w, int h, Color[] colors)
		{
			for (int j = 0; j < h; j++) for (int i = 0; i < w; i++) pixels[(y + j) * width + x + i] = colors[j * w + i];
		}
		public void Apply() { }
	}

	public class GUIText : Behaviour { public string text = ""; }

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;
	}

	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	/// <summary>Plays for the clip's length of game time; there is no sound device.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public float time;
		public bool isPlaying { get; private set; }
		public void Play() { if (clip != null) { time = 0; isPlaying = true; } }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; time = 0; }

		internal static void Tick()
		{
			foreach (AudioSource a in Engine.Live().SelectMany(g => g.components).OfType<AudioSource>().Where(a => a.isPlaying))
			{
				a.time += Time.deltaTime;
				if (a.time >= a.clip.length)
				{
					if (a.loop) a.time -= a.clip.length;
					else a.Stop();
				}
			}
		}
	}

	public class ParticleEmitter : Component
	{
		public float minEmission, maxEmission;
		public bool emit;
		/// <summary>
		/// Does nothing here, while Unity advances the emitter's particles by the given time.
		/// </summary>
		public void Simulate(float time) { }
	}

	/// <summary>A real HTTP GET.</summary>
	public class WWW
	{
		static readonly HttpClient http = new HttpClient();
		readonly Task<HttpResponseMessage> request;
		string body;
		public string url;

		public WWW(string url)
		{
			this.url = url;
			request = Task.Run(async () =>
			{
				HttpResponseMessage r = await http.GetAsync(url);
				body = await r.Content.ReadAsStringAsync();
				return r;
			});
		}
		public bool isDone { get { return request.IsCompleted; } }
		// Frames stepped faster than real time wait for the answer.
		internal bool Done() { if (!ConsolePlayer.RealTime) ((System.IAsyncResult)request).AsyncWaitHandle.WaitOne(10000); return isDone; }
		public string text { get { return isDone && !request.IsFaulted ? body : ""; } }
		public string error
		{
			get
			{
				if (!isDone) return null;
				if (request.IsFaulted) return request.Exception.GetBaseException().Message;
				return request.Result.IsSuccessStatusCode ? null : (int)request.Result.StatusCode + " " + request.Result.ReasonPhrase;
			}
		}
		public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
	}
}
