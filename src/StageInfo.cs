/*
 * Everything a battle needs to know about one stage, as XMLInfo reads it from the chapter's stage
 * file: the goal of each mode, the waves, bosses and elites, the HP and speed of each enemy kind
 * with the stage's multipliers (the last wave gets LastWaveHp and LastWaveSpeed on top), the box
 * and rare-enemy chances, and the coins and experience of a win. EnemyManager rewrites hp, speed,
 * waves and drops in place; C2SManager uploads it as JSON, so it holds public fields only.
 */
using System.Collections.Generic;

public class StageInfo
{
	/// <summary>
	/// 各模式的过关条件
	/// </summary>
	public Mode mode;

	public List<List<EnemyInfomation>> waves;
	public List<BossInfomation> bosslist;
	public List<EliteInfo> elites;

	#region 敌人数值
	/// <summary>
	/// 各类敌人的基础生命值和速度；速度表与生命表等长时才用速度表
	/// </summary>
	public Dictionary<ENEMY_TYPE, int> enemyHP;
	public Dictionary<ENEMY_TYPE, float> enemySpeed;

	public float HpMultiple;
	public float SpeedMultiple;
	public float LastWaveHp;
	public float LastWaveSpeed;
	#endregion

	#region 掉落
	/// <summary>
	/// 出现无色怪的概率，无色怪掉金箱子的概率
	/// </summary>
	public float rareEnemyShowPro;
	public float goldenBoxPro;
	public int RareDropRarity;
	public string DropItemId;

	/// <summary>
	/// 普通宝箱的概率和内容("type;item")，下标一一对应
	/// </summary>
	public List<float> NormalBoxPro;
	public List<string> NormalBoxId;
	#endregion

	#region 奖励
	public int coin;
	public int experience;
	#endregion

	public StageInfo()
	{
		mode = new Mode();
		waves = new List<List<EnemyInfomation>>();
		bosslist = new List<BossInfomation>();
		elites = new List<EliteInfo>();
		enemyHP = new Dictionary<ENEMY_TYPE, int>();
		enemySpeed = new Dictionary<ENEMY_TYPE, float>();
		NormalBoxPro = new List<float>();
		NormalBoxId = new List<string>();
		HpMultiple = 1.0f;
		SpeedMultiple = 1.0f;
		LastWaveHp = 1.0f;
		LastWaveSpeed = 1.0f;
		DropItemId = string.Empty;
	}
}
