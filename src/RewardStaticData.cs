/*
 * Holds reward definition tables and builds new ones on request. Each ...DataInfo method returns a
 * freshly created dictionary on every call, so callers get their own instance.
 * ActivityAwardDataInfo adds one RestoreAP reward that needs 1 and grants 1 under reward key "4".
 * GetRewardInfoMap and GetSingleRewardInfo read the combined local table by type and by id.
 */
using System.Collections.Generic;
using UnityEngine;

public class RewardStaticData : MonoBehaviour
{
	private static RewardStaticData singleton;

	public Dictionary<GET_DATA_INFO_TYPE, RewardBase> DailyAwardInfoDic;

	public Dictionary<GET_DATA_INFO_TYPE, List<RewardBase>> AchievementAwardInfoDic;

	public Dictionary<GET_DATA_INFO_TYPE, List<RewardBase>> ActivityAwardInfoDic;

	public Dictionary<GET_DATA_INFO_TYPE, List<RewardBase>> SystemAwardInfoDic;

	private Dictionary<GET_DATA_INFO_TYPE, List<RewardBase>> localAllRewardInfoDic;

	private int maxRewardLevel = 40;

	private int maxChapter = 19;

	private int maxWeaponLevel = 60;

	public static RewardStaticData GetSingleton()
	{
		if (object.ReferenceEquals(RewardStaticData.singleton, null))
		{
			RewardStaticData.singleton = new RewardStaticData();
		}
		return RewardStaticData.singleton;
	}

	/// <summary>
	/// Returns the table itself, not a copy, so changes made through the result are seen here.
	/// </summary>
	public Dictionary<GET_DATA_INFO_TYPE, List<RewardBase>> GetRewardInfoMap()
	{
		return this.localAllRewardInfoDic;
	}

	/// <summary>
	/// Searches one type's list linearly by id and returns null when no id matches; a type missing
	/// from the table makes the indexer throw KeyNotFoundException.
	/// </summary>
	public RewardBase GetSingleRewardInfo(GET_DATA_INFO_TYPE _type, int _id)
	{
		foreach (RewardBase current in this.localAllRewardInfoDic[_type])
		{
			if (current.id == _id)
			{
				return current;
			}
		}
		return null;
	}

	public Dictionary<GET_DATA_INFO_TYPE, RewardBase> DailyAwardDataInfo()
	{
		Dictionary<GET_DATA_INFO_TYPE, RewardBase> dictionary = new Dictionary<GET_DATA_INFO_TYPE, RewardBase>();
		return dictionary;
	}

	public Dictionary<GET_DATA_INFO_TYPE, List<RewardBase>> AchievementAwardDataInfo()
	{
		Dictionary<GET_DATA_INFO_TYPE, List<RewardBase>> dictionary = new Dictionary<GET_DATA_INFO_TYPE, List<RewardBase>>();
		return dictionary;
	}

	public Dictionary<GET_DATA_INFO_TYPE, List<RewardBase>> ActivityAwardDataInfo()
	{
		Dictionary<GET_DATA_INFO_TYPE, List<RewardBase>> dictionary = new Dictionary<GET_DATA_INFO_TYPE, List<RewardBase>>();
		// rewardMap is filled through a nested collection initializer, which calls Add on the
		// dictionary RewardBase already holds, so RewardBase must create that dictionary itself.
		List<RewardBase> value = new List<RewardBase>
		{
			new RewardBase
			{
				id = 3101,
				require = 1f,
				weight = 40,
				rewardMap =
				{
					{
						"4",
						1
					}
				},
				getRewardType = GET_DATA_INFO_TYPE.ActivityAward_RestoreAP,
				rewardName = GlobalText.Activity_RestoreAP_Name,
				rewardContent = string.Empty,
				taskDescript = GlobalText.Activity_RestoreAP_Content,
				rewardType = REWARD_TYPE.AP,
				bigAwardType = AwardInfoType.Activity
			}
		};
		dictionary.Add(GET_DATA_INFO_TYPE.ActivityAward_RestoreAP, value);
		return dictionary;
	}

	public Dictionary<GET_DATA_INFO_TYPE, RewardBase> SystemAwardDataInfo()
	{
		Dictionary<GET_DATA_INFO_TYPE, RewardBase> dictionary = new Dictionary<GET_DATA_INFO_TYPE, RewardBase>();
		return dictionary;
	}
}
