/*
 * Drives stage selection from the menu: it checks a stage's action-point (AP) cost against the
 * player's current AP and AP cap, offers a gem refill when AP is short, then goes either to
 * friend-helper selection or straight to battle. The AP check must run first, because it records
 * the chosen chapter, stage and stage offset in fields that the later server callbacks and routing
 * helpers read. GoToBattle sends the selection to the server, and only its success callback
 * deducts AP and starts the loading scene transition. GoToNextScene then decides whether a story
 * plot plays, charges for any chosen helper, and loads the loading scene asynchronously.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuStageManager : MonoBehaviour
{
	/// <summary>
	/// Assigned in Start, so any access before this object's Start has run sees null.
	/// </summary>
	public static MenuStageManager instance;

	/// <summary>
	/// Written by IsEnoughAP(bool, ...) and read later by server callbacks, so they describe the
	/// most recent selection only.
	/// </summary>
	private int curSelectChapter;
	private int curSelectStage;
	/// <summary>
	/// Offset added to curSelectStage to get the global stage number used for AP lookup.
	/// </summary>
	private int lastTotalStages;
	private bool isNormalStage;

	public string LoadingScene;
	public string StoryPlotScene;

	public List<int> storyPlotStagesList;				//需要执行剧情的关卡列表
	public Dictionary<int,string> storyPlotStageDic;	//需要执行剧情的关卡字典
	public int unlockStage_FriendHelp = 5;				//解锁befinning friend help

	private void Start()
	{
		instance = this;

		// Keys are stage numbers and values are "Chapter_Stage" plus the number, so 7 maps to
		// "Chapter_Stage7". A duplicate in the list makes Add throw.
		storyPlotStageDic = new Dictionary<int, string>();
		for(int i =0; i < storyPlotStagesList.Count; i++)
		{
			this.storyPlotStageDic.Add(storyPlotStagesList[i], "Chapter_Stage" + storyPlotStagesList[i]);
		}
	}

	public void SetStageDataInfo(int _chapter, bool _normal)
	{
		// Loads the chapter's preload config into stage_LocalInfoDic, which RealGetStageAP uses as
		// its fallback source of AP costs.
		XMLInfo info = new XMLInfo(_chapter);
		GameRunningData.m_pIns.stage_LocalInfoDic = info.GetPreLoadConfig();
	}

	/// <summary>
	/// Counts normal stages that come before a chapter. Chapters 2 and 3 hold 3 stages each and
	/// later chapters 6 each, so chapter 3 gives 6, chapter 4 gives 9 and chapter 5 gives 15.
	/// Chapter 1, and every non-normal call, gives 0.
	/// </summary>
	public int GetTotalStage(int _chapter, bool _normal)
	{
		if(_normal)
		{
			if (_chapter >= 4)
			{
				return 9 + (_chapter - 4) * 6;
			}
			else if (_chapter >= 2)
			{
				return (_chapter - 1) * 3;
			}
			else
			{
				return 0;
			}
		}

		return 0;
	}

	public bool IsBeginningFriendHelp(int _chapter, int _stage)
	{
		int stage = 0;

		// Converts the chapter-local stage to a global number. It returns true once that number
		// passes the last entry of soloStages. An empty soloStages array would index -1 and throw.
		stage = GameConstant.GetLastChapterStages(_chapter) + _stage;

		int totalStages = CombatData.m_pIns.soloStages.Length;

		if(stage > CombatData.m_pIns.soloStages[totalStages-1])
		{
			return true;
		}

		return false;
	}

	public void IsEnoughAP(bool _normal, int _chapter, int _stage , int _lastStages)
	{
		curSelectChapter = _chapter;
		curSelectStage   = _stage;
		lastTotalStages  = _lastStages;
		isNormalStage    = _normal;

		GameRunningData.m_pIns.currentStage  = _chapter;

		// Cost of the global stage (offset plus local stage), taken from RealGetStageAP.
		int neededAP = RealGetStageAP(curSelectChapter, lastTotalStages + curSelectStage);
		int curAp    = UIMenuControl.singleton.GetCurFtg();
		int totalAp  = GameConstant.GetAP_UpperLimit(GameRunningData.m_pIns.userInfo.level);

		if(_normal)
		{
			// If the level's AP cap is below the cost, no refill can help, so only the limit
			// dialog is shown.
			if (totalAp < neededAP)
			{
				DialogManager.instance.Init (GlobalText.User_FTG_Limit, GlobalText.User_FTG_None);
			}
			else if (curAp >= neededAP)
			{
				WhetherGoToFriendSelect ();
			}
			else if(curAp < neededAP)
			{
				HandleLittleAP ();
			}
		}
		else
		{
			// Event stages check the play-time limit first and stop here when it applies. When AP
			// is enough, they skip WhetherGoToFriendSelect and go straight to friend help.
			if(Stage_ActivityEvent.singleton.EventStage_LimitPlayerTime(_chapter, lastTotalStages + curSelectStage))
			{
				return;
			}

			if(totalAp < neededAP)
			{
				DialogManager.instance.Init (GlobalText.User_FTG_Limit, GlobalText.User_FTG_None);
			}
			else if (curAp >= neededAP)
			{
				UIMenu_Stage.singleton.GoToFriendHelp();
			}
			else if(curAp < neededAP)
			{
				HandleLittleAP ();
			}
		}
	}

	public bool IsEnoughAP(int _totalStages)
	{
		// Returns true for any input.
		return true;
	}

	private void HandleLittleAP()
	{
		// gems is enough.
		if (GameRunningData.m_pIns.userInfo.gem >= GameConstant.Gems_RestoreFullAP)
		{
			DialogManager.instance.Init (GlobalText.User_FTG_NotEnough, GlobalText.User_Gem_ConsumeOne,
			                             delegate {
				// The gem count is checked again inside the confirm callback because it may change
				// while the dialog is open.
				if (GameRunningData.m_pIns.userInfo.gem >= GameConstant.Gems_RestoreFullAP)
				{
					HandleOneGem ();
				}
			});
		}	
		else if (GameRunningData.m_pIns.userInfo.gem < GameConstant.Gems_RestoreFullAP)
		{
			// if gems is not enough, directly to botique.
			GameConstant.DirectToBuyGemTips ();
		}
	}

	private void HandleOneGem ()
	{
		C2SManager.m_pIns.BuyFatigue (new EventResult (BuyFatigueSuccess), new EventResult (BuyFatigueFailed));
	}

	private void BuyFatigueSuccess (params string [] strs)
	{
		// Gems are deducted locally only after the server reports success. AP is then set to the
		// cap for the player's level before the selection continues.
		GameRunningData.m_pIns.userInfo.gem	-= GameConstant.Gems_RestoreFullAP;
		UIMenuControl.singleton.SetFTGChange (GameConstant.GetAP_UpperLimit (GameRunningData.m_pIns.userInfo.level));

		SoundController.m_pIns.PlaySoundByNameSolo("ExpAdd");
		
		WhetherGoToFriendSelect ();
		RefushDataDisplay ();
		ProfileManager.GetSingleton ().SaveUserInfo();

		Dictionary<string,string> evetParams=new Dictionary<string,string>();
		evetParams.Add("StageLevel",""+GameRunningData.m_pIns.currentSubStage); 
		evetParams.Add("PlayerLevel",""+GameRunningData.m_pIns.userInfo.level);
		Analytics.onEvent("BuyStamina", evetParams);
	}

	private void BuyFatigueFailed (params string [] strs)
	{
		ServerLoading.instance.Hidden();
		// A server error string starting with "101" zeroes the local gem count. An empty strs
		// array would throw here.
		if (strs [0].StartsWith ("101"))
		{
			GameRunningData.m_pIns.userInfo.gem = 0;
			UIMenuControl.singleton.RefreshUserInfoData();
		}

		DialogManager.instance.Init (GlobalText.Dialog_Network_ConnectError, GlobalText.Connect_Error);
	}

	public void RefushDataDisplay ()
	{
		UIMenuControl.singleton.RefreshUserInfoData ();
	}

	private void WhetherGoToFriendSelect()
	{
		if (GameRunningData.m_pIns.userInfo.tutorialProgress > 0)
		{
			UIMenu_Tutorial.singleton.Battle_ResetBtnPosZ ();
		}

		if (IsBeginningFriendHelp (curSelectChapter, curSelectStage))
		{
			UIMenu_Stage.singleton.GoToFriendHelp ();
		}
		else
		{
			MenuTutorialLogic.singleton.Tutorial_AtSubstageBtn ();
			// Clearing the helper makes GoToNextScene skip SpendLansquenetMoney for this run.
			GameRunningData.m_pIns.selectFriend = null;
			GoToBattle ();
		}
	}

	private void SelectStageSuccess (params string[] strs)
	{
		ServerLoading.instance.Hidden();
		// AP is deducted here, after the server has accepted the selection. For example, 30
		// current AP and a cost of 5 leaves 25. SetLastTime runs only when AP was at or above the
		// cap before spending.
		UIMenu_Stage.singleton.GoToLoadingGameScene ();

		int oldTutorialProgress = GameRunningData.m_pIns.userInfo.tutorialProgress;
		int oldStageProgress = GameRunningData.m_pIns.userInfo.stageProgress;
		if (oldTutorialProgress>0)
		{
			UIMenu_Tutorial.singleton.CloseTutorial ();
			// Any active tutorial is closed and its progress is set to 11.
			GameRunningData.m_pIns.userInfo.tutorialProgress = 11;
		}

		int curAp  = UIMenuControl.singleton.GetCurFtg ();
		int useAp  = RealGetStageAP (curSelectChapter, lastTotalStages + curSelectStage);
		int totalAp = GameConstant.GetAP_UpperLimit (GameRunningData.m_pIns.userInfo.level);

		if(curAp >= totalAp)
		{
			UIMenuControl.singleton.SetLastTime ();
		}

		curAp -= useAp;
		UIMenuControl.singleton.SetFTGRealChange (curAp);
	}

	private void SelectStageFailed (params string[] strs)
	{
		if (IsBeginningFriendHelp (curSelectChapter, curSelectStage))
		{
			UIMenu_Stage.singleton.BackToConfirmState ();
		}
		else
		{
			UIMenu_Stage.singleton.BackToSubStage();
		}

		// Server code "-5" shows the activity message; every other failure shows the connection
		// error.
		if(strs[0] == "-5")
		{
			ServerLoading.instance.Hidden();
			DialogManager.instance.Init (GlobalText.Reward_TipHead, GlobalText.Activity_SecondChapter_NotEnough);
			
		}
		else
		{
			ServerLoading.instance.Hidden();
			DialogManager.instance.Init (GlobalText.Dialog_Network_ConnectError, GlobalText.Connect_Error);
		}

		if (GameRunningData.m_pIns.userInfo.tutorialProgress > 0)
		{
			// During the tutorial, the highlighted button is restored from stageProgress (1, 2, or
			// 3/4). Other values highlight nothing.
			int stage = GameRunningData.m_pIns.userInfo.stageProgress;
			if (stage == 1)
			{
				UIMenu_Tutorial.singleton.Battle_BrightFirstStage ();
			}
			else if (stage == 2)
			{
				UIMenu_Tutorial.singleton.Battle_BrightSecondStage ();
			}
			else if (stage == 3 || stage == 4)
			{
				UIMenu_Tutorial.singleton.Bright_StartGameBtn ();
			}
		}
	}

	public void GoToBattle ()
	{
		UIMenu_Stage.singleton.GoToLoadingGameScene();

		if (GameRunningData.m_pIns.userInfo.tutorialProgress > 0)
		{
			UIMenu_Tutorial.singleton.Battle_ResetBtnPosZ ();
		}

		// 跳转到stage Table的逻辑.
		if (!UIMenu_Stage.singleton.IsNormalStage ())
		{
			// Event stages keep the local index. Normal stages add the preceding chapters' count,
			// so chapter 4 stage 2 becomes 9 + 2 = 11.
			GameRunningData.m_pIns.currentSubStage = curSelectStage;
		}
		else
		{
			GameRunningData.m_pIns.currentSubStage = GetTotalStage(curSelectChapter, true) + curSelectStage;
		}

		GameRunningData.m_pIns.currentStage  = curSelectChapter;
		GameRunningData.m_pIns.entryIndex = StageEntryLogic.instance.entryIndex;
		GameRunningData.m_pIns.GameMode = (CLEAR_MODE)StageEntryLogic.instance.gameMode;

		ServerLoading.instance.Show();
		// Tutorial step 10 routes through Tutorial_FriendAssistant, which posts teaching node 11
		// before the usual success or failure handlers run.
		if (GameRunningData.m_pIns.userInfo.tutorialProgress > 0 && GameRunningData.m_pIns.userInfo.tutorialProgress == 10)
		{
			C2SManager.m_pIns.SelectStage (new EventResult (Tutorial_FriendAssistant), new EventResult(UploadTutorialFriend_Failed));
		}
		else
		{
			C2SManager.m_pIns.SelectStage (new EventResult (SelectStageSuccess), new EventResult (SelectStageFailed));
		}

	}

	//执行关卡内剧情
	public void GoToNextScene()
	{
		string storyPlotId = string.Empty;
		if(storyPlotStageDic.TryGetValue(GameRunningData.m_pIns.currentSubStage, out storyPlotId))       //关卡执行剧情
		{
			// The plot is queued only when the player's stageProgress equals this stage; replaying
			// any other plot stage skips it.
			if (GameRunningData.m_pIns.userInfo.stageProgress == GameRunningData.m_pIns.currentSubStage)
			{
				GameRunningData.m_pIns.isNeedStoryPlot = true;
				GameRunningData.m_pIns.storyPlotID = storyPlotStageDic[GameRunningData.m_pIns.currentSubStage];
				GameRunningData.m_pIns.storyPlotIndex = 0;
				GameRunningData.m_pIns.isFromMenuToPlot = true;
			}
			else
			{
				GameRunningData.m_pIns.isNeedStoryPlot = false;
			}
		}
		else     //关卡不执行剧情
		{
			GameRunningData.m_pIns.isNeedStoryPlot = false;
		}

		AudioManager.m_pIns.SetPause (false);

		// A chosen helper is charged before loading starts.
		if (GameRunningData.m_pIns.selectFriend != null)
		{
			SpendLansquenetMoney ();
		}
		BeginGoToBattle ();
	}

	private void BeginGoToBattle ()
	{
		AudioManager.m_pIns.SetMute (true);

		// Recorded before the async load so the next scene can tell it came from the menu.
		GameRunningData.m_pIns.lastSceen = "Menu";
		GameRunningData.m_pIns.currentScene = LoadingScene;
		UIMenu_Stage.singleton.ControlLoadingPanel (true);

		Application.LoadLevelAsync (LoadingScene);
	}

	private void Tutorial_FriendAssistant (params string[] str)
	{
		// Chains the tutorial node upload into the normal select-stage handlers.
		C2SManager.m_pIns.PostTeachingNode (11, new EventResult(SelectStageSuccess), new EventResult(SelectStageFailed));
	}

	private void UploadTutorialFriend_Failed (params string[] str)
	{
		ServerLoading.instance.Hidden();
		// The dialog offers a retry, which repeats the whole select-and-upload chain, or quitting
		// the application.
		DialogManager.instance.Init (GlobalText.Dialog_Network_ConnectError, GlobalText.Connect_Error, UploadTutorialFriend_Again, ExitGame);
	}

	private void UploadTutorialFriend_Again ()
	{
		ServerLoading.instance.Show();
		C2SManager.m_pIns.SelectStage (new EventResult (Tutorial_FriendAssistant), new EventResult(UploadTutorialFriend_Failed));
	}

	private void ExitGame ()
	{
		Application.Quit();
	}

	public int GetCurSubStage ()
	{
		// Matches the currentSubStage calculation in GoToBattle.
		if(UIMenu_Stage.singleton.IsNormalStage ())
		{
			return curSelectStage + GetTotalStage (curSelectChapter, true);
		}

		return curSelectStage;
	}

	public int RealGetStageAP(int _chapter, int _stage)
	{
		int neededAP;
		try 
		{
			// First tries the server AP table, keyed by the stage number as a string. Any
			// exception, including a missing key, falls back to the local config. The chapter
			// multiplier applies only when the chapter has config and the activity is not ending.
			// The int cast truncates, so 5 × 1.5 gives 7.
			if (GameRunningData.m_pIns.chapterConfig.ContainsKey (_chapter) && !UIMenu_Stage.singleton.normalStageActivityController.isActivityEnding) 
			{
				neededAP = (int)(GameRunningData.m_pIns.stageApList [_stage.ToString ()] * GameRunningData.m_pIns.chapterConfig [_chapter].APMultiple);
			}
			else
			{
				neededAP = (GameRunningData.m_pIns.stageApList [_stage.ToString ()]);
			}
		} 
		catch 
		{
			if (GameRunningData.m_pIns.chapterConfig.ContainsKey (_chapter) && !UIMenu_Stage.singleton.normalStageActivityController.isActivityEnding) 
			{
				// This fallback can also throw if the stage is absent from stage_LocalInfoDic.
				neededAP = (int)(GameRunningData.m_pIns.stage_LocalInfoDic [_stage].fatigue * GameRunningData.m_pIns.chapterConfig [_chapter].APMultiple);
			}
			else
			{
				neededAP = (GameRunningData.m_pIns.stage_LocalInfoDic [_stage].fatigue);
			}
		}
		return neededAP;
	}

	private void SpendLansquenetMoney ()
	{
		LansquenetType lansquenetType = GameRunningData.m_pIns.selectFriend.lansquenetType;
		
		// Initial helpers are free and skip the save. 3-star and 4-star helpers cost gold,
		// SpecialTroop helpers cost gems, and any other type only triggers the save.
		if (lansquenetType == LansquenetType.Initial)
		{
			return;
		}

		if (lansquenetType == LansquenetType.Veteran_3Star)
		{
			GameRunningData.m_pIns.userInfo.gold -= GameConstant.Lansquenet_CostCoins_3Star;
		}
		
		else if (lansquenetType == LansquenetType.Veteran_4Star)
		{
			GameRunningData.m_pIns.userInfo.gold -= GameConstant.Lansquenet_CostCoins_4Star;
		}

		else if (lansquenetType == LansquenetType.SpecialTroop)
		{
			GameRunningData.m_pIns.userInfo.gem -= GameConstant.Lansquenet_CostGems;
		}

		ProfileManager.GetSingleton ().SaveUserInfo();
	}
}
