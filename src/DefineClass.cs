/*
 * Shared enums and delegate types for the shop, award, dialog, social, drop, bullet and
 * damage-digit code; there is no logic here, only names and their integer values. Several enums
 * pin explicit values that are neither zero-based nor sequential, so any code that stores, casts
 * or compares these as integers depends on those exact numbers.
 */
using UnityEngine;

/// <summary>
/// 货币类型
/// </summary>
public enum CostType
{
    /// <summary>
    /// Coins is 0 here while COSTTYPE.COINS is 1 and COSTTYPE.GEMS is 2, so casting one enum to the
    /// other shifts the value instead of mapping it.
    /// </summary>
    Coins = 0,  //货币币
    Gems = 1,   //宝石币
}

public delegate void BackEvent();

/// <summary>
/// 返回方式类型
/// </summary>
public enum BackWayType
{
    None = 0,
    /// <summary>
    /// 返回背包
    /// </summary>
    Package = 1,
    /// <summary>
    /// 返回详情
    /// </summary>
    DetailInfo = 2,
    /// <summary>
    /// 返回大地图
    /// </summary>
    BackToMain = 3,
}
/// <summary>
/// 返回背包类型商店
/// </summary>
public enum BackType_Shop
{
    None = 0,
    /// <summary>
    /// 武器
    /// </summary>
    Weapon = 1,
    /// <summary>
    /// 礼物
    /// </summary>
    Gift = 2,
    /// <summary>
    /// 宝石
    /// </summary>
    Gems = 3,
    /// <summary>
    /// DetailInfo
    /// </summary>
    DetailInfo = 4,
}
/// <summary>
/// None is 1, so a default-initialized field of this type holds 0, which matches no named member.
/// </summary>
public enum AwardInfoType
{
    /// <summary>
    /// 没有信息
    /// </summary>
    None = 1,
    /// <summary>
    /// 每日签到信息
    /// </summary>
    Daily = 2,
    /// <summary>
    /// 成就信息
    /// </summary>
    Achievement = 3,
    /// <summary>
    /// 活动信息
    /// </summary>
    Activity = 4,
    /// <summary>
    /// 系统信息
    /// </summary>
    System = 5,
        
}
//购买成功回调
public delegate void BuySuccessCallBack();
//购买失败回调
public delegate void BuyFailedCallBack();

public enum AspectType { AT_SCALE, AT_MOVE_TOP, AT_MOVE_BOTTOM, AT_NONE };


//Dialog type

public enum DialogTriggerEvent_Type
{
    None = 0,
    ZeroMenu_StageBeginning = 100,
    ZeroMenu_StageBtn = 101,
    ZeroMen_StageInfo = 102,
    ZeroBattle_Zombie = 300,
}

public enum DialogBG_Type
{
    BG_None = 0,
}

public enum DialogMapBG_Type
{
    /// <summary>
    /// Map_None is -1, so the default value 0 of a field of this type is Map_City, not Map_None.
    /// </summary>
    Map_None = -1,
    Map_City = 0,
    Map_Chemical = 1,
    Map_Forest = 2,
    Map_Gate = 3,
    Map_Mask = 4,
}

public enum DialogNPCPlace_Type
{
    Place_None = 0,
    Place_Left = 1,
    Place_Middle = 2,
    Place_Right = 3,
}

public enum DialogNPCState_Type
{
    State_None = 0,
    State_Shake = 1,
}

public enum DialogNPCExpression_Type
{
    /// <summary>
    /// None is -1 here as well, so a default field reads as Normal.
    /// </summary>
    None = -1,
    Normal = 0,
    Angry = 1,
    Sad = 2
}

public enum DialogLovelyFace
{
    Face_None = 0,
    Face_Laugh = 1,
    Face_Cry = 2,
}

public enum DialogLovelyState_Type
{
    State_None = 0,
    State_Show = 1,
}

public enum DialogContentShow_Type
{
    ContentShoe_All = 0,
    ContentShow_Single = 1,
}

public enum DialogSelfDisplyPlace_Type
{
    Place_None = 0,
    Place_Top = 1,
    Place_Middle = 2,
    Place_Bottom = 3,
}

public enum DialogSelfStructure_Type
{
    Stru_One = 0,
    Stru_Two = 1,
    Stru_Three = 2
}

public enum DialogSelfAnim_Type
{
    Anim_None = 0,
    Anim_Top_To = 1,
    Anim_Bottom_To = 2,
    Anim_Left_To = 3,
    Anim_Right_To = 4,
    Anim_To_Top = 5,
    Anim_To_Bottom = 6,
    Anim_To_Left = 7,
    Anim_To_Right = 8
}

public delegate void DialogRefuseCallback();
public delegate void DialogConfirmCallback();
public delegate void DialogMiddleCallBack();

public enum DataSort
{
    Social_MyFriend = 0,
    Social_FriendRequest = 1,
    Stage_FriendSelect = 2,
    Package = 3
}

public delegate void DropCallBack();
public delegate void DelayCallBack();
public delegate void AfterLevelUpAnim();

public enum Area
{
	/// <summary>
	/// No explicit values: Area1 to Area4 are 0 to 3 in declaration order, so inserting a member
	/// shifts every later value.
	/// </summary>
	Area1,
	Area2,
	Area3,
	Area4,
}

/// <summary>
/// Callbacks of this type receive a world position as their only argument.
/// </summary>
public delegate void BulletCallBack(Vector3 position);


public enum DIGIT_TYPE
{
	NORMAL = 0,
	CRITICAL = 1,
}

public enum DigitAnimType
{
	NORMAL = 0,
	LARGEN = 1,
	SMALL = 2
}
