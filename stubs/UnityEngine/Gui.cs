// Stand-in for the Unity engine's immediate-mode GUI: each control drawn in a frame becomes one line
// of the console player's screen, and the player's clicks, typing and keys come back through it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Only empty shells in this stub, while Unity's GUIStyle carries fonts, colours and layout
	/// settings; here a style changes nothing.
	/// </summary>
	public class GUIStyle { }
	public class GUILayoutOption { }

	public class GUISkin : Object
	{
		public GUIStyle[] customStyles = new GUIStyle[0];
	}

	public enum EventType { Layout, KeyDown }
	public enum KeyCode { None, Return }

	public class Event
	{
		public EventType type;
		public KeyCode keyCode;
		internal static Event now = new Event();
		public static Event current { get { return now; } }
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);
		public static GUISkin skin;
		internal static List<string> lines = new List<string>();
		internal static string click;
		internal static Dictionary<int, string> typed = new Dictionary<int, string>();
		internal static Dictionary<int, float> slid = new Dictionary<int, float>();
		static int fields, sliders;

		internal static void BeginFrame() { lines = new List<string>(); fields = 0; sliders = 0; }
		internal static void EndFrame() { click = null; typed.Clear(); slid.Clear(); Event.now = new Event(); }
		internal static string Show(string text) { return (text ?? "").Replace("\n", " | ").Replace("\t", " "); }
		static bool Clicked(string text)
		{
			if (click == null || Show(text).Trim() != click) return false;
			click = null;
			return true;
		}

		public static void Box(Rect r, string text) { lines.Add("box: " + Show(text)); }
		public static void Label(Rect r, string text) { lines.Add("label: " + Show(text)); }
		public static bool Button(Rect r, string text) { lines.Add("button: " + Show(text)); return Clicked(text); }

		public static string TextField(Rect r, string text)
		{
			fields++;
			typed.TryGetValue(fields, out string t);
			text = t ?? text;
			lines.Add("field " + fields + ": " + Show(text));
			return text;
		}

		/// <summary>
		/// The maxLength argument is ignored here, so typed text of any length comes back, while
		/// Unity cuts the entry at maxLength.
		/// </summary>
		public static string PasswordField(Rect r, string text, char mask, int maxLength)
		{
			fields++;
			typed.TryGetValue(fields, out string t);
			text = t ?? text;
			lines.Add("field " + fields + ": " + new string(mask, text.Length));
			return text;
		}

		public static bool Toggle(Rect r, bool value, string text)
		{
			if (Clicked(text)) value = !value;
			lines.Add("toggle: " + (value ? "[x] " : "[ ] ") + Show(text));
			return value;
		}

		public static float HorizontalSlider(Rect r, float value, float min, float max)
		{
			sliders++;
			if (slid.TryGetValue(sliders, out float v)) value = Mathf.Clamp(v, min, max);
			lines.Add("slider " + sliders + ": " + value.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
			return value;
		}

		/// <summary>
		/// Groups neither clip nor offset anything in this stub, while Unity clips to the group's
		/// rect and measures the controls inside it from its corner.
		/// </summary>
		public static void BeginGroup(Rect r) { }
		public static void EndGroup() { }

		public static Rect Window(int id, Rect r, WindowFunction func, string title)
		{
			lines.Add("box: " + Show(title));
			func(id);
			return r;
		}

		public static void FocusWindow(int id) { }
		public static void UnfocusWindow() { }
		public static void FocusControl(string name) { }
		public static void SetNextControlName(string name) { }
	}

	public static class GUILayout
	{
		public static void BeginArea(Rect r) { }
		public static void EndArea() { }
		public static void Space(float pixels) { }
		/// <summary>
		/// Here the position comes back unchanged, while Unity returns the position the user
		/// scrolled to.
		/// </summary>
		public static Vector2 BeginScrollView(Vector2 position, params GUILayoutOption[] options) { return position; }
		public static void EndScrollView() { }
		public static void Label(string text, params GUILayoutOption[] options) { GUI.Label(new Rect(), text); }
		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return GUI.Button(new Rect(), text); }
		public static string TextField(string text, params GUILayoutOption[] options) { return GUI.TextField(new Rect(), text); }
	}
}
