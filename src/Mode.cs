/*
 * A stage's goal for each game mode (CLEAR_MODE): kills to make, seconds to last, the defence
 * count. PreLoadConfig.mode shows it on the stage menus, StageInfo.mode drives the battle
 * (EnemyManager).
 */

public class Mode
{
	public int killNum;                         // 歼灭/Boss: 击杀数
	public int TimeLimit;                       // 限时: 秒
	public int DefenceTime;                     // 固守
}
