/*
 * An elite of a stage: an enemy that comes outside the wave schedule, waitTime seconds after its
 * wave begins (EnemyManager.CreateEliteEnemy), bigger by scale and with its own attack. Elites are
 * counted apart from the waves, and the last one's death ends the boss alarm.
 */

public class EliteInfo : EnemyInfomation
{
	/// <summary>
	/// 攻击力
	/// </summary>
	public int attack;
	/// <summary>
	/// 体型倍数
	/// </summary>
	public float scale;

	public EliteInfo()
	{
		isElite = true;
		scale = 1.0f;
	}
}
