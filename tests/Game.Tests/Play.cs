using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the example does and plays it through the console player's commands.</summary>
static class Play
{
	public static string Prefs;

	public static void Start(string serviceUrl = "http://localhost:9/", bool newPrefs = true)
	{
		if (newPrefs || Prefs == null) Prefs = Path.GetTempFileName();
		ConsolePlayer.Reset(Prefs, Path.Combine(Path.GetTempPath(), "hosts-" + Guid.NewGuid()));
		Scenes.Register(serviceUrl);
		ConsolePlayer.Start("Loader");
		ConsolePlayer.Step();
	}

	public static void Do(params string[] commands)
	{
		foreach (string c in commands) ConsolePlayer.Command(c);
	}

	public static string Screen { get { return string.Join("\n", ConsolePlayer.Screen); } }

	public static T Find<T>(string path) where T : Component { return GameObject.Find(path).GetComponent<T>(); }

	public static object Get(object target, string member) { return UnityScript.Lang.UnityRuntimeServices.GetProperty(target, member); }

	public static void Shows(params string[] lines)
	{
		foreach (string l in lines) Assert.Contains(l, ConsolePlayer.Screen);
	}
}
