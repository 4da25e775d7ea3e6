/*
 * The program's start. It points the data folder and the server setting, starts the game-server
 * stand-in in its own process (unless GAME_SERVER names one), registers the scene and prefab
 * builders, loads the first scene and hands standard input to the console device.
 *
 *   dotnet start/bin/Start.dll [--data FOLDER] [--server URL] [--legacy]
 *   (--legacy: the first scene also holds the older splash, which goes on to the "MainMenu" scene)
 *   dotnet start/bin/Start.dll --server-run PORT FOLDER     (the server stand-in alone)
 */
using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;

public static class Program
{
	public const string FirstScene = "Preload";

	public static int Main(string[] args)
	{
		string data = null, server = null;
		bool legacy = false;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--server-run") { return GameServerHost.RunForever(new[] { "--server", args[i + 1], args[i + 2] }); }
			if (args[i] == "--data") data = args[++i];
			else if (args[i] == "--server") server = args[++i];
			else if (args[i] == "--legacy") legacy = true;
		}
		if (data != null) Application.persistentDataPath = Path.GetFullPath(data);
		if (server != null) EngineLoop.ServerUrl = server;

		Process child = null;
		if (string.IsNullOrEmpty(EngineLoop.ServerUrl))
			child = StartServer(Path.Combine(Application.persistentDataPath, "server"), out EngineLoop.ServerUrl);
		try
		{
			Scenes.RegisterAll();
			EngineLoop.LoadSceneNow(FirstScene);
			if (legacy)
			{
				// The splash leaves before any start button: the saved player is loaded here, as the start button does.
				ProfileManager.GetSingleton().GetUserData();
				Scenes.LegacyPreload();
			}
			EngineLoop.Run(1f);
			var device = new ConsoleDevice(Console.Out);
			string line;
			while ((line = Console.In.ReadLine()) != null)
			{
				if (!device.Execute(line)) break;
			}
			EngineLoop.ApplicationQuit();
		}
		finally
		{
			if (child != null && !child.HasExited) { child.StandardInput.Close(); child.WaitForExit(2000); if (!child.HasExited) child.Kill(); }
		}
		return 0;
	}

	/// <summary>Runs the server stand-in in its own process and waits for its address.</summary>
	static Process StartServer(string folder, out string url)
	{
		string self = typeof(Program).Assembly.Location;
		var info = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardInput = true, UseShellExecute = false };
		info.ArgumentList.Add(self);
		info.ArgumentList.Add("--server-run");
		info.ArgumentList.Add("0");
		info.ArgumentList.Add(folder);
		Process p = Process.Start(info);
		string line;
		while ((line = p.StandardOutput.ReadLine()) != null && !line.StartsWith("LISTENING ")) { }
		if (line == null) throw new InvalidOperationException("the server stand-in did not start");
		url = line.Substring("LISTENING ".Length).Trim();
		return p;
	}
}
