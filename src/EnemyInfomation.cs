/*
 * One enemy of a stage's wave table, as XMLInfo reads it (or SurviveStageConfig builds it). The
 * table gives kind, colour, row, spawn x and the wait before the spawn; EnemyManager fills in hp
 * and speed from the stage's per-kind tables, the wave and index when it spawns, and the drop.
 * EnemyBase.SetAttribute copies it onto the spawned body and keeps it as infomation.
 */

public class EnemyInfomation
{
	public ENEMY_TYPE enemyType;
	public WEAPON_COLOR color;

	public int hp;
	/// <summary>
	/// -1 keeps the prefab's own move speed (EnemyBase.SetAttribute)
	/// </summary>
	public float speed;

	/// <summary>
	/// 1-based row: spawn y is ENEMY_SPAWN_MIN_X + (row - 1) * ENEMY_SPAWN_ROW_WIDTH
	/// </summary>
	public int row;
	/// <summary>
	/// 出生点x坐标
	/// </summary>
	public float postionX;
	/// <summary>
	/// 与上一只之间的等待时间(秒)
	/// </summary>
	public float waitTime;

	/// <summary>
	/// 所在波数与波内编号，刷怪时写入
	/// </summary>
	public int wave;
	public int index;

	/// <summary>
	/// 宝箱稀有度(0 不掉落) and the item it holds ("type;item", see DropItem)
	/// </summary>
	public int drop;
	public string dropItemId;

	/// <summary>
	/// 召唤出的怪不计入波数
	/// </summary>
	public bool isSummon;
	public bool isElite;

	public EnemyInfomation()
	{
		enemyType = ENEMY_TYPE.ENEMY_ZOMBIE_01;
		color = WEAPON_COLOR.RED;
		speed = -1;
		row = 1;
		postionX = Common.ENEMY_SPAWN_TOP;
		dropItemId = string.Empty;
	}

	public EnemyInfomation(ENEMY_TYPE _type, WEAPON_COLOR _color, int _row, float _waitTime) : this()
	{
		enemyType = _type;
		color = _color;
		row = _row;
		waitTime = _waitTime;
	}
}
