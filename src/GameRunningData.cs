/*
 * Holds the game's process-wide state in one GameRunningData component. Awake publishes it through
 * the static m_pIns and keeps it alive across scene loads, so other code reads and writes
 * equipment, friends, mail, reward tables, stage settings and battle modifiers through that single
 * instance. Init copies package.currentEquips into three slot indices, and SetEquipInfo writes the
 * slots back. LotteryXMLInfo turns four bundled prize tables into cumulative integer thresholds
 * and draws weapons from them, with a counter in userInfo that can force an exclusive draw.
 * StageConfigReader loads a stage XML once and maps each level id to its stage list; the small
 * classes at the end hold per-wave spawn data.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Xml;
using System.Collections.Generic;

public class GameRunningData : MonoBehaviour 
{
	/// <summary>
	/// Assigned in Awake. MonopolizeLottery reads userInfo through it, so an instance must have
	/// woken before any type 4 draw.
	/// </summary>
	public static GameRunningData			m_pIns;
	[HideInInspector]
	public PGGameInfo m_GameInfo;  // 当前用户所属游戏的信息

	[HideInInspector]
	public bool						isLoginIn;

	/// <summary>
	/// Set to "preload" in Awake; LoadScene records the scene it leaves here.
	/// </summary>
	public string                   lastSceen;

	public bool                    isServerAwardGetted;

	public UI_STATE					m_State;
    [HideInInspector]
    public bool                     isCheckVersion;
	
	public GameObject Object_Friend;
	public int		MAX_STAGE;

    public WEAPON_COLOR currentColorMy;
    public int                      killedEnemysCurrentWave;		//小怪
    
	[HideInInspector]
	public string currentSceen;

	public int UncleShowStage;

	public FriendInfo selectFriend;

	public Dictionary<int,ChapterInfo> chapterConfig;

	public bool isActivityStage;

    public Dictionary<int, int>  userLevelUPExp;

    public int m_CurrentStage;

    public string NextScene;

    public float GameSpeed;

    public bool isGameOver;

    public bool isVictory;

    public bool gLoading;

    public bool isPause;

    public bool isActivityOpenning;

    public int userCommentState;

    public bool isShowCommentPanel;

    public List<int> weaponUnlock;

    public bool isTestVersion;

    public bool isSurviveMode;

    public int challengeMode_Coins;

    public int challengeMode_Gems;

    public int challengeMode_GetWaves;

    public bool isEndGemTutorial;

	public bool bSpellSkill;

	public int Bonus;

	public int TalentHP;

	public int CurrentHP;

	public int BaseHP;

	public float JiTuiTime;

	public int Mana;

	public int Fire_01;

	public int Ice_01;

	public int Thunder_01;
	
	public int Fire_02;
	
	public int Ice_02;
	
	public int Thunder_02;
	
	public int Fire_03;
	
	public int Ice_03;
	
	public int Thunder_03;

	public int AK_PID;  // 针对AppKey设置的不同而需要的PID

	public int isBuyRemAds;

    public bool slot1Press;

    public bool slot2Press;

    public bool slot3Press;

    public int encryDivisor;

    public float volume_Music;

    public float volum_Audio;
	
	public bool isAnimMoving;
	
	public bool isFirstBtnScaling;
	
	public int curTipIndex;
	
	public DateTime lastLoginTime;
	
	public bool isSkipDailyAwardTip;
	
	public int chapterProgress;

	public int storyChapterId;
	
	public int festivalChapterId;

	public bool isOpenningLotteryActivity;

    [HideInInspector]
    public int currentNotificationID;

    public bool IsTipNewPlayerGift;

    public bool isGetAward;

    public bool isUserLevelUp;

	[HideInInspector]
	public bool isInResultPanel;
	

    
	public bool isTodayFirstLogin;

    /// <summary>
    /// The value is kept only in encrypted form in _checkCode: the setter passes it through
    /// DataEncry.IntEncry and the getter decrypts it on every read.
    /// </summary>
    public int checkCode
    {
        set
        {
            _checkCode = DataEncry.IntEncry(value);
        }
        get
        {
            return DataEncry.IntDecry(_checkCode);
        }
    }
	
	/// <summary>
	/// Weapon ids for the three equip slots, where -1 marks an empty slot. SetCurEquipWeapon writes
	/// them and SetEquipInfo reads them.
	/// </summary>
	public int curPriWeaponIndex;
    
	public int curSecWeaponIndex;
	
	public int curThiWeaponIndex;

	public Dictionary<string, WeaponSkillInfo> weaponSkillInfos;
	
	[HideInInspector]
	public int oldPriWeaponIndex;

	[HideInInspector]
	public int oldSecWeaponIndex;
	
	[HideInInspector]
	public int oldThiWeaponIndex;

	[HideInInspector]
	public int oldfireSkill;
	
	[HideInInspector]
    public int oldiceSkill;
	
	[HideInInspector]
	public int oldwindSkill;
	
	public string curFriendWeaponIndex ;
    
	public Package					package;
	public UserInfo					userInfo;
    public bool isNeedStoryPlot;

    public string storyPlotID;
    public int storyPlotIndex;
    public bool isFromMenuToPlot;

	public int curLeaderShip;

    public Dictionary<int, int>  unlockSkillLevelDic;
    public bool isNewSkillUnlock;
    public bool isDisplayingLottery;
    public List<LotteryItemInfo> lotteryLists;

    public bool isOwnNewWeapon;
	
	public Dictionary<int, PreLoadConfig> stage_LocalInfoDic;

	public Dictionary<string, FriendInfo> friends;
    public Dictionary<string, FriendInfo> friendsRequest;
    public Dictionary<string, FriendInfo> friendsDic;
    public Dictionary<string, FriendInfo> strangersDic;
	public Dictionary<string, FriendInfo> helpPartnerDic;

	public List<Email>		emails;
	/// <summary>
	/// These are public serialized fields, so values set in the Inspector replace these
	/// initializers.
	/// </summary>
	public int friendHelperMaxCd = 20;
	public int friendHelperMinCd=10;
	public int StrangerHelperCd=15;
	
	[HideInInspector]
	public float MitigateRatio;

	[HideInInspector]
	public int GameOverSelect;

	[HideInInspector]
	public int RefushFriendCount;

    public Dictionary<int,GameEventInfo> eventParam;

	public Dictionary<string,int>           stageApList;

	[HideInInspector]
    public int              stageVersion;

	[HideInInspector]
	public int              specilAwardGem;

	[HideInInspector]
	public int              shopVersion;


	public int								reviveCount;


	/// <summary>
	/// 针对每一种(图)限制可出关卡信息
	/// </summary>
	public Dictionary<int,int>          limitStageInfo;

    /// <summary>
    /// Reward tables keyed by GET_DATA_INFO_TYPE; Awake creates them empty.
    /// </summary>
    public Dictionary<GET_DATA_INFO_TYPE, RewardBase> DailyAwardInfoDic;
    public Dictionary<GET_DATA_INFO_TYPE, List<RewardBase>> AchievementAwardInfoDic;
    public Dictionary<GET_DATA_INFO_TYPE, List<RewardBase>> ActivityAwardInfoDic;
    public Dictionary<GET_DATA_INFO_TYPE, List<RewardBase>> SystemAwardInfoDic;
    
    /// <summary>
    /// 设置每天出现的任务ID
    /// </summary>
    public System.Collections.Generic.List<int> EveryDayTaskIDs;
    public Dictionary<GET_DATA_INFO_TYPE, int> AwardGetInfoDic;
    public Dictionary<string, int> TaskAwardGetInfoDic;
    public DailyTaskBase taskSchedule;
    /// <summary>
    /// Encrypted backing store for checkCode; plain values go through the property.
    /// </summary>
    [HideInInspector]
    private int _checkCode;
    public StatisticsAchieveProgress achieveProgress;
    public LotteryXMLInfo lotteryXMLInfo;

    // 唯一限定抽奖
    public List<string> monopolizeWeapons;

    /// <summary>
    /// Re-entry guard shared by LoadScene and UnloadUnuseResource; both clear it when they finish.
    /// </summary>
    private bool isLoadingScene = false;

    public SystemAwardsXMLInfo systemAwardsXMLInfo;
    public DailyTaskAwardsXMLInfo dailyTaskAwardsXMLInfo;
	public Tutorial tutorial;

	public string curUsingScene = string.Empty;

	public float uiMoveYDelta=0;

	public float uiScaleRate = 1.0f;

	public string currentScene = "Preload";

	public string lastScene = string.Empty;
	
	/// <summary>
	/// Records the scene being left in lastSceen before switching. The async branch discards the
	/// AsyncOperation, so callers get no completion signal. The flag is cleared before this
	/// synchronous method returns, so it only rejects calls that arrive while this call is still
	/// running.
	/// </summary>
	public void LoadScene(string sceneName, bool isAsync=false)
	{
		if (isLoadingScene)
		{
			return;
		}
		
        isLoadingScene = true;
		
		lastSceen = currentScene;
		currentScene = sceneName;
		
		if (isAsync)
		{
			Application.LoadLevelAsync(currentScene);
		}
		else
		{
			Application.LoadLevel(currentScene);
		}
		
        isLoadingScene = false;
	}
	
	/// <summary>
	/// Coroutine that polls Resources.UnloadUnusedAssets every 0.1 seconds until it is done, and
	/// only then loads currentScene. currentScene must already name the target scene when the
	/// coroutine starts.
	/// </summary>
	IEnumerator UnloadUnuseResource(bool isAsync)
	{
		AsyncOperation ao = Resources.UnloadUnusedAssets();
		while (!ao.isDone)
		{
			yield return new WaitForSeconds(0.1f);
		}
		
		Debug.Log("UnloadUnuseResource Complete!");
		
		if (isAsync)
		{
			Application.LoadLevelAsync(currentScene);
		}
		else
		{
			Application.LoadLevel(currentScene);
		}
		
        isLoadingScene = false;
	}

    // 选择出击的游戏内模式
    public CLEAR_MODE	GameMode;

	public int entryIndex;

	public NewGashaponInfo NewLotteryActivityTime;
	public bool IsGoingToBattle;
	public MonopolizeLotteryConfig UniqueOneConfigInfo;
    /// <summary>
    /// The battle multipliers start at 1.0, so they leave values unchanged until other code changes
    /// them.
    /// </summary>
    [HideInInspector]
    public float HeadShootRatio = 1.0f;    //爆头伤害增幅

	[HideInInspector]
	public float BaseAddRatio = 1.0f;      //基地加成饰品

	[HideInInspector]
	public float ResumeManaRatio = 1.0f;    //回蓝加快
    
	[HideInInspector]
	public float IceBombShowDownRatio = 1.0f;

	[HideInInspector]
	public float ThunderBombStunRatio = 1.0f;   //眩晕时间加长

	[HideInInspector]
	public float FireSkillDamageUpRatio = 1.0f;     //火能量技能增幅
	
	[HideInInspector]
	public float IceSkillDamageUpRatio = 1.0f;		//冰能量技能增幅
	
	[HideInInspector]
	public float ThunderSkillDamageUpRatio = 1.0f;		//雷能量技能增幅

	[HideInInspector]
	public float ExpGetRatio = 1.0f;				//经验获取增幅

	[HideInInspector]
	public float CoinGetRatio = 1.0f;				//奥拉币获取增幅
	
	[HideInInspector]
	public float BoxDropProRatio = 1.0f;

    public int maxWeaponLevel;
    public bool isFirstCharge;

	public int StageProgress;

    /////////////////////////AppStore版本版极限关卡配置表字典//////////////////////////
    public Dictionary<int, List<int>> StageLevelConfig;
    public List<int> NotPassStage;

    public List<StageConfig> stageConfigs;
	/////////////////地图外数据/////////////////////
	public bool bAutoShoot;
    /// <summary>
    /// Stage and sub-stage counters start at 1, not 0.
    /// </summary>
    public int currentStage=1;
    public int currentSubStage=1;    
    public bool isSkillCD_On=true;
    public int JiTuiMoveSpeed=80;
  
    /// <summary>
    /// Publishes the instance and marks it to survive scene loads, then creates the collections, so
    /// code running after this meets empty dictionaries and lists rather than null ones.
    /// stage_LocalInfoDic and userLevelUPExp stay null until Init.
    /// </summary>
    void Awake()
    {
        m_pIns = this;
        DontDestroyOnLoad(gameObject);

        package = new Package();
        userInfo = new UserInfo();
		friends = new Dictionary<string, FriendInfo>();
        friendsRequest = new Dictionary<string, FriendInfo>();
        friendsDic = new Dictionary<string, FriendInfo>();
        strangersDic = new Dictionary<string, FriendInfo>();
		helpPartnerDic=new Dictionary<string,FriendInfo> ();
        chapterConfig = new Dictionary<int,ChapterInfo>();
        lotteryLists = new List<LotteryItemInfo>();
        // Random.Range with int arguments excludes the upper bound, so the divisor is 1 to 999 and
        // differs between runs.
        encryDivisor = UnityEngine.Random.Range(1, 1000);
        unlockSkillLevelDic = new Dictionary<int, int>();
        weaponSkillInfos = new Dictionary<string, WeaponSkillInfo>();
		eventParam = new Dictionary<int, GameEventInfo>();
		stageApList = new Dictionary<string, int>();
		limitStageInfo = new Dictionary<int, int>();
        monopolizeWeapons = new List<string>();
		stageVersion = -1;
		shopVersion = -1;
        isCheckVersion = false;
        isShowCommentPanel = false;
        DailyAwardInfoDic = new Dictionary<GET_DATA_INFO_TYPE, RewardBase>();
        AchievementAwardInfoDic = new Dictionary<GET_DATA_INFO_TYPE, List<RewardBase>>();
        ActivityAwardInfoDic = new Dictionary<GET_DATA_INFO_TYPE, List<RewardBase>>();
        SystemAwardInfoDic = new Dictionary<GET_DATA_INFO_TYPE, List<RewardBase>>();
        AwardGetInfoDic = new Dictionary<GET_DATA_INFO_TYPE, int>();
        TaskAwardGetInfoDic = new Dictionary<string, int>();

        taskSchedule = new DailyTaskBase();
        // Goes through the encrypting setter, so _checkCode holds the encrypted form of 1.
        checkCode = 1;

        // The constructor loads all four gashapon tables right here, so a missing or malformed
        // table makes Awake fail.
        lotteryXMLInfo = new LotteryXMLInfo();

        systemAwardsXMLInfo = new SystemAwardsXMLInfo();
        dailyTaskAwardsXMLInfo = new DailyTaskAwardsXMLInfo();
        lastSceen = "preload";
        

        UniqueOneConfigInfo = new MonopolizeLotteryConfig();

        GameConstant.SetMonopolizeWeapons();

        NotPassStage = new List<int>();
        stageConfigs = new List<StageConfig>();
        // The first use of StageConfigReader.Instance loads Xml/StageConfig; the level-to-stages
        // map is built once here.
        StageLevelConfig = StageConfigReader.Instance.GetStageConfig();

        
      
        achieveProgress = new StatisticsAchieveProgress();

		tutorial=new Tutorial ();

        weaponUnlock = new List<int>();
        // PlayerPrefs returns 0 when the key has never been saved.
        isBuyRemAds = PlayerPrefs.GetInt("isBuyRemAds",0);
        // The settings panel's volumes (UIMenu_Other saves them), read by the menu at its start.
        volume_Music = PlayerPrefs.GetFloat("volume_Music", GameConstant_StandAlone.Music_DefaultVolume);
        volum_Audio = PlayerPrefs.GetFloat("volum_Audio", GameConstant_StandAlone.Audio_DefaultVolume);
    }

    void Start()
    {
        // When PGIAPManager is in debug mode, clears CollectInfoManager's enableUMeng flag.
        if (PGIAPManager.m_pIns.m_DebugMode)
        {
            CollectInfoManager.instance.enableUMeng = false;
        }
    }

    /// <summary>
    /// On every GUI pass while isTestVersion is set, draws a fixed label near the top centre of the
    /// screen, except in the scene named Battle.
    /// </summary>
    void OnGUI()
    {
        if (isTestVersion)
        {
            if (Application.loadedLevelName == "Battle")
            {
                return;
            }

            // Changes the shared GUI.skin, so other labels drawn with that skin also get this size
            // and colour.
            GUI.skin.label.fontSize = 20;
            GUI.skin.label.normal.textColor = new Color(255, 255, 255);
            GUI.Label(new Rect(Screen.width / 2 - 60, 10, 200, 50), "测试版本!");
        }
    }

    /// <summary>
    /// Fills the slot indices from the package, sets MAX_STAGE, creates an empty stage_LocalInfoDic
    /// and loads the level-up experience table. It reads whatever package.currentEquips holds when
    /// it is called.
    /// </summary>
    public void Init()
    {
        SetCurEquipWeapon();

        MAX_STAGE = 106;
        stage_LocalInfoDic = new Dictionary<int, PreLoadConfig>();

        UserLevelUpXmlInfo userLevelUpXmlInfo = new UserLevelUpXmlInfo();
        userLevelUPExp = userLevelUpXmlInfo.GetLevelUpInfo();
        RefreshDailyAwardInfo();
    }

	public void ChangeMusic(bool bState)
	{		
	}
	
	public void ChangeSound(bool bState)
	{
	}

    /// <summary>
    /// Maps up to the first three entries of package.currentEquips onto the slots and fills the
    /// missing ones with -1; any entries past the third are ignored. Example: [12, 7] gives primary
    /// 12, secondary 7 and third -1.
    /// </summary>
    public void SetCurEquipWeapon()
    {
        if (package.currentEquips.Count >= 3)
        {
            curPriWeaponIndex = package.currentEquips[0];
            curSecWeaponIndex = package.currentEquips[1];
            curThiWeaponIndex = package.currentEquips[2];
        }
        else if (package.currentEquips.Count == 2)
        {
            curPriWeaponIndex = package.currentEquips[0];
            curSecWeaponIndex = package.currentEquips[1];
            curThiWeaponIndex = -1;
        }
        else if (package.currentEquips.Count == 1)
        {
            curPriWeaponIndex = package.currentEquips[0];
            curSecWeaponIndex = -1;
            curThiWeaponIndex = -1;
        }
        else
        {
            //current weapons all are -1

            curPriWeaponIndex = -1;
            curSecWeaponIndex = -1;
            curThiWeaponIndex = -1;
        }
    }

	public void ChangeAutoShoot(bool b)
	{
		bAutoShoot=b;
	}

    /// <summary>
    /// Rebuilds package.currentEquips from the slots. The primary is always added, even when it is
    /// -1. The third is added only when the second is set, so slots 12, -1, 7 produce [12].
    /// </summary>
    public void SetEquipInfo()
    {
        package.currentEquips.Clear();

        package.currentEquips.Add(curPriWeaponIndex);

        if (curSecWeaponIndex != -1)
        {
            package.currentEquips.Add(curSecWeaponIndex);

            if (curThiWeaponIndex != -1)
            {
                package.currentEquips.Add(curThiWeaponIndex);

            }
        }
    }
    
    /// <summary>
    /// Chooses between starting a new day and resuming today by looking at userInfo.lastLoginTime.
    /// Example: a stored day-of-year of 40 and a current one of 41 take the first branch and roll
    /// new tasks.
    /// </summary>
    public void RefreshDailyAwardInfo()
    {
        // The length test and the never-logged-in mark (NativeInitData's all-zero time) come
        // first, and || short-circuits, so Convert.ToDateTime never parses either.
        if (userInfo.lastLoginTime.Length <= 0 || "0000-00-00 00:00:00" == userInfo.lastLoginTime || Convert.ToDateTime(userInfo.lastLoginTime).Date != DateTime.Now.Date)
        {
            StatisticsDialyAwardData.ClearAwardInfo_Daily();
            // Rolls a fresh set from GameConstant.DailyAward_TotalTasks and saves the reward
            // config. Past the first-run tutorial the login time is stamped by
            // DailyAward.DistinguishDailyReward, which compares the same time for the login award
            // on the menu; while the tutorial lasts that award does not run, so it is stamped
            // here. A restart later the same day then takes the else branch.
            RewardAnalyseDataSource.GetSingleton().AnalyseDailyTaskAward(dailyTaskAwardsXMLInfo.RefreshDailyTask(GameConstant.DailyAward_TotalTasks));
            if (userInfo.tutorialProgress >= 0)
            {
                userInfo.lastLoginTime = DateTime.Now.ToString();
            }
          ProfileManager.GetSingleton().SaveUserInfo();
          ProfileManager.GetSingleton().SaveRewardSystem_ConfigData();

        }
        else
        {
            // EveryDayTaskIDs is reset to an empty list, then the two profile reads run. The tasks
            // analysed are whatever the list holds after those reads.
            EveryDayTaskIDs = new List<int>();
            ProfileManager.GetSingleton().ReadRewardSystem_Schedule();
            ProfileManager.GetSingleton().ReadRewardSystem_ConfigData();
            RewardAnalyseDataSource.GetSingleton().AnalyseDailyTaskAward(dailyTaskAwardsXMLInfo.RefreshDailyTask(EveryDayTaskIDs));
        }

        // Achievement data and tutorial progress load on both branches.
        GetAchievementConfigData();
        ProfileManager.GetSingleton().Tutorial_ReadProgress();
               
    }

    /// <summary>
    /// Analyses the achievement rewards from systemAwardsXMLInfo first, then reads the saved
    /// achievement progress and go data from the profile.
    /// </summary>
    private void GetAchievementConfigData()
    {
        RewardAnalyseDataSource.GetSingleton().AnalyseAchievementAward(systemAwardsXMLInfo.SystemAwardsLst);
        ProfileManager.GetSingleton().Read_AchievementProgressData();
        ProfileManager.GetSingleton().Read_AchieveGoData();
    }
}

/// <summary>
/// Each of the four dictionaries maps a weapon key from one gashapon table to its probability
/// scaled to an integer; the draw methods read them as cumulative thresholds.
/// </summary>
public class LotteryXMLInfo
{
    /// <summary>
    /// One XmlDocument is shared by all four tables. Each LoadXml replaces the previous content, so
    /// each table is fully read before the next one is loaded.
    /// </summary>
    XmlDocument xmlDoc = new XmlDocument();
    XmlNodeList ProList;

    public Dictionary<string, int> LotteryGemProDic = new Dictionary<string, int>();
    public Dictionary<string, int> LotteryGem2ProDic = new Dictionary<string, int>();
    public Dictionary<string, int> LotteryFriendValueProDic = new Dictionary<string, int>();
    public Dictionary<string, int> MonopolizeLotteryProDic = new Dictionary<string, int>();

    public LotteryXMLInfo()
    {
        // Resources.Load returns null for a missing asset, and .text on null throws
        // NullReferenceException.
        TextAsset textAsset = (TextAsset)Resources.Load("Gashapon/Gashapon_FriendValue", typeof(TextAsset));
        xmlDoc.LoadXml(textAsset.text);
        ProList = xmlDoc.SelectNodes("Gashapon/Weapons/weapon");
        foreach (XmlNode node in ProList)
        {
            // Only XmlElement nodes are cast and read.
            if (typeof(XmlElement).Equals(node.GetType()))
            {
                XmlElement itemElement = (XmlElement)node;
                string weaponTyep = itemElement.GetAttribute("id");
                // Scales the decimal to an int: 0.25 becomes 250,000,000 and 1.0 becomes
                // 1,000,000,000, which still fits in an int. Dictionary.Add throws if an id is
                // repeated within the same table.
                int probability = (int)((double)double.Parse(itemElement.GetAttribute("probability"), System.Globalization.CultureInfo.InvariantCulture) * Mathf.Pow(10, 9));
                LotteryFriendValueProDic.Add(weaponTyep, probability);
            }
        }

        textAsset = (TextAsset)Resources.Load("Gashapon/Gashapon_Gem", typeof(TextAsset));
        xmlDoc.LoadXml(textAsset.text);
        ProList = xmlDoc.SelectNodes("Gashapon/Weapons/weapon");
        foreach (XmlNode node in ProList)
        {
            if (typeof(XmlElement).Equals(node.GetType()))
            {
                XmlElement itemElement = (XmlElement)node;
                string weaponTyep = itemElement.GetAttribute("id");
                int probability = (int)((double)double.Parse(itemElement.GetAttribute("probability"), System.Globalization.CultureInfo.InvariantCulture) * Mathf.Pow(10, 9));
                LotteryGemProDic.Add(weaponTyep, probability);
            }
        }

        textAsset = (TextAsset)Resources.Load("Gashapon/Gashapon_Gem2", typeof(TextAsset));
        xmlDoc.LoadXml(textAsset.text);
        ProList = xmlDoc.SelectNodes("Gashapon/Weapons/weapon");
        foreach (XmlNode node in ProList)
        {
            if (typeof(XmlElement).Equals(node.GetType()))
            {
                XmlElement itemElement = (XmlElement)node;
                string weaponTyep = itemElement.GetAttribute("id");
                int probability = (int)((double)double.Parse(itemElement.GetAttribute("probability"), System.Globalization.CultureInfo.InvariantCulture) * Mathf.Pow(10, 9));
                LotteryGem2ProDic.Add(weaponTyep, probability);
            }
        }

        textAsset = (TextAsset)Resources.Load("Gashapon/Gashapon_Monopolize", typeof(TextAsset));
        xmlDoc.LoadXml(textAsset.text);
        ProList = xmlDoc.SelectNodes("Gashapon/Weapons/weapon");
        foreach (XmlNode node in ProList)
        {
            if (typeof(XmlElement).Equals(node.GetType()))
            {
                XmlElement itemElement = (XmlElement)node;
                string weaponTyep = itemElement.GetAttribute("id");
                int probability = (int)((double)double.Parse(itemElement.GetAttribute("probability"), System.Globalization.CultureInfo.InvariantCulture) * Mathf.Pow(10, 9));
                MonopolizeLotteryProDic.Add(weaponTyep, probability);
            }
        }
    }

    /// <summary>
    /// Picks the table by type: 1 FriendValue, 2 Gem, 3 Gem2, 4 the exclusive draw. Any other type
    /// returns an empty list with isMonopolize false. New bag ids start at maxBagID + 1.
    /// </summary>
    public List<BagIDWeaponID> Lottery(int type, int times, int maxBagID, out bool isMonopolize)
    {
        List<BagIDWeaponID> lists = new List<BagIDWeaponID>();
        isMonopolize = false;

        switch (type)
        {
            case 1:
                lists = LotteryLogic(times, maxBagID, LotteryFriendValueProDic);
                break;
            case 2:
                lists = LotteryLogic(times, maxBagID, LotteryGemProDic);
                break;
            case 3:
                lists = LotteryLogic(times, maxBagID, LotteryGem2ProDic);
                break;
            case 4:
                lists = MonopolizeLottery(maxBagID, out isMonopolize);
                break;
            default:
                break;
        }

        return lists;
    }


    /// <summary>
    /// Treats each table value as a cumulative upper bound. The last enumerated value is the top of
    /// the range, each pull draws an integer from 0 to that top inclusive, and the first entry
    /// whose value is at least the roll wins. Example: with A=300 and B=1000, rolls 0 to 300 give A
    /// and 301 to 1000 give B. The weights only hold if the values rise in enumeration order.
    /// </summary>
    List<BagIDWeaponID> LotteryLogic(int times, int maxBagID, Dictionary<string, int> dic)
    {
        List<BagIDWeaponID> lists = new List<BagIDWeaponID>();
        int maxPro = 0;
        int count = 0;
        // Walks the whole dictionary only to take the value of its last entry. An empty table
        // leaves maxPro at 0 and no pull ever matches.
        foreach (KeyValuePair<string, int> pair in dic)
        {
            count++;
            if (count == dic.Count)
            {
                maxPro = pair.Value;
            }
        }

        Debug.LogError("t_iMaxPro = " + maxPro);

        for (int i = 0; i < times; i++)
        {
            // Int Random.Range excludes its upper bound, so the +1 makes maxPro itself a possible
            // roll.
            int random = UnityEngine.Random.Range(0, maxPro + 1);
            foreach (KeyValuePair<string, int> pair in dic)
            {
                if (random <= pair.Value)
                {
                    // Keys starting with M give bag id "-1" and the key without its M. Other keys
                    // take the next bag id and get the fixed suffix appended.
                    if (pair.Key.StartsWith("M"))
                    {
                        lists.Add(new BagIDWeaponID("-1", pair.Key.Substring(1)));
                    }
                    else
                    {
                        // maxBagID is a local copy, so ids rise only within this call: starting at
                        // 10, two normal pulls produce 11 and 12.
                        maxBagID++;
                        lists.Add(new BagIDWeaponID(maxBagID.ToString(), pair.Key + "0100000001"));
                    }
                   
                    // Stops at the first matching threshold, so each pull adds exactly one item.
                    break;
                }
            }
        }

        return lists;
    }

    /// <summary>
    /// A single pull that can award the exclusive weapon in two ways: UniqueOne_Times has reached
    /// GameConstant.MonopolizeMaxTimes, or a random roll succeeds. Both ways reset the counter to
    /// 0, and this method never increments it.
    /// </summary>
    List<BagIDWeaponID> MonopolizeLottery(int maxBagID, out bool isMonopolize)
    {
        List<BagIDWeaponID> lists = new List<BagIDWeaponID>();
        if (GameRunningData.m_pIns.userInfo.UniqueOne_Times >= GameConstant.MonopolizeMaxTimes)
        {
            isMonopolize = true;
            // The bag id returned is the caller's maxBagID + 1; the caller's variable is not
            // changed.
            maxBagID++;
            BagIDWeaponID bag = new BagIDWeaponID(maxBagID.ToString(), GameConstant.GetMonopolizeWeapon() + "0100000001");
            lists.Add(bag);
            GameRunningData.m_pIns.userInfo.UniqueOne_Times = 0;
        }
        else if (UnityEngine.Random.Range(0, 100) <= GameConstant.MonopolizeProbability)
        {
            isMonopolize = true;
            maxBagID++;
            BagIDWeaponID bag = new BagIDWeaponID(maxBagID.ToString(), GameConstant.GetMonopolizeWeapon() + "0100000001");
            lists.Add(bag);
            GameRunningData.m_pIns.userInfo.UniqueOne_Times = 0;
        }
        else
        {
            isMonopolize = false;
            // On a lost roll, draws one item from the Monopolize table by the cumulative rule and
            // leaves the counter unchanged.
            lists = LotteryLogic(1, maxBagID, MonopolizeLotteryProDic);
        }

        return lists;
    }
}

/// <summary>
/// Pairs the bag slot id with the weapon id of one draw result; bagID is "-1" for entries drawn
/// from M-prefixed keys.
/// </summary>
public struct BagIDWeaponID
{
    public string bagID;
    public string weaponID;
    public BagIDWeaponID(string _bagID, string _weaponID)
    {
        bagID = _bagID;
        weaponID = _weaponID;
    }
}

/// <summary>
/// The first access to Instance creates the reader and loads Xml/StageConfig from Resources; later
/// accesses reuse the parsed document.
/// </summary>
public class StageConfigReader
{
    private XmlDocument xmlDoc;
    private static StageConfigReader instance;

    public StageConfigReader()
    {
        xmlDoc = new XmlDocument();
        TextAsset textAsset = (TextAsset)Resources.Load("Xml/StageConfig", typeof(TextAsset));
        xmlDoc.LoadXml(textAsset.text);
    }

    public static StageConfigReader Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new StageConfigReader();
            }
            return instance;
        }
    }

    /// <summary>
    /// Builds a new dictionary on every call, mapping each Level element's id attribute to the
    /// integer text of its stage children in document order. A Level with no stage children maps to
    /// an empty list. A repeated id makes Dictionary.Add throw, non-numeric text makes int.Parse
    /// throw FormatException, and a missing StageConfig root makes SelectSingleNode return null.
    /// </summary>
    public Dictionary<int, List<int>> GetStageConfig()
    {
        Dictionary<int, List<int>> stageDic = new Dictionary<int, List<int>>();
        Dictionary<int, int> index = new Dictionary<int, int>();
        XmlNodeList nodeList = xmlDoc.SelectSingleNode("StageConfig").ChildNodes;
        foreach (XmlNode node in nodeList)
        {
            if (node.GetType().Equals(typeof(XmlElement)) && "Level".Equals(node.Name))
            {
                XmlElement itemElement = (XmlElement)node;
                List<int> stages = new List<int>();
                XmlNodeList childNodeList = node.ChildNodes;
                foreach (XmlNode childNode in childNodeList)
                {
                    if (childNode.GetType().Equals(typeof(XmlElement)) && "stage".Equals(childNode.Name))
                    {
                        XmlElement stageElement = (XmlElement)childNode;
                        stages.Add(int.Parse(stageElement.InnerText));
                    }
                }

                stageDic.Add(int.Parse(itemElement.GetAttribute("id")), stages);
            }
        }

        return stageDic;
    }
}

/// <summary>
/// Spawn position for one enemy; it starts with no wait time and the base enemy type.
/// </summary>
public class EnemyInfo
{
    public int x;
    public int y;
    public ENEMY_TYPE Type;
    public int waitTime;

    public EnemyInfo(int kX, int kY)
    {
        x = kX;
        y = kY;
        waitTime = 0;
        Type = ENEMY_TYPE.ENEMY_BASE;
    }
};

/// <summary>
/// Creates _num EnemyInfo entries up front, each built from Common.SPAWN_TYPE_RANDOM and
/// Common.SPAWN_TYPE_TOP. Callers overwrite these entries rather than adding new ones, and _num of
/// 0 gives an empty array.
/// </summary>
public class SpawnInfo
{
    public Boolean isSuperWave = false;//超级波次
    public int enemyType;
    public int enemyNumber;
    public EnemyInfo[] enemyInfo;

    public SpawnInfo(int _num)
    {
        enemyType = 0;
        enemyNumber = _num;
        isSuperWave = false;
        enemyInfo = new EnemyInfo[enemyNumber];
        for (int i = 0; i < enemyInfo.Length; i++)
        {
            enemyInfo[i] = new EnemyInfo(Common.SPAWN_TYPE_RANDOM, Common.SPAWN_TYPE_TOP);
        }
    }
};

public class stageLogicInfo
{
    public int stageID;
    public int spawnEnemyNumber;
    public SpawnInfo[] spawnInfo;
    public Boolean isBossStage; 

    public bool[] m_SuperWaveFlag;

    /// <summary>
    /// Allocates num SpawnInfo slots but leaves every element null, so each must be assigned before
    /// use. m_SuperWaveFlag always has length 7, whatever num is.
    /// </summary>
    public stageLogicInfo(int num)
    {
        spawnEnemyNumber = num;
        spawnInfo = new SpawnInfo[spawnEnemyNumber];
        m_SuperWaveFlag = new bool[7];
    }
};
