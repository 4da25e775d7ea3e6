/*
 * Test harness: runs the game as the start does (the start's scene builders, the engine stand-in,
 * the console device) in a fresh data folder, with the server stand-in on this machine.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class GameRun : IDisposable
{
	static GameServerHost s_Server;

	public readonly string DataPath;
	public readonly StringWriter Output = new StringWriter();
	public readonly ConsoleDevice Device;

	/// <summary>Starts the game at its first scene; a data folder from an earlier run resumes that player.</summary>
	public GameRun(string dataPath = null)
	{
		if (s_Server == null)
			s_Server = GameServerHost.Start(0, Path.Combine(Path.GetTempPath(), "game-tests-server-" + Guid.NewGuid().ToString("N")));
		DataPath = dataPath ?? Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		EngineLoop.Reset();
		Application.persistentDataPath = DataPath;
		EngineLoop.ServerUrl = s_Server.Url;
		Scenes.RegisterAll();
		EngineLoop.LoadSceneNow(Program.FirstScene);
		EngineLoop.Run(1f);
		Device = new ConsoleDevice(Output);
	}

	/// <summary>Runs console commands, one a line.</summary>
	public GameRun Do(params string[] commands)
	{
		foreach (string c in commands) Device.Execute(c);
		return this;
	}

	public string Screen() { return ConsoleDevice.Screen(); }

	/// <summary>Taps the logo screen's start button and waits for the menu.</summary>
	public GameRun EnterMenu()
	{
		return Do("tap StartButton", "wait 3");
	}

	/// <summary>
	/// Makes this data folder's player one who has finished the tutorials (and whatever else setup
	/// changes), saved as the game saves it, then enters the menu.
	/// </summary>
	public GameRun EnterMenuPastTutorial(Action<GameRunningData> setup = null)
	{
		GameRunningData data = GameRunningData.m_pIns;
		ProfileManager.GetSingleton().GetUserData();
		data.userInfo.tutorialProgress = -1;
		data.tutorial.SetAllTutorialOver();
		if (setup != null) setup(data);
		ProfileManager.GetSingleton().SaveAll();
		return EnterMenu();
	}

	/// <summary>
	/// As EnterMenuPastTutorial, for a player who has also seen today's shop prompt (the stage panel's
	/// first-login offer).
	/// </summary>
	public GameRun EnterMenuPastShopPrompt(Action<GameRunningData> setup)
	{
		return EnterMenuPastTutorial(data =>
		{
			ProfileManager.GetSingleton().SetString("TodayFirstLoginTime", DateTime.Now.ToString());
			setup(data);
		});
	}

	/// <summary>The text of the screen line "name: text", null if there is none.</summary>
	public static string Line(string screen, string name)
	{
		string line = screen.Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.StartsWith(name + ": "));
		return line == null ? null : line.Substring(name.Length + 2);
	}

	/// <summary>The names on the screen's "buttons: " line.</summary>
	public static string[] Buttons(string screen)
	{
		string line = screen.Split('\n').First(l => l.StartsWith("buttons: "));
		return line.Substring("buttons: ".Length).Trim().Split(new[] { ", " }, StringSplitOptions.None);
	}

	/// <summary>Another player's game: posts a form to the server stand-in and gives its reply.</summary>
	public static string Post(string script, string form)
	{
		using (HttpClient client = new HttpClient())
		{
			StringContent body = new StringContent(form, Encoding.UTF8, "application/x-www-form-urlencoded");
			return client.PostAsync(EngineLoop.ServerUrl + "/" + script, body).Result.Content.ReadAsStringAsync().Result;
		}
	}

	/// <summary>Another player registers on the server stand-in as the game's login does (a new name makes an account); gives its id.</summary>
	public static string NewPlayer(string name = "")
	{
		string reply = Post("login_player.php", "name=" + name + "&password=&type=0");
		return reply.Split('\n')[1].Split('|')[1].Split("str:")[0];
	}

	/// <summary>Leaves the game (pause and quit, as the start does) and starts it again on the same data.</summary>
	public GameRun Restart()
	{
		EngineLoop.ApplicationQuit();
		return new GameRun(DataPath);
	}

	public void Dispose()
	{
		EngineLoop.ApplicationQuit();
		EngineLoop.Reset();
	}
}
