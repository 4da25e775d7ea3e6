/*
 * Tracks which tutorial steps the player has finished, each as an int flag inherited from
 * TutorialBase, where 0 means not done. Each Set method writes 1 into one flag and then asks
 * ProfileManager to save tutorial progress, so a step is saved as soon as it is marked. The Is
 * methods turn a flag back into a bool and treat any nonzero value as finished.
 */
using UnityEngine;

public class Tutorial : TutorialBase
{
	/// <summary>
	/// Resets nine of the flags to 0; ChangeWeapons, BombTips and the four game-mode flags are not
	/// set here and keep the int default of 0.
	/// </summary>
	public Tutorial()
	{
		TotalTutorialOver = 0;// 引导Over
		ZeroStage = 0;// 零关引导

		WeaponUpgrade = 0;// 武器升级引导
		Skill_FirstEnter = 0;// 技能入门
		Skill_UpgradeOver = 0;// 技能相关的引导
		Character_Over = 0;// 角色引导

		Achieve_FirstEnter = 0;// 成就界面介绍
		Task_FirstEnter = 0;// 任务界面介绍
		Slot_FirstEnter = 0;// 老虎机界面介绍
	}

	/// <summary>
	/// Sets only the overall flag; the individual step flags keep their values, so each step's Is
	/// method still reports its own state.
	/// </summary>
	public void SetAllTutorialOver()// 全部引导结束
	{
		// These setters only ever write 1, and nothing in this class sets a flag back to 0, so a
		// finished step stays finished for this object.
		TotalTutorialOver = 1;
		ProfileManager.GetSingleton().Tutorial_SaveProgress();
	}

	public void SetZeroStageOver()// 零关引导结束
	{
		ZeroStage = 1;
		ProfileManager.GetSingleton().Tutorial_SaveProgress();
	}

	public void SetWeaponUpgrade()// 设置武器升级引导结束
	{
		WeaponUpgrade = 1;
		ProfileManager.GetSingleton().Tutorial_SaveProgress();
	}

	public void SetChangeWeapon()// 设置切换武器引导结束
	{
		ChangeWeapons = 1;
		ProfileManager.GetSingleton().Tutorial_SaveProgress();
	}

	public void SetBombTipOver()// 设置炸弹介绍引导结束
	{
		BombTips = 1;
		ProfileManager.GetSingleton().Tutorial_SaveProgress();
	}

	public void SetSkillOver() // 设置技能入门引导结束
	{
		Skill_FirstEnter = 1;
		ProfileManager.GetSingleton().Tutorial_SaveProgress();
	}

	public void SetSkill_UpgradeOver() // 设置技能升级引导结束
	{
		Skill_UpgradeOver = 1;
		ProfileManager.GetSingleton().Tutorial_SaveProgress();
	}

	public void SetAchieveOver()// 成就界面介绍
	{
		Achieve_FirstEnter = 1;
		ProfileManager.GetSingleton().Tutorial_SaveProgress();
	}

	public void SetTaskOver()// 任务界面介绍
	{
		Task_FirstEnter = 1;
		ProfileManager.GetSingleton().Tutorial_SaveProgress();
	}

	public void SetSlotOver()// 老虎机界面
	{
		Slot_FirstEnter = 1;
		ProfileManager.GetSingleton().Tutorial_SaveProgress();
	}

	public void SetKillOver()// 击杀教学结束
	{
		GameMode_Kill = 1;
		ProfileManager.GetSingleton().Tutorial_SaveProgress();
	}

	public void SetTimeOver()// 限时教学结束
	{
		GameMode_Time = 1;
		ProfileManager.GetSingleton().Tutorial_SaveProgress();
	}

	public void SetBossOver()// BOSS教学结束
	{
		GameMode_Boss = 1;
		ProfileManager.GetSingleton().Tutorial_SaveProgress();
	}

	public void SetDefendOver()// 守护教学结束
	{
		GameMode_Defend = 1;
		ProfileManager.GetSingleton().Tutorial_SaveProgress();
	}

	public void SetCharacterOver()
	{
		Character_Over = 1;
		ProfileManager.GetSingleton().Tutorial_SaveProgress();
	}

	public bool IsCharacterOver()
	{
		// Any nonzero value counts as done; for example, 2 returns true just as 1 does.
		return Character_Over==0 ? false : true ;
	}

	public bool IsAllTuorialOver()
	{
		return TotalTutorialOver==0 ? false : true ;
	}
	
	
	public bool IsZeroStageOver() // 判断零关引导是否结束
	{
		return ZeroStage==0 ? false : true ;
	}
	
	public bool IsUpgradeWeaponOver() // 判断武器升级引导是否结束
	{
		return WeaponUpgrade==0 ? false : true ;
	}
	
	public bool IsChangeWeaponOver() // 判断切换武器引导是否结束
	{
		return ChangeWeapons==0 ? false : true ;
	}
	
	public bool IsBombTipOver() // 判断炸弹介绍是否结束
	{
		return BombTips==0 ? false : true ;
	}
	
	public bool IsSkillOver() // 判断技能入门引导是否结束
	{
		return Skill_FirstEnter==0 ? false : true ;
	}
	
	public bool IsSkill_UpgradeOver() // 判断技能升级引导是否结束
	{
		return Skill_UpgradeOver==0 ? false : true ;
	}

	public bool IsAchieveOver()// 判断成就介绍是否结束
	{
		return Achieve_FirstEnter==0 ? false : true ;
	}

	public bool IsTaskOver()// 判断任务介绍是否介绍
	{
		return Task_FirstEnter==0 ? false : true ;
	}

	public bool IsSlotOver()// 判断老虎机是否介绍
	{
		return Slot_FirstEnter==0 ? false : true ;
	}

	public bool IsKillOver()
	{
		return GameMode_Kill==0 ? false : true ;
	}

	public bool IsTimeOver()
	{
		return GameMode_Time==0 ? false : true ;
	}

	public bool IsBossOver()
	{
		return GameMode_Boss==0 ? false : true ;
	}

	public bool IsDefendOver()
	{
		return GameMode_Defend==0 ? false : true ;
	}
}
