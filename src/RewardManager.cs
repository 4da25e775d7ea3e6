/*
 * Sorts rewards into four tables, daily, achievement, activity and system, each keyed by
 * REWARD_STATE. It does so by comparing the reward definitions held in GameRunningData.m_pIns
 * against the player's counters and claim records stored there. Each Refresh method clears its own
 * table and rebuilds it: a Comparer method turns the definitions into RewardSchedule entries, and
 * GetAchievementStateData (or an inline equivalent for the daily table) appends each entry to the
 * list for its state. The Get...ComCounts methods then report the size of a table's COMPLETE list.
 * Awake must run first, since it creates the four tables and publishes the instance through the
 * static singleton.
 */
using System.Collections.Generic;
using UnityEngine;

public class RewardManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake to the most recently awakened instance; StatisticsDialyAwardData checks it for
	/// null before asking for a refresh.
	/// </summary>
	public static RewardManager singleton = null;

	public GameObject Panel_DailyAward;

	public GameObject button_Daily;

	public GameObject button_Achievement;

	/// <summary>
	/// Daily schedules grouped by state; RefreshDailyAwardSchedule rebuilds it from scratch, so
	/// entries never carry over between refreshes.
	/// </summary>
	public Dictionary<REWARD_STATE, List<RewardSchedule>> dailyAwardScheduleState;

	/// <summary>
	/// System schedules; every SystemAward_UpdateVersion reward is filed under COMPLETE.
	/// </summary>
	public Dictionary<REWARD_STATE, List<RewardSchedule>> systemAwardScheduleState;

	/// <summary>
	/// Achievement schedules; a tiered type adds one COMPLETE-or-NONE entry and one
	/// CONTINUE-or-NONE entry per refresh, so the NONE list also collects placeholders.
	/// </summary>
	public Dictionary<REWARD_STATE, List<RewardSchedule>> achievementAwardScheduleState;

	/// <summary>
	/// Activity schedules, filled per activity type by RefreshActivityAwardSchedule.
	/// </summary>
	public Dictionary<REWARD_STATE, List<RewardSchedule>> activityAwardScheduleState;

	/// <summary>
	/// Scratch result shared by the four count getters; each getter resets it to 0 before writing,
	/// so it holds only the value of the last getter called.
	/// </summary>
	private int totalCompletedAwards;

	private bool isFirstToMenu;

	public GameObject temp;

	/// <summary>
	/// The Refresh methods call Clear on these tables, so they would throw NullReferenceException
	/// if Awake had not created them first.
	/// </summary>
	private void Awake()
	{
		RewardManager.singleton = this;
		this.dailyAwardScheduleState = new Dictionary<REWARD_STATE, List<RewardSchedule>>();
		this.achievementAwardScheduleState = new Dictionary<REWARD_STATE, List<RewardSchedule>>();
		this.activityAwardScheduleState = new Dictionary<REWARD_STATE, List<RewardSchedule>>();
		this.systemAwardScheduleState = new Dictionary<REWARD_STATE, List<RewardSchedule>>();
		this.isFirstToMenu = true;
	}

	public void RealRefreshAwardInfo()
	{
		this.InitCurAwardState();
	}

	public void RealUpdateAwardInfo()
	{
		RewardAnalyseDataSource.GetSingleton().AnalyseStaticAwardInfo();
	}

	public void InitCurAwardState()
	{
	}

	/// <summary>
	/// Counts only daily COMPLETE entries; the achievement, activity and system counts are not
	/// added in.
	/// </summary>
	public int GetTotalAwardCounts()
	{
		return this.GetDailyAwardComCounts();
	}

	/// <summary>
	/// Rebuilds the daily table before counting, so the result follows the current counters; for
	/// example, three daily tasks that are met but not yet claimed give 3.
	/// </summary>
	public int GetDailyAwardComCounts()
	{
		this.RefreshDailyAwardSchedule();
		this.totalCompletedAwards = 0;
		// A table without a COMPLETE list, such as when no task is met, gives 0 instead of
		// throwing.
		if (this.dailyAwardScheduleState.ContainsKey(REWARD_STATE.COMPLETE))
		{
			this.totalCompletedAwards = this.dailyAwardScheduleState[REWARD_STATE.COMPLETE].Count;
		}
		return this.totalCompletedAwards;
	}

	/// <summary>
	/// Unlike the daily getter, this one does not refresh, so it reports the table as of the last
	/// RefreshAchievementAwardSchedule call; the activity and system getters below behave the same
	/// way.
	/// </summary>
	public int GetAchievementAwardComCounts()
	{
		this.totalCompletedAwards = 0;
		if (this.achievementAwardScheduleState.ContainsKey(REWARD_STATE.COMPLETE))
		{
			this.totalCompletedAwards = this.achievementAwardScheduleState[REWARD_STATE.COMPLETE].Count;
		}
		return this.totalCompletedAwards;
	}

	public int GetActivityAwardComCounts()
	{
		this.totalCompletedAwards = 0;
		if (this.activityAwardScheduleState.ContainsKey(REWARD_STATE.COMPLETE))
		{
			this.totalCompletedAwards = this.activityAwardScheduleState[REWARD_STATE.COMPLETE].Count;
		}
		return this.totalCompletedAwards;
	}

	public int GetSystemAwardComCounts()
	{
		this.totalCompletedAwards = 0;
		if (this.systemAwardScheduleState.ContainsKey(REWARD_STATE.COMPLETE))
		{
			this.totalCompletedAwards = this.systemAwardScheduleState[REWARD_STATE.COMPLETE].Count;
		}
		return this.totalCompletedAwards;
	}

	/// <summary>
	/// Makes one RewardSchedule per daily definition and files it under the state that
	/// ComparerAwardProgress gives it; an empty definition table leaves the state table empty, so
	/// the count is 0.
	/// </summary>
	public void RefreshDailyAwardSchedule()
	{
		this.dailyAwardScheduleState.Clear();
		Dictionary<GET_DATA_INFO_TYPE, RewardBase> dailyAwardInfoDic = GameRunningData.m_pIns.DailyAwardInfoDic;
		foreach (KeyValuePair<GET_DATA_INFO_TYPE, RewardBase> current in dailyAwardInfoDic)
		{
			RewardSchedule rewardSchedule = new RewardSchedule();
			this.ComparerAwardProgress(current.Value, rewardSchedule);
			// The first entry of a state creates its list; later entries with the same state are
			// appended to it.
			if (this.dailyAwardScheduleState.ContainsKey(rewardSchedule.rewardState))
			{
				this.dailyAwardScheduleState[rewardSchedule.rewardState].Add(rewardSchedule);
			}
			else
			{
				this.dailyAwardScheduleState.Add(rewardSchedule.rewardState, new List<RewardSchedule>
				{
					rewardSchedule
				});
			}
		}
	}

	/// <summary>
	/// Claimed tasks are recorded by their id, as a string, in TaskAwardGetInfoDic; such a task
	/// becomes NONE whatever its progress. Otherwise the reward type picks which daily counter is
	/// compared, and a type without a case leaves the schedule as constructed.
	/// </summary>
	private void ComparerAwardProgress(RewardBase _reward, RewardSchedule _schedule)
	{
		DailyTaskBase taskSchedule = GameRunningData.m_pIns.taskSchedule;
		if (GameRunningData.m_pIns.TaskAwardGetInfoDic.ContainsKey(_reward.id.ToString()))
		{
			_schedule.rewardState = REWARD_STATE.NONE;
		}
		else
		{
			switch (_reward.getRewardType)
			{
			case GET_DATA_INFO_TYPE.DailyAward_Task_CompleteActivityStage:
				this.BackDailyAwardInfo(taskSchedule.completeActivityStageTimes, _reward, _schedule);
				break;
			case GET_DATA_INFO_TYPE.DailyAward_Task_CompleteAnyStage:
				this.BackDailyAwardInfo(taskSchedule.completeAnyStageTimes, _reward, _schedule);
				break;
			case GET_DATA_INFO_TYPE.DailyAward_Task_CompleteNormalStage:
				this.BackDailyAwardInfo(taskSchedule.completeNormalStageTimes, _reward, _schedule);
				break;
			case GET_DATA_INFO_TYPE.DailyAward_Task_FriendPointLottery:
				this.BackDailyAwardInfo(taskSchedule.friendPointLotteryTimes, _reward, _schedule);
				break;
			case GET_DATA_INFO_TYPE.DailyAward_Task_GemLottery:
				this.BackDailyAwardInfo(taskSchedule.gemLotteryTimes, _reward, _schedule);
				break;
			case GET_DATA_INFO_TYPE.DailyAward_Task_InvitedByOthers:
				this.BackDailyAwardInfo(taskSchedule.invitedCounts, _reward, _schedule);
				break;
			case GET_DATA_INFO_TYPE.DailyAward_Task_KillZombies:
				this.BackDailyAwardInfo(taskSchedule.killZombieCounts, _reward, _schedule);
				break;
			case GET_DATA_INFO_TYPE.DailyAward_Task_StrengthWeapon_FireAttribute:
				this.BackDailyAwardInfo(taskSchedule.strength_FireWeapon_Times, _reward, _schedule);
				break;
			case GET_DATA_INFO_TYPE.DailyAward_Task_StrengthWeapon_BlueAttribute:
				this.BackDailyAwardInfo(taskSchedule.strength_WaterWeapon_Times, _reward, _schedule);
				break;
			case GET_DATA_INFO_TYPE.DailyAward_Task_StrengthWeapon_GreenAttribute:
				this.BackDailyAwardInfo(taskSchedule.strength_WoodWeapon_Times, _reward, _schedule);
				break;
			case GET_DATA_INFO_TYPE.DailyAward_Task_StrengthWeapon_3Star:
				this.BackDailyAwardInfo(taskSchedule.strength_3Star_WeaponTimes, _reward, _schedule);
				break;
			case GET_DATA_INFO_TYPE.DailyAward_Task_StrengthWeapon_4Star:
				this.BackDailyAwardInfo(taskSchedule.strength_4Star_WeaponTimes, _reward, _schedule);
				break;
			case GET_DATA_INFO_TYPE.DailyAward_Task_StrengthWeapon_5Star:
				this.BackDailyAwardInfo(taskSchedule.strength_5Star_WeaponTimes, _reward, _schedule);
				break;
			case GET_DATA_INFO_TYPE.DailyAward_Task_SellOneWeapon_Fire:
				this.BackDailyAwardInfo(taskSchedule.sell_FireWeapon_Times, _reward, _schedule);
				break;
			case GET_DATA_INFO_TYPE.DailyAward_Task_SellOneWeapon_Blue:
				this.BackDailyAwardInfo(taskSchedule.sell_WaterWeapon_Times, _reward, _schedule);
				break;
			case GET_DATA_INFO_TYPE.DailyAward_Task_SellOneWeapon_Green:
				this.BackDailyAwardInfo(taskSchedule.sell_WoodWeapon_Times, _reward, _schedule);
				break;
			case GET_DATA_INFO_TYPE.DailyAward_Task_TimePatternCounts:
				this.BackDailyAwardInfo(taskSchedule.timePatternCounts, _reward, _schedule);
				break;
			case GET_DATA_INFO_TYPE.DailyAward_Task_KillPatternCounts:
				this.BackDailyAwardInfo(taskSchedule.killPatternCounts, _reward, _schedule);
				break;
			case GET_DATA_INFO_TYPE.DailyAward_Task_DefendPatternCounts:
				this.BackDailyAwardInfo(taskSchedule.defendPatternCounts, _reward, _schedule);
				break;
			case GET_DATA_INFO_TYPE.DailyAward_Task_BossPatternCounts:
				this.BackDailyAwardInfo(taskSchedule.bossPatternCounts, _reward, _schedule);
				break;
			case GET_DATA_INFO_TYPE.DailyAward_Task_UpgradeWeaponCounts:
				this.BackDailyAwardInfo(taskSchedule.upgradeWeaponCounts, _reward, _schedule);
				break;
			}
		}
	}

	/// <summary>
	/// A counter equal to the requirement already counts as met: with require 3, a counter of 3
	/// gives COMPLETE, while 2 gives CONTINUE with curSchedule 2 and needSchedule 3. The comparison
	/// uses the float require, and only needSchedule truncates it to an int.
	/// </summary>
	private void BackDailyAwardInfo(int _curSchedule, RewardBase _reward, RewardSchedule rewardSchedule)
	{
		if (_curSchedule >= _reward.require)
		{
			rewardSchedule.rewardState = REWARD_STATE.COMPLETE;
			rewardSchedule.reward = _reward;
		}
		else
		{
			rewardSchedule.rewardState = REWARD_STATE.CONTINUE;
			rewardSchedule.curSchedule = _curSchedule;
			rewardSchedule.needSchedule = (int)_reward.require;
			rewardSchedule.reward = _reward;
		}
	}

	/// <summary>
	/// WeaponStar goes through the list overload, and each entry is filed by its own state. Every
	/// other type goes through GetAwardState's pair of schedules, so it adds two entries, and
	/// either of them may be a NONE placeholder.
	/// </summary>
	public void RefreshAchievementAwardSchedule()
	{
		this.achievementAwardScheduleState.Clear();
		Dictionary<GET_DATA_INFO_TYPE, List<RewardBase>> achievementAwardInfoDic = GameRunningData.m_pIns.AchievementAwardInfoDic;
		foreach (KeyValuePair<GET_DATA_INFO_TYPE, List<RewardBase>> current in achievementAwardInfoDic)
		{
			if (current.Key == GET_DATA_INFO_TYPE.AchievementAward_WeaponStar)
			{
				List<RewardSchedule> _schedule = new List<RewardSchedule>();
				this.ComparerAchievementProgress(current.Key, current.Value, _schedule);
				this.GetAchievementStateData(this.achievementAwardScheduleState, _schedule);
			}
			else
			{
				RewardSchedule schedule_Com = new RewardSchedule();
				RewardSchedule schedule_Ing = new RewardSchedule();
				this.ComparerAchievementProgress(current.Key, current.Value, schedule_Com, schedule_Ing);
				this.GetAchievementStateData(this.achievementAwardScheduleState, schedule_Com);
				this.GetAchievementStateData(this.achievementAwardScheduleState, schedule_Ing);
			}
		}
	}

	/// <summary>
	/// Appends to the list for the schedule's state, creating that list on first use; the
	/// achievement, activity and system tables all use it.
	/// </summary>
	private void GetAchievementStateData(Dictionary<REWARD_STATE, List<RewardSchedule>> _state, RewardSchedule _schedule)
	{
		if (_state.ContainsKey(_schedule.rewardState))
		{
			_state[_schedule.rewardState].Add(_schedule);
		}
		else
		{
			_state.Add(_schedule.rewardState, new List<RewardSchedule>
			{
				_schedule
			});
		}
	}

	/// <summary>
	/// List form of the overload above: each entry is filed by its own state, in list order.
	/// </summary>
	private void GetAchievementStateData(Dictionary<REWARD_STATE, List<RewardSchedule>> _state, List<RewardSchedule> _schedule)
	{
		foreach (RewardSchedule current in _schedule)
		{
			if (_state.ContainsKey(current.rewardState))
			{
				_state[current.rewardState].Add(current);
			}
			else
			{
				_state.Add(current.rewardState, new List<RewardSchedule>
				{
					current
				});
			}
		}
	}

	/// <summary>
	/// Picks the lifetime counter that matches the achievement type. FightTimes is a float and is
	/// floored first, so 12.7 compares as 12. A type without a case leaves both schedules as
	/// constructed.
	/// </summary>
	private void ComparerAchievementProgress(GET_DATA_INFO_TYPE _type, List<RewardBase> _reward, RewardSchedule _schedule_Com, RewardSchedule _schedule_Ing)
	{
		StatisticsAchieveProgress achieveProgress = GameRunningData.m_pIns.achieveProgress;
		switch (_type)
		{
		case GET_DATA_INFO_TYPE.Achieve_UpgradeWeapons:
			this.GetAwardState(achieveProgress.UpgradeWeapon, _reward, _schedule_Com, _schedule_Ing);
			break;
		case GET_DATA_INFO_TYPE.Achieve_Stage:
			this.GetAwardState(achieveProgress.CompleteStages, _reward, _schedule_Com, _schedule_Ing);
			break;
		case GET_DATA_INFO_TYPE.Achieve_FightTimes:
			this.GetAwardState((int)Mathf.Floor(achieveProgress.FightTimes), _reward, _schedule_Com, _schedule_Ing);
			break;
		case GET_DATA_INFO_TYPE.Achieve_OwnWeapons:
			this.GetAwardState(achieveProgress.OwnWeapons, _reward, _schedule_Com, _schedule_Ing);
			break;
		case GET_DATA_INFO_TYPE.Achieve_KillZombies:
			this.GetAwardState(achieveProgress.KillZombies, _reward, _schedule_Com, _schedule_Ing);
			break;
		case GET_DATA_INFO_TYPE.Achieve_KillBosses:
			this.GetAwardState(achieveProgress.KillBosses, _reward, _schedule_Com, _schedule_Ing);
			break;
		}
	}

	private void ComparerAchievementProgress(GET_DATA_INFO_TYPE _type, List<RewardBase> _reward, List<RewardSchedule> _schedule)
	{
	}

	/// <summary>
	/// Finds, among reward tiers not yet claimed, one tier the player has reached (reachedId, at
	/// reachedIndex) and one tier still ahead (goalId, at goalIndex). An id of 0 means none was
	/// found, so reward ids are assumed nonzero.
	/// </summary>
	private void GetAwardState(int _compareValue, List<RewardBase> _reward, RewardSchedule _schedule_Com, RewardSchedule _schedule_Ing)
	{
		int reachedId = 0;
		int goalId = 0;
		int reachedIndex = 0;
		int goalIndex = 0;
		// A tier is treated as claimed when the stored value for its reward type is at least the
		// tier's require; a tier whose type has no stored value is unclaimed.
		Dictionary<GET_DATA_INFO_TYPE, int> awardGetInfoDic = GameRunningData.m_pIns.AwardGetInfoDic;
		for (int i = 0; i < _reward.Count; i++)
		{
			if (!awardGetInfoDic.ContainsKey(_reward[i].getRewardType) || awardGetInfoDic[_reward[i].getRewardType] < _reward[i].require)
			{
				// The first unclaimed tier is still out of reach, so it becomes the goal and
				// nothing is reached. For example, with require 10/50/100, nothing claimed and a
				// value of 5, the goal is index 0 and the result is CONTINUE 5/10.
				if (reachedId == 0 && _compareValue < _reward[i].require)
				{
					reachedId = 0;
					goalId = _reward[i].id;
					goalIndex = i;
					break;
				}
				// The value already passes the last tier, so the current (lowest unclaimed) tier
				// is reported reached and no goal remains. For example, a value of 120 against
				// 10/50/100 gives COMPLETE for the first tier and NONE for progress.
				if (_compareValue >= _reward[_reward.Count - 1].require)
				{
					goalId = 0;
					reachedId = _reward[i].id;
					reachedIndex = i;
					break;
				}
				// The first unclaimed tier is reached but the last is not, so this tier starts as
				// reached and the last tier as the goal; later iterations narrow the goal.
				if (reachedId == 0 && goalId == 0)
				{
					reachedId = _reward[i].id;
					reachedIndex = i;
					goalId = _reward[_reward.Count - 1].id;
					goalIndex = _reward.Count - 1;
				}
				// Moves reached to the next tier only when that tier has a lower id and its
				// require is met. Otherwise it pulls the goal down to this tier when its id is
				// lower and its require is unmet. Tracing ids 101-103 with require 10/50/100,
				// nothing claimed and a value of 30: index 0 sets reached 101 and goal 103, and
				// index 1 lowers the goal to 102, giving COMPLETE 101 and CONTINUE 30/50.
				if (i + 1 <= _reward.Count - 1 && reachedId > _reward[i + 1].id && _compareValue >= _reward[i + 1].require)
				{
					reachedId = _reward[i + 1].id;
					reachedIndex = i + 1;
				}
				else if (goalId > _reward[i].id && _compareValue < _reward[i].require)
				{
					goalId = _reward[i].id;
					goalIndex = i;
				}
			}
		}
		// An empty list, or a list with every tier claimed, leaves both ids at 0, so both
		// schedules become NONE placeholders.
		if (reachedId == 0)
		{
			_schedule_Com.rewardState = REWARD_STATE.NONE;
		}
		else
		{
			_schedule_Com.rewardState = REWARD_STATE.COMPLETE;
			_schedule_Com.reward = _reward[reachedIndex];
		}
		if (goalId == 0)
		{
			_schedule_Ing.rewardState = REWARD_STATE.NONE;
		}
		else
		{
			_schedule_Ing.rewardState = REWARD_STATE.CONTINUE;
			// This is the raw counter, not the progress made since the last claimed tier.
			_schedule_Ing.curSchedule = _compareValue;
			_schedule_Ing.needSchedule = (int)_reward[goalIndex].require;
			_schedule_Ing.reward = _reward[goalIndex];
		}
	}

	private void GetAwardState_WeaponStar(int _compareValue, List<RewardBase> _reward, List<RewardSchedule> rewardSchedule)
	{
		Dictionary<GET_DATA_INFO_TYPE, int> awardGetInfoDic = GameRunningData.m_pIns.AwardGetInfoDic;
		bool allClaimed = true;
		foreach (RewardBase current in _reward)
		{
			if (!awardGetInfoDic.ContainsKey(current.getRewardType) || awardGetInfoDic[current.getRewardType] < current.require)
			{
				allClaimed = false;
				if (_compareValue >= current.id)
				{
					RewardSchedule schedule = new RewardSchedule();
					schedule.rewardState = REWARD_STATE.COMPLETE;
					schedule.reward = current;
					rewardSchedule.Add(schedule);
				}
				else
				{
					RewardSchedule schedule = new RewardSchedule();
					schedule.rewardState = REWARD_STATE.CONTINUE;
					schedule.curSchedule = 0;
					schedule.needSchedule = 1;
					schedule.reward = current;
					rewardSchedule.Add(schedule);
				}
			}
		}
		if (allClaimed)
		{
			RewardSchedule schedule = new RewardSchedule();
			schedule.rewardState = REWARD_STATE.NONE;
			rewardSchedule.Add(schedule);
		}
	}

	/// <summary>
	/// Only the three listed activity types are handled; any other key in the definition table adds
	/// nothing.
	/// </summary>
	public void RefreshActivityAwardSchedule()
	{
		this.activityAwardScheduleState.Clear();
		Dictionary<GET_DATA_INFO_TYPE, List<RewardBase>> activityAwardInfoDic = GameRunningData.m_pIns.ActivityAwardInfoDic;
		foreach (KeyValuePair<GET_DATA_INFO_TYPE, List<RewardBase>> current in activityAwardInfoDic)
		{
			switch (current.Key)
			{
			case GET_DATA_INFO_TYPE.ActivityAward_SignIn:
			{
				RewardSchedule schedule_Com = new RewardSchedule();
				RewardSchedule schedule_Ing = new RewardSchedule();
				this.ComparerAchievementProgress(current.Key, current.Value, schedule_Com, schedule_Ing);
				this.GetAchievementStateData(this.activityAwardScheduleState, schedule_Com);
				this.GetAchievementStateData(this.activityAwardScheduleState, schedule_Ing);
				break;
			}
			case GET_DATA_INFO_TYPE.ActivityAward_RestoreAP:
			{
				// RestoreAP and TotalThreeDays each yield one entry per reward, and each entry is
				// filed by its own state.
				List<RewardSchedule> list = new List<RewardSchedule>();
				this.ComparerActivityProgress(current.Key, current.Value, list);
				this.GetAchievementStateData(this.activityAwardScheduleState, list);
				break;
			}
			case GET_DATA_INFO_TYPE.ActivityAward_TotalThreeDays:
			{
				List<RewardSchedule> list = new List<RewardSchedule>();
				this.ComparerActivityProgress(current.Key, current.Value, list);
				this.GetAchievementStateData(this.activityAwardScheduleState, list);
				break;
			}
			}
		}
	}

	/// <summary>
	/// A RestoreAP reward stays COMPLETE until its id appears in TaskAwardGetInfoDic, and then it
	/// yields a NONE entry. TotalThreeDays reads a day count stored under its own type: 3 or more
	/// makes each reward COMPLETE, a smaller stored count gives CONTINUE with that count against
	/// the reward's require (for example 2 of 3), and no stored count gives NONE.
	/// </summary>
	private void ComparerActivityProgress(GET_DATA_INFO_TYPE _type, List<RewardBase> _reward, List<RewardSchedule> _schedule)
	{
		Dictionary<GET_DATA_INFO_TYPE, int> awardGetInfoDic = GameRunningData.m_pIns.AwardGetInfoDic;
		switch (_type)
		{
		case GET_DATA_INFO_TYPE.ActivityAward_RestoreAP:
			foreach (RewardBase current in _reward)
			{
				if (GameRunningData.m_pIns.TaskAwardGetInfoDic.ContainsKey(current.id.ToString()))
				{
					_schedule.Add(new RewardSchedule
					{
						rewardState = REWARD_STATE.NONE
					});
				}
				else
				{
					_schedule.Add(new RewardSchedule
					{
						rewardState = REWARD_STATE.COMPLETE,
						reward = current
					});
				}
			}
			break;
		case GET_DATA_INFO_TYPE.ActivityAward_TotalThreeDays:
		{
			foreach (RewardBase current in _reward)
			{
				if (awardGetInfoDic.ContainsKey(GET_DATA_INFO_TYPE.ActivityAward_TotalThreeDays) && awardGetInfoDic[GET_DATA_INFO_TYPE.ActivityAward_TotalThreeDays] >= 3)
				{
					_schedule.Add(new RewardSchedule
					{
						rewardState = REWARD_STATE.COMPLETE,
						reward = current
					});
				}
				else if (awardGetInfoDic.ContainsKey(GET_DATA_INFO_TYPE.ActivityAward_TotalThreeDays))
				{
					_schedule.Add(new RewardSchedule
					{
						rewardState = REWARD_STATE.CONTINUE,
						curSchedule = awardGetInfoDic[GET_DATA_INFO_TYPE.ActivityAward_TotalThreeDays],
						needSchedule = (int)current.require,
						reward = current
					});
				}
				else
				{
					_schedule.Add(new RewardSchedule
					{
						rewardState = REWARD_STATE.NONE
					});
				}
			}
			break;
		}
		}
	}

	/// <summary>
	/// Every system type is passed to ComparerSystemAwardState, but only UpdateVersion produces
	/// entries, so other types contribute nothing.
	/// </summary>
	public void RefreshSystemAwardSchedule()
	{
		this.systemAwardScheduleState.Clear();
		Dictionary<GET_DATA_INFO_TYPE, List<RewardBase>> systemAwardInfoDic = GameRunningData.m_pIns.SystemAwardInfoDic;
		foreach (KeyValuePair<GET_DATA_INFO_TYPE, List<RewardBase>> current in systemAwardInfoDic)
		{
			List<RewardSchedule> schedule = new List<RewardSchedule>();
			this.ComparerSystemAwardState(current.Key, current.Value, schedule);
			this.GetAchievementStateData(this.systemAwardScheduleState, schedule);
		}
	}

	/// <summary>
	/// Update-version rewards have no progress condition here, so each one is listed as COMPLETE.
	/// </summary>
	private void ComparerSystemAwardState(GET_DATA_INFO_TYPE _type, List<RewardBase> _reward, List<RewardSchedule> _schedule)
	{
		Dictionary<GET_DATA_INFO_TYPE, int> awardGetInfoDic = GameRunningData.m_pIns.AwardGetInfoDic;
		switch (_type)
		{
		case GET_DATA_INFO_TYPE.SystemAward_UpdateVersion:
			foreach (RewardBase current in _reward)
			{
				_schedule.Add(new RewardSchedule
				{
					rewardState = REWARD_STATE.COMPLETE,
					reward = current
				});
			}
			break;
		}
	}

	/// <summary>
	/// Hides the banner, opens the shared reward panel with index 0 and starts the task tutorial;
	/// the achievement entrance below differs only in index 1 and its tutorial.
	/// </summary>
	private void Invoke_DailyEntrance()
	{
		AdMobAndroid.hideBanner(true);
		SoundController.m_pIns.PlaySoundByName("Select");
		this.Panel_DailyAward.SetActive(true);
		RewardController.singleton.InitRewardPanel(0);
		State_ViewPanel.instance.SetStateTransition(Context.State_ManiMenu);
		Tutorial_MenuManager.instance.Task_Introduce();
	}

	private void Invoke_AchieveementEntrance()
	{
		AdMobAndroid.hideBanner(true);
		SoundController.m_pIns.PlaySoundByName("Select");
		this.Panel_DailyAward.SetActive(true);
		RewardController.singleton.InitRewardPanel(1);
		State_ViewPanel.instance.SetStateTransition(Context.State_ManiMenu);
		Tutorial_MenuManager.instance.Achieve_Introduce();
	}

	private void Invoke_OpenOther()
	{
		this.temp.SetActive(true);
	}

	/// <summary>
	/// Shows the banner again only when isBuyRemoveAds is not 1 and AdPluginsManager reports ads
	/// open, and then closes the panel.
	/// </summary>
	private void Invoke_Back()
	{
		if (GameRunningData.m_pIns.userInfo.isBuyRemoveAds != 1 && AdPluginsManager.instance.isOpenAds)
		{
			AdMobAndroid.hideBanner(false);
			AdPluginsManager.instance.AdMobIOScreate();
		}
		SoundController.m_pIns.PlaySoundByName("Back");
		this.CloseAwardPanel();
	}

	/// <summary>
	/// The null check lets closing run when no panel object is assigned.
	/// </summary>
	public void CloseAwardPanel()
	{
		if (this.Panel_DailyAward != null)
		{
			this.Panel_DailyAward.SetActive(false);
		}
	}
}
