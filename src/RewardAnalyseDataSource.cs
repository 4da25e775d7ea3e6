/*
 * Turns the server's reward configuration into RewardBase entries stored in the shared
 * GameRunningData.m_pIns dictionaries, which RewardManager then reads. Data arrives on two paths:
 * raw JSON sections handled by GetConfigAwardInfoSuccess, and AwardsStruct lists passed to the
 * list overloads. Both paths end in a GetOneAwardInfo overload, which splits the award content
 * into a key-to-count map and builds the display text. The success handler must clear every target
 * dictionary before it parses, because the parsers insert with Add. It then parses the sections in
 * a fixed order and calls InitCurAwardState last. The failure handler only resets the task
 * counters and shows an error dialog.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

public class RewardAnalyseDataSource : MonoBehaviour {
    //日常奖励
    private struct TempType
    {
        public GET_DATA_INFO_TYPE getDataInfoType;
        public string awardName;
        public string awardContent;
        public int weight;

        public TempType(GET_DATA_INFO_TYPE type, string name, string content,int _weight)
        {
            getDataInfoType = type;
            awardName = name;
            awardContent = content;
            weight = _weight;
        }
    }

    /// <summary>
    /// Keys are written from highest to lowest. The list overload of AnalyseDailyTaskAward stops at
    /// the first key that is not above a task ID, so this order decides which template a task ID
    /// gets. For example, 1505 walks past 1902 through 1600 and stops at 1503. In the string
    /// overload, keys of 1700 and above are handled separately from lower keys.
    /// </summary>
    private Dictionary<int, TempType> TaskIDAwardPair = new Dictionary<int,TempType>()
    {
        //强化武器——攻击
        {1902, new TempType( GET_DATA_INFO_TYPE.DailyAward_Task_UpgradeWeaponCounts,GlobalText_StandAlone.DailyTask_Upgrade, GlobalText_StandAlone.DailyTask_UpgradeWeaponTimes,52)},
        {1901, new TempType( GET_DATA_INFO_TYPE.DailyAward_Task_UpgradeWeaponCounts,GlobalText_StandAlone.DailyTask_Upgrade, GlobalText_StandAlone.DailyTask_UpgradeWeaponTimes,52)},
        {1900, new TempType( GET_DATA_INFO_TYPE.DailyAward_Task_UpgradeWeaponCounts,GlobalText_StandAlone.DailyTask_Upgrade, GlobalText_StandAlone.DailyTask_UpgradeWeaponTimes,52)},

        //击败模式——
        {1803, new TempType( GET_DATA_INFO_TYPE.DailyAward_Task_BossPatternCounts,GlobalText_StandAlone.DailyTask_Pattern, GlobalText_StandAlone.DailyTask_Pattern_Boss,35)},
        {1802, new TempType( GET_DATA_INFO_TYPE.DailyAward_Task_KillPatternCounts,GlobalText_StandAlone.DailyTask_Pattern, GlobalText_StandAlone.DailyTask_Pattern_Kill,35)},
        //原版固守模式—— 守
        {1801, new TempType( GET_DATA_INFO_TYPE.DailyAward_Task_DefendPatternCounts,GlobalText_StandAlone.DailyTask_Pattern, GlobalText_StandAlone.DailyTask_Pattern_Defend,35)},
        //原版限时模式——得分
        {1800, new TempType( GET_DATA_INFO_TYPE.DailyAward_Task_TimePatternCounts,GlobalText_StandAlone.DailyTask_Pattern, GlobalText_StandAlone.DailyTask_Pattern_Time,35)},

        //今日体力(体力回复活动)
        {1700, new TempType( GET_DATA_INFO_TYPE.ActivityAward_RestoreAP,GlobalText.Activity_RestoreAP_Name, GlobalText.Activity_RestoreAP_Content,40)},
        //受到邀请
        {1600, new TempType( GET_DATA_INFO_TYPE.DailyAward_Task_InvitedByOthers,GlobalText.DailyAward_Invited_Name, GlobalText.DailyAward_Invited_Task,40)},
        
        //末日小白——击杀数
        {1503, new TempType( GET_DATA_INFO_TYPE.DailyAward_Task_KillZombies,GlobalText.DailyAward_KillZombie_Name, GlobalText.DailyAward_KillZombie_Task,55)},
        {1502, new TempType( GET_DATA_INFO_TYPE.DailyAward_Task_KillZombies,GlobalText.DailyAward_KillZombie_Name, GlobalText.DailyAward_KillZombie_Task,55)},
        {1501, new TempType( GET_DATA_INFO_TYPE.DailyAward_Task_KillZombies,GlobalText.DailyAward_KillZombie_Name, GlobalText.DailyAward_KillZombie_Task,40)},
        {1500, new TempType( GET_DATA_INFO_TYPE.DailyAward_Task_KillZombies,GlobalText.DailyAward_KillZombie_Name, GlobalText.DailyAward_KillZombie_Task,40)},
        
        //出售·货出得所——次数
        {1402, new TempType( GET_DATA_INFO_TYPE.DailyAward_Task_SellOneWeapon_Green,GlobalText.DailyAward_Sell_Name, GlobalText.DailyAward_Sell_Green_Task,50)},
        {1401, new TempType( GET_DATA_INFO_TYPE.DailyAward_Task_SellOneWeapon_Blue,GlobalText.DailyAward_Sell_Name, GlobalText.DailyAward_Sell_Blue_Task,40)},
        {1400, new TempType( GET_DATA_INFO_TYPE.DailyAward_Task_SellOneWeapon_Fire,GlobalText.DailyAward_Sell_Name, GlobalText.DailyAward_Sell_Red_Task,50)},
        
        //扩张欲——钻石抽
        {1300, new TempType( GET_DATA_INFO_TYPE.DailyAward_Task_GemLottery,GlobalText.DailyAward_GemLottery_Name, GlobalText.DailyAward_GemLottery_Task,50)},
        //扩张欲——好友点搅
        {1200, new TempType( GET_DATA_INFO_TYPE.DailyAward_Task_FriendPointLottery,GlobalText.DailyAward_FriendPointLottery_Name, GlobalText.DailyAward_FriendPointLottery_Task,50)},
        
        //强化小能手
        {1112, new TempType( GET_DATA_INFO_TYPE.DailyAward_Task_StrengthWeapon_5Star,GlobalText.DailyAward_Strength_Name, GlobalText.DailyAward_Strength_5Star_Task,50)},
        {1111, new TempType( GET_DATA_INFO_TYPE.DailyAward_Task_StrengthWeapon_4Star,GlobalText.DailyAward_Strength_Name, GlobalText.DailyAward_Strength_4Star_Task,50)},
        {1110, new TempType( GET_DATA_INFO_TYPE.DailyAward_Task_StrengthWeapon_3Star,GlobalText.DailyAward_Strength_Name, GlobalText.DailyAward_Strength_3Star_Task,50)},
        
        //同属性强化
        {1102, new TempType( GET_DATA_INFO_TYPE.DailyAward_Task_StrengthWeapon_GreenAttribute,GlobalText.DailyAward_Strength_Name, GlobalText.DailyAward_Strength_Green_Task,50)},
        {1101, new TempType( GET_DATA_INFO_TYPE.DailyAward_Task_StrengthWeapon_BlueAttribute,GlobalText.DailyAward_Strength_Name, GlobalText.DailyAward_Strength_Blue_Task,50)},
        //红颜薄命
        {1100, new TempType( GET_DATA_INFO_TYPE.DailyAward_Task_StrengthWeapon_FireAttribute,GlobalText.DailyAward_Strength_Name, GlobalText.DailyAward_Strength_Red_Task,50)},
        
        //情人限定
        {1010, new TempType( GET_DATA_INFO_TYPE.DailyAward_Task_CompleteActivityStage,GlobalText.DailyAward_EventStage_Name, GlobalText.DailyAward_EventStage_Task,50)},

        //碾压——任意副本次数
        {1002, new TempType( GET_DATA_INFO_TYPE.DailyAward_Task_CompleteAnyStage,GlobalText.DailyAward_AnyStage_Name, GlobalText.DailyAward_AnyStage_Task,50)},
        {1001, new TempType( GET_DATA_INFO_TYPE.DailyAward_Task_CompleteAnyStage,GlobalText.DailyAward_AnyStage_Name, GlobalText.DailyAward_AnyStage_Task,50)},
        {1000, new TempType( GET_DATA_INFO_TYPE.DailyAward_Task_CompleteAnyStage,GlobalText.DailyAward_AnyStage_Name, GlobalText.DailyAward_AnyStage_Task,50)},
    };

    /// <summary>
    /// Assigned only by GetSingleton in this class.
    /// </summary>
    private static RewardAnalyseDataSource singleton = null;

    /// <summary>
    /// Creates the instance on the first call and returns that same instance on every later call.
    /// </summary>
    public static RewardAnalyseDataSource GetSingleton()
    {
        if (singleton == null)
        {
            singleton = new GameObject("RewardAnalyseDataSource").AddComponent<RewardAnalyseDataSource>();

        }
        return singleton;
    }

    void Awake()
    {
    }
    public void AnalyseStaticAwardInfo()
    {
    }

    /// <summary>
    /// Keeps only the first award stored for each type and silently ignores later ones, so the
    /// order of the input rows decides which award a type shows.
    /// </summary>
    private void AddDailyAward(GET_DATA_INFO_TYPE type,RewardBase award)
    {
        if (!GameRunningData.m_pIns.DailyAwardInfoDic.ContainsKey(type))
        {
            GameRunningData.m_pIns.DailyAwardInfoDic.Add(type, award);
        }
    }

    /// <summary>
    /// For each JSON row, a reward is built from that row's own TASK_ID, condition and content for
    /// every template; the template supplies only the type, texts and weight. Templates keyed 1700
    /// or above always append to the activity list, so each row adds one entry per such template. A
    /// lower template stores the row only if the row's task ID is at or above the key and the type
    /// is still empty. For example, row 1502 fills the KillZombies type at key 1502, then also
    /// fills every still-empty type keyed from 1402 down to 1000.
    /// </summary>
    public void AnalyseDailyTaskAward(string dailyTaskAwardInfoJson)
    {
        // Each row is a flat string-to-string map, and TASK_ID must be present and parse as an
        // int.
        List<Dictionary<string, string>> awardLst = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(dailyTaskAwardInfoJson);
        List<RewardBase> activeAwardLst = new List<RewardBase>();
        foreach (var award in awardLst)
        {
            int taskID = int.Parse(award["TASK_ID"]);

            foreach (var temp in TaskIDAwardPair)
            {
                RewardBase rb = GetOneAwardInfo(award, AwardInfoType.Daily, temp.Value.weight, temp.Value.getDataInfoType, temp.Value.awardName, temp.Value.awardContent);
                if (temp.Key < 1700)
                {
                    if(taskID >= temp.Key)
                    {
                        AddDailyAward(temp.Value.getDataInfoType, rb);
                    }
                }
                else
                {
                    activeAwardLst.Add(rb);
                }
            }
        }
        // The key must not exist yet; GetConfigAwardInfoSuccess clears ActivityAwardInfoDic before
        // it calls this method.
        GameRunningData.m_pIns.ActivityAwardInfoDic.Add(GET_DATA_INFO_TYPE.ActivityAward_RestoreAP, activeAwardLst);
    }

    //日常任务奖励解析
    //任务id为一类任务的最新一条
    public void AnalyseDailyTaskAward(List<AwardsStruct> awardLst)
    {
        // Unlike the string overload, this one clears the daily dictionary itself, so it rebuilds
        // the daily awards from scratch on every call.
        GameRunningData.m_pIns.DailyAwardInfoDic.Clear();
        List<RewardBase> activeAwardLst = new List<RewardBase>();

        // Reset for each award, and the inner loop breaks as soon as it is set, so the tempInt
        // test rejects only task IDs of zero or below.
        int tempInt = 0;
        List<int> everydayTaskIDList = new List<int>();
        foreach (var award in awardLst)
        {
            tempInt = 0;
            foreach (var temp in TaskIDAwardPair)
            {
                RewardBase rb = GetOneAwardInfo(award, AwardInfoType.Daily, temp.Value.weight, temp.Value.getDataInfoType, temp.Value.awardName, temp.Value.awardContent);

                // Takes the first template whose key is at or below the task ID. For example, 1501
                // gets template 1501 (KillZombies, weight 40), and 1750 gets 1700, so RestoreAP
                // lands in the daily dictionary on this path. Task IDs below 1000 match nothing
                // and are dropped.
                if ( tempInt < award.taskID && award.taskID >= temp.Key)
                {
                    tempInt = award.taskID;
                    AddDailyAward(temp.Value.getDataInfoType, rb);
                    // Records every matched ID in award order, even when AddDailyAward ignored the
                    // reward because its type was already filled.
                    everydayTaskIDList.Add(award.taskID);
                    break;
                }
            }
        }
        // Replaces the stored list with a new one instead of appending to the old list.
        GameRunningData.m_pIns.EveryDayTaskIDs = everydayTaskIDList;
    }

    //成就奖励解析
    public void AnalyseAchievementAward(string AchievementsAwardJson)
    {
        // Rows are sorted by AWARD_CONDITION_KEY into per-kind lists, and rows with any other key
        // are dropped. Every row must carry AWARD_CONDITION_KEY, because the dictionary indexer
        // throws KeyNotFoundException when a key is missing.
        List<Dictionary<string, string>> awardLst = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(AchievementsAwardJson);
        List<RewardBase> playerLevelAwardLst = new List<RewardBase>();
        List<RewardBase> weaponLevelAwardLst = new List<RewardBase>();
        List<RewardBase> chapterAwardLst = new List<RewardBase>();
        List<RewardBase> activitySignInAwardLst = new List<RewardBase>();
        List<RewardBase> activityTotalAwardLst = new List<RewardBase>();
        foreach (var award in awardLst)
        {
            if(award["AWARD_CONDITION_KEY"].Equals("PLAYER_LEVEL"))
            {
                //成就 领xx经验
                RewardBase rb = GetOneAwardInfo(award, AwardInfoType.Achievement, 40, GET_DATA_INFO_TYPE.AchievementAward_PlayerLevel,GlobalText.AchievementAward_PlayerLevel_Name, GlobalText.AchievementAward_PlayerLevel_Task);
                playerLevelAwardLst.Add(rb);
            }
            else if (award["AWARD_CONDITION_KEY"].Equals("WEAPON_LEVEL"))
            {
                //武器升级成就
                RewardBase rb = GetOneAwardInfo(award, AwardInfoType.Achievement, 30, GET_DATA_INFO_TYPE.AchievementAward_WeaponLevel,GlobalText.Reward_WeaponLevel_Name, GlobalText.Reward_WeaponLevel_Task);
                weaponLevelAwardLst.Add(rb);
            }
            else if(award["AWARD_CONDITION_KEY"].Equals("CHAPTER"))
            {
                //通关章节解锁奖励
                RewardBase rb = GetOneAwardInfo(award, AwardInfoType.Achievement, 20, GET_DATA_INFO_TYPE.AchievementAward_Chapter,GlobalText.AchievementAward_Chapter_Name, GlobalText.AchievementAward_Chapter_Task);
                chapterAwardLst.Add(rb);
            }
            else if (award["AWARD_CONDITION_KEY"].Equals("EVERY_TOTAL_DAY"))
            {
                // EVERY_TOTAL_DAY rows are marked Activity rather than Achievement and go into the
                // activity dictionary below, not the achievement one.
                RewardBase rb = GetOneAwardInfo(award, AwardInfoType.Activity, 20,GET_DATA_INFO_TYPE.ActivityAward_TotalThreeDays, GlobalText.ActivityAward_ThreeDays_Name, GlobalText.ActivityAward_ThreeDays_Content);
                activityTotalAwardLst.Add(rb);   
            }
        }
        // Every list is added even when empty, so each key exists after this call. Add requires
        // the keys to be absent, which the clears in GetConfigAwardInfoSuccess ensure.
        GameRunningData.m_pIns.AchievementAwardInfoDic.Add(GET_DATA_INFO_TYPE.AchievementAward_PlayerLevel, playerLevelAwardLst);
        GameRunningData.m_pIns.AchievementAwardInfoDic.Add(GET_DATA_INFO_TYPE.AchievementAward_WeaponLevel, weaponLevelAwardLst);
        GameRunningData.m_pIns.AchievementAwardInfoDic.Add(GET_DATA_INFO_TYPE.AchievementAward_Chapter, chapterAwardLst);
        GameRunningData.m_pIns.ActivityAwardInfoDic.Add(GET_DATA_INFO_TYPE.ActivityAward_SignIn, activitySignInAwardLst);
        GameRunningData.m_pIns.ActivityAwardInfoDic.Add(GET_DATA_INFO_TYPE.ActivityAward_TotalThreeDays, activityTotalAwardLst);
    }

    public void AnalyseAchievementAward(List<AwardsStruct> awardLst)
    {
        // Clears only the achievement dictionary. The Achieve_* keys added below therefore replace
        // any earlier content, including the keys added by the string overload.
        GameRunningData.m_pIns.AchievementAwardInfoDic.Clear();
        List<RewardBase> killZombieLst = new List<RewardBase>();
        List<RewardBase> killBossLst = new List<RewardBase>();
        List<RewardBase> fightTimesLst = new List<RewardBase>();
        List<RewardBase> stageLst=new List<RewardBase>();
        List<RewardBase> ownWeaponLst = new List<RewardBase>();
        List<RewardBase> upgWeaponLst = new List<RewardBase>();
        RewardBase rb;
        foreach (var award in awardLst)
        {
            if (award.conditionKey.Equals("STAGE_PROGRESS"))
            {
                // The task ID itself indexes the name table, so every STAGE_PROGRESS task ID must
                // have an entry there.
                rb = GetOneAwardInfo(award, AwardInfoType.Achievement, 60, GET_DATA_INFO_TYPE.Achieve_Stage,
                    GlobalText_StandAlone.Achieve_Stage_Name[award.taskID], GlobalText_StandAlone.Achieve_Stage_Cotent);
                stageLst.Add(rb);
            }
            else if (award.conditionKey.Equals("FIGHT_TIME"))
            {
                // The _M description is passed here; the AwardsStruct overload of GetOneAwardInfo
                // swaps it for the _H text and divides the requirement by 60 once the requirement
                // reaches 60.
                rb = GetOneAwardInfo(award, AwardInfoType.Achievement, 50, GET_DATA_INFO_TYPE.Achieve_FightTimes,
                    GlobalText_StandAlone.Achieve_FightTime_Name[award.taskID],GlobalText_StandAlone.Achieve_FightTime_Content_M);
                fightTimesLst.Add(rb);
            }
            else if (award.conditionKey.Equals("OWN_WEAPONS"))
            {
                rb = GetOneAwardInfo(award, AwardInfoType.Achievement, 40, GET_DATA_INFO_TYPE.Achieve_OwnWeapons,
                    GlobalText_StandAlone.Achieve_OwnWeapon_Name[award.taskID],GlobalText_StandAlone.Achieve_OwnWeapon_Content);
                ownWeaponLst.Add(rb);
            }
            else if (award.conditionKey.Equals("UPGRADE_WEAPON"))
            {
                rb = GetOneAwardInfo(award, AwardInfoType.Achievement, 30, GET_DATA_INFO_TYPE.Achieve_UpgradeWeapons,
                    GlobalText_StandAlone.Achieve_UpgradeWeapon_Name[award.taskID],GlobalText_StandAlone.Achieve_UpgradeWeapon_Content);
                upgWeaponLst.Add(rb);
            }
            else if (award.conditionKey.Equals("KILL_BOSS"))
            {
                rb = GetOneAwardInfo(award, AwardInfoType.Achievement, 20, GET_DATA_INFO_TYPE.Achieve_KillBosses,
                    GlobalText_StandAlone.Achieve_KillBoss_Name[award.taskID],GlobalText_StandAlone.Achieve_KillBoss_Content);
                killBossLst.Add(rb);
            }
            else if (award.conditionKey.Equals("KILL_ZOMBIES"))
            {
                rb = GetOneAwardInfo(award, AwardInfoType.Achievement, 10, GET_DATA_INFO_TYPE.Achieve_KillZombies,
                    GlobalText_StandAlone.Achieve_KillZombie_Name[award.taskID],GlobalText_StandAlone.Achieve_KillZombie_Content);
                killZombieLst.Add(rb);
            }
        }
        // All six lists are added even when empty, so every Achieve_* key is present after this
        // call.
        GameRunningData.m_pIns.AchievementAwardInfoDic.Add(GET_DATA_INFO_TYPE.Achieve_Stage, stageLst);
        GameRunningData.m_pIns.AchievementAwardInfoDic.Add(GET_DATA_INFO_TYPE.Achieve_FightTimes, fightTimesLst);
        GameRunningData.m_pIns.AchievementAwardInfoDic.Add(GET_DATA_INFO_TYPE.Achieve_OwnWeapons, ownWeaponLst);
        GameRunningData.m_pIns.AchievementAwardInfoDic.Add(GET_DATA_INFO_TYPE.Achieve_UpgradeWeapons, upgWeaponLst);
        GameRunningData.m_pIns.AchievementAwardInfoDic.Add(GET_DATA_INFO_TYPE.Achieve_KillZombies, killZombieLst);
        GameRunningData.m_pIns.AchievementAwardInfoDic.Add(GET_DATA_INFO_TYPE.Achieve_KillBosses, killBossLst);
    }

    //解析成就奖励当前进度
    private void AchievementAwardGetProgress(string jsonInfo)
    {
        // Only the six known progress keys are kept, each mapped to its award type; any other key
        // in the JSON is ignored. Values must parse as int.
        Dictionary<string, string> infoDic = JsonConvert.DeserializeObject<Dictionary<string, string>>(jsonInfo);
        Dictionary<string, GET_DATA_INFO_TYPE> transToGETType=new Dictionary<string,GET_DATA_INFO_TYPE>()
        {
            {"PLAYER_LEVEL_GET_PROGRESS",GET_DATA_INFO_TYPE.AchievementAward_PlayerLevel},
            {"CHAPTER_GET_PROGRESS",GET_DATA_INFO_TYPE.AchievementAward_Chapter},
            { "WEAPON_LEVEL_GET_PROGRESS",GET_DATA_INFO_TYPE.AchievementAward_WeaponLevel},
            { "WEAPON_LEVEL_COMPLETE_PROGRESS",GET_DATA_INFO_TYPE.AchievementAward_WeaponLevel_Complete},  
            {"TOTAL_DAY_GET_PROGRESS",GET_DATA_INFO_TYPE.ActivityAward_SignIn},
            {"TOTAL_DAY_INTERVAL_LASTTIME",GET_DATA_INFO_TYPE.ActivityAward_TotalThreeDays},
        };
        foreach (var info in infoDic)
        {
            if(transToGETType.ContainsKey(info.Key))
            {
                // Add needs the type to be absent; AwardGetInfoDic is cleared in
                // GetConfigAwardInfoSuccess before this runs.
                GameRunningData.m_pIns.AwardGetInfoDic.Add(transToGETType[info.Key], int.Parse( info.Value));
            }
        }
    }

    //解析日常奖励完成进度
    private void DailyAwardsCompleteProgress(string jsonInfo)
    {
        // Builds a fresh DailyTaskBase and sets one counter per known key. Unknown keys are
        // ignored, and counters absent from the JSON keep whatever DailyTaskBase starts with.
        Dictionary<string, string> infoDic = JsonConvert.DeserializeObject<Dictionary<string, string>>(jsonInfo);
        DailyTaskBase curTask = new DailyTaskBase();
        foreach (var info in infoDic)
        {
            if (info.Key.Equals("FRIEND_LOTTERY_TIMES"))
            {
                curTask.friendPointLotteryTimes = int.Parse( info.Value);
            }
            else if (info.Key.Equals("GEM_LOTTERY_TIMES"))
            {
                curTask.gemLotteryTimes = int.Parse(info.Value);
            }
            else if (info.Key.Equals("FINISH_ANY_LEVEL_TIMES"))
            {
                curTask.completeAnyStageTimes = int.Parse( info.Value);
            }
            else if (info.Key.Equals("FINISH_EVENT_LEVEL_TIMES"))
            {
                curTask.completeActivityStageTimes = int.Parse(info.Value);
            }
            else if (info.Key.Equals("UPDATE_FIRE_WEAPON_TIMES"))
            {
                curTask.strength_FireWeapon_Times = int.Parse(info.Value);
            }
            else if (info.Key.Equals("UPDATE_WATER_WEAPON_TIMES"))
            {
                curTask.strength_WaterWeapon_Times = int.Parse(info.Value);
            }
            else if (info.Key.Equals("UPDATE_WOOD_WEAPON_TIMES"))
            {
                curTask.strength_WoodWeapon_Times = int.Parse(info.Value);
            }
            else if (info.Key.Equals("UPDATE_3_STAR_WEAPON_TIMES"))
            {
                curTask.strength_3Star_WeaponTimes = int.Parse(info.Value);
            }
            else if (info.Key.Equals("UPDATE_4_STAR_WEAPON_TIMES"))
            {
                curTask.strength_4Star_WeaponTimes = int.Parse(info.Value);
            }
            else if (info.Key.Equals("UPDATE_5_STAR_WEAPON_TIMES"))
            {
                curTask.strength_5Star_WeaponTimes = int.Parse(info.Value);
            }
            else if (info.Key.Equals("SELL_FIRE_WEAPON_COUNT"))
            {
                curTask.sell_FireWeapon_Times = int.Parse(info.Value);
            }
            else if (info.Key.Equals("SELL_WATER_WEAPON_COUNT"))
            {
                curTask.sell_WaterWeapon_Times = int.Parse(info.Value);
            }
            else if (info.Key.Equals("SELL_WOOD_WEAPON_COUNT"))
            {
                curTask.sell_WoodWeapon_Times = int.Parse(info.Value);
            }
            else if (info.Key.Equals("KILL_ENEMY_COUNT"))
            {
                curTask.killZombieCounts = int.Parse(info.Value);
            }
            else if (info.Key.Equals("BE_INVITED_TIMES"))
            {
                curTask.invitedCounts = int.Parse(info.Value);
            }

        }
        // Replaces the whole schedule object, so counters from an earlier load never carry over.
        GameRunningData.m_pIns.taskSchedule = curTask;
    }

    //解析日常奖励领取进度
    private void DailyAwardsGetProgress(string jsonInfo)
    {
        // Each row marks its TASK_ID as claimed with the value 1. The key is the raw string, so
        // lookups must use the same text form. Rows without TASK_ID add nothing, and the break
        // stops after the first TASK_ID in a row.
        List<Dictionary<string, string>> awardLst = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(jsonInfo);
        foreach (var award in awardLst)
        {
            foreach (var info in award)
            {
                if(info.Key.Equals("TASK_ID"))
                {
                    GameRunningData.m_pIns.TaskAwardGetInfoDic.Add(info.Value,1);
                    break;
                }
            }
        }
    }
    
    //解析消息奖励领取
    private void MessageAwards(string jsonInfo)
    {
        // Each row becomes a System-type reward with empty name and description. Its id, title and
        // content come from the IDMSG branch of GetOneAwardInfo.
        List<Dictionary<string, string>> awardLst = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(jsonInfo);
        List<RewardBase> awardRewardLst = new List<RewardBase>();
        foreach(var award in awardLst)
        {
            RewardBase rb = GetOneAwardInfo(award, AwardInfoType.System, 50, GET_DATA_INFO_TYPE.SystemAward_UpdateVersion, string.Empty, string.Empty);
            awardRewardLst.Add(rb);
        }
        // The key must be absent; SystemAwardInfoDic is cleared in GetConfigAwardInfoSuccess
        // before this runs.
        GameRunningData.m_pIns.SystemAwardInfoDic.Add(GET_DATA_INFO_TYPE.SystemAward_UpdateVersion, awardRewardLst);
    }

    void GetConfigAwardInfoSuccess(params string[] _info)
    {
        // Hidden before any parsing, so the loading indicator is gone even if a later step throws.
        ServerLoading.instance.Hidden();
        //解析成功
        string[] tempInfo = _info[0].Split('|')[1].Split(new string[] { "Str:" }, StringSplitOptions.None);

        // The parsers insert with Add, so all six dictionaries are emptied first; reloading
        // without these clears would collide with the keys from the previous load.
        GameRunningData.m_pIns.AchievementAwardInfoDic.Clear();
        GameRunningData.m_pIns.DailyAwardInfoDic.Clear();
        GameRunningData.m_pIns.ActivityAwardInfoDic.Clear();
        GameRunningData.m_pIns.SystemAwardInfoDic.Clear();
        GameRunningData.m_pIns.AwardGetInfoDic.Clear();
        GameRunningData.m_pIns.TaskAwardGetInfoDic.Clear();
        // A section that is exactly "[]" means nothing to parse, and its dictionary stays empty
        // after the clears above.
        if (!tempInfo[1].Equals("[]"))
        {
            AnalyseAchievementAward(tempInfo[1]);
        }
        if (!tempInfo[2].Equals("[]"))
        {
            AnalyseDailyTaskAward(tempInfo[2]);
        }

        if (!tempInfo[3].Equals("[]"))
        {
            AchievementAwardGetProgress(tempInfo[3]);
        }
        else
        {
        }

        // When this section is "[]", taskSchedule is not replaced and keeps its value from the
        // previous load.
        if (!tempInfo[4].Equals("[]"))
        {
            DailyAwardsCompleteProgress(tempInfo[4]);
        }

        if (!tempInfo[5].Equals("[]"))
        {
            DailyAwardsGetProgress(tempInfo[5]);
        }

        if (!tempInfo[6].Equals("[]"))
        {
            MessageAwards(tempInfo[6]);
        }

        // Runs only after every section is parsed, so the reward state starts from fully filled
        // dictionaries.
        RewardManager.singleton.InitCurAwardState();
    }

    /// <summary>
    /// Accepts two row shapes: task rows with TASK_ID, AWARD_CONDITION_VALUE and AWARD_CONTENT, and
    /// message rows with IDMSG, MSGTITLE, MSGCONTENT and OTHERS. A row with neither key keeps the
    /// single empty segment, so it gets an empty reward map and only the prefix text.
    /// </summary>
    private RewardBase GetOneAwardInfo(Dictionary<string, string> _info, AwardInfoType _awardType, int _weight, GET_DATA_INFO_TYPE _taskType, string _rewardName, string _taskDescript)
    {
        RewardBase rewardBase = new RewardBase();
        string[] awardRewardLst = new string[] { string.Empty };
        if (_info.ContainsKey("TASK_ID"))
        {
            rewardBase.id = int.Parse(_info["TASK_ID"]);
            rewardBase.require = int.Parse(_info["AWARD_CONDITION_VALUE"]);
            // Content is a ';'-separated list of "key:count" pairs, and empty segments such as one
            // after a trailing ';' are skipped below. For example, "2:500;4:10;" yields the map
            // {"2":500, "4":10}.
            awardRewardLst = _info["AWARD_CONTENT"].Split(';');
        }
        else if(_info.ContainsKey("IDMSG"))
        {
            rewardBase.id = int.Parse(_info["IDMSG"]);
            rewardBase.msgTitle = _info["MSGTITLE"];
            rewardBase.msgContent = _info["MSGCONTENT"];
            awardRewardLst = _info["OTHERS"].Split(';');
        }

        rewardBase.weight = _weight;
        rewardBase.getRewardType = _taskType;
        foreach (var temp in awardRewardLst)
        {
            if (temp.Length <= 0)
                continue;
            var temp2 = temp.Split(':');
            rewardBase.rewardMap.Add(temp2[0], int.Parse(temp2[1]));
        }

        // The text starts from the Award_Content prefix, and each currency appends its template
        // with every "x" replaced by its amount. rewardType ends up as the type of the last key
        // matched in the map.
        string repContent = GlobalText.Award_Content;
        int energy1Count = 0;
        int energy2Count = 0;
        int energy3Count = 0;
        int energy4Count = 0;
        int energy5Count = 0;
        foreach (var rmap in rewardBase.rewardMap)
        {
            if (rmap.Key.Equals("1"))
            {
                repContent += GlobalText.Award_AP.Replace("x", rewardBase.rewardMap[rmap.Key].ToString());
                rewardBase.rewardType = REWARD_TYPE.AP;
            }
            else if (rmap.Key.Equals("2"))
            {
                repContent += GlobalText.Award_Coin.Replace("x", rewardBase.rewardMap[rmap.Key].ToString());
                rewardBase.rewardType = REWARD_TYPE.COIN;
            }
            else if (rmap.Key.Equals("3"))
            {
                repContent += GlobalText.Award_FriendPoint.Replace("x", rewardBase.rewardMap[rmap.Key].ToString());
                rewardBase.rewardType = REWARD_TYPE.FRIENDVALUE;
            }
            else if (rmap.Key.Equals("4"))
            {
                repContent += GlobalText.Award_Gem.Replace("x", rewardBase.rewardMap[rmap.Key].ToString());
                rewardBase.rewardType = REWARD_TYPE.GEM;
            }
            else if (rmap.Key.StartsWith("00"))
            {
                if (rmap.Key.Substring(3, 1) == "1")
                {
                    energy1Count += 1;
                }
                else if (rmap.Key.Substring(3, 1) == "2")
                {
                    energy2Count += 1;
                }
                else if (rmap.Key.Substring(3, 1) == "3")
                {
                    energy3Count += 1;
                }
                else if (rmap.Key.Substring(3, 1) == "4")
                {
                    energy4Count += 1;
                }
                else if (rmap.Key.Substring(3, 1) == "5")
                {
                    energy5Count += 1;
                }

                rewardBase.rewardType = REWARD_TYPE.EnergyCard;
            }
        }
        // Only the highest level present is added to the text. For example, two level-5 keys and
        // one level-3 key give the Award_Energy text with x=5 and y=2, and level 3 is not shown.
        if (energy5Count != 0)
        {
            repContent += GlobalText.Award_Energy.Replace("x", "5").Replace("y", energy5Count.ToString());
        }
        else if (energy4Count != 0)
        {
            repContent += GlobalText.Award_Energy.Replace("x", "4").Replace("y", energy4Count.ToString());
        }
        else if (energy3Count != 0)
        {
            repContent += GlobalText.Award_Energy.Replace("x", "3").Replace("y", energy3Count.ToString());
        }
        else if (energy2Count != 0)
        {
            repContent += GlobalText.Award_Energy.Replace("x", "2").Replace("y", energy2Count.ToString());
        }
        else if (energy1Count != 0)
        {
            repContent += GlobalText.Award_Energy.Replace("x", "1").Replace("y", energy1Count.ToString());
        }
        rewardBase.rewardContent = repContent;

        rewardBase.bigAwardType = _awardType;
        rewardBase.rewardName = _rewardName;
        // Every "x" in the description becomes the requirement; message rows never set require, so
        // their description uses the default value.
        rewardBase.taskDescript = _taskDescript.Replace("x", rewardBase.require.ToString());
        return rewardBase;
    }

    /// <summary>
    /// Pairs a currency's text template with its reward type so that one dictionary lookup replaces
    /// a chain of key comparisons.
    /// </summary>
    private struct TextType
    {
        public string text;
        public REWARD_TYPE type;

        public TextType(string _text, REWARD_TYPE _type)
        {
            text = _text;
            type = _type;
        }
    }

    //解析新表奖励通用方法
    private RewardBase GetOneAwardInfo(AwardsStruct _award, AwardInfoType _awardType, int _weight, GET_DATA_INFO_TYPE _taskType, string _rewardName, string _taskDescript)
    {
        // Same output as the dictionary overload but built from an AwardsStruct. awardContent must
        // be non-null, and it uses the same "key:count;" format, again skipping empty segments.
        RewardBase rewardBase = new RewardBase();
        rewardBase.id = _award.taskID;
        rewardBase.require = _award.conditionValue;
        string[] awardRewardLst = _award.awardContent.Split(';');
        rewardBase.weight = _weight;
        rewardBase.getRewardType = _taskType;
        foreach (var temp in awardRewardLst)
        {
            if (temp.Length <= 0)
                continue;
            var temp2 = temp.Split(':');
            rewardBase.rewardMap.Add(temp2[0], int.Parse(temp2[1]));
        }

        // Energy items are counted per level in energyDic, which is pre-seeded with levels 1 to 5
        // at zero.
        string repContent = GlobalText.Award_Content;

        //统计体力果实数量
        Dictionary<int, int> energyDic = new Dictionary<int, int> { { 1, 0 }, { 2, 0 }, { 3, 0 }, { 4, 0 }, { 5, 0 } };
        int originLvByKey;
        // Keys "1" to "4" are the currencies; each supplies a template whose "x" becomes the
        // amount.
        Dictionary<string, TextType> calcDic = new Dictionary<string, TextType>
        {
            {"1" , new TextType(GlobalText.Award_AP, REWARD_TYPE.AP)},
            {"2" , new TextType(GlobalText.Award_Coin, REWARD_TYPE.COIN)},
            {"3" , new TextType(GlobalText.Award_FriendPoint, REWARD_TYPE.FRIENDVALUE)},
            {"4" , new TextType(GlobalText.Award_Gem, REWARD_TYPE.GEM)}
        };
        foreach (var rmap in rewardBase.rewardMap)
        {
            //给其他奖励提示赋值
            if (calcDic.ContainsKey(rmap.Key))
            {
                repContent += calcDic[rmap.Key].text.Replace("x", rewardBase.rewardMap[rmap.Key].ToString());
                rewardBase.rewardType = calcDic[rmap.Key].type;
            }//体力果实
            else if (rmap.Key.Length == 6)
            {
                // Any six-character key that is not a currency is an energy item, and its fourth
                // character must be a digit or Int32.Parse throws. A level outside 1 to 5 is not
                // counted but still sets the EnergyCard type, and keys of other lengths are
                // ignored entirely.
                originLvByKey = Int32.Parse(rmap.Key.Substring(3, 1));
                if (energyDic.ContainsKey(originLvByKey))
                {
                    energyDic[originLvByKey]++;
                }
                rewardBase.rewardType = REWARD_TYPE.EnergyCard;
            }
        }

        //给体力果实赋值
        foreach (var EDKeyValue in energyDic)
        {
            // Every level with a nonzero count gets its own text, whereas the dictionary overload
            // shows only the highest level.
            if (EDKeyValue.Value != 0)
            {
                repContent += GlobalText.Award_Energy.Replace("x", EDKeyValue.Key.ToString()).Replace("y", EDKeyValue.Value.ToString());
            }
        }

        rewardBase.rewardContent = repContent;
        rewardBase.bigAwardType = _awardType;
        rewardBase.rewardName = _rewardName;

        //防止累计战斗时长太多，临时修改时间描述方式
        float requireCheck = rewardBase.require;
        // For fight-time awards the requirement switches to the _H text once it reaches 60.
        // Because requireCheck is a float, require 150 shows as 2.5 and require 90 as 1.5; require
        // 45 keeps the text passed in and shows 45.
        if (rewardBase.getRewardType == GET_DATA_INFO_TYPE.Achieve_FightTimes && requireCheck >= 60)
        {
            requireCheck /= 60;
            _taskDescript = GlobalText_StandAlone.Achieve_FightTime_Content_H;
        }
        rewardBase.taskDescript = _taskDescript.Replace("x", requireCheck.ToString());
        return rewardBase;
    }
    //获取信息失败 未开启奖励和提示
    void GetConfigAwardInfoFailed(params string[] _info)
    {
        // Only the task counters are reset. The reward dictionaries are not cleared here, so they
        // keep whatever the previous successful load left in them.
        ServerLoading.instance.Hidden();
        GameRunningData.m_pIns.taskSchedule = new DailyTaskBase();
        // Passes null as the third argument; what the dialog does with it is decided inside
        // DialogManager.Init.
        DialogManager.instance.Init(GlobalText.Reward_TipHead, GlobalText.Connect_Error, null);
    }
}
