/*
 * The player's own record: currencies, level and experience, progress through chapters, stages and
 * the tutorial, equipped skills and character, gift and purchase flags, login counters and the time
 * stamps the daily features compare with. GameRunningData.userInfo holds the current one;
 * AnalyseData fills it from the server or, for a new local player, from NativeInitData, and
 * ProfileManager saves and loads it as one JSON record. Time stamps are strings: lastLoginTime as
 * the server sends it ("0000-00-00 00:00:00" when never logged in), gameruningtime as "yyyyMMdd",
 * the slot times as DateTime.ToString().
 */
using System;

public class UserInfo
{
	#region 账号
	public string userId;
	public string userName;
	public string version;
	#endregion

	#region 货币与等级
	public int gem;
	public int gold;
	public int friendPoint;
	public int level;
	public int exp;
	public int fatigue;                     // AP
	#endregion

	#region 进度
	public int tutorialProgress;
	public int stageProgress;
	public int chapterProgress;
	public int activityProgress;
	public int leaveoutStage;
	public int leaveoutChapter;
	public int isPassGame;
	public int Days;
	public int Rinne;                       // 轮回次数
	#endregion

	#region 技能与角色
	public int fireSkill;
	public int iceSkill;
	public int windSkill;
	public int character;                   // CHARACTER, 也是 package.characters 的键
	#endregion

	#region 道具
	public int NBombNum;
	public int DoubleReward;
	public int UniqueOne_Times;
	public int ProbabilityUp_CurPhase;
	public int bagEnlageTimes;
	public int friendEnlageTimes;
	#endregion

	#region 购买与礼包标志 (0/1)
	public int isGemBought;
	public int isBuyRemoveAds;
	public int isSingleBuyReAds;
	public int isBugNewGift;
	public int isGetFirstGift;
	public int isGetSecondGift;
	public int isGetThirdGift;
	#endregion

	#region 登录与时间
	public int persistenceLoginDays;
	public int totalLoginDays;
	public int monthLoginDays;
	public int helpFriendTime;
	public int helpStangerTime;
	public string lastLoginTime;
	public string lastServerTime;
	public string gameruningtime;
	public string lastSlot1Time;
	public string lastSlot2Time;
	public string lastSlot3Time;
	#endregion

	/// <summary>
	/// Level 1 with nothing else; strings are empty, and the slot times lie in the past (the
	/// earliest DateTime) so that every slot machine starts free.
	/// </summary>
	public UserInfo()
	{
		userId = string.Empty;
		userName = string.Empty;
		version = string.Empty;
		level = 1;

		lastLoginTime = string.Empty;
		lastServerTime = string.Empty;
		gameruningtime = string.Empty;

		string longAgo = new DateTime().ToString();
		lastSlot1Time = longAgo;
		lastSlot2Time = longAgo;
		lastSlot3Time = longAgo;
	}
}
