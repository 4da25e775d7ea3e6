/*
 * Chapter and stage select to the battle: the chapter map, a chapter's stages, the AP
 * check, the helper, the confirm panel with the stage popup, the loading scene and the battle.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test below builds its player through the menu-entry setup callback, then drives the game
/// with text commands such as "tap X" and "wait N" and reads the resulting screen back as text
/// lines.
/// </summary>
public class StageTests
{
	/// <summary>The first helper card of the helper list (the special troop, 30 gems).</summary>
	const string FirstHelper = "UIRoot/ScrollListManager/HelpPartnerList/WeaponSpirit_Lansquenet(Clone)/mask";

	/// <summary>A player past the tutorials at stage 2 of chapter 1, with full AP (20) and money.</summary>
	static GameRun AtChapterOne(Action<GameRunningData> setup = null)
	{
		// The returned run is not disposed here: every caller wraps it in a using block, and that
		// block ends the run.
		GameRun game = new GameRun();
		// The callback runs before the menu is entered, so the menu reads these progress, AP and
		// money values as saved state.
		game.EnterMenuPastTutorial(data =>
		{
			data.userInfo.stageProgress = 2;
			data.userInfo.chapterProgress = 1;
			data.userInfo.fatigue = 20;
			data.userInfo.gold = 5000;
			data.userInfo.gem = 100;
			ProfileManager.GetSingleton().SetString("LastTime", DateTime.Now.ToString());
			// The caller's changes run after the defaults, so they can override them; the AP test
			// sets fatigue to 1 this way.
			if (setup != null) setup(data);
		});
		return game;
	}

	/// <summary>A stage's AP cost before chapter bonuses: the server's stage list, else the stage file.</summary>
	static int BaseAp(int stage)
	{
		GameRunningData data = GameRunningData.m_pIns;
		int ap;
		// The server's list is keyed by the stage number as a string; without an entry there, the
		// local stage table is indexed directly and throws KeyNotFoundException if the stage is
		// absent from it too.
		return data.stageApList.TryGetValue(stage.ToString(), out ap) ? ap : data.stage_LocalInfoDic[stage].fatigue;
	}

	[Fact]
	public void ChapterStageHelperAndConfirmLeadToTheBattleWithTheStagesFirstWave()
	{
		using (GameRun game = AtChapterOne())
		{
			// With stageProgress 2, stage 2 is open and shows its AP cost, and stage 3 is still
			// locked.
			game.Do("tap Chapter1");
			string stages = game.Screen();
			int ap = BaseAp(2);
			Assert.Contains("SubStage2_AP: " + ap, stages);
			Assert.Contains("SubStage3_Locked", stages);

			game.Do("tap SubStage2", "tap " + FirstHelper);
			string popup = game.Screen();
			// The stage's entry door and mode come from its level's configuration (GameRunningData.stageConfigs).
			StageConfig config = GameRunningData.m_pIns.stageConfigs.Find(c => c.stageId == 2);
			Assert.Contains("StageEntry: " + GlobalText_StandAlone.EntryName[config.enteryIndex], popup);
			Assert.Contains("StageMode: " + GlobalText_StandAlone.modeName[config.gameMode], popup);
			Assert.Contains("StageGoal: ", popup);
			Assert.Contains("RewardGem: " + GameConstant_StandAlone.GetStagenRewardGemNum((CLEAR_MODE)config.gameMode), popup);
			Assert.Contains("Weapon4_Name", popup);

			// Three seconds let the loading scene hand over to Battle.
			game.Do("tap Button_Start", "wait 3");
			Assert.Contains("scene: Battle", game.Screen());
			GameRunningData data = GameRunningData.m_pIns;
			Assert.Equal(1, data.currentStage);
			Assert.Equal(2, data.currentSubStage);
			Assert.Equal((CLEAR_MODE)config.gameMode, data.GameMode);
			Assert.Equal(config.enteryIndex, data.entryIndex);
			// The stage's base AP is taken from the 20 AP of the setup, with no chapter bonus on
			// chapter 1.
			Assert.Equal(20 - ap, data.userInfo.fatigue);
			// 100 gems less the first helper's 30 leaves 70.
			Assert.Equal(70, data.userInfo.gem);
			// Wave index 0 is the stage's first wave, and at least one of its enemies is active.
			Assert.Equal(0, EnemyManager.m_pInstance.currentWave);
			Assert.Contains(EnemyManager.m_pInstance.aliveEnemyList, e => e.gameObject.activeInHierarchy);
			Assert.Empty(EngineLoop.Exceptions);
		}
	}

	[Fact]
	public void AVeteranHelperIsPaidInCoinsWhenTheStageStarts()
	{
		using (GameRun game = AtChapterOne())
		{
			int gold = GameRunningData.m_pIns.userInfo.gold;
			// The helper cards are all named mask; the third is a 3-star veteran.
			game.Do("tap Chapter1", "tap SubStage2", "tap mask 3", "tap Button_Start", "wait 3");
			Assert.Contains("scene: Battle", game.Screen());
			Assert.Equal(LansquenetType.Veteran_3Star, GameRunningData.m_pIns.selectFriend.lansquenetType);
			Assert.Equal(gold - GameConstant.Lansquenet_CostCoins_3Star, GameRunningData.m_pIns.userInfo.gold);
		}
	}

	[Fact]
	public void TooLittleApOffersTheGemRefillAndStaysOnTheStages()
	{
		using (GameRun game = AtChapterOne(data => data.userInfo.fatigue = 1))
		{
			game.Do("tap Chapter1", "tap SubStage2");
			string screen = game.Screen();
			Assert.Contains("Dialog_Title: " + GlobalText.User_FTG_NotEnough, screen);
			Assert.Contains("SubStage2", screen);
			Assert.DoesNotContain("Button_SkipHelper", screen);
			// The refill dialog opens over the stage list, which stays in SubStageSelect rather
			// than moving on to the helper list.
			Assert.Equal(MapUIState.SubStageSelect, UIMenu_Stage.singleton.UIState);
		}
	}

	[Fact]
	public void AFullBagStopsTheChapterWithTheSellStrengthenExpandDialog()
	{
		using (GameRun game = AtChapterOne(data =>
		{
			// The limit depends on level and bag enlargements, and the loop fills from the current
			// count up to it; keys start at 1000 so Add does not throw on the starting weapons'
			// ids.
			int upper = GameConstant.GetPackage_UpperLimit(data.userInfo.level, data.userInfo.bagEnlageTimes);
			for (int i = data.package.weapons.Count; i < upper; i++)
				data.package.weapons.Add(1000 + i, WeaponFactory.Instance().CreateWeapon("032560"));
		}))
		{
			game.Do("tap Chapter1");
			string screen = game.Screen();
			Assert.Contains("Dialog_Title: " + GlobalText.Package_UpperLimit_Head, screen);
			Assert.Contains(GlobalText.Dialog_Btn_Sell, screen);
			Assert.Contains(GlobalText.Dialog_Btn_Strength, screen);
			Assert.Contains(GlobalText.ExpandHead, screen);
			// The chapter's stage list never opens while the bag is full.
			Assert.DoesNotContain("SubStage1", screen);
		}
	}

	[Fact]
	public void ChaptersOpenByChapterProgressAndEventMarkersCountDown()
	{
		using (GameRun game = AtChapterOne(data =>
		{
			data.userInfo.chapterProgress = 2;
			data.userInfo.stageProgress = 4;
			ChapterInfo bonus = new ChapterInfo();
			bonus.chapterId = 2;
			bonus.BeginTime = DateTime.Now.AddDays(-1).ToString();
			bonus.EndTime = DateTime.Now.AddHours(5.5).ToString();
			// An AP multiple of 2 doubles the shown cost; the event ends 5.5 hours from now, which
			// the list shows as 5 hours.
			bonus.APMultiple = 2f;
			bonus.CoinMultiple = bonus.ExpMultiple = bonus.DropMultiple = bonus.RareShowMultiple = 1f;
			data.chapterConfig[2] = bonus;
		}))
		{
			string map = game.Screen();
			Assert.Contains("Chapter1,", map);
			Assert.Contains("Chapter2,", map);
			Assert.Contains("Chapter3_Locked", map);

			// Tapping the locked chapter first shows that it does not block the tap on the open
			// one.
			game.Do("tap Chapter3_Locked", "tap Chapter2");
			string stages = game.Screen();
			Assert.Contains("Tittle_CurStage: 2", stages);
			// With stageProgress 4, chapter 2's first stage is stage 4 overall, and its cost is
			// BaseAp(4) × 2.
			Assert.Contains("SubStage1_AP: " + BaseAp(4) * 2, stages);
			Assert.Contains("text_ActivityTime: 5", stages);
			Assert.Contains("text_ActivityUnit: " + GlobalText.Chapter_Activity_Hour, stages);
		}
	}

	[Fact]
	public void EventStagesOfBaseDefenceCanBeWonOnlyTheirTimesADay()
	{
		// The stored value for event stage 2001 counts its runs today, so setting it to the daily
		// limit leaves 0 runs.
		using (GameRun game = AtChapterOne(data => data.limitStageInfo[2001] = Stage_ActivityEvent.DefaultLimitTimes))
		{
			game.Do("tap Button_Event", "tap Button_DefenceChapter");
			string stages = game.Screen();
			Assert.Contains("text_EventChapterName: " + GlobalText.Activity_SecondChapter_Name, stages);
			Assert.Contains("EventStage1_LeftTimes: 0", stages);
			Assert.Contains("EventStage2_LeftTimes: " + Stage_ActivityEvent.DefaultLimitTimes, stages);

			game.Do("tap EventStage1");
			Assert.Contains("Dialog_Text: " + GlobalText.Activity_SecondChapter_NotEnough, game.Screen());
			game.Do("tap Dialog_Yes", "tap EventStage2");
			// The second event stage still has runs left and passes to the helper list.
			Assert.Contains("Button_SkipHelper", game.Screen());
		}
	}

	[Fact]
	public void TheFirstDailyEntryToTheMapShowsTheGiftPromptOnce()
	{
		using (GameRun game = AtChapterOne())
		{
			Assert.Contains("title_Line_1: " + GlobalText.Tips_NewGift_Line1, game.Screen());
			game.Do("tap Button_CloseGemShop", "tap Button_Stage_Bright");
			Assert.DoesNotContain("title_Line_1", game.Screen());
			Assert.Equal(DateTime.Now.Date, Convert.ToDateTime(ProfileManager.GetSingleton().GetString("TodayFirstLoginTime")).Date);
		}
	}

	[Fact]
	public void TheSameDateAYearLaterIsANewDayForTheGiftPrompt()
	{
		// The stored date has the same month and day a year back, and the prompt still shows, so
		// the comparison includes the year.
		using (GameRun game = AtChapterOne(data => ProfileManager.GetSingleton().SetString("TodayFirstLoginTime", DateTime.Now.AddYears(-1).ToString())))
		{
			Assert.Contains("title_Line_1: " + GlobalText.Tips_NewGift_Line1, game.Screen());
		}
	}

	[Fact]
	public void WinningTheLastStageOfAChapterOpensTheNextChapter()
	{
		// Stage 3 is the last stage of chapter 1, because chapter 2 opens at stage 4.
		using (GameRun game = AtChapterOne(data => data.userInfo.stageProgress = 3))
		{
			GameRunningData data = GameRunningData.m_pIns;
			data.currentStage = 1;
			data.currentSubStage = 3;
			EngineLoop.LoadSceneNow("Battle");
			game.Do("wait 0.1");
			// StageFinish is called directly, so the stage counts as won without any fighting.
			BattleLogicManager.instance.StageFinish();
			game.Do("wait 3");
			Assert.Equal(4, data.userInfo.stageProgress);
			Assert.Equal(2, data.userInfo.chapterProgress);
		}
	}

	[Fact]
	public void LoadingRoutesAStagesFirstPlotToTheStoryAndOtherwiseToTheBattle()
	{
		using (GameRun game = new GameRun())
		{
			GameRunningData data = GameRunningData.m_pIns;
			// A progress of -1 marks a finished tutorial; the plot flag alone then decides the
			// route.
			data.userInfo.tutorialProgress = -1;
			data.isFromMenuToPlot = true;
			EngineLoop.LoadSceneNow("Loading");
			game.Do("wait 1");
			Assert.Equal(Scenes.StoryPlotSceneName, Application.loadedLevelName);
			// The flag is cleared on the way to the story, so the next load below goes to the
			// battle.
			Assert.False(data.isFromMenuToPlot);

			EngineLoop.LoadSceneNow("Loading");
			game.Do("wait 1");
			Assert.Equal("Battle", Application.loadedLevelName);
			// The battle's return scene is the menu.
			Assert.Equal(GameConstant_StandAlone.MenuSceneName, data.lastSceen);
		}
	}
}
