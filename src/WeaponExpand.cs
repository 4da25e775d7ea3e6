/*
 * Holds one weapon's base stats and their per-level growth. Each int is kept only in encoded form
 * through DataEncry and decoded on every read. GetWeaponDamage, GetWeaponRate and GetWeaponCrit
 * turn a level into a stat as base + growth × (level − 1), so level 1 yields the base value.
 */
using UnityEngine;

public class WeaponExpand : MonoBehaviour {

    public string identifier;
    //攻击力
	private int m_Attack;

	public int Damage
	{
		get
		{
			return DataEncry.IntDecry(m_Attack);
		}
		set
		{
			this.m_Attack = DataEncry.IntEncry(value);
		}
	}

    //攻击力增量
	private int m_AttackAddition;

	public int DamageAddition
	{
		get
		{
			return DataEncry.IntDecry(m_AttackAddition);
		}
		set
		{
			this.m_AttackAddition = DataEncry.IntEncry(value);
		}
	}

    //根据升级次数增加攻击力
	public int GetWeaponDamage(int _level){
		// Levels of zero or below count as level 1. For example, Damage 100, DamageAddition 10 and
		// level 4 give 100 + 10*3 = 130.
		if(_level <= 0){
			_level = 1;
		}
		return Damage + DamageAddition * (_level - 1);
	}

    //射速
	private int m_Rate;

	public int Rate
	{
		get
		{
			return DataEncry.IntDecry(m_Rate);
		}
		set
		{
			this.m_Rate = DataEncry.IntEncry(value);
		}
	}

    //射速增量
	private int m_RateAddition;

	public int RateAddition
	{
		get
		{
			return DataEncry.IntDecry(m_RateAddition);
		}
		set
		{
			this.m_RateAddition = DataEncry.IntEncry(value);
		}
	}
    //根据升级次数增加射速
	public int GetWeaponRate(int _level){
		// Uses the same clamp and formula as GetWeaponDamage, so level 0 returns Rate unchanged.
		if(_level <= 0){
			_level = 1;
		}
		return Rate + RateAddition * (_level - 1);
	}

    //暴击率
	private int m_Crit;

	public int Crit
	{
		get
		{
			return DataEncry.IntDecry(m_Crit);
		}
		set
		{
			this.m_Crit = DataEncry.IntEncry(value);
		}
	}	

    //暴击率增量
	private int m_CritAddition;

	public int CritAddition
	{
		get
		{
			return DataEncry.IntDecry(m_CritAddition);
		}
		set
		{
			this.m_CritAddition = DataEncry.IntEncry(value);
		}
	}
    //根据升级次数增加暴击率
	public int GetWeaponCrit(int _level){
		if(_level <= 0){
			_level = 1;
		}
		return Crit + CritAddition * (_level - 1);
	}

    //弹夹子弹数
	private int m_BulletCapacity;

	public int BulletCapacity
	{
		get
		{
			return DataEncry.IntDecry(m_BulletCapacity);
		}
		set
		{
			this.m_BulletCapacity = DataEncry.IntEncry(value);
		}
	}

	//每发价格
	private int m_BulletPrice;

	public int BulletPrice
	{
		get
		{
			return DataEncry.IntDecry(m_BulletPrice);
		}
		set
		{
			this.m_BulletPrice = DataEncry.IntEncry(value);
		}
	}

    //武器价格类型
    private CostType m_WeaponPriceType;

	/// <summary>
	/// Unlike the int stats, the price type is stored as is, without DataEncry.
	/// </summary>
	public CostType WeaponPriceType{
		get{ return m_WeaponPriceType; }
		set{ m_WeaponPriceType = value; }
	}

    //武器价格
	private int m_PurchasePrice;

	public int WeaponPrice
	{
		get
		{
			return DataEncry.IntDecry(m_PurchasePrice);
		}
		set
		{
			this.m_PurchasePrice = DataEncry.IntEncry(value);
		}
	}

	private int m_UnlockStage;
	private int m_UnlockPrice;
	private int m_UpgradeLevel;
	private int m_UpgradeAddition;
}
