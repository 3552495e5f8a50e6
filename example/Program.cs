// The host's part: starts the online-service stand-in when it is not running yet, builds the
// scenes and starts the engine stand-in's console player in the Loader scene.
using System;
using System.Diagnostics;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		int port = OnlineService.Service.DefaultPort;
		if (!Listening(port))
		{
			Process.Start(new ProcessStartInfo("dotnet", "\"" + typeof(OnlineService.Service).Assembly.Location + "\" " + port) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, RedirectStandardInput = true });
			for (int i = 0; i < 100 && !Listening(port); i++) Thread.Sleep(100);
		}
		ConsolePlayer.Reset();
		Scenes.Register("http://localhost:" + port + "/");
		ConsolePlayer.Start("Loader");
		ConsolePlayer.Run(Console.In);
	}

	static bool Listening(int port)
	{
		try { using (new TcpClient("localhost", port)) return true; }
		catch (SocketException) { return false; }
	}
}
