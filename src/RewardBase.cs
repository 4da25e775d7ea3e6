/*
 * One reward entry of the reward panels: a daily task, an achievement tier, an activity or a system
 * gift. RewardAnalyseDataSource builds them from the award lists (AwardsStruct) or the server's
 * rows; RewardManager compares require with the player's progress, and RewardController pays out
 * rewardMap when the entry is claimed. rewardMap keys: "1" AP, "2" coins, "3" friend points,
 * "4" gems, "5" first-charge stage times, "00…" energy cards, other ids weapons; values are counts.
 */
using System.Collections.Generic;

public class RewardBase
{
	#region 标识
	public int id;
	public int weight;                          // 排序权重
	public GET_DATA_INFO_TYPE getRewardType;    // 任务类别
	public AwardInfoType bigAwardType;          // 日常/成就/活动/系统
	#endregion

	#region 条件与奖励
	/// <summary>
	/// 完成条件 (次数、关卡数、分钟数…)
	/// </summary>
	public float require;

	/// <summary>
	/// 奖励内容 key → 数量; created here, so an object initializer can fill it
	/// </summary>
	public Dictionary<string, int> rewardMap;

	/// <summary>
	/// 显示用的奖励类别 (the last currency in rewardMap)
	/// </summary>
	public REWARD_TYPE rewardType;
	#endregion

	#region 文本
	public string rewardName;
	public string rewardContent;
	public string taskDescript;
	public string msgTitle;                     // 消息奖励
	public string msgContent;
	#endregion

	public RewardBase()
	{
		rewardMap = new Dictionary<string, int>();
		rewardName = string.Empty;
		rewardContent = string.Empty;
		taskDescript = string.Empty;
		msgTitle = string.Empty;
		msgContent = string.Empty;
	}
}
