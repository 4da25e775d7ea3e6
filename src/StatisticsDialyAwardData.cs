/*
 * Records player actions as counters in GameRunningData.m_pIns: taskSchedule holds the daily task
 * counters and achieveProgress the lifetime ones. After each change, a save helper writes the data
 * through ProfileManager and, when a RewardManager exists, rebuilds its daily or achievement table
 * so the reported counts stay current. The DailyInfo_ methods turn an event such as a sale or a
 * won stage into counter changes, either directly or through the Calc_ methods.
 */
using System.Collections.Generic;
using UnityEngine;

public class StatisticsDialyAwardData : MonoBehaviour
{
	/// <summary>
	/// Adds to both the daily and the lifetime upgrade totals, saves both, then asks
	/// RewardController to refresh its completed count, so RewardController.singleton must be set
	/// by this point.
	/// </summary>
	public static void Calc_UpgradeWeapon()
	{
		GameRunningData.m_pIns.taskSchedule.upgradeWeaponCounts++;
		GameRunningData.m_pIns.achieveProgress.UpgradeWeapon++;
		StatisticsDialyAwardData.SaveAwardInfo_Daily();
		StatisticsDialyAwardData.SaveDailyInfo_Achievement();
		RewardController.singleton.RefreshComAwardCount();
	}

	/// <summary>
	/// Boss clears also advance the lifetime KillBosses counter; a mode without a case changes
	/// nothing but still saves.
	/// </summary>
	public static void Calc_Patterns(CLEAR_MODE _mode)
	{
		switch (_mode)
		{
		case CLEAR_MODE.Slaugther:
			GameRunningData.m_pIns.taskSchedule.killPatternCounts++;
			break;
		case CLEAR_MODE.TimeLimit:
			GameRunningData.m_pIns.taskSchedule.timePatternCounts++;
			break;
		case CLEAR_MODE.Defence:
			GameRunningData.m_pIns.taskSchedule.defendPatternCounts++;
			break;
		case CLEAR_MODE.BossMode:
			GameRunningData.m_pIns.achieveProgress.KillBosses++;
			GameRunningData.m_pIns.taskSchedule.bossPatternCounts++;
			break;
		}
		StatisticsDialyAwardData.SaveAwardInfo_Daily();
		StatisticsDialyAwardData.SaveDailyInfo_Achievement();
	}

	public static void Calc_CompleteStages()
	{
		GameRunningData.m_pIns.taskSchedule.completeAnyStageTimes++;
		GameRunningData.m_pIns.achieveProgress.CompleteStages++;
		StatisticsDialyAwardData.SaveAwardInfo_Daily();
		StatisticsDialyAwardData.SaveDailyInfo_Achievement();
	}

	public static void Calc_KillZombies(int _counts)
	{
		GameRunningData.m_pIns.taskSchedule.killZombieCounts += _counts;
		GameRunningData.m_pIns.achieveProgress.KillZombies += _counts;
		StatisticsDialyAwardData.SaveAwardInfo_Daily();
		StatisticsDialyAwardData.SaveDailyInfo_Achievement();
	}

	/// <summary>
	/// Only lifetime fight time is kept, as minutes in a float; the achievement check floors it.
	/// </summary>
	public static void Calc_FightTimes(float _minutes)
	{
		GameRunningData.m_pIns.achieveProgress.FightTimes += _minutes;
		StatisticsDialyAwardData.SaveDailyInfo_Achievement();
	}

	public static void Calc_OwnWeapons()
	{
		GameRunningData.m_pIns.achieveProgress.OwnWeapons++;
		StatisticsDialyAwardData.SaveDailyInfo_Achievement();
	}

	public static void Calc_OwnCharacters()
	{
		GameRunningData.m_pIns.achieveProgress.OwnCharacters++;
		StatisticsDialyAwardData.SaveDailyInfo_Achievement();
	}

	private static bool IsNeedStatisticsData()
	{
		return RewardManager.singleton.dailyAwardScheduleState.ContainsKey(REWARD_STATE.CONTINUE);
	}

	/// <summary>
	/// Saving comes before the refresh, and the refresh is skipped while no RewardManager exists,
	/// so counters are stored either way.
	/// </summary>
	private static void SaveAwardInfo_Daily()
	{
		ProfileManager.GetSingleton().SaveRewardSystem_Schedule();
		if (RewardManager.singleton != null)
		{
			RewardManager.singleton.RefreshDailyAwardSchedule();
		}
	}

	/// <summary>
	/// Replaces the daily counters, definitions and claim records with new empty objects and saves
	/// them; RewardManager's daily table is not rebuilt here, so it keeps its old entries until its
	/// next refresh.
	/// </summary>
	public static void ClearAwardInfo_Daily()
	{
		GameRunningData.m_pIns.taskSchedule = new DailyTaskBase();
		GameRunningData.m_pIns.DailyAwardInfoDic = new Dictionary<GET_DATA_INFO_TYPE, RewardBase>();
		GameRunningData.m_pIns.TaskAwardGetInfoDic = new Dictionary<string, int>();
		ProfileManager.GetSingleton().SaveAllDailyTasks();
	}

	private static void SaveDailyInfo_Achievement()
	{
		ProfileManager.GetSingleton().Save_AchieveGoData();
		if (RewardManager.singleton != null)
		{
			RewardManager.singleton.RefreshAchievementAwardSchedule();
		}
	}

	/// <summary>
	/// 出售武器 (UIMenu_Sell): one count per sold weapon of its colour. The ids are Weapon.id
	/// ("NNcs": name, colour, star).
	/// </summary>
	public static void DailyInfo_SellWeapon(List<string> _weaponIndexes)
	{
		DailyTaskBase task = GameRunningData.m_pIns.taskSchedule;
		// Each id counts once, so selling three RED weapons adds 3 to sell_FireWeapon_Times; a
		// colour without a case adds nothing, but the save still runs.
		foreach (string id in _weaponIndexes)
		{
			switch (StatisticsDialyAwardData.ColorOf(id))
			{
			case WEAPON_COLOR.RED:
				task.sell_FireWeapon_Times++;
				break;
			case WEAPON_COLOR.BLUE:
				task.sell_WaterWeapon_Times++;
				break;
			case WEAPON_COLOR.GREEN:
				task.sell_WoodWeapon_Times++;
				break;
			}
		}
		StatisticsDialyAwardData.SaveAwardInfo_Daily();
	}

	/// <summary>
	/// 强化武器 (UIMenu_DetailWeaponInfo, after the level-up animation): counts by colour and star,
	/// then the upgrade counter of the daily task and the achievement.
	/// </summary>
	public static void DailyInfo_StrengthWeapon(string _upgradeID, int _level)
	{
		DailyTaskBase task = GameRunningData.m_pIns.taskSchedule;
		switch (StatisticsDialyAwardData.ColorOf(_upgradeID))
		{
		case WEAPON_COLOR.RED:
			task.strength_FireWeapon_Times++;
			break;
		case WEAPON_COLOR.BLUE:
			task.strength_WaterWeapon_Times++;
			break;
		case WEAPON_COLOR.GREEN:
			task.strength_WoodWeapon_Times++;
			break;
		}
		// The fourth character is the star: an id whose fourth character is "4" adds one to
		// strength_4Star_WeaponTimes, and other stars are not counted. Substring throws if the id
		// has fewer than four characters.
		switch (_upgradeID.Substring(3, 1))
		{
		case "3":
			task.strength_3Star_WeaponTimes++;
			break;
		case "4":
			task.strength_4Star_WeaponTimes++;
			break;
		case "5":
			task.strength_5Star_WeaponTimes++;
			break;
		}
		// Calc_UpgradeWeapon does the saving, so this method does not save on its own.
		StatisticsDialyAwardData.Calc_UpgradeWeapon();
	}

	/// <summary>
	/// 扭蛋 (the gashapon): friend-value draws and gem draws (every other egg costs gems).
	/// </summary>
	public static void DailyInfo_Gashapon(EggType _type, int _counts)
	{
		// _counts is added as given, so a single call can record several draws.
		if (_type == EggType.FriendValues_One || _type == EggType.FriendValues_Ten)
		{
			GameRunningData.m_pIns.taskSchedule.friendPointLotteryTimes += _counts;
		}
		else
		{
			GameRunningData.m_pIns.taskSchedule.gemLotteryTimes += _counts;
		}
		StatisticsDialyAwardData.SaveAwardInfo_Daily();
	}

	/// <summary>
	/// 通关 (ResultManager, once per won stage): the stage, its mode and its kills.
	/// </summary>
	public static void DailyInfo_Stage(bool _isActivityStage, int _killCounts)
	{
		// The daily counter splits activity stages from normal ones, while Calc_CompleteStages
		// below counts both kinds together.
		if (_isActivityStage)
		{
			GameRunningData.m_pIns.taskSchedule.completeActivityStageTimes++;
		}
		else
		{
			GameRunningData.m_pIns.taskSchedule.completeNormalStageTimes++;
		}
		// Each of the three calls saves and refreshes on its own, so one won stage causes three
		// rounds of saving and rebuilding; the mode comes from the current GameMode.
		StatisticsDialyAwardData.Calc_Patterns(GameRunningData.m_pIns.GameMode);
		StatisticsDialyAwardData.Calc_KillZombies(_killCounts);
		StatisticsDialyAwardData.Calc_CompleteStages();
	}

	private static WEAPON_COLOR ColorOf(string _weaponId)
	{
		// The third character is parsed as a digit and cast, so an id whose third character is "2"
		// gives (WEAPON_COLOR)2; a non-digit makes int.Parse throw.
		return (WEAPON_COLOR)int.Parse(_weaponId.Substring(2, 1));
	}
}
