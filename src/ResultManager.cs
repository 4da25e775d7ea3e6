/*
 * Runs the victory result screen after a won battle. EnterResult starts it, and a coroutine either
 * waits out the victory animation or hands off to tutorial steps. StageFinishSuccess then credits
 * coins, experience, stage and chapter progress to the shared GameRunningData profile before
 * FinishSuccess lays out the result UI and drop boxes. Update then walks UIState one frame at a
 * time through reward, experience, level-up, skill, coin, combo, box and gem stages to a final
 * touch that loads the menu scene. Stage coins and experience are stored before the screen appears
 * and box drops when the boxes open, so the counters only animate from the old totals toward
 * values already saved. Some tutorial progress changes are posted to the server through
 * C2SManager, and on failure a dialog offers a retry that reposts the same node.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using EasyMotion2D;
using Msg.SearchMessage;
using Msg.BagSvrMessage;

public class ResultManager : MonoBehaviour
{
    /// <summary>
    /// 结果界面状态
    /// </summary>
    private ResultUIState UIState;
    private MapUIState lastState;
    /// <summary>
    /// Victory animation played at battle end; ShowResultUI hides its object when it hands off to a
    /// tutorial or to the result screen.
    /// </summary>
    public EasyMotion2D.SpriteAnimation Pic_Victory;
    /// <summary>
    /// Seconds ShowResultUI waits after a nonzero sub-stage before continuing; WaitForSeconds
    /// counts scaled game time.
    /// </summary>
    public float Time_VictoryShow = 2.5f;
    /// <summary>
    /// Parent of the result screen: FinishSuccess activates it, and GetBoxData parents the
    /// instantiated boxes under it.
    /// </summary>
    public GameObject Root_ResultUI;
    /// <summary>
    /// Darkening backdrop shown by EnterResult as soon as a won battle ends, before the victory
    /// wait.
    /// </summary>
    public GameObject Dark_Bg;
    public PackedSprite ExtraReward;

    //升级面板
    public Animation LevelUpPanel;
    //得到宝石面板
    public Animation GetGemPanel;
    //通关标志
    public GameObject levelClear;
    //获得宝石
    public GameObject obj_GetGemText;
    //首次通关新手关卡获得宝石的文本
    public SpriteText text_TutorialGemAward;
    //清除连击数
    public GameObject obj_Combo;
    //连击文本
    public SpriteText Text_ComboBonus;
    //spcoin增加标志
    public GameObject ap;
    //koin增加标志
    public GameObject angry;
    //友情币增加标志
    public GameObject package;
    //体力上限增加
    public SpriteText UP_ap;
    //等级
    public SpriteText Text_levelup;
    //愤怒时间
    public SpriteText UP_angry;
    //背包上限
    public SpriteText UP_package;
    //宝石文本
    public SpriteText Gem_num;
    private string loadingSceneName = "Loading";
    /// <summary>
    /// Pulsing tap prompt; hidden while panels animate and shown again whenever a stage waits for a
    /// click.
    /// </summary>
    public PackedSprite TouchScreen;
    //普通宝箱
    public GameObject normalBox;
    //银宝箱
    public GameObject silveryBox;
    //金宝箱
    public GameObject goldBox;
    //掉寶箱
    private GameObject[] boxs;
    //开箱标志
    private bool isOpenBox;
    //宝箱金币数
    private int boxCoins;
    //武器总数
    private int weaponCount;
    //友情币数值
    private int friendVaues;
    //获得宝石标志
    private bool isShowGetGem;
    //升级标志
    private bool isShowLevelUp;
    //当前是否升级标志
    private bool isLevelUp;
    //解锁新章节标志
    private bool isChapterUnLocked;
    //关闭升级面板标志
    private bool isCloseLevelUpPnale;
    //升级面剧图片显示位置
    public float[] levelUpShowPosition;
    //解锁新技能标志
    private bool isUnlockSkill;
    //技能编号
    private int newSkillSerial;
    //秀新技能标志
    private bool isShowSkill;
    //关闭新技能面板标志
    private bool isCloseUnlockSkillPanel;

    //上次的等级
    private int lastLevel;
    //上次的经验
    private int lastExp;
    //现在的经验数
    private int nowExp;
    //上次的经验上限
    private int lastLevelExp;
    //经验条
    public UIProgressBar Bar_EXP;
    //获得的金币数
    public SpriteText Text_GainCoins;

    //额外获得的金币数
    public SpriteText Text_Extra_GainCoins;

    //翻牌获得的图片
    public GameObject Add_Pic;
    //包裹金币数
    public SpriteText Text_PackageCoins;
    //获得的经验值
    public SpriteText Text_GetExp;
    //额外获得的经验数
    public SpriteText Text_Extra_Exp;

    /// <summary>
    /// 翻倍的数量
    /// </summary>
    public SpriteText Text_RewardNUm;
    /// <summary>
    /// 翻倍面板
    /// </summary>
    public Animation RewardPanel;

    /// <summary>
    /// 翻倍经验值
    /// </summary>
    public SpriteText Text_RewardEXPPanel;
    /// <summary>
    /// 翻倍金币
    /// </summary>
    public SpriteText Text_RewardCoinPanel;

    //增加经验动画
    public Animation GetExpAnimation;
    //经验增加动画标志
    private bool isShowExpAnim;

    //距离下一级需要的经验数字隐藏
    public GameObject Obj_NeedExp;
    //距离下一级需要的经验
    public SpriteText Text_NeedExp;

    //额外奖励标志
    private bool isExtraReward;
    //需要累加的EXP
    private int gainEXP;
    //额外获得的EXP；
    private int extraExp;

    //额外的金币
    private int extraCoin;
    //包裹内金币
    private int currentCoins;
    //要加的宝石数
    private	int gainGems;
    //要加的金币数
    private	int gainCoins;
    //连击奖励数
    private int extraCoins;
    //下一级的经验数
    private	int nextLevelEXP;
    //临时金币数
    private int tempCoins;
    //临时Combo数
    private	int tempComboBonus;
    //掉宝列表
    private List<DropItem> boxlist;
    //宝箱位置
    private Vector2[] boxPositions;
    
    //帧率
	public float FPS;
    //要增加值得时间
	public float valueIncreaseTime;
    //经验增加值
	private int AddRate_EXP;
    //金币增加值
	private int AddRate_Gold;
    

    /// <summary>
    /// 是否成功结束
    /// </summary>
    private bool isFinishSuccess = false;
    
    /// <summary>
    /// 失败时显示信息用
    /// </summary>
    private string failedMessage;

    /// <summary>
    /// 是否使用服务器端的EXP
    /// </summary>
    private bool isUseServerExp = false;
    /// <summary>
    /// 服务器端的经验
    /// </summary>
    private int curServerExp = 0;

    /// <summary>
    /// 是否使用服务器给出来的友情点
    /// </summary>
    private bool isUseServrFriendPoint = false;

    /// <summary>
    /// 是否第一次通过关卡
    /// </summary>
    private bool isFirstGetStage = false;

    /// <summary>
    /// 下一个教学阶段
    /// </summary>
    private int nextProgress;
    
    //是否达到上限标志
    private bool isMaxLevel;
    //连续升级的数量
    private int levelUpCount;
    //点击升级面板的切换次数
    private int clickTime;
    #region Event

    /// <summary>
    /// isSuccess is false for a lost battle (BattleLogicManager.EnterGameOver): it earns nothing,
    /// and the game-over screen takes over.
    /// </summary>
    public void EnterResult(bool isSuccess)
    {
        isFinishSuccess = isSuccess;
        if (!isFinishSuccess)
        {
            BattleLogicManager.instance.m_GameOverManager.GameOver();
            return;
        }

        AudioManager.m_pIns.SetPause(false);

        GameRunningData.m_pIns.curUsingScene = "Battle";

        // isInResultPanel stays true until the final click in the WaitTouch stage clears it.
        GameRunningData.m_pIns.isInResultPanel = true;

        // These flags are cleared for each result. SaveUserInfo sets isFirstGetStage again when
        // the cleared stage is at or past the saved progress, and the other two make SaveUserInfo
        // and FinishSuccess use server values only when set.
        this.isFirstGetStage = false;
        isUseServerExp = false;
        isUseServrFriendPoint = false;

        SoundController.m_pIns.PlaySoundByName("Victory");
        this.Dark_Bg.SetActive(true);
        Pic_Victory.Play();
        GameRunningData.m_pIns.isGameOver = true;

        // StartCoroutine runs ShowResultUI at once up to its first yield. For sub-stage 0 the
        // tutorial upload starts right here; otherwise it pauses for Time_VictoryShow, so the
        // double-reward flag set below is in place before StageFinishSuccess reads it.
        StartCoroutine(ShowResultUI());
    
        BattleLogicManager.instance.HideBattleUI();
        // Chapters 200 to 299 keep a per-stage clear count in limitStageInfo: the first clear adds
        // the key with 1, and later clears add 1 to it.
        int chapter = GameConstant.GetChapterByStage(GameRunningData.m_pIns.currentSubStage);
        if (chapter >= 200 && chapter < 300)
        {
            if (GameRunningData.m_pIns.limitStageInfo.ContainsKey(GameRunningData.m_pIns.currentSubStage))
            {
                GameRunningData.m_pIns.limitStageInfo[GameRunningData.m_pIns.currentSubStage] += 1;
            }
            else
            {
                GameRunningData.m_pIns.limitStageInfo.Add(GameRunningData.m_pIns.currentSubStage, 1);
            }
        }

        // One double-reward charge is spent per won stage. With none left, the extra coin, extra
        // experience and card-flip pictures are hidden, and FinishSuccess starts at GainEXP
        // instead of Reward.
        if (GameRunningData.m_pIns.userInfo.DoubleReward > 0)
        {
            isExtraReward = true;
            GameRunningData.m_pIns.userInfo.DoubleReward--;
        }
        else
        {
            isExtraReward = false;
            Add_Pic.SetActive(false);
            Text_Extra_GainCoins.gameObject.SetActive(false);
            Text_Extra_Exp.gameObject.SetActive(false);
        }
    }


    private IEnumerator ShowResultUI()
    {
		// Sub-stage 0 skips the victory wait and the result stages; it only posts tutorial node 1
		// and carries on from the upload callbacks.
		if( GameRunningData.m_pIns.currentSubStage == 0 )
		{
			ZeroStageFinish();
			yield break;
		}
		
		yield return new WaitForSeconds(Time_VictoryShow);
		
		// Each tutorial branch freezes game time with timeScale 0, hides the victory picture and
		// hands control to the tutorial manager without calling StageFinishSuccess;
		// HandlePlotAfterVictory is the member here that sets time back to 1.
		if( GameRunningData.m_pIns.currentSubStage == 1 && GameRunningData.m_pIns.userInfo.tutorialProgress == 6 )
		{
			Time.timeScale = 0;
			GameTutorialManager.singleton.StartTutorial_Box();

            Pic_Victory.gameObject.SetActive(false);
			yield break;
		}
		
		if( GameRunningData.m_pIns.currentSubStage == 2 && GameRunningData.m_pIns.userInfo.tutorialProgress == 10 )
		{
			Time.timeScale = 0;
			GameTutorialManager.singleton.ChangeGun_PlayTips();

            Pic_Victory.gameObject.SetActive(false);
			yield break;
		}

		if( isFirstGetStage && GameRunningData.m_pIns.userInfo.stageProgress == GameConstant.SuccessStage_105 ) //通过当前章节的最后第5小关
		{
			Time.timeScale = 0;
			GameTutorialManager.singleton.PlotStory_After_105_Success();

            Pic_Victory.gameObject.SetActive(false);
			yield break;
		}
		
		// The normal path puts time scale back to 1 before crediting rewards and opening the
		// result screen.
		Time.timeScale = 1;
		Pic_Victory.gameObject.SetActive(false);
		StageFinishSuccess();
	}

    private void ZeroStageFinish()
    {
        Pic_Victory.gameObject.SetActive(false);
        // The success path removes the tutorial weapons and sets tutorial progress to 1. A failure
        // shows a dialog and retries with node 1.
        C2SManager.m_pIns.PostTeachingNode(1, new EventResult(UploadDataSuccess), new EventResult(UploadDataFailed));
    }
    /// <summary>
    /// Success callback for node 1: it clears the tutorial loadout and level, then sets
    /// tutorialProgress to 1 and starts chapter story A. Both this method and
    /// DestroyTheThreeWeaponsForTutorial write the profile.
    /// </summary>
    private void UploadDataSuccess(params string[] str)
    {
        DestroyTheThreeWeaponsForTutorial();

        GameRunningData.m_pIns.userInfo.tutorialProgress = 1;
        GameTutorialManager.singleton.PlayTheChapterStoryA();
        ProfileManager.GetSingleton().SaveUserInfo();
    }
    /// <summary>
    /// The dialog's button runs UploadDataAgain, so each failure shows the dialog again and each
    /// retry posts node 1 with the same callbacks.
    /// </summary>
    private void UploadDataFailed(params string[] str)
    {
        DialogManager.instance.Init(GlobalText.Dialog_Network_ConnectError, GlobalText.Connect_Error, UploadDataAgain);
    }
    private void UploadDataAgain()
    {
        // On a retry the fixed node 1 is posted again, as on the first try.
        C2SManager.m_pIns.PostTeachingNode(1, new EventResult(UploadDataSuccess), new EventResult(UploadDataFailed));
    }

    /// <summary>
    /// The ContainsKey guards let this run even when some of the three bag keys 100000 to 100002
    /// were never added; afterwards it resets the equip list and level and saves.
    /// </summary>
    public void DestroyTheThreeWeaponsForTutorial()
    {
        int index = 100000;
        if( GameRunningData.m_pIns.package.weapons.ContainsKey(index + 0) )
            GameRunningData.m_pIns.package.weapons.Remove( index + 0 );
        
        if( GameRunningData.m_pIns.package.weapons.ContainsKey(index + 1) )
            GameRunningData.m_pIns.package.weapons.Remove( index + 1 );
        
        if( GameRunningData.m_pIns.package.weapons.ContainsKey(index + 2) )
            GameRunningData.m_pIns.package.weapons.Remove( index + 2 );
        
        // Clearing first makes the equip list exactly the two entries added next, whatever it held
        // before.
        GameRunningData.m_pIns.package.currentEquips.Clear();
        
        GameRunningData.m_pIns.package.currentEquips.Add( 0 );
        GameRunningData.m_pIns.package.currentEquips.Add( 2 );
        
        GameRunningData.m_pIns.userInfo.level = 1;
        
        ProfileManager.GetSingleton().SaveUserInfo();
    }

    /// <summary>
    /// Maps the saved stage progress from before this clear to the next tutorial node: 1 gives 6, 2
    /// gives 10, 3 gives 12 and 4 gives 14. SaveUserInfo calls it before stageProgress is advanced.
    /// For any other progress value, nextProgress keeps what it held from an earlier call (0 at
    /// first), and that value is posted.
    /// </summary>
    private void GetNextTutorial()
    {
        int stageProgress = GameRunningData.m_pIns.userInfo.stageProgress;
        if( stageProgress == 1 )
        {
            GameRunningData.m_pIns.userInfo.tutorialProgress = 6;
            nextProgress = 6;
        }
        else if( stageProgress == 2 )
        {
            GameRunningData.m_pIns.userInfo.tutorialProgress = 10;
            nextProgress = 10;
        }
        else if( stageProgress == 3 )
        {
            GameRunningData.m_pIns.userInfo.tutorialProgress = 12;
            nextProgress = 12;
        }
        else if( stageProgress == 4 )
        {
            GameRunningData.m_pIns.userInfo.tutorialProgress = 14;
            nextProgress = 14;
        }

        // tutorialProgress is set locally before the post, so the success handler reads the new
        // node. A failure offers a retry that posts the same nextProgress.
        C2SManager.m_pIns.PostTeachingNode(nextProgress, new EventResult(UploadStageTutorialSuccess), new EventResult(UploadStageTutorialFailed));
    }

    private void UploadStageTutorialSuccess(params string[] str)
    {
        // Reaching node 14 adds the Tutorial_OverAward gem and screen-item amounts and saves, once
        // for each successful post of that node.
        if( GameRunningData.m_pIns.userInfo.tutorialProgress == 14 )
        {
            GameRunningData.m_pIns.userInfo.gem += GameConstant.Tutorial_OverAward_Gems;
            GameRunningData.m_pIns.userInfo.NBombNum += GameConstant.Tutorial_OverAward_ScreenItem;
            ProfileManager.GetSingleton().SaveUserInfo();
        }
    }

    private void UploadStageTutorialFailed(params string[] str)
    {
        DialogManager.instance.Init(GlobalText.Dialog_Network_ConnectError, GlobalText.Connect_Error, UploadStageTutorialAgain);
    }
    private void UploadStageTutorialAgain()
    {
        C2SManager.m_pIns.PostTeachingNode(nextProgress, new EventResult(UploadStageTutorialSuccess), new EventResult(UploadStageTutorialFailed));
    }

    /// <summary>
    /// Puts time back to normal after a tutorial branch of ShowResultUI froze it.
    /// </summary>
    public void HandlePlotAfterVictory()
    {
        Time.timeScale = 1;
    }
    
	/// <summary>
	/// Credits stage rewards before the screen is built. Base coins come from stageInfo; extraCoins
	/// is base coins times CoinGetRatio plus the combo bonus; experience is stageInfo experience
	/// times ExpGetRatio. With a double charge, extra coin and extra experience equal the base
	/// values. Example: coin 100, ratio 1, combo bonus 20, doubled: extraCoins is 120 and gold
	/// rises by 100 + 100 + 120 = 320.
	/// </summary>
	private void StageFinishSuccess()
	{
		gainGems = 0;
		gainCoins = EnemyManager.m_pInstance.stageInfo.coin;
		extraCoins = ((int)(gainCoins * GameRunningData.m_pIns.CoinGetRatio + ComboManager.m_Ins.totalBonusCOins));
		gainEXP = (int)(EnemyManager.m_pInstance.stageInfo.experience * GameRunningData.m_pIns.ExpGetRatio);
        // currentCoins is read before gold is raised, so the bag counter animates upward from the
        // pre-reward total toward the stored one.
        currentCoins = GameRunningData.m_pIns.userInfo.gold;
        //计算是否额外获得奖品
        if (isExtraReward)
        {
            extraCoin = gainCoins;
            extraExp = gainEXP;
        }
        else
        {
            extraExp = 0;
            extraCoin = 0;
        }
        GameRunningData.m_pIns.userInfo.gold += gainCoins + extraCoin + extraCoins;
        // Both ratios return to 1 after use, so a boost applies to one result only.
        GameRunningData.m_pIns.CoinGetRatio = 1;
        GameRunningData.m_pIns.ExpGetRatio = 1;

        // Clearing the lottery list here lets OpenBox fill it with only this stage's weapons and
        // materials.
        GameRunningData.m_pIns.lotteryLists.Clear();
        newSkillSerial = -1;
        text_TutorialGemAward.Text = string.Empty;
        // SaveUserInfo advances stage, chapter, level and experience. It must come after gainEXP
        // and extraExp are set above, because it adds them to the stored experience.
        SaveUserInfo();

        UserInfo tempUserInfo = GameRunningData.m_pIns.userInfo;
        int nowTeachProgress = tempUserInfo.tutorialProgress;
        int nowLevel = tempUserInfo.level;
        // Checked after SaveUserInfo, so nowLevel already includes levels gained on this stage; at
        // most one of the two tutorial starts is posted.
        if( nowTeachProgress == GameConstant.Tutorial_Evolution_EndTeachNode && nowLevel >= GameConstant.UnlockLevel_UpgradeSkill )
        {
            //上传技能升级教学开始
            
            C2SManager.m_pIns.PostTeachingNode(GameConstant.Tutorial_UpgradeSkill_BeginningTeachNode, 
                (ids) =>
                {
                    // The reply's first string is split on '|'. The second piece has its first and
                    // last characters dropped, and the rest is split on ',' into integer bag keys.
                    // Each key gets a new weapon made from the tutorial give ID, then the package
                    // is saved.
                    string[] tempStrs = ids[0].Split('|');

                    string skillTemps = tempStrs[1];
                    string SkillStrs = skillTemps.Substring(1, skillTemps.Length - 2);

                    // The reply names the bags of the two weapons the skill-up tutorial gives.
                    foreach( string curSkillID in SkillStrs.Split(',') )
                    {
                        GameRunningData.m_pIns.package.weapons.Add(int.Parse(curSkillID), WeaponFactory.Instance().CreateWeapon(GameConstant.Tutorial_UpgradeSkill_GiveID));
                    }
                    ProfileManager.GetSingleton().SavePackageInfo();

                    return;
                },
                (strs) =>
                {
                    // A failed post changes nothing and shows no dialog, unlike the other tutorial
                    // uploads.
                    return;
                }
            );
        }
        else if( nowTeachProgress == GameConstant.NormalTutorial_TeachNode && nowLevel >= GameConstant.UnlockLevel_Evolution )
        {
            C2SManager.m_pIns.PostTeachingNode(GameConstant.Tutorial_Evolution_BeginningTeachNode,
                (strs) =>
                {
                    // Same reply layout as above, but the trimmed piece is a single bag key. The
                    // weapon goes under it, the package is saved, and then one evolution material
                    // is added to the profile.
                    string[] tempStrs = strs[0].Split('|');

                    string evolutionTemp = tempStrs[1];
                    string evolutionStr = evolutionTemp.Substring(1, evolutionTemp.Length - 2);

                    // The reply names the bag of the weapon the evolution tutorial gives.
                    GameRunningData.m_pIns.package.weapons.Add(int.Parse(evolutionStr), WeaponFactory.Instance().CreateWeapon(GameConstant.Tutorial_Evolution_GiveWeaponID));
                    ProfileManager.GetSingleton().SavePackageInfo();

                    //给玩家进化材料
                    string materialID = GameConstant.Tutorial_Evolution_GiveMaterialID;
                    ProfileManager.GetSingleton().AddMaterialInfo(MaterialReader.Instance().GetMaterialById(materialID));
                    
                    return;
                },
                (strs) =>
                {
                    return;
                }
            );
        }

		// FinishSuccess is called right after posting, not from the reply callbacks.
		FinishSuccess();
	}

    /// <summary>
    /// Switches to the result screen. It sets the shared UI state, moves the main camera by -1000
    /// along its own x axis, hides the battle scene and resets the panel flags that Update's stages
    /// read.
    /// </summary>
    private void FinishSuccess()
    {
        GameRunningData.m_pIns.m_State = UI_STATE.Result;

        Root_ResultUI.SetActive(true);

        Camera.main.transform.Translate(-1000, 0, 0);
        
        BattleLogicManager.instance.HiddenSceneRoot();

        //宝箱界面没有打开
        isOpenBox = false;
        //升级界面没有打开
        isLevelUp = false;
        //技能界面没有打开

        if (newSkillSerial != -1)
        {
            // The unlock-skill coroutine starts only when newSkillSerial holds something other
            // than -1; it waits 0.1 seconds and does nothing more.
            StartCoroutine(ConfigUnlockSkillInfo());
        }

        //升级面板显示标志
        isShowLevelUp = false;
        //技能面板显示标志
        isShowSkill = false;
        //获得宝石面板标志
        isShowGetGem = false;
        //设置升级面板关闭标志
        isCloseLevelUpPnale = true;
        //设置技能面板关闭标志
        isCloseUnlockSkillPanel = true;
        //设置加速动画显示标发
        isShowExpAnim = false;
        //隐藏按钮面板
        TouchScreen.gameObject.SetActive(false);

        //判断是不是额外获得奖品
        if (isExtraReward)
        {
            // With a double charge, Update first shows the reward panel; otherwise it starts at
            // the experience count-up.
            UIState = ResultUIState.Reward;
        }
        else
        {
            UIState = ResultUIState.GainEXP;
        }

        //载入结果数据
        GetResultData();
        //载入宝箱数据
        GetBoxData();

        //显示金币相关数据
        Text_GainCoins.Text = string.Empty + gainCoins;
        // currentCoins holds the pre-reward gold captured in StageFinishSuccess; the coin stages
        // add to it frame by frame.
        Text_PackageCoins.Text = currentCoins + string.Empty;

        //将距离下一级别需要的数量文本先隐藏
        Obj_NeedExp.SetActive(false);
        //获得经验数值显示
        Text_GetExp.Text = "+" + gainEXP;

        // Shows the double-reward charges left after EnterResult spent one.
        Text_RewardNUm.Text = string.Empty + GameRunningData.m_pIns.userInfo.DoubleReward;
        if (isExtraReward)
        {
            Text_Extra_GainCoins.Text = string.Empty + extraCoin;
            Text_Extra_Exp.Text = "+" + extraExp;
            Text_RewardEXPPanel.Text = "+" + extraExp;
            Text_RewardCoinPanel.Text = "+" + extraCoin;
        }
        // GetResultData zeroed tempComboBonus, so it is set here after that call. The combo stage
        // counts it down from extraCoins, which includes the ratio bonus as well as the combo
        // coins.
        tempComboBonus = extraCoins;
        Text_ComboBonus.Text = string.Empty + tempComboBonus;
        // Playing with a chosen helper adds one of two fixed friend-point amounts, depending on
        // whether isFriend is 1; this is skipped when server friend points are in use. It runs
        // after SaveUserInfo's profile write, so a later save stores it.
        if (GameRunningData.m_pIns.selectFriend != null && isUseServrFriendPoint == false)
        {
            if (GameRunningData.m_pIns.selectFriend.isFriend == 1)
            {
                GameRunningData.m_pIns.userInfo.friendPoint += GameConstant.HelpFriendOfFriendValue;
            }
            else
            {
                GameRunningData.m_pIns.userInfo.friendPoint += GameConstant.HelpStrangerOfFriendValue;
            }
        }
    }


    /// <summary>
    /// Advances saved progress for the cleared sub-stage and works out level-ups from the gained
    /// experience. It also sets up the experience bar's starting values for the GainEXP stage.
    /// </summary>
    public void SaveUserInfo()
    {
        Debug.Log("GameRunningData.m_pIns.userInfo.Days " + GameRunningData.m_pIns.userInfo.Days);
        int currentSubStage = GameRunningData.m_pIns.currentSubStage;
        int currentDay = GameRunningData.m_pIns.currentStage;
        int beforeProgress = GameRunningData.m_pIns.userInfo.stageProgress;
        // count is how many progress steps this clear covers. Example: beforeProgress 5 and
        // sub-stage 7 give 7 + 1 - 5 = 3, while a sub-stage at or below 5 gives 1.
        int count = currentSubStage > beforeProgress ? currentSubStage+1-beforeProgress : 1;

        // The skipped-stage markers are reset on every clear and set again only when stages are
        // jumped.
        GameRunningData.m_pIns.userInfo.leaveoutStage = -1;
        GameRunningData.m_pIns.userInfo.leaveoutChapter = - 1;
        if (currentSubStage >= GameRunningData.m_pIns.userInfo.stageProgress)
        {
			// A jump records the stage just before the cleared one and its chapter, and sets
			// JumpStage to 1.
			if(count > 1)
            {
				GameRunningData.m_pIns.userInfo.leaveoutStage = currentSubStage - 1;
				GameRunningData.m_pIns.userInfo.leaveoutChapter = GameConstant_StandAlone.GetCurrentSelectChapter(currentSubStage - 1);
				ProfileManager.GetSingleton().SetInt("JumpStage",1);//离线奖励需要拿离线时间延续得来
            }

            // A single-step clear from an odd progress value resets twoFirstRandom; the block
            // below repeats the same reset for the same condition.
            if (count == 1 && beforeProgress % 2 != 0)
            {
                ProfileManager.GetSingleton().SetInt("twoFirstRandom", 0);
                Debug.Log("要刷新二中新入口！！！！！！！！");
            }

			// A negative tutorialProgress skips the tutorial node post.
			if( GameRunningData.m_pIns.userInfo.tutorialProgress >= 0 )
            {
                GetNextTutorial();
            }

            this.isFirstGetStage = true;
			// Example: progress 5 and sub-stage 7 give 8; progress 5 and sub-stage 5 give 6.
			GameRunningData.m_pIns.userInfo.stageProgress += count;
            // Each sub-stage number divisible by 3 awards GameGem_ThreeStage gems when it is
            // cleared at or past the saved progress; gainGems then makes the GetGem stage show its
            // panel.
            if (currentSubStage % 3 == 0)
            {
                gainGems = GameConstant.GameGem_ThreeStage;
                GameRunningData.m_pIns.userInfo.gem += GameConstant.GameGem_ThreeStage;

                //新手礼包
                GameRunningData.m_pIns.IsTipNewPlayerGift = true;
            }
        }
		
        // This runs after the increment, so it matches both a replay of an earlier stage and a
        // first clear that moved progress by one; both set JumpStage back to 0.
        if (count == 1 && currentSubStage < GameRunningData.m_pIns.userInfo.stageProgress)
        {
            ProfileManager.GetSingleton().SetInt("JumpStage",0);
            if (count == 1 && beforeProgress % 2 != 0)
            {
                ProfileManager.GetSingleton().SetInt("twoFirstRandom", 0);
                Debug.Log("要刷新二中新入口！！！！！！！！");
            }
        }
		

        // Chapter progress moves up by one when the stage after the cleared one belongs to the
        // next chapter; it moves at most one step per clear.
        if (GameConstant_StandAlone.GetCurrentSelectChapter(currentSubStage + 1) == GameRunningData.m_pIns.userInfo.chapterProgress + 1)
        {
            GameRunningData.m_pIns.userInfo.chapterProgress++;
        }
        

		// Level and experience change after this save, so they reach the profile through a later
		// save, such as the one in the WaitTouch stage.
		ProfileManager.GetSingleton().SaveUserInfo();


        // The comment panel flag is raised when chapter progress is 4 or more and userCommentState
        // is 0.
        if (GameRunningData.m_pIns.userInfo.chapterProgress >= 4 && GameRunningData.m_pIns.userCommentState == 0)
        {
            GameRunningData.m_pIns.isShowCommentPanel = true;
        }

        lastLevel = GameRunningData.m_pIns.userInfo.level;
        lastExp = GameRunningData.m_pIns.userInfo.exp;
        // userLevelUPExp maps a level to the experience needed to leave it; the same value seeds
        // both the bar's limit and the loop's threshold.
        lastLevelExp = nextLevelEXP = GameRunningData.m_pIns.userLevelUPExp[lastLevel];
        // maxLevel is the highest level key in the table, but never below 40.
        int maxLevel = 40;
        foreach (KeyValuePair<int, int> kvp in GameRunningData.m_pIns.userLevelUPExp)
        {
            if (maxLevel < kvp.Key)
            {
                maxLevel = kvp.Key;
            }
        }
        // nowExp includes the doubled part. Example: level 3 with 80 exp, 100 needed at level 3
        // and 150 at level 4, gain 50 doubled: nowExp is 180, one level-up leaves level 4 with 80
        // of 150.
        nowExp = lastExp + gainEXP + extraExp;

        while (nowExp >= nextLevelEXP)
        {
            // At the cap the loop stops with the leftover experience kept, and isMaxLevel makes
            // the GainEXP stage skip its count-up.
            if (GameRunningData.m_pIns.userInfo.level >= maxLevel)
            {
                isMaxLevel = true;
                break;
            }
            // lastLevel is not changed in this loop, so the max-level check reads the current
            // level.
            nowExp -= nextLevelEXP;
            GameRunningData.m_pIns.userInfo.level++;
            GameRunningData.m_pIns.isUserLevelUp = true;
            //等级提升，体力上限跟着增加
            GameRunningData.m_pIns.userInfo.fatigue = GameConstant.GetAP_UpperLimit(GameRunningData.m_pIns.userInfo.level);
            nextLevelEXP = GameRunningData.m_pIns.userLevelUPExp[GameRunningData.m_pIns.userInfo.level];
        }
        
        // When isUseServerExp is set, the server's value replaces the locally computed remainder;
        // the level result is kept either way.
        if (isUseServerExp == true)
        {
            GameRunningData.m_pIns.userInfo.exp = curServerExp;
        }
        else
        {
            GameRunningData.m_pIns.userInfo.exp = nowExp;
        }
        
        // With isUnlockSkill cleared and isShowSkill reset in FinishSuccess, the UnlockSkill stage
        // passes straight on.
        isUnlockSkill = false;

        //计算要显示的经验条长度
        Bar_EXP.Value = (float)lastExp / (float)lastLevelExp;
        // Sub-stages numbered 1000 or higher are reported as a separate kind in the daily
        // statistics, together with this battle's kill count.
        StatisticsDialyAwardData.DailyInfo_Stage(GameRunningData.m_pIns.currentSubStage >= 1000 ? true : false, BattleRunningData.instance.EnemyKilled);	
    }

    /// <summary>
    /// 配置升级面板数据
    /// </summary>
    private void ConfigLevelUpPanel()
    {
        // Each gain is a limit at the new level minus the same limit at the level before this
        // result; only rows with a positive gain are shown and stacked.
        List<GameObject> configList = new List<GameObject>();

        int apUpper = GameConstant.GetAP_UpperLimit(GameRunningData.m_pIns.userInfo.level) - GameConstant.GetAP_UpperLimit(lastLevel);
		int maxFriend = GameConstant.GetFriends_UpperLimit(GameRunningData.m_pIns.userInfo.level, GameRunningData.m_pIns.userInfo.friendEnlageTimes) - GameConstant.GetFriends_UpperLimit(lastLevel, GameRunningData.m_pIns.userInfo.friendEnlageTimes);
        int angryUpper = GameConstant.GetLeaderShip_UpperLimit(GameRunningData.m_pIns.userInfo.level) - GameConstant.GetLeaderShip_UpperLimit(lastLevel);
        int bagUpper = GameConstant.GetPackage_UpperLimit(GameRunningData.m_pIns.userInfo.level, GameRunningData.m_pIns.userInfo.bagEnlageTimes) - GameConstant.GetPackage_UpperLimit(lastLevel, GameRunningData.m_pIns.userInfo.bagEnlageTimes);

        Text_levelup.Text = "LV." + (lastLevel + " -> " + GameRunningData.m_pIns.userInfo.level);

        //判断背包有没有上升
        if (bagUpper <= 0)
        {
            package.SetActive(false);
        }
        else
        {
            package.SetActive(true);
            UP_package.Text = "+" + bagUpper;
            configList.Add(package);
        }

        //判断愤怒的有没有上升
        if (angryUpper <= 0)
        {
            angry.SetActive(false);
        }
        else
        {
            angry.SetActive(true);
            UP_angry.Text = "+" + (angryUpper);
            configList.Add(angry);
        }

        //判断体力有没有上升
        if (apUpper <= 0)
        {
            ap.gameObject.SetActive(false);
        }
        else
        {
            ap.gameObject.SetActive(true);
            UP_ap.Text = "+" + apUpper;
            configList.Add(ap);
        }


        //设置升级面板的位置
        for (int i = 0, length = configList.Count; i < length; i++)
        {
            // Shown rows take levelUpShowPosition entries in the order package, angry, ap, so the
            // array needs an entry for each row that can appear. Example: only package and ap
            // rise, so package uses entry 0 and ap uses entry 1.
            configList[i].transform.localPosition = new Vector3(0, levelUpShowPosition[i], -10);
        }
    }

    /// <summary>
    /// 配置技能数据
    /// </summary>
    private IEnumerator ConfigUnlockSkillInfo()
    {
        // Only waits 0.1 seconds; it sets no skill data.
        yield return new WaitForSeconds(0.1f);
    }

    /// <summary>
    /// 关闭新技能界面事件
    /// </summary>
    private void CloseUnlockSkillPanel()
    {
        // Invoked one second after the skill panel opens; from then on a click can leave the
        // UnlockSkill stage.
        isCloseUnlockSkillPanel = true;
        TouchScreen.gameObject.SetActive(true);
    }
    public void GetResultData()
    {
        tempCoins = 0;
        tempComboBonus = 0;

        // The per-frame step divides the amount by the frames in valueIncreaseTime. Example:
        // gainEXP 300, FPS 30 and valueIncreaseTime 2 give 5 per frame, about 60 frames; a step
        // that rounds down to 0 becomes 1.
        AddRate_EXP = (int)(gainEXP / (FPS * valueIncreaseTime));

        if (AddRate_EXP == 0)
        {
            AddRate_EXP = 1;
        }

        // Gold uses the same formula on the base coins only; AfterOpenBox may multiply this step
        // later for box coins.
        AddRate_Gold = (int)(gainCoins / (FPS * valueIncreaseTime));

        if (AddRate_Gold == 0)
        {
            AddRate_Gold = 1;
        }


    }
	
    /// <summary>
    /// 关闭升级面板事件
    /// </summary>
    public void CloseLevelUpPanel()
    {
        // Invoked one second after a non-tutorial level-up panel opens; from then on a click can
        // leave the LevelUp stage.
        isCloseLevelUpPnale = true;
        TouchScreen.gameObject.SetActive(true);
        
    }

    /// <summary>
    /// 初始化宝箱信息
    /// </summary>
    public void GetBoxData()
    {
        //获得掉落列表
        boxlist = EnemyManager.m_pInstance.droplist;
        // One slot per drop; the switch below gives layouts for one to four drops, all at height
        // 80.
        boxs = new GameObject[boxlist.Count];
        //换算位置
        switch (boxlist.Count)
        {
            case 1:
                boxPositions = new Vector2[1] { new Vector2(0, 80) };
                break;
            case 2:
                boxPositions = new Vector2[2] { new Vector2(-150, 80), new Vector2(150, 80) };
                break;
            case 3:
                boxPositions = new Vector2[3] { new Vector2(-220, 80), new Vector2(0, 80), new Vector2(220, 80) };
                break;
            case 4:
                boxPositions = new Vector2[4] { new Vector2(-260, 80), new Vector2(-80, 80), new Vector2(100, 80), new Vector2(280, 80) };
                break;
        }
        //生成宝箱
        for (int i = 0; i < boxlist.Count; i++)
        {
            // The drop's rarity picks the normal, silvery or golden box prefab. Each box is
            // parented under the result root before its local position is set, so the position is
            // relative to that root.
            switch (boxlist[i].rarity)
            {
                case (int)WEAPON_QUALITY.NORMAL:
                    GameObject box = Instantiate(normalBox, boxPositions[i], Quaternion.identity) as GameObject;
                    box.transform.parent = Root_ResultUI.transform;
                    box.transform.localPosition = boxPositions[i];
                    boxs[i] = box;
                    break;
                case (int)WEAPON_QUALITY.SILVERY:
                    GameObject silveryboxs = Instantiate(silveryBox, boxPositions[i], Quaternion.identity) as GameObject;
                    silveryboxs.transform.parent = Root_ResultUI.transform;
                    silveryboxs.transform.localPosition = boxPositions[i];
                    boxs[i] = silveryboxs;
                    break;
                case (int)WEAPON_QUALITY.GOLDEN:
                    GameObject goldboxs = Instantiate(goldBox, boxPositions[i], Quaternion.identity) as GameObject;
                    goldboxs.transform.parent = Root_ResultUI.transform;
                    goldboxs.transform.localPosition = boxPositions[i];
                    boxs[i] = goldboxs;
                    break;
            }
        }
    }

    /// <summary>
    /// 开箱
    /// </summary>
    public void OpenBox()
    {
        // Applies every drop to the profile at once, while each box plays its own animation from
        // the drop passed through SendMessage.
        List<LotteryItemInfo> lotteryList = new List<LotteryItemInfo>();

        for (int i = 0; i < boxs.Length; i++)
        {
            boxs[i].SendMessage("PlayMyAnim", boxlist[i]);

            switch (boxlist[i].type)
            {
                case DROP_TYPE.Weapon:
                    Weapon gainWeapon = WeaponFactory.Instance().CreateWeapon(boxlist[i].dropItem);
                    // A weapon goes under the bag key one above the current highest key found by
                    // GetMaxBagID.
                    GameRunningData.m_pIns.package.weapons.Add(GameConstant.GetMaxBagID(GameRunningData.m_pIns.package.weapons) + 1, gainWeapon);
                    ProfileManager.GetSingleton().SavePackageInfo();
                    StatisticsDialyAwardData.Calc_OwnWeapons();
                    lotteryList.Add(new LotteryItemInfo((int)LotteryType.Weapon, boxlist[i].dropItem));
                    break;

                case DROP_TYPE.Coin:
                    // Coin drops are added to boxCoins.
                    boxCoins += int.Parse(boxlist[i].dropItem);
                    break;

                case DROP_TYPE.FriendValue:
                    GameRunningData.m_pIns.userInfo.friendPoint += int.Parse(boxlist[i].dropItem);
                    break;

                case DROP_TYPE.Gem:
                    GameRunningData.m_pIns.userInfo.gem += int.Parse(boxlist[i].dropItem);
                    break;

                case DROP_TYPE.Material:
                    MaterialBase gainMaterial = MaterialReader.Instance().GetMaterialById(boxlist[i].dropItem);
                    // A material already owned gains 1 in its count; a new one is stored as the
                    // object read from MaterialReader.
                    if (GameRunningData.m_pIns.package.materials.ContainsKey(gainMaterial.id))
                        GameRunningData.m_pIns.package.materials[gainMaterial.id].Num += 1;
                    else
                        GameRunningData.m_pIns.package.materials.Add(gainMaterial.id, gainMaterial);
                    ProfileManager.GetSingleton().SaveMaterialInfo();
                    lotteryList.Add(new LotteryItemInfo((int)LotteryType.Material, boxlist[i].dropItem));
                    break;
            }
        }

        // Box coins reach the stored gold now; the BoxCoins stage only animates the display toward
        // this total.
        GameRunningData.m_pIns.userInfo.gold += boxCoins;

        //判断 头上是不是需要显示武器和材料的属性
        if (lotteryList.Count > 0)
        {
            // Weapons and materials are handed over through lotteryLists for display;
            // StageFinishSuccess cleared that list beforehand.
            GameRunningData.m_pIns.isDisplayingLottery = true;
            GameRunningData.m_pIns.lotteryLists = lotteryList;
        }
        else
        {
            GameRunningData.m_pIns.isDisplayingLottery = false;
        }

        // isOpenBox stops the OpenBox stage in Update from calling this again on later frames.
        isOpenBox = true;
        
        //开箱动画
        if( boxs.Length != 0)
        {
            // The open sound plays after half a second only when there are boxes. AfterOpenBox
            // runs after two seconds in every case, so the screen moves on even with no drops.
            Invoke("PlayOpenMusic", 0.50f);
        }
        Invoke("AfterOpenBox", 2.00f);
    }
    
    private void PlayOpenMusic()
    {
        SoundController.m_pIns.PlaySoundByName("BoxOpen");
    }

    /// <summary>
    /// 开箱后下一阶段
    /// </summary>
    public void AfterOpenBox()
    {
        // With no box coins the screen goes straight to gems. Otherwise the gold step grows for
        // large amounts: 500 coins at a step of 2 become 20 per frame over 25 frames, and 2000
        // coins at 2 become 200 per frame over 10 frames.
        if (boxCoins <= 0)
        {
            UIState = ResultUIState.GetGem;
        }
        else
        {
            UIState = ResultUIState.BoxCoins;

            if (boxCoins > 1000)
            {
                AddRate_Gold *= 100;
            }
            else if (boxCoins > 100)
            {
                AddRate_Gold *= 10;
            }
        }
    }
    /// <summary>
    /// 翻牌按钮显示
    /// </summary>
    private void RewardClick()
    {
        // Invoked one second after the reward panel starts, so clicks during its opening do not
        // close it.
        UIState = ResultUIState.RewardClick;
    }
    /// <summary>
    /// Advances UIState once per frame in this order: Reward, RewardClick, GainEXP, LevelUp,
    /// UnlockSkill, AddCoinsToPackage, ComboBonus, OpenBox, then BoxCoins or GetGem, then
    /// WaitTouch. Counting stages step by AddRate_EXP, AddRate_Gold or 1 per frame with a tick
    /// sound every third frame, and a Fire1 click jumps to the final value.
    /// </summary>
    private void Update()
    {
        if (UIState == ResultUIState.Reward)
        {
            // None makes Update idle while the panel animates, until the invoked RewardClick sets
            // the next state.
            UIState = ResultUIState.None;
            this.RewardPanel.gameObject.SetActive(true);
            RewardPanel.Play();
           
            Invoke("RewardClick", 1);
        }
        else if (UIState == ResultUIState.RewardClick)
        {
            if (Input.GetButtonDown("Fire1"))
            {
               
                this.RewardPanel.gameObject.SetActive(false);
                UIState = ResultUIState.GainEXP;
            }
        }

        else if (UIState == ResultUIState.GainEXP)
        {
            if (gainEXP > 0)
            {
                //显示经验动画
                if (!isShowExpAnim)
                {
                    // The experience animation starts once per result; FinishSuccess cleared
                    // isShowExpAnim.
                    GetExpAnimation.Play();
                    isShowExpAnim = true;
                }
                //滚动文本智能达到上限，不检测经验值
                if (isMaxLevel)
                {
                    // At the level cap no count-up is shown; the level panel opens if any level
                    // was gained.
                    isLevelUp = GameRunningData.m_pIns.userInfo.level > lastLevel;
                    UIState = ResultUIState.LevelUp;
                }
                else
                {
                    if (!GetExpAnimation.isPlaying)
                    {
                        GetExpAnimation.gameObject.SetActive(false);

                    }

                    //控制EXP加入速度，播放加EXP的声音
                    if (Time.frameCount % 3 == 0)
                    {
                        SoundController.m_pIns.PlaySoundByName("ExpAdd");
                    }
                    //判断是不是快速点击
                    if (Input.GetButtonDown("Fire1"))
                    {
                        // A click shows the final state from SaveUserInfo, the experience still
                        // needed and the bar at nowExp over nextLevelEXP, and skips the rest of
                        // the count-up.
                        Obj_NeedExp.SetActive(true);
                        Text_NeedExp.Text = string.Empty + (nextLevelEXP - nowExp);
                        Bar_EXP.Value = (float)nowExp / (float)nextLevelEXP;
                        GetExpAnimation.gameObject.SetActive(false);
                        isLevelUp = isLevelUp || GameRunningData.m_pIns.userInfo.level > lastLevel;
                        UIState = ResultUIState.LevelUp;
                    }
                    else
                    {
                        // Each frame gainEXP drops by one step while the bar gains two steps with
                        // a double charge, because extraExp equals gainEXP.
                        gainEXP -= AddRate_EXP;
                        if (isExtraReward)
                        {
                            lastExp += AddRate_EXP * 2;
                        }
                        else
                        {
                            lastExp += AddRate_EXP;
                        }

                        // An overshoot is taken back. Example: gainEXP 7 at step 5 with no double
                        // charge: the first frame leaves 2 and adds 5 to the bar; the second
                        // leaves -3 and adds 5, then -3, so the bar gained exactly 7.
                        if (gainEXP < 0)
                        {   
                            if (isExtraReward)
                            {
                                //get final remain
                                lastExp += (gainEXP * 2);
                            }
                            else
                            {
                                lastExp += gainEXP;
                            }
                            gainEXP = 0;
                        }
                        // A full bar rolls over to the next level's need, using lastLevel plus
                        // levelUpCount as the table key; only one rollover is handled per frame.
                        if (lastExp >= lastLevelExp)
                        {
                            isLevelUp = true;
                            levelUpCount++;
                            lastExp -= lastLevelExp;
                            lastLevelExp = GameRunningData.m_pIns.userLevelUPExp[lastLevel + levelUpCount];
                        }
                        Bar_EXP.Value = (float)lastExp / (float)lastLevelExp;
                    }
                }
            }
            else if (UIState != ResultUIState.LevelUp)
            {
                // With nothing left to count, the remaining-experience text is shown and the level
                // stage follows.
                Obj_NeedExp.SetActive(true);
                Text_NeedExp.Text = string.Empty + (nextLevelEXP - nowExp);

                UIState = ResultUIState.LevelUp;
                GetExpAnimation.gameObject.SetActive(false);
            }
        }
        else if (UIState == ResultUIState.LevelUp)
        {
            // A level gain plays the panel once and fills its rows; isLevelUp is then cleared, so
            // the next frames wait in the isShowLevelUp branch.
            if (isLevelUp)
            {
                SoundController.m_pIns.PlaySoundByName("GainGems");
                LevelUpPanel.Play();
                ConfigLevelUpPanel();
                isLevelUp = false;
                isShowLevelUp = true;
                isCloseLevelUpPnale = false;

                // Stage 3 at tutorial node 12 and reaching UnlockNextWaveStage hand the panel to
                // the tutorial manager instead of the one-second automatic close.
                if( GameRunningData.m_pIns.currentSubStage == 3 && GameRunningData.m_pIns.userInfo.tutorialProgress == 12 )
                {
                    GameTutorialManager.singleton.EnterTutorial_UpgradeLevel();
                }
				else if( GameRunningData.m_pIns.userInfo.level == GameConstant.UnlockNextWaveStage )
				{
					GameTutorialManager.singleton.UnlockNextWaveTips();
				}
                else
                {
                    Invoke("CloseLevelUpPanel", 1);
                }
            }
            else if (isShowLevelUp)
            {
                if (isCloseLevelUpPnale)
                {
                    if (Input.GetButtonDown("Fire1"))
                    {
                        // In these two tutorial cases the panel leaves only on the click that
                        // brings clickTime to 2; a normal level-up leaves on the first click.
                        if (GameRunningData.m_pIns.currentSubStage == 3 && GameRunningData.m_pIns.userInfo.tutorialProgress == 12)
                        {
                            clickTime++;
                            if (clickTime == 2)
                            {
                                SoundController.m_pIns.PlaySoundByName("Back");
                                this.LevelUpPanel.gameObject.SetActiveRecursively(false);
                                UIState = ResultUIState.UnlockSkill;
                                TouchScreen.gameObject.SetActive(false);
                            }
                        }

						else if( GameRunningData.m_pIns.userInfo.level == GameConstant.UnlockNextWaveStage )
						{
							clickTime++;
							if( clickTime == 2 )
							{
								SoundController.m_pIns.PlaySoundByName("Back");
                            	this.LevelUpPanel.gameObject.SetActiveRecursively(false);
                            	UIState = ResultUIState.UnlockSkill;
                            	TouchScreen.gameObject.SetActive(false);
							}
						}
                        else
                        {
                            SoundController.m_pIns.PlaySoundByName("Back");
                            this.LevelUpPanel.gameObject.SetActiveRecursively(false);
                            UIState = ResultUIState.UnlockSkill;
                            TouchScreen.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        // The tap prompt's alpha follows the cosine of the frame count, one cycle
                        // every 2π/0.0785 frames, about 80 frames.
                        TouchScreen.SetColor(new Color(1, 1, 1, Mathf.Cos(0.0785f * Time.frameCount)));
                    }
                }
            }
            else
            {
                // Without a level gain the screen goes straight on to the skill stage.
                UIState = ResultUIState.UnlockSkill;
            }
        }
        else if (UIState == ResultUIState.UnlockSkill)
        {
            //当前有了解锁新技能
            if (isUnlockSkill)
            {
                // A skill unlock plays the sound and allows leaving after one second through
                // CloseUnlockSkillPanel.
                SoundController.m_pIns.PlaySoundByName("GainGems");
                isUnlockSkill = false;
                isShowSkill = true;
                isCloseUnlockSkillPanel = false;
                Invoke("CloseUnlockSkillPanel", 1);
            }
            else if (isShowSkill)
            {
                if (isCloseUnlockSkillPanel)
                {
                    if (Input.GetButtonDown("Fire1"))
                    {
                        UIState = ResultUIState.AddCoinsToPackage;
                        TouchScreen.gameObject.SetActive(false);
                    }
                    else
                    {
                        TouchScreen.SetColor(new Color(1, 1, 1, Mathf.Cos(0.0785f * Time.frameCount)));
                    }
                }
            }
            else
            {
                // Without a skill to show, this stage passes straight to the coin count.
                UIState = ResultUIState.AddCoinsToPackage;
            }
        }
        else if (UIState == ResultUIState.AddCoinsToPackage)
        {
            if (gainCoins > 0)
            {
                if (Time.frameCount % 3 == 0)
                {
                    SoundController.m_pIns.PlaySoundByName("GoldAdd");
                }
                if (Input.GetButtonDown("Fire1"))
                {
                    // A click moves the rest of both the base and extra coins into the bag counter
                    // at once.
                    currentCoins += gainCoins + extraCoin;
                    gainCoins = 0;
                    extraCoin = 0;
                    Text_GainCoins.Text = "0";
                    if (isExtraReward)
                    {
                        Text_Extra_GainCoins.Text = "0";
                    }
                    UIState = ResultUIState.ComboBonus;
                }
                else
                {
                    //为防止变成负数，做一下判断
                    gainCoins -= AddRate_Gold;


                    //用于判断额外的金币是否多余出来了？
                    if (isExtraReward)
                    {
                        // The extra coins fall at the same step as the base coins, so the counter
                        // gains twice the step per frame.
                        extraCoin -= AddRate_Gold;
                        //计算显示在包裹中的金币
                        currentCoins += (AddRate_Gold * 2);
                    }
                    else
                    {
                        currentCoins += AddRate_Gold;
                    }

                    // An overshoot is taken back, doubled when extra coins count too, and both
                    // counters end at 0.
                    if (gainCoins < 0)
                    {
                        if (isExtraReward)
                        {
                            //计算包裹中的进度条
                            currentCoins += gainCoins * 2;
                            gainCoins = 0;
                            extraCoin = 0;
                        }
                        else
                        {
                            currentCoins += gainCoins;
                            gainCoins = 0;
                            extraCoin = 0;
                        }
                    }
                }
                Text_GainCoins.Text = string.Empty + gainCoins;
                if (isExtraReward)
                {
                    Text_Extra_GainCoins.Text = string.Empty + extraCoin;
                }
                Text_PackageCoins.Text = currentCoins + string.Empty;
            }
            else if (UIState != ResultUIState.ComboBonus)
            {
                UIState = ResultUIState.ComboBonus;
                Text_GainCoins.Text = "0";
                if (isExtraReward)
                {
                    Text_Extra_GainCoins.Text = "0";
                }
                // With no coins left, the display settles and moves on to the combo stage.
                Text_PackageCoins.Text = currentCoins + string.Empty;
            }
        }
        else if (UIState == ResultUIState.ComboBonus)
        {

            if (Time.frameCount % 3 == 0)
            {
                SoundController.m_pIns.PlaySoundByName("GoldAdd");
            }
            if (tempComboBonus > 0)
            {
                if (Input.GetButtonDown("Fire1"))
                {
                    currentCoins += tempComboBonus;

                    tempComboBonus = 0;
                    Text_ComboBonus.Text = "0";
                    UIState = ResultUIState.OpenBox;
                }
                else
                {

                    // Combo coins count down by exactly one per frame regardless of AddRate_Gold;
                    // a click adds the rest at once.
                    tempComboBonus--;
                    currentCoins++;


                }



                Text_ComboBonus.Text = string.Empty + tempComboBonus;


                Text_PackageCoins.Text = currentCoins + string.Empty;


            }
            else if (UIState != ResultUIState.OpenBox)
            {
                Text_ComboBonus.Text = "0";

                Text_PackageCoins.Text = currentCoins + string.Empty;


                UIState = ResultUIState.OpenBox;
            }
        }
        else if (UIState == ResultUIState.OpenBox)
        {

            // OpenBox runs once; the state stays OpenBox until AfterOpenBox changes it two seconds
            // later.
            if (isOpenBox == false)
            {

                OpenBox();
            }
        }
        else if (UIState == ResultUIState.BoxCoins)
        {
            if (boxCoins > 0)
            {
                if (Time.frameCount % 3 == 0)
                {
                    SoundController.m_pIns.PlaySoundByName("GoldAdd");
                }

                if (Input.GetButtonDown("Fire1"))
                {
                    currentCoins += boxCoins;

                    boxCoins = 0;

                    UIState = ResultUIState.GetGem;
                    // On a click the counter shows the stored gold, which already holds every
                    // reward added in StageFinishSuccess and OpenBox.
                    Text_PackageCoins.Text = GameRunningData.m_pIns.userInfo.gold + string.Empty;
                }

                else
                {
                    boxCoins -= AddRate_Gold;

                    currentCoins += AddRate_Gold;

                    // A negative remainder after the last step is added back, so the counter gains
                    // exactly the box coins.
                    if (boxCoins < 0)
                        currentCoins += boxCoins;
                }

                Text_PackageCoins.Text = currentCoins + string.Empty;
            }
            else if (UIState != ResultUIState.GetGem)
            {
                Text_PackageCoins.Text = GameRunningData.m_pIns.userInfo.gold + string.Empty;

                UIState = ResultUIState.GetGem;
            }
        }
        else if (UIState == ResultUIState.GetGem)
        {
            // The gem panel shows for the every-third-stage gems, or when tutorialProgress is 14,
            // which shows the tutorial award text instead of the gem count.
            if (gainGems > 0 || GameRunningData.m_pIns.userInfo.tutorialProgress == 14)
            {
                if (!isShowGetGem)
                {
                    if( GameRunningData.m_pIns.userInfo.tutorialProgress == 14 )
                    {
                        text_TutorialGemAward.gameObject.SetActive(true);
                        text_TutorialGemAward.Text = GlobalText.Result_TutorialGetGemAward;
                        obj_GetGemText.SetActive( false );
                    }
                    else
                    {
                        obj_GetGemText.SetActive( true );
                        Gem_num.Text = GlobalText.ResultGetGem1 + gainGems + GlobalText.ResultGetGem2;
                    }

                    GetGemPanel.Play();
                    SoundController.m_pIns.PlaySoundByName("GainGems");
                    // isShowGetGem keeps the panel from restarting each frame; ColseGemPanel moves
                    // on to WaitTouch after two seconds.
                    Invoke("ColseGemPanel", 2);
                    isShowGetGem = true;
                }
            }
            else
            {
                UIState = ResultUIState.WaitTouch;
            }
        }
        else if (UIState == ResultUIState.WaitTouch)
        {
            if (Input.GetButtonDown("Fire1"))
            {
                SoundController.m_pIns.PlaySoundByName("Select");
                
                // The final click shows loading, marks Battle as the last scene and clears
                // isInResultPanel. It then saves the profile with the updated level, experience
                // and friend points and loads the menu scene.
                BattleLogicManager.instance.ShowLoadingForResult();
                UIState = ResultUIState.None;
				GameRunningData.m_pIns.lastSceen = "Battle";
				GameRunningData.m_pIns.currentScene = GameConstant_StandAlone.MenuSceneName;
				GameRunningData.m_pIns.isInResultPanel = false;

				ProfileManager.GetSingleton().SaveUserInfo();
                LoadingTipsManager.singleton.StartLoadingNextScene(GameConstant_StandAlone.MenuSceneName);
                LoadingTipsManager.singleton.DoesGoNextScene();
            }
            else
            {
                TouchScreen.gameObject.SetActive(true);
                TouchScreen.SetColor(new Color(1, 1, 1, Mathf.Cos(0.0785f * Time.frameCount)));
            }
        }
    }    
    /// <summary>
    /// 关闭得宝石
    /// </summary>
    private void ColseGemPanel()
    {
		// Invoked two seconds after the gem panel starts; it hides the panel and moves on to the
		// final touch stage.
		this.GetGemPanel.gameObject.SetActive(false);
        UIState = ResultUIState.WaitTouch;
    }
    #endregion
}
