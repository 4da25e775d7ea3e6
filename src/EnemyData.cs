/*
 * Shared durations of the elemental hits on ordinary enemies. EnemyBase and EnemyDizziness scale
 * them by the run-time ratios in GameRunningData (IceBombShowDownRatio, ThunderBombStunRatio), so
 * these are the durations at ratio 1.
 */

//敌人受元素攻击的公用参数
public static class EnemyData
{
	/// <summary>
	/// 冰冻减速持续时间(秒)
	/// </summary>
	public const float IceDeltaTime = 3.0f;

	/// <summary>
	/// 雷击眩晕持续时间(秒)
	/// </summary>
	public const float ThunderShunTime = 2.0f;
}
