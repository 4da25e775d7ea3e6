using UnityEngine;

/// <summary>
/// Each flag is 0 until its tutorial step ends and is then set to 1; the Is* checks treat any value
/// other than 0 as finished.
/// </summary>
public class TutorialBase
{
	public int TotalTutorialOver { get; set; }
	public int ZeroStage { get; set; }// 零关引导

	public int WeaponUpgrade { get; set; }// 武器升级引导
	public int ChangeWeapons { get; set; }// 切换武器引导
	public int BombTips { get; set; }// 炸弹提示
	public int Skill_FirstEnter { get; set; }// 技能入门
	public int Skill_UpgradeOver { get; set; }// 技能相关的引导
	public int Character_Over { get; set; } //角色界面引导

	public int Achieve_FirstEnter { get; set; }// 成就界面介绍
	public int Task_FirstEnter { get; set; }// 任务界面介绍
	public int Slot_FirstEnter { get; set; }// 老虎机界面介绍

	// Mode Tutorial Over
	public int GameMode_Kill { get; set; }// Kill-Mode
	public int GameMode_Time { get; set; }// Time-Mode
	public int GameMode_Boss { get; set; }// Boss-Mode
	public int GameMode_Defend { get; set; }// Defend-Mode
}
