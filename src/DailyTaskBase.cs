/*
 * Today's counters of the daily tasks (GameRunningData.taskSchedule). StatisticsDialyAwardData
 * raises them as the player plays, RewardManager compares them with each task's require, and
 * ProfileManager saves them as JSON; a new day starts from a fresh DailyTaskBase (all 0).
 */

public class DailyTaskBase
{
	#region 关卡
	public int completeAnyStageTimes;           // 完成任意关卡
	public int completeNormalStageTimes;        // 完成普通关卡
	public int completeActivityStageTimes;      // 完成活动关卡
	public int timePatternCounts;               // 限时模式
	public int killPatternCounts;               // 歼灭模式
	public int defendPatternCounts;             // 固守模式
	public int bossPatternCounts;               // Boss模式
	public int killZombieCounts;                // 击杀僵尸
	#endregion

	#region 抽奖与社交
	public int friendPointLotteryTimes;
	public int gemLotteryTimes;
	public int invitedCounts;
	#endregion

	#region 武器
	public int upgradeWeaponCounts;
	public int strength_FireWeapon_Times;
	public int strength_WaterWeapon_Times;
	public int strength_WoodWeapon_Times;
	public int strength_3Star_WeaponTimes;
	public int strength_4Star_WeaponTimes;
	public int strength_5Star_WeaponTimes;
	public int sell_FireWeapon_Times;
	public int sell_WaterWeapon_Times;
	public int sell_WoodWeapon_Times;
	#endregion
}
