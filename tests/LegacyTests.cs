using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

public class LegacyTests
{
	/// <summary>Starts the game and takes the legacy entry: the splash's LogoController loads "MainMenu".</summary>
	static GameRun ToMainMenu(Action<GameRunningData> before = null)
	{
		// The constructor has already loaded the first scene and run a second of frames, so the
		// before callback sees live game data but runs before LegacyPreload.
		GameRun game = new GameRun();
		if (before != null) before(GameRunningData.m_pIns);
		// "wait 1" after the preload gives the splash's load of "MainMenu" time to finish before
		// the test looks at the screen.
		Scenes.LegacyPreload();
		game.Do("wait 1");
		return game;
	}

	/// <summary>From the title menu through "Loading" into "Game", where the debug group lives.</summary>
	static GameRun ToGame()
	{
		GameRun game = ToMainMenu();
		game.Do("tap Survive", "wait 2");
		return game;
	}

	static GameObject Find(string name)
	{
		// First throws when no scene object has the name, so a missing object fails the test right
		// here.
		return EngineLoop.SceneObjects().First(go => go.name == name);
	}

	/// <summary>Runs frames at their real pace, so that replies of the server on this machine come in.</summary>
	static void Settle(GameRun game, float seconds)
	{
		// The loop runs seconds × 10 steps of 0.1 s: 1.5 gives 15 steps (i from 0 to 14) and 0.5
		// gives 5.
		for (int i = 0; i < seconds * 10; i++)
		{
			game.Do("wait 0.1");
			// The real 100 ms sleep gives the HTTP reply time to arrive, which "wait 0.1" alone
			// does not.
			Thread.Sleep(100);
		}
	}

	[Fact]
	public void MainMenuButtonsMuteTheMusicAndTheSurvivalButtonLoadsTheGame()
	{
		using (GameRun game = ToMainMenu(data => PlayerPrefs.SetInt("Stage", 7)))
		{
			// The callback stored 7, so reading 1 shows the legacy start wrote "Stage" again.
			Assert.Equal(1, PlayerPrefs.GetInt("Stage"));
			string screen = game.Screen();
			Assert.Contains("scene: MainMenu", screen);
			Assert.Contains("Survive", screen);
			Assert.Contains("TouchScreenText: Touch the screen", screen);

			// A touch and release anywhere on the title hides the "Touch the screen" prompt.
			game.Do("touch 400 240", "release");
			Assert.DoesNotContain("TouchScreenText", game.Screen());

			game.Do("tap Setting", "tap MusicOff");
			Assert.True(AudioManager.m_pIns.musicSource.mute);
			game.Do("tap MusicOn");
			Assert.False(AudioManager.m_pIns.musicSource.mute);

			game.Do("tap Survive", "wait 2");
			Assert.Equal("Game", Application.loadedLevelName);
			Assert.Equal("Game", GameRunningData.m_pIns.NextScene);
			Assert.Empty(EngineLoop.Exceptions);
		}
	}

	[Fact]
	public void GameSceneSetsTheFirstRunPrefsOnceAndGoesBackToTheMenu()
	{
		using (GameRun game = ToGame())
		{
			// A first visit to "Game" sets FirstPlay, 150 coins and stage 1.
			Assert.Equal(1, PlayerPrefs.GetInt("FirstPlay"));
			Assert.Equal(150, PlayerPrefs.GetInt("Coins"));
			Assert.Equal(1, GameRunningData.m_pIns.m_CurrentStage);

			// Coins changed to 90 survive a second visit, so the first-run values are written
			// once, not on every entry.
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
		using (GameRun game = ToGame())
		{
			DebugAudioVolum tuner = DebugAudioVolum.singleton;
			// The factors are read before any tap, to compare against after.
			float sound = tuner.AudioVolumUpdate("Desert_Eagle"), music = tuner.MusicVolumUpdate("Battle");

			game.Do("tap Desert_Eagle+");
			// One "+" tap raises the sound factor by 0.1.
			Assert.Equal(sound + 0.1f, tuner.AudioVolumUpdate("Desert_Eagle"), 3);
			Assert.Contains("  gui Desert_Eagle: " + tuner.Desert_Eagle, game.Screen());

			game.Do("tap Music_Battle -", "tap Music_Battle -");
			// Two "-" taps lower the music factor by 0.2, and the playing music's volume equals
			// the global music volume times that factor.
			Assert.Equal(AudioManager.m_pIns.musicVolume * (music - 0.2f), AudioManager.m_pIns.musicSource.volume, 3);
		}
	}

	[Fact]
	public void DataUploadSendsTheStagesTypedAndTheServerKeepsEachOne()
	{
		string folder = Path.Combine(Path.GetTempPath(), "legacy-upload-" + Guid.NewGuid().ToString("N"));
		GameServerHost server = GameServerHost.Start(0, folder);
		try
		{
			using (GameRun game = ToGame())
			{
				// The URL is switched only once "Game" is loaded, so the upload goes to this
				// test's server and not to the shared one.
				EngineLoop.ServerUrl = server.Url;
				// Each typed field holds one stage number, so fields 1 and 2 give two uploads.
				game.Do("type field0 1", "type field1 2", "tap 导入关卡配置");
				Settle(game, 1.5f);
			}
			// The store is opened after the using block has disposed the game, so both uploads
			// have been written.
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
			// The player holds an account made on the server (the standalone flow logs in nowhere).
			string me = null;
			// The account is made inside the callback, after the constructor's reset and before
			// the legacy scene starts, so the mail sender finds this id and this server.
			using (GameRun game = ToMainMenu(data => { EngineLoop.ServerUrl = server.Url; data.userInfo.userId = me = GameRun.NewPlayer(); }))
			{
				// A gift is sent on the fourth press.
				game.Do("tap Send Gift", "tap Send Gift", "tap Send Gift");
				Settle(game, 0.5f);
				// Three presses leave the store empty.
				Assert.Empty(GameServerStore.Open(folder).Mails);
				game.Do("tap Send Gift");
				Settle(game, 1);
				game.Do("tap Get Message");
				Settle(game, 1);
				game.Do("tap Read Message");
				Settle(game, 1);
			}
			GameServerStore.Mail mail = Assert.Single(GameServerStore.Open(folder).Mails);
			Assert.Equal(me, mail.ReceiverId);
			Assert.Equal("GIFT", mail.Title);
			Assert.True(mail.Read);
		}
		finally
		{
			server.Stop();
		}
	}

	[Fact]
	public void TitleArtBlinksTheTouchScreenAndScrollsTheBackgroundsUntilStopped()
	{
		using (GameRun game = ToMainMenu())
		{
			// The material is taken before the wait, so the same object is checked after a second
			// of frames.
			Material touch = Find("TouchScreen").GetComponent<Renderer>().material;
			game.Do("wait 1");
			Assert.True(touch.color.a < 1f);
			Assert.True(Find("BackGround").GetComponent<Renderer>().material.mainTextureOffset.x < 0f);

			Renderer roll = Find("BG_2").GetComponent<Renderer>();
			Find("MenuManager").SendMessage("StopRoll");
			// The offset is read just after StopRoll; a second later it must be unchanged, and
			// after StartRoll it must have moved further negative.
			float stopped = roll.material.mainTextureOffset.x;
			game.Do("wait 1");
			Assert.Equal(stopped, roll.material.mainTextureOffset.x);
			Find("MenuManager").SendMessage("StartRoll");
			game.Do("wait 1");
			Assert.True(roll.material.mainTextureOffset.x < stopped);
		}
	}

	[Fact]
	public void WeaponCreatorStepsThroughWeaponsColoursAndStars()
	{
		using (GameRun game = ToGame())
		{
			// The four digits follow the text: 0113 is red with 3 stars, ColorBtn turns 0123 blue,
			// and StarBtn turns 0124 into 4 stars.
			Assert.Contains("WeaponText: 武器 0113：紅色3星", game.Do("tap NextWeapon").Screen());
			Assert.Contains("WeaponText: 武器 0123：藍色3星", game.Do("tap ColorBtn").Screen());
			Assert.Contains("WeaponText: 武器 0124：藍色4星", game.Do("tap StarBtn").Screen());
			// Weapon 3 is white and five stars whatever is tapped.
			game.Do("tap NextWeapon", "tap NextWeapon", "tap ColorBtn");
			Assert.Contains("WeaponText: 武器 0305：白色5星", game.Screen());
			game.Do("tap CreateWeapon");
			Assert.True(DialogManager.instance.dialogPanel.activeSelf);
		}
	}

	[Fact]
	public void SlotReelTestFillsThreeReelsAndSpinsOneBackToTheTop()
	{
		using (GameRun game = ToGame())
		{
			Transform slot2 = Find("Slot2").transform;
			// One child of Slot2 is not a reel item, so 11 items are expected.
			Assert.Equal(11, slot2.childCount - 1);
			game.Do("tap Scroll2", "wait 1");
			Assert.True(slot2.position.y < 0f);
			game.Do("wait 4");
			// 61 steps of 40 down; once its top item fell below -200 (step 31) the reel jumped back to 200.
			Assert.Equal(-1000f, slot2.position.y, 2);
		}
	}

	[Fact]
	public void MapMenuDemoGoesFromTheEventListToTheConfirmationAndBack()
	{
		using (GameRun game = ToGame())
		{
			Assert.Contains("Map_Stage0", game.Screen());
			// Each tap goes one level deeper; each Map_Back returns one level.
			game.Do("tap Map_Event", "tap Map_StageEvent", "tap Map_StageSubEvent");
			string screen = game.Screen();
			Assert.Contains("Map_Start", screen);
			Assert.DoesNotContain("Map_Stage0", screen);
			game.Do("tap Map_Back");
			Assert.Contains("Map_StageSubEvent", game.Screen());
			game.Do("tap Map_Back");
			Assert.Contains("Map_StageEvent", game.Screen());
		}
	}

	[Fact]
	public void WeaponListTestFillsItsItemsAndSelectsTheFirst()
	{
		using (GameRun game = ToGame())
		{
			UIScrollList list = Find("WeaponList").GetComponent<UIScrollList>();
			// The first item's Data, 10, is the selected one right after the list is filled.
			Assert.Equal(10, list.SelectedItem.Data);
		}
	}
}
