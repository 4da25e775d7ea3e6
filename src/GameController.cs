/*
 * Enums for cost, clear mode, characters, drops, bullets, bosses, boss states and tutorial steps,
 * with no logic. Several carry explicit values that callers compare as numbers.
 */
using UnityEngine;

/// <summary>
/// define
/// </summary>
public enum COSTTYPE
{
    NONE = 0,
    COINS = 1,
    GEMS = 2,
    RMB = 3,
}

public enum CLEAR_MODE
{
    Slaugther = 0,
    TimeLimit = 1,
    Defence = 2,
    BossMode = 3,
}

public enum CHARACTER
{
    /// <summary>
    /// Values are not in declaration order, since Simon is 1 and Protagonist2 is 2.
    /// WeaponSkillFactory.Awake tests for values below Loraine (4), so the order of values matters.
    /// </summary>
    Protagonist = 0,//boy
    Protagonist2 = 2,
    Simon = 1,
    Uncle = 3,
    Loraine = 4,//girl
    Y = 5,
}

public enum DROP_TYPE
{
    NONE = 0,
    Weapon = 1,
    Coin = 2,
    FriendValue = 3,
    Gem = 4,
    Material = 5
}

public enum BULLET_TYPE
{
    Normal_1 = 0,
    Normal_2 = 1,
    Normal_3 = 2,

    Snipe_1 = 3,
    Snipe_2 = 4,
    Snipe_3 = 5,
    Pistol_1 = 6,
    Pistol_2 = 7,
    Pistol_3 = 8,
    Glod = 9
}

public enum DROP_ITEM
{
    GOLD = 0,
}

public enum BOSS_TYPE
{
    NONE = 0,
    Uncle = 1,
    Bird = 2,
    UncleBrother = 3,
    FatSon = 4,
    FatFather = 5,
    ShieldCommander = 6,
    HeadBNurse = 7,
    NewBird= 8,
}

public enum BOSS_STATE
{
    WAITTING = 0,
    MOVE = 1,
    ATTACK = 2,
    SKILL = 3,
    BEATTACK = 4,
    BESKILLATTACK = 5,
    DIE = 6,
    ACTION = 7,
}

public enum DetailTutorial
{
	/// <summary>
	/// Implicit values 0 to 14 follow declaration order, so inserting a step in the middle
	/// renumbers every later step.
	/// </summary>
	Tutorial_Start_0_Chapter,//开始章节 0 章节
	Tutorial_ChangeName,//改名
	Tutorial_Attack,//攻击
	Tutorial_AngryValue,//怒气值
	Tutorial_Skill,//技能
	Tutorial_DropBox,//掉宝箱
	Tutorial_FriendValue_Gashapon,//友情值扭蛋
	Tutorial_EquipWeapon,//装备武器
	Tutorial_AttributeRestraint,//属性克制
	Tutorial_ChangeGun,//第一次武器切换
	Tutorial_FriendAssistance,//好友助战
	Tutorial_UpgradeLevel,//战力等级提升
	Tutorial_Strengthening,//突破
	Tutorial_Stage4,//第四章节教学
	Tutorial_Gems_Gashapon,//宝石扭蛋
}
