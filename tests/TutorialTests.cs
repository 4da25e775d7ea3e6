/*
 * The first-run tutorial: a new player led from the first chapter into the first
 * stage; the story plot's lines, branch and skip; the menu steps between the stages (the draw and
 * the equip after stage 1, the strengthening and its gold after stage 3, the gem draw that ends
 * the chain after stage 4), each saved so that a restart resumes at it.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests
{
	/// <summary>
	/// A player as the battles before this step leave him (stage and tutorial progress, gold, gems),
	/// saved as the game saves him; then the start button leads him into the menu.
	/// </summary>
	static GameRun EnterMenuAt(int stageProgress, int tutorialProgress, Action<UserInfo> setup = null)
	{
		GameRun game = new GameRun();
		ProfileManager.GetSingleton().GetUserData();
		UserInfo user = GameRunningData.m_pIns.userInfo;
		user.stageProgress = stageProgress;
		user.tutorialProgress = tutorialProgress;
		if (setup != null) setup(user);
		ProfileManager.GetSingleton().SaveAll();
		return game.EnterMenu();
	}

	/// <summary>The button that stands in front of the tutorial's dark mask while it is shown (a card's own button for a card).</summary>
	static string Bright()
	{
		GameObject mask = UIMenu_Tutorial.singleton.obj_Tutorial;
		if (!mask.activeSelf) return null;
		UIButton button = EngineLoop.SceneObjects().Where(go => go.activeInHierarchy && go.transform.position.z < mask.transform.position.z)
			.Select(go => go.GetComponent<UIButton>()).FirstOrDefault(b => b != null);
		return button != null ? button.name : null;
	}

	static int SavedTutorialProgress()
	{
		return Newtonsoft.Json.JsonConvert.DeserializeObject<UserInfo>(PlayerPrefs.GetString("UserInfo")).tutorialProgress;
	}

	/// <summary>Taps the screen once (the dialogue's next line, once the line is typed out).</summary>
	static readonly string[] TapScreen = { "touch 400 240", "release", "wait 1" };

	[Fact]
	public void ANewPlayerIsLedFromTheFirstChapterIntoTheFirstStage()
	{
		using (GameRun game = new GameRun())
		{
			game.EnterMenu();
			Assert.Equal(2, GameRunningData.m_pIns.userInfo.tutorialProgress);
			Assert.Equal("Chapter1", Bright());

			game.Do("tap Chapter1", "wait 1");
			Assert.Equal("SubStage1", Bright());
			game.Do("tap SubStage1", "wait 2");
			// The helper list, where the stage offers helpers.
			if (game.Screen().Contains("Button_SkipHelper")) game.Do("tap Button_SkipHelper", "wait 1");
			game.Do("tap Button_Start", "wait 5");

			Assert.Contains("scene: Battle", game.Screen());
			Assert.Equal(1, GameRunningData.m_pIns.currentSubStage);
			// The stage was taken as the tutorial's (MenuStageManager.SelectStageSuccess).
			Assert.Equal(11, SavedTutorialProgress());
		}
	}

	[Fact]
	public void AStoryPlotAdvancesByTapsWaitsForABranchAndIsSkippedIntoTheBattle()
	{
		using (GameRun game = EnterMenuAt(105, -1, user => user.chapterProgress = 19))
		{
			game.Do("tap Chapter19", "wait 1", "tap SubStage6", "wait 2", "tap Button_SkipHelper", "wait 1", "tap Button_Start", "wait 5");
			string screen = game.Screen();
			Assert.Contains("scene: StoryPlot", screen);
			Assert.Contains("text_Content: 僵尸的巢穴就在森林深处。", screen);
			Assert.Contains("Button_SkipPlot", screen);

			game.Do(TapScreen).Do(TapScreen);
			Assert.Contains("text_Content: 要不要追进去？", game.Screen());
			// A branch line goes on only by its answers.
			game.Do(TapScreen);
			screen = game.Screen();
			Assert.Contains("text_Content: 要不要追进去？", screen);
			Assert.DoesNotContain("Button_NextLine", GameRun.Buttons(screen));
			game.Do("tap Button_Branch(Clone) 2", "wait 1");
			Assert.Contains("text_Content: 先返回营地，明天再来。", game.Screen());

			game.Do("tap Button_SkipPlot", "wait 5");
			Assert.Contains("scene: Battle", game.Screen());
			Assert.Equal(105, GameRunningData.m_pIns.currentSubStage);
		}
	}

	[Fact]
	public void AFaceShownOnOneLineIsHiddenOnANextLineWithoutOne()
	{
		using (GameRun game = new GameRun())
		{
			// The story after the zero stage (tutorial progress 1) opens at line 12; line 16 shows
			// the guide's laughing face, line 17 none.
			GameRunningData.m_pIns.userInfo.tutorialProgress = 1;
			EngineLoop.LoadSceneNow("Loading");
			game.Do("wait 1").Do(TapScreen).Do(TapScreen).Do(TapScreen).Do(TapScreen);
			Assert.Contains("text_Content: 只是风声。", game.Screen());
			GameObject face = GameObject.Find("Face_Laugh");
			Assert.True(face.activeSelf);
			game.Do(TapScreen);
			Assert.Contains("text_Content: 营地的围栏需要加固。", game.Screen());
			Assert.False(face.activeSelf);
		}
	}

	[Fact]
	public void SkipLeavesEachStagesPlotForItsBattle()
	{
		using (GameRun game = EnterMenuAt(1, -1))
		{
			GameRunningData data = GameRunningData.m_pIns;
			foreach (int stage in MenuStageManager.instance.storyPlotStagesList)
			{
				// The newest stage, chosen on the stage menu (MenuStageManager.GoToNextScene).
				data.userInfo.stageProgress = data.currentSubStage = stage;
				MenuStageManager.instance.GoToNextScene();
				game.Do("wait 5");
				Assert.Contains("scene: StoryPlot", game.Screen());
				game.Do("tap Button_SkipPlot", "wait 5");
				Assert.Contains("scene: Battle", game.Screen());
				EngineLoop.LoadSceneNow(GameConstant_StandAlone.MenuSceneName);
				game.Do("wait 1");
			}
		}
	}

	[Fact]
	public void TheFirstDrawIsSavedAndARestartResumesAtTheEquipStep()
	{
		GameRun game = EnterMenuAt(2, 6, user => user.gold = 300);
		Assert.Contains("text_Content: 用友情点可以扭蛋，去扭蛋界面试试。", game.Screen());
		game.Do(TapScreen).Do("tap Button_Lottery_Dark", "wait 1");
		Assert.Equal("Button_GoldDrawOne", Bright());
		game.Do("tap Button_GoldDrawOne", "wait 1");
		Assert.Equal("Button_ConfirmDraw", Bright());
		game.Do("tap Button_ConfirmDraw", "wait 3");
		Assert.Equal(7, SavedTutorialProgress());
		Assert.Equal(4, GameRunningData.m_pIns.package.weapons.Count);
		Assert.Equal(0, GameRunningData.m_pIns.userInfo.gold);

		using (game = game.Restart())
		{
			game.EnterMenu();
			Assert.Equal("Button_Equip_Dark", Bright());
			game.Do("tap Button_Equip_Dark", "wait 1");
			Assert.Equal("button_Equipment", Bright());
			game.Do("tap button_Equipment", "wait 1");
			Assert.Equal("button_Slot2", Bright());
			game.Do("tap button_Slot2", "wait 1", "tap Weapon_3", "wait 1");
			Assert.Equal(new[] { 0, 3 }, GameRunningData.m_pIns.package.currentEquips);
			Assert.Contains("text_Content: 副武器已经装好，去战斗吧。", game.Screen());
		}
	}

	[Fact]
	public void TheStrengtheningStepGrantsItsGoldOnceAndEndsPointingAtTheBattle()
	{
		GameRun game = EnterMenuAt(4, 12);
		Assert.Equal(GameConstant.Lansquenet_CostCoins_3Star, GameRunningData.m_pIns.userInfo.gold);
		using (game = game.Restart())
		{
			game.EnterMenu();
			Assert.Equal(GameConstant.Lansquenet_CostCoins_3Star, GameRunningData.m_pIns.userInfo.gold);
			game.Do(TapScreen).Do(TapScreen).Do("tap Button_Equip_Dark", "wait 1");
			Assert.Equal("button_Strengthen", Bright());
			game.Do("tap button_Strengthen", "wait 1").Do(TapScreen).Do("tap button_SelectBase", "wait 1", "tap Weapon_0", "wait 1");
			Assert.Equal("button_SelectItems", Bright());
			game.Do(TapScreen).Do("tap button_SelectItems", "wait 1", "tap Weapon_2", "wait 1");
			Assert.Equal("button_ConfirmItems", Bright());
			game.Do("tap button_ConfirmItems", "wait 1");
			Assert.Equal("button_StartStrength", Bright());
			int gold = GameRunningData.m_pIns.userInfo.gold - int.Parse(GameRun.Line(game.Screen(), "consumeCoin_txt"));
			game.Do("tap button_StartStrength", "wait 3");
			Assert.Equal(13, SavedTutorialProgress());
			game.Do("wait 3", "tap DetailMask", "wait 1", "tap StrengthMask", "wait 1");
			Assert.Equal("Button_Stage_Dark", Bright());
			// Like any strengthening, it takes its gold and uses up its material.
			Assert.Equal(gold, GameRunningData.m_pIns.userInfo.gold);
			Assert.False(GameRunningData.m_pIns.package.weapons.ContainsKey(2));
		}
	}

	[Fact]
	public void TheGemDrawEndsTheChainAndTheMenuHasNoHighlightsAfterIt()
	{
		using (GameRun game = EnterMenuAt(5, 14, user => user.gem = GameConstant.Gashapon_costGem))
		{
			Assert.Equal("Button_Lottery_Dark", Bright());
			game.Do(TapScreen).Do("tap Button_Lottery_Dark", "wait 1");
			Assert.Equal("Button_GemDrawOne", Bright());
			game.Do("tap Button_GemDrawOne", "wait 1", "tap Button_ConfirmDraw", "wait 3");
			Assert.Equal(-1, SavedTutorialProgress());

			game.Do("tap Button_Stage_Dark", "wait 1");
			Assert.Null(Bright());
			Assert.False(UIMenu_Tutorial.singleton.obj_Tutorial.activeSelf);
			game.Do("tap Button_Equip_Dark", "wait 1", "tap button_Equipment", "wait 1");
			Assert.Null(Bright());
			Assert.Contains("button_Slot2", game.Screen());
			Assert.Empty(EngineLoop.Exceptions);
		}
	}
}
