/*
 * Checks the new menu scene, "NewMenu", on a fresh or restarted data folder: the header of a new
 * player, profile saving across Restart, stamina regained over time, tab panels, the tutorial shop
 * lock and the server tables. Tests that need a finished tutorial or a past time set them in
 * EnterMenuPastTutorial's callback, which runs before the profile is saved and the menu is
 * entered.
 */
using System;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void StartButtonLeadsToTheMenuWithANewPlayersHeader()
	{
		using (GameRun game = new GameRun())
		{
			string screen = game.EnterMenu().Screen();
			Assert.Contains("scene: NewMenu", screen);
			Assert.Contains("Player_Rank: 1", screen);
			Assert.Contains("Player_GoldCoins: 0", screen);
			Assert.Contains("Player_Gems: 0", screen);
			Assert.Contains("FTG_Digit_Percentage: 20/20", screen);
		}
	}

	[Fact]
	public void TheProfileIsSavedAndFoundAgainOnTheNextRun()
	{
		// The first run is not disposed; Restart quits it and starts a second run on the same
		// DataPath.
		GameRun first = new GameRun();
		first.EnterMenu();
		GoldAndGemShow.m_pIns.AddGold(250);
		int tutorial = GameRunningData.m_pIns.userInfo.tutorialProgress;
		using (GameRun second = first.Restart())
		{
			second.EnterMenu();
			Assert.Contains("Player_GoldCoins: 250", second.Screen());
			Assert.Equal(tutorial, GameRunningData.m_pIns.userInfo.tutorialProgress);
			// A new player's saved package holds 3 weapons.
			Assert.Equal(3, GameRunningData.m_pIns.package.weapons.Count);
		}
	}

	[Fact]
	public void StaminaGrowsOneAPerEightMinutesSinceTheLastTimeUpToTheCap()
	{
		using (GameRun game = new GameRun())
		{
			game.EnterMenuPastTutorial(data =>
			{
				data.userInfo.fatigue = 10;
				// Seventeen minutes give two full 8-minute points, 10 + 2 = 12. The next point
				// falls at 24 minutes, about 7 minutes later, so the countdown reads 06:something.
				ProfileManager.GetSingleton().SetString("LastTime", DateTime.Now.AddMinutes(-17).ToString());
			});
			Assert.Contains("FTG_Digit_Percentage: 12/20", game.Screen());
			Assert.Equal(12, GameRunningData.m_pIns.userInfo.fatigue);
			Assert.StartsWith("06:", UIMenuControl.singleton.FTG_Time.Text);
		}
		using (GameRun game = new GameRun())
		{
			game.EnterMenuPastTutorial(data =>
			{
				data.userInfo.fatigue = 19;
				// 100 minutes would give 12 points, but 19 + 12 stops at the cap of 20.
				ProfileManager.GetSingleton().SetString("LastTime", DateTime.Now.AddMinutes(-100).ToString());
			});
			Assert.Contains("FTG_Digit_Percentage: 20/20", game.Screen());
		}
	}

	[Fact]
	public void EachTabShowsItsPanelAndTheStageTabLeadsBack()
	{
		using (GameRun game = new GameRun())
		{
			game.EnterMenuPastTutorial();
			UIMenuControl menu = UIMenuControl.singleton;
			game.Do("tap Button_Equip_Dark", "wait 1");
			Assert.True(menu.Panel_Equip.activeSelf);
			game.Do("tap Button_Lottery_Dark", "wait 1");
			Assert.True(menu.Panel_Lottery.activeSelf);
			Assert.False(menu.Panel_Equip.activeSelf);
			game.Do("tap Button_Social_Dark", "wait 1");
			// The social tab's button opens Panel_WeaponShop.
			Assert.True(menu.Panel_WeaponShop.activeSelf);
			game.Do("tap Button_Others_Dark", "wait 1");
			Assert.True(menu.Panel_Others.activeSelf);
			game.Do("tap Button_Stage_Dark", "wait 1");
			Assert.True(menu.Panel_Stage.activeSelf);
			Assert.False(menu.Panel_Others.activeSelf);
			Assert.True(menu.Button_Stage_Bright.activeSelf);
			Assert.Empty(EngineLoop.Exceptions);
		}
	}

	[Fact]
	public void TheShopIsRefusedWhileTheTutorialRuns()
	{
		using (GameRun game = new GameRun())
		{
			// Without EnterMenuPastTutorial the tutorial is still running, so the shop shows its
			// lock dialog and its panel stays closed.
			game.EnterMenu().Do("tap Button_GemShop");
			Assert.Contains("Dialog_Text: " + GlobalText.ShopTip_Lock, game.Screen());
			Assert.False(ShopController.instance.ShopPanel.activeInHierarchy);
		}
	}

	[Fact]
	public void TheMenuChecksTheServerVersionAndLoadsItsTables()
	{
		using (GameRun game = new GameRun())
		{
			// The extra second lets the version check and table loads from the local server
			// finish.
			game.EnterMenu().Do("wait 1");
			GameRunningData data = GameRunningData.m_pIns;
			Assert.NotNull(data.m_GameInfo);
			Assert.True(data.stageVersion >= 0);
			Assert.True(data.shopVersion >= 0);
			Assert.NotEmpty(data.stageApList);
			Assert.False(DialogManager.instance.dialogPanel.activeSelf);
		}
	}
}
