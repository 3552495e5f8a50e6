using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the example does and plays it through the console player's commands.</summary>
static class Play
{
	public static string Prefs, Hosts;

	public static void Start(string serviceUrl = "http://localhost:9/", bool newPrefs = true)
	{
		if (newPrefs || Prefs == null) Prefs = Path.GetTempFileName();
		Hosts = Path.Combine(Path.GetTempPath(), "hosts-" + Guid.NewGuid());
		ConsolePlayer.RealTime = false;
		ConsolePlayer.Reset(Prefs, Hosts);
		Scenes.Register(serviceUrl);
		ConsolePlayer.Start("Loader");
		ConsolePlayer.Step();
	}

	/// <summary>Builds a level of a few objects and loads it, as the engine loads a scene.</summary>
	public static void Level(Action build)
	{
		ConsolePlayer.Reset(Path.GetTempFileName(), Path.GetTempPath());
		ConsolePlayer.AddScene("Level", build);
		ConsolePlayer.Start("Level");
	}

	public static void Do(params string[] commands)
	{
		foreach (string c in commands) ConsolePlayer.Command(c);
	}

	/// <summary>Starts the online-service stand-in on a free port; returns its URL.</summary>
	public static string Service(OnlineService.Service service)
	{
		System.Net.Sockets.TcpListener l = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
		l.Start();
		int port = ((System.Net.IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		service.Start(port);
		return "http://localhost:" + port + "/";
	}

	public static void Register(string name, string password, string email, string emailAgain = null)
	{
		Do("click Register", "type 1 " + name, "type 2 " + password, "type 3 " + password, "type 4 " + email, "type 5 " + (emailAgain ?? email), "click Register", "wait 0.5");
	}

	/// <summary>Plays on until the condition holds.</summary>
	public static void Until(Func<bool> condition, float seconds = 30)
	{
		for (float t = 0; !condition(); t += Time.deltaTime)
		{
			Assert.True(t < seconds, "timed out; screen: " + Screen);
			ConsolePlayer.Step();
		}
	}

	public static string Screen { get { return string.Join("\n", ConsolePlayer.Screen); } }

	public static T Find<T>(string path) where T : Component { return GameObject.Find(path).GetComponent<T>(); }

	public static object Get(object target, string member) { return UnityScript.Lang.UnityRuntimeServices.GetProperty(target, member); }

	public static void Shows(params string[] lines)
	{
		foreach (string l in lines) Assert.Contains(l, ConsolePlayer.Screen);
	}
}
