using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>A second game, started as a process of the example, sharing this test's host registry.</summary>
class Peer : IDisposable
{
	readonly Process process;
	readonly List<string> lines = new List<string>();

	public Peer(int servicePort)
	{
		ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + typeof(Scenes).Assembly.Location + "\"")
		{
			UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true
		};
		start.Environment["PLAYERPREFS_FILE"] = Path.GetTempFileName();
		start.Environment["MASTERSERVER_DIR"] = Play.Hosts;
		start.Environment["ONLINE_SERVICE_PORT"] = servicePort.ToString();
		process = Process.Start(start);
		process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (lines) lines.Add(e.Data); };
		process.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (lines) lines.Add(e.Data); };
		process.BeginOutputReadLine();
		process.BeginErrorReadLine();
		ConsolePlayer.RealTime = true;
	}

	public void Do(params string[] commands)
	{
		foreach (string c in commands) process.StandardInput.WriteLine(c);
	}

	/// <summary>Plays this test's game on until the peer's output holds a line that contains text.</summary>
	public void WaitFor(string text, float seconds = 30)
	{
		try { Play.Until(() => { lock (lines) return lines.Any(l => l.Contains(text)); }, seconds); }
		catch (Exception e) { lock (lines) throw new Exception("the peer did not show '" + text + "': " + string.Join("\n", lines.TakeLast(40)), e); }
	}

	/// <summary>Forgets the output so far, so that WaitFor sees only what comes next.</summary>
	public void Forget() { lock (lines) lines.Clear(); }

	/// <summary>Ends the peer and waits until it is gone, so that the game port it held is free for the next test.</summary>
	public void Dispose()
	{
		if (!process.HasExited) process.Kill();
		process.WaitForExit();
	}
}
