/*
 * One boss of a stage or of a survival boss set, as XMLInfo and BossConfigReader read it.
 * BossManager creates it wait seconds after its wave begins, on a 0-based row; BossBase.AttributeInit
 * copies the numbers. In stage data wave 0 means the last wave (EnemyManager rewrites it to a
 * 0-based wave index); survival sets create only the bosses of wave 0.
 */
using System.Collections.Generic;

public class BossInfomation
{
	public BOSS_TYPE type;
	public WEAPON_COLOR color;

	public int hp;
	public int damage;
	public float speed;
	/// <summary>
	/// 智力，决定放技能的频率
	/// </summary>
	public int iq;
	public float scale;
	/// <summary>
	/// 治疗时回复的生命比例
	/// </summary>
	public float healRatio;

	public int wave;
	/// <summary>
	/// 0-based row: y is ENEMY_SPAWN_MIN_X + row * ENEMY_SPAWN_ROW_WIDTH
	/// </summary>
	public int row;
	/// <summary>
	/// 出场前的等待时间(秒)
	/// </summary>
	public float wait;

	public int drop;
	public string dropItemId;

	/// <summary>
	/// in the order of the boss's skillList (the bird: hurricane, subduction)
	/// </summary>
	public List<BossSkillInfo> skillinfo;

	public BossInfomation()
	{
		color = WEAPON_COLOR.NONE;
		scale = 1.0f;
		dropItemId = string.Empty;
		skillinfo = new List<BossSkillInfo>();
	}
}
