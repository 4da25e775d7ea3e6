using UnityEngine;

/// <summary>
/// Starts at 0 and counts up by one, so each member's integer value is its position; inserting or
/// reordering members shifts every later value.
/// </summary>
public enum EggType
{
    FriendValues_One = 0,
    FriendValues_Ten,
    Gems_One,
    Gems_Ten,
    ProbabilityUp,
    UniqueOne,
}

/// <summary>
/// Parallel to EggType but without the one/ten split; keep the two in step if one is cast to the
/// other.
/// </summary>
public enum EggWay
{
    FriendValue = 0,
    Gem,
    ProbabilityUp,
    UniqueOne,
}

/// <summary>
/// Members after the first take 1, 2, 3 implicitly, so their integer values follow declaration
/// order.
/// </summary>
public enum NewGashapon_LotteryType
{
    Normal_FriendValue = 0,
    Normal_Gems,
    ProbabilityUp,
    UniqueOne,
}

public enum FrameType
{
    Stage_FriendWeapon = 0,     // 关卡中显示好友武器
    Social_FriendWeapon,        // 社交界面显示好友武器
    PackageWeapon,              // 背包中显示玩家武器
    GashaponWeapon,             // 扭蛋界面显示抽到的武器
    SellWeapon,                 // 卖出界面显示的武器
}

// EveryKindDialog 界面的类型
public enum EveryKindDialog_Type
{
    GuideDialog = 0,        // 引导对话界面
}

public delegate void EventCallBack();

public delegate void TutorialEvent();

public delegate void OnEndCallBack();

/// <summary>
/// Receives the StageInfo that was read, for callers waiting on stage data.
/// </summary>
public delegate void ReadXMlCallBack(StageInfo _info);

public delegate void ReloadCallback();

/// <summary>
/// 已装备武器的顺序
/// </summary>
public enum EquipedSequence
{
    /// <summary>
    /// Values 0 to 2 can serve directly as slot indexes, so a fourth member would need a matching
    /// slot.
    /// </summary>
    FirstOne = 0,
    SecondOne,
    ThirdOne,
}

/// <summary>
/// 材料类型
/// </summary>
public enum MATERIAL_TYPE
{
    /// <summary>
    /// None is 0, so a default-initialised field reads as having no material.
    /// </summary>
    None = 0,
    TelescopicSight,
    Barrel,
    Support,
    Sunandteel,
    BluePrint,
}

/// <summary>
/// 结算界面状态
/// </summary>
public enum ResultUIState
{
    /// <summary>
    /// None is 0 so an unset state reads as None; the later members number upward in declaration
    /// order, so reordering changes their integer values.
    /// </summary>
    None = 0,
    Victory,
    GameOver,
    Reward,
    RewardClick,
    GainEXP,
    LevelUp,
    UnlockSkill,
    GainCoins,
    ComboBonus,
    AddCoinsToPackage,
    OpenBox,
    BoxCoins,
    GetGem,
    AddFriend,
    Shop,
    WaitTouch,
}

/// <summary>
/// 强化的选择类型
/// </summary>
public enum STRENGTH_SELECT
{
    NONE = 0,
    SELECT_WEAPON,
    SELECT_ITEM,
}

/// <summary>
/// 滚动列表的拖动方向
/// </summary>
public enum ScrollList_DragType
{
    horizontal = 0,
    vertical,
}

/// <summary>
/// 新手引导状态
/// </summary>
public enum TUTORIAL_STATE
{
    /// <summary>
    /// Values run from 0 in declaration order; any arithmetic stepping from one state to the next
    /// depends on this order staying intact.
    /// </summary>
    WELCOM = 0,
    IM_ASSISTANT,
    TOUCH,
    MAGIC,
    MANA,
    GAMESPEED_01,
    GAMESPEED_02,
    WATCH,
    PICK,
    BABBIE,
    ALTHOUGH,
    WOW,
    NAME,
    LV,
    ACHIVMENT,
    START,
    END_01,
    END_02,
    END_03,
}

/// <summary>
/// Other界面按钮状态
/// </summary>
public enum UIMenu_OtherButton
{
    Btn_Back = 0,
}

/// <summary>
/// Other界面状态
/// </summary>
public enum UIMenu_OtherState
{
    None = 0,
    Main,
    Music,
    Binding,
    PackageExpand,
    FriendExpand,
}

/// <summary>
/// 敌人效果
/// </summary>
public enum ENEMY_EFFECT
{
    /// <summary>
    /// No explicit values, so Dizziness is 0 and a default field already holds it.
    /// </summary>
    Dizziness,                      // 眩晕
    SlowDown,                       // 减速
    BeShotByLaser,                  // 被激光刀击打
}

/// <summary>
/// 效果类型
/// </summary>
public enum EFFECT_TYPE
{
    /// <summary>
    /// Implicit values in declaration order; Effect_Bomb is 0, the value of any unset field of this
    /// type.
    /// </summary>
    Effect_Bomb,                                // 爆炸效果类型
    Effect_FireBall,                            // 无限炸弹(燃烧瓶)
    Effect_MagicCircle,                         // 虚拟摇杆
    Effect_BombLeft,
    Effect_Base,                                // 基础子弹效果
    Effect_Ice,                                 // 冰冻效果类型
    Effect_Thunder,                             // 雷击效果类型
    Effect_IceLeft,                             // 冰穿效果类型
    Effect_Hited,                               // 击打效果
    Effect_HeadShot,                            // 爆头效果 
    Effect_GotBox,                              // 捡宝箱的效果
    Effect_BossSkillCall,                       // Boss大招的提示 
    Effect_ThrowItemHit,                        // 扔雷命中效果
    Effect_Shotgun,                             // 散弹
    Effect_Shotgun2,                            // 散弹
    Effect_Restrained,                          // 束缚技能
    Effect_Dizzinesss,                          // 封锁技能
    Effect_SnipeHit,                            // 狙击武器击中后的效果
    Effect_NurseHeal,                           // 护士治疗效果
    Effect_EnemyAppear,                         // 喷雾显示敌人
    Effect_BossDie,                             // Boss死了的效果
    Effect_BossDie2,                            // Boss死了的效果
    Effect_ReleaseSkill,                        // 物理大招技能
    Effect_SlowDown,                            // 火毒技能
    Effect_NBomb,                               // 从天而降的火苗C
    Effect_Lighting,                            // 雷击效果类型
    Effect_Disappear,                           // 传送门
    Effect_HeadKill,                            // 爆头一击必杀
}

/// <summary>
/// 敌人的状态
/// </summary>
public enum ENEMY_STATE
{
    /// <summary>
    /// ENEMY_MOVE is 0, the value an enemy state holds before it is first assigned.
    /// </summary>
    ENEMY_MOVE,                                 // 敌人处于移动状态 
    ENEMY_ATTACK,                               // 敌人处于攻击状态
    ENEMY_BEATTACK,                             // 敌人被攻击状态
    ENEMY_DIE,                                  // 敌人死亡状态
    ENEMY_SKILL,                                // 敌人技能状态
    ENEMY_WAITING,                              // 等待状态
    ENEMY_GAMEOVER,                             // 游戏结束或游戏胜利状态
}

/// <summary>
/// 敌人类型
/// </summary>
public enum ENEMY_TYPE
{
    /// <summary>
    /// ENEMY_ZOMBIE_06 through ENEMY_ZOMBIE_11 keep their numbers only while the order above them
    /// stays as it is.
    /// </summary>
    ENEMY_BASE,                                 // 基类
    ENEMY_ZOMBIE_01,                            // 行尸走肉
    ENEMY_ZOMBIE_02,                            // 僵尸二
    ENEMY_ZOMBIE_03,                            // 僵尸三
    ENEMY_ZOMBIE_04,                            // 僵尸四
    ENEMY_ZOMBIE_05,                            // 僵尸五
    ENEMY_ZOMBIE_06,                            // Boss
    ENEMY_ZOMBIE_07,                            // 僵尸七
    ENEMY_ZOMBIE_08,                            // 僵尸八
    ENEMY_THROW,                                // 疾风
    ENEMY_NURSE,                                // 护士
    ENEMY_ZOMBIE_11,                            // 概率类怪A
    ENEMY_BOSS_01,                              // 持盾的Boss(盾牌的主人)
}

/// <summary>
/// 扔的道具类型
/// </summary>
public enum THROW_TYPE
{
    /// <summary>
    /// NONE is implicitly 0 and BONE is set to 1 explicitly.
    /// </summary>
    NONE,                                       // 无
    BONE = 1,                                   // 骨头
}

public enum GET_DATA_INFO_TYPE
{
    /// <summary>
    /// Every member has an explicit value, so members can be reordered without changing them; a new
    /// member needs an unused number, after 40.
    /// </summary>
    NONE = 0,
    DailyAward_Task_CompleteAnyStage = 1,
    DailyAward_Task_CompleteNormalStage = 2,
    DailyAward_Task_CompleteActivityStage = 3,
    DailyAward_Task_StrengthWeapon_FireAttribute = 4,
    DailyAward_Task_StrengthWeapon_BlueAttribute = 5,
    DailyAward_Task_StrengthWeapon_GreenAttribute = 6,
    DailyAward_Task_StrengthWeapon_3Star = 7,
    DailyAward_Task_StrengthWeapon_4Star = 8,
    DailyAward_Task_StrengthWeapon_5Star = 9,
    DailyAward_Task_FriendPointLottery = 10,
    DailyAward_Task_GemLottery = 11,
    DailyAward_Task_SellOneWeapon_Fire = 12,
    DailyAward_Task_SellOneWeapon_Blue = 13,
    DailyAward_Task_SellOneWeapon_Green = 14,
    DailyAward_Task_KillZombies = 15,
    DailyAward_Task_InvitedByOthers = 16,
    DailyAward_Task_UpgradeWeaponCounts = 17,
    DailyAward_Task_TimePatternCounts = 18,
    DailyAward_Task_DefendPatternCounts = 19,
    DailyAward_Task_KillPatternCounts = 20,
    DailyAward_Task_BossPatternCounts = 21,

    /// <summary>
    /// Achievement entries continue the numbering straight after the daily tasks, from 22.
    /// </summary>
    AchievementAward_PlayerLevel = 22,
    AchievementAward_WeaponLevel = 23,
    AchievementAward_WeaponLevel_Complete = 24,
    AchievementAward_WeaponStar = 25,
    AchievementAward_Chapter = 26,
    AchievementAward_Area = 27,

    Achieve_Stage = 28,
    Achieve_KillZombies = 29,
    Achieve_KillBosses = 30,
    Achieve_FightTimes = 31,
    Achieve_OwnWeapons = 32,
    Achieve_UpgradeWeapons = 33,

    /// <summary>
    /// Activity awards take 34 to 37.
    /// </summary>
    ActivityAward_RestoreAP = 34,               // 回复AP
    ActivityAward_SignIn = 35,                  // 签到
    ActivityAward_TotalThreeDays = 36,          // 三天奖励
    ActivityAward_LimitOpen = 37,               // 限时开放

    /// <summary>
    /// System awards take 38 to 40, the highest values so far.
    /// </summary>
    SystemAward_UpdateVersion = 38,             // 从某一个版本升级
    SystemAward_Festival = 39,                  // 节日
    SystemAward_FirstCharge = 40,               // 首冲
}

/// <summary>
/// 奖励的类型
/// </summary>
public enum REWARD_TYPE
{
    /// <summary>
    /// NONE is 0; the rest follow implicitly, so EnergyCard is 7 and inserting a member shifts it.
    /// </summary>
    NONE = 0,
    GEM,            // 宝石
    COIN,           // 金币
    FRIENDVALUE,    // 友情点
    AP,
    Weapon,         // 武器

    LimitActivityStageTime,     // 限时任务的闯关次数
    EnergyCard,     // 能量卡。攻卡，防卡
}

/// <summary>
/// 奖励的状态
/// </summary>
public enum REWARD_STATE
{
    NONE,
    WATCH,                  // 观看广告
    COMPLETE,               // 获取当前奖励
    CONTINUE,               // 获取下一个奖励
}

/// <summary>
/// 武器的颜色类别
/// </summary>
public enum WEAPON_COLOR
{
    /// <summary>
    /// NONE is 0, so the colours RED to WHITE are 1 to 4.
    /// </summary>
    NONE,
    RED,
    BLUE,
    GREEN,
    WHITE,
}

/// <summary>
/// 武器的名称
/// </summary>
public enum WEAPON_NAME
{
    /// <summary>
    /// NONE is -1, so 0 stays a real weapon, EnergyCube, and the named guns start at 1; ACR is 2
    /// and Laser is 14.
    /// </summary>
    NONE = -1,
    EnergyCube = 0,                             // 飘雪武器
    M4A1 = 1,                                   // M4A1
    ACR,                                        // ACR
    AK47,                                       // AK47
    MP5,                                        // MP5
    UMP,                                        // UMP
    MK46,                                       // MK46
    Barrett,                                    // Barrett
    RSASS,                                      // RSASS
    M870,                                       // M870
    Striker,                                    // Striker
    Magnum,                                     // Magnum
    Desert_Eagle,                               // Desert_Eagle
    Zxal,                                       // 暗黑裁决
    Laser,                                      // 激光刀
}

public enum WEAPON_TYPE
{
    /// <summary>
    /// Assault_Rifles is 1 implicitly; the remaining types have fixed numbers 2 to 7.
    /// </summary>
    NONE = 0,
    Assault_Rifles,                             // 突击步枪
    Sub_Machine_Guns = 2,                       // 冲锋枪
    Light_Machine_Guns = 3,                     // 轻机枪
    Sniper_Rifles = 4,                          // 狙击步枪
    Shotguns = 5,                               // 霰弹枪
    Handguns = 6,                               // 手枪
    Laser = 7,                                  // 科技枪
}

/// <summary>
/// 武器的技能类别
/// </summary>
public enum SkillSeries
{
    /// <summary>
    /// Starts at 1, so a default 0 matches no series.
    /// </summary>
    Damage = 1,
    Controller = 2,
    Assist = 3,
}

/// <summary>
/// 武器的技能类型
/// </summary>
public enum SkillType
{
    /// <summary>
    /// Values 0 to 8 step through three tiers of three elements: fire, ice, wind, then advanced,
    /// then ultimate; for example UltimateIce is 7.
    /// </summary>
    PrimaryFire = 0,            // 初级火系
    primaryIce,                 // 初级冰
    PrimaryWind,                // 初级风
    AdvancedFire,               // 高级火系
    AdvancedIce,                // 高级冰
    AdvancedWind,               // 高级风
    UltimateFire,               // 终极火系
    UltimateIce,                // 终极冰
    UltimateWind,               // 终极风
}

/// <summary>
/// 升级技能的类型
/// </summary>
public enum UpgradeType
{
    /// <summary>
    /// Starts at 1, so DURATION is 2 and a default 0 matches no type.
    /// </summary>
    DAMAGE = 1,             // 伤害
    DURATION,               // 持续时间
}

/// <summary>
/// 武器技能选择返回界面的类型
/// </summary>
public enum WeaponSkillBackType
{
    /// <summary>
    /// Default is set to 1 and the later members continue from it, so DetailInfo is 2 and
    /// SelectItem is 4.
    /// </summary>
    None = 0,
    Default = 1,            // 返回联用的上一级界面(代表在选择技能界面返回选择武器界面)
    DetailInfo,             // 返回详情界面
    SelectWeapon,           // 返回选择武器界面
    SelectItem,             // 返回选择道具界面
}

/// <summary>
/// 动画状态
/// </summary>
public enum MoveDirection
{
    NONE,
    RIGHT,
    LEFT,
}

/// <summary>
/// 子弹准星状态
/// </summary>
public enum FENCE_STATE
{
    /// <summary>
    /// NONE is last, so its value is 4 rather than 0; a default field reads as PERFECT, not NONE.
    /// </summary>
    PERFECT,                            // 完美
    GOOD,                               // 适中
    WEAK,                               // 低
    CRASH,                              // 移动
    NONE,                               // 未知
}

/// <summary>
/// 战斗中 UI的界面状态
/// </summary>
public enum UI_STATE
{
    /// <summary>
    /// None is first and takes 0, so an unset UI state reads as None.
    /// </summary>
    None,               // 未知状态
    Loading,            // 加载界面状态
    ServerSync,         // 网络请求数据
    Shop,               // 商店
    Battle,             // 战斗
    Result,             // 结算
    StageSelect,        // 关卡选择
    Equip,              // 装备界面
    Upgrade,            // 升级界面
    Sell,               // 卖出界面
    Package,            // 背包界面
    Skill,              // 技能界面
    Lottery,            // 扭蛋界面
    Social,             // 社交界面
    Other,               // 设置界 面
    Option              // 可选项界面
}

/// <summary>
/// 击打类型
/// </summary>
public enum HitType
{
    HighDamage,
    NormalDamage,
    LowDamage
}

/// <summary>
/// Equip界面状态
/// </summary>
public enum EquipUIState
{
    None = 0,                                   // 未知状态
    Equip,                                      // 已装备阶段
    State_Equipment,                            // 装备阶段
    State_Strength,                             // 强化阶段
    State_StrengthSelect,                       // 强化的选择界面
    State_Evolution,                            // 进化阶段
    State_Sell,                                 // 出售阶段
    State_Package,                              // 背包阶段
    State_WeaponSkill,                          // 武器技能阶段
    DetailInfo,                                 // 武器详情界面
}

/// <summary>
/// Equip界面按钮状态
/// </summary>
public enum EquipUIButton
{
    Equipment = 0,                              // 装备
    Strength,                                   // 强化
    StrengthSelect,                             // 强化界面已选择
    Evolution_Selected,                         // 进化界面已选择
    Evolution,                                  // 进化
    Sell,                                       // 出售
    Package,                                    // 背包
    Skill,                                      // 技能
    Back,                                       // 返回
    Info,                                       // 详情
    Weapon,                                     // 点击武器框
    SelectWeapon,                               // 点击选择武器
    Locked,                                     // 点击未装备的玩家武器
}

/// <summary>
/// MapUI界面状态
/// </summary>
public enum MapUIState
{
    None = 0,                                   // 未知状态
    StageSelect_Normal,                         // 普通关卡状态
    StageSelect_Event,                          // 活动关卡状态
    SubStageSelect,                             // 普通子关卡选择状态
    SubStageSelect_Event,                       // 活动子关卡选择状态
    MessageBox_RecoverAP,                       // 回复AP
    MessageBox_BuyGems,                         // 购买宝石
    Shop,                                       // Shop
    MessageBox_QuitGame,                        // 退出游戏
    MessageBox_Daily,                           // 每日签到
    MessageBox_Error,                           // 错误界面
    Tips_Loading,                               // 引导界面
    DetailInfo,                                 // 展示界面
    FriendSelect,                               // 好友武器选择界面
    Confirm_Inquire,                            // 确认界面
    Confirming,                                 // 再次确认界面
    LoadingGameScene,                           // 加载战斗场景
}

/// <summary>
/// MapUI界面按钮状态
/// </summary>
public enum MapUIButton
{
    /// <summary>
    /// Btn values follow declaration order from 0.
    /// </summary>
    NormalOrEvent = 0,
    StageNormal,
    StageEvent,
    StageSub,
    Yes,
    No,
    Confirm,
    Back,
    Friend,
    Start,
    AndroidSystem_BackKey,
    Loading,
    Info,
}

/// <summary>
/// SocialUI界面状态
/// </summary>
public enum SocialUIState
{
    None = 0,
    Root_Main,                                  // 主界面
    Root_MyFriend,                              // 好友列表界面
    Root_SearchFriend,                          // 搜索好友界面
    Root_FriendRequest,                         // 好友申请(请求)界面
    SearchInfo,                                 // 搜索信息展示界面
    WeaponInfo,                                 // 武器信息展示界面
}

/// <summary>
/// SocialUI界面按钮状态
/// </summary>
public enum SocialUIBtn
{
    Back,                                       // 返回
    FriendDelete,                               // 删除好友
    MyFriend,                                   // 我的好友
    SearchFriend,                               // 搜索好友
    SearchResult,                               // 搜索结果
    RequestFriend,                              // 请求
    InfoBtn,                                    // 信息面板
}

/// <summary>
/// WeaponInfo界面的类型
/// </summary>
public enum WayToWeaponInfo
{
    MyFriend = 0,           // 我的好友界面进入详情
    FriendRequest,          // 好友请求界面进入详情
}

/// <summary>
/// WeaponList界面的类型
/// </summary>
public enum WayToWeaponList
{
    None = 0,               // 无
    Stage_FriendSelect,     // 关卡选择 好友武器选择界面进入武器列表
    Equip_CurEquipment,     // 装备界面 当前装备选择界面进入武器列表
    Equip_Strength_Base,    // 装备界面 强化的基础武器选择进入武器列表 
    Equip_Strength_Item,    // 装备界面 强化进入道具武器选择进入武器列表 
    Equip_Evolution,        // 装备界面 进化选择进入武器列表
    Equip_Sell,             // 装备界面 出售选择武器列表
    Equip_Package,          // 装备界面 展示武器列表
    Equip_WeaponSkill_Base, // 装备界面 武器技能的基础武器选择进入武器列表
    Equip_WeaponSkill_Item, // 装备界面 武器技能的道具武器选择进入武器列表
    Gashapon,               // 扭蛋界面 展示武器列表
    Social_MyFriend,        // SocialUI界面 我的好友内部的武器展示
    Social_SearchFriend,    // SocialUI界面 搜索界面搜索的对象与自身的交叉区域展示
    Social_FriendRequset,   // SocialUI界面 好友请求发来者之间的交叉区域展示
}

/// <summary>
/// 哪里进入Package界面
/// </summary>
public enum WayToPackage
{
    None = 0,
    Click_Package,          // 主界面点击背包
    Click_Equipment,        // equip界面点击装备
    Click_Strength,        // equip界面点击强化
    Click_Evolution,        // equip界面点击进化
    Click_Sell,             // equip界面点击出售
    SocialElse,             // Social界面的点击事件
}

/// <summary>
/// 哪里进入材料的列表
/// </summary>
public enum WayToMaterialList
{
    Material_Sell,          // 出售进入到原料栏
    Material_Package,       // 背包点击进入到原料栏
    Material_Lottery,       // 扭蛋界面进入到原料栏
}

public enum StagePatterms
{
    /// <summary>
    /// Kill is 0, the value an unset pattern field holds.
    /// </summary>
    Kill,
    Times,
    Defend,
    Boss,
}

#region Internet
public enum INTERNET_CONNECTION_STATE
{
    /// <summary>
    /// CONNECTION_FAILED is 0, so a default value reads as failed rather than as none.
    /// </summary>
    CONNECTION_FAILED,
    CONNECTION_SUCCESS,
    CONNECTION_TIMEOUT,
    CONNECTION_NONE
}
public enum ItemsType
{
    WEAPON, MATERIAL
}
public enum LansquenetType
{
    Recruit, Veteran_3Star, Veteran_4Star,SpecialTroop,
    Initial = Recruit,  // 免费的新兵
}

public enum Item_Type
{
    Gold, Gem, AK
}

public enum PAY_CHANNEL
{
    /// <summary>
    /// PC_NONE is 0, the value before a channel is chosen.
    /// </summary>
    PC_NONE,
    PC_GOOGLE,
    PC_APPLE,
}
#endregion

/// <summary>
/// 关卡类型
/// </summary>
public enum STAGE_TYPE
{
    NONE = 0,
    Normal,
    Activity,
}

public enum StageType
{
    Normal
}

#region 服务器枚举 Server
/// <summary>
/// 地刺类型
/// </summary>
public enum MOVE_TYPE
{
    /// <summary>
    /// MOVE_LINE is 0, so line movement is the default.
    /// </summary>
    MOVE_LINE,          // 直线移动
    MOVE_CROSS,         // 斜线移动
    MOVE_CONFUSION,     // 不规则移动
};

/// <summary>
/// 怪物信息
/// </summary>
public enum MESSAGE_TYPE
{
    /// <summary>
    /// Values follow declaration order from 0; message handlers matching on the number need to keep
    /// this order.
    /// </summary>
    MSG_BATTLE,             // 战斗摘要
    MSG_ITEM_FIREBOMB,      // 扔出燃烧瓶
    MSG_DAMAGE,             // 玩家受到伤害
    MSG_HEAL,               // 回血
    MSG_REDUCEMANA,         // 蓝量递减
    MSG_RECOVERMANA,        // 蓝量回复
    MSG_SKILL_ICE,          // 技能冰冻
    MSG_SKILL_THUNDER,      // 技能雷击
    MSG_SKILL_FIREDOT,      // 技能灼烧
    MSG_SHOTGUN,            // 散射子弹
    MSG_SNIPE,              // 狙击武器击中后的效果
    MSG_CHANGECOLORBLACK,   // 将指定区域颜色改为黒
    MSG_CHANGECOLORORIG,    // 将指定区域颜色改为原始颜色
    MSG_BOSS_SKILL_FURY,    // Boss技能释放，暴怒
    MSG_LASER,              // 激光拖尾
    MSG_LIGHTING,          	// 闪电链条
    MSG_WITHERED,           // 经过一定时间之后，伤害上升
};

public enum RecoilType
{
    None,           // 无
    Small,          // 小
    Normal,         // 一般
    Large,          // 大
}
#endregion
