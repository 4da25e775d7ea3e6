using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

public class LegacyTests
{
	/// <summary>Starts the game and takes the legacy entry: the splash's LogoController loads "MainMenu".</summary>
	static GameRun ToMainMenu(Action<GameRunningData> before = null)
	{
		GameRun game = new GameRun();
		if (before != null) before(GameRunningData.m_pIns);
		Scenes.LegacyPreload();
		game.Do("wait 1");
		return game;
	}

	/// <summary>Runs frames at their real pace, so that replies of the server on this machine come in.</summary>
	static void Settle(GameRun game, float seconds)
	{
		for (int i = 0; i < seconds * 10; i++)
		{
			game.Do("wait 0.1");
			Thread.Sleep(100);
		}
	}

	/// <summary>The shared Loading scene as the Loading builder makes it, or the legacy objects alone until it exists.</summary>
	static void EnsureLoading()
	{
		bool built = typeof(Scenes).GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
			.Any(m => m.GetCustomAttributes<SceneAttribute>().Any(a => a.Name == "Loading"));
		if (!built) EngineLoop.RegisterScene("Loading", Scenes.LegacyLoading);
	}

	[Fact]
	public void MainMenuButtonsMuteTheMusicAndTheSurvivalButtonLoadsTheGame()
	{
		using (GameRun game = ToMainMenu())
		{
			EnsureLoading();
			string screen = game.Screen();
			Assert.Contains("scene: MainMenu", screen);
			Assert.Contains("Survive", screen);
			Assert.Contains("TouchScreenText: Touch the screen", screen);

			game.Do("touch 400 240", "release");
			Assert.DoesNotContain("TouchScreenText", game.Screen());

			game.Do("tap Setting", "tap MusicOff");
			Assert.True(AudioManager.m_pIns.musicSource.mute);
			game.Do("tap MusicOn");
			Assert.False(AudioManager.m_pIns.musicSource.mute);

			game.Do("tap Survive", "wait 2");
			Assert.Equal("Game", Application.loadedLevelName);
			Assert.Equal("Game", GameRunningData.m_pIns.NextScene);
			Assert.Single(EngineLoop.SceneObjects(), go => go.name == "GameUIController");
			Assert.Empty(EngineLoop.Exceptions);
		}
	}

	[Fact]
	public void GameSceneSetsTheFirstRunPrefsOnceAndGoesBackToTheMenu()
	{
		using (GameRun game = ToMainMenu())
		{
			EnsureLoading();
			game.Do("tap Survive", "wait 2");
			Assert.Equal(1, PlayerPrefs.GetInt("FirstPlay"));
			Assert.Equal(150, PlayerPrefs.GetInt("Coins"));
			Assert.Equal(1, GameRunningData.m_pIns.m_CurrentStage);

			PlayerPrefs.SetInt("Coins", 90);
			game.Do("tap BackToMainMenu", "wait 1");
			Assert.Equal("MainMenu", Application.loadedLevelName);
			game.Do("tap Survive", "wait 2", "tap BackToMainMenu", "wait 1");
			Assert.Equal("MainMenu", Application.loadedLevelName);
			Assert.Equal(90, PlayerPrefs.GetInt("Coins"));
		}
	}

	[Fact]
	public void VolumeTunerButtonsChangeTheFactorsOfASoundAndTheMusic()
	{
		using (GameRun game = ToMainMenu())
		{
			EnsureLoading();
			game.Do("tap Survive", "wait 2");
			DebugAudioVolum tuner = DebugAudioVolum.singleton;
			float before = tuner.AudioVolumUpdate("Desert_Eagle");

			game.Do("tap Desert_Eagle+");
			Assert.Equal(before + 0.1f, tuner.AudioVolumUpdate("Desert_Eagle"), 3);
			Assert.Contains("  gui Desert_Eagle: " + tuner.Desert_Eagle, game.Screen());

			game.Do("tap Music_Battle -", "tap Music_Battle -");
			Assert.Equal(AudioManager.m_pIns.musicVolume * (before - 0.2f), AudioManager.m_pIns.musicSource.volume, 3);
		}
	}

	[Fact]
	public void DataUploadSendsTheStagesTypedAndTheServerKeepsEachOne()
	{
		string folder = Path.Combine(Path.GetTempPath(), "legacy-upload-" + Guid.NewGuid().ToString("N"));
		GameServerHost server = GameServerHost.Start(0, folder);
		try
		{
			using (GameRun game = ToMainMenu())
			{
				EngineLoop.ServerUrl = server.Url;
				EnsureLoading();
				game.Do("tap Survive", "wait 2", "type field0 1", "type field1 2", "tap 导入关卡配置");
				Settle(game, 1.5f);
			}
			GameServerStore store = GameServerStore.Open(folder);
			Assert.Equal(2, store.Uploads.Count(u => u.Script == "stage_xml2db.php" && u.Env == "DEV"));
			Assert.All(store.Uploads, u => Assert.Contains("\"waves\":null", u.Data));
		}
		finally
		{
			server.Stop();
		}
	}

	[Fact]
	public void MailTestPostsAGiftOnEveryFourthPressAndReadsItBack()
	{
		string folder = Path.Combine(Path.GetTempPath(), "legacy-mail-" + Guid.NewGuid().ToString("N"));
		GameServerHost server = GameServerHost.Start(0, folder);
		try
		{
			// The player logged in as the server's account 10001 (the standalone flow logs in nowhere).
			using (GameRun game = ToMainMenu(data => { EngineLoop.ServerUrl = server.Url; data.userInfo.userId = "10001"; }))
			{
				game.Do("tap Send Gift", "tap Send Gift", "tap Send Gift");
				Settle(game, 0.5f);
				Assert.Empty(GameServerStore.Open(folder).Mails);
				game.Do("tap Send Gift");
				Settle(game, 1);
				game.Do("tap Get Message");
				Settle(game, 1);
				game.Do("tap Read Message");
				Settle(game, 1);
			}
			GameServerStore.Mail mail = Assert.Single(GameServerStore.Open(folder).Mails);
			Assert.Equal("10001", mail.ReceiverId);
			Assert.Equal("GIFT", mail.Title);
			Assert.True(mail.Read);
		}
		finally
		{
			server.Stop();
		}
	}
}
