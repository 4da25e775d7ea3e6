using UnityEngine;

/// <summary>
/// Character.cs
/// 以POD为原则来控制数据和数据接口
/// </summary>
public class Character : MonoBehaviour {

	/// <summary>
	/// 角色属性的最终计算公式
	/// (基础值 + （当前等级 -1） * 等级变化值)
	/// </summary>

	/// <summary>
	/// 数据库的ID管理
	/// </summary>
	public int index;
	
	
	/// <summary>
	/// 靶的ID管理
	/// </summary>
	public string id;

	/// <summary>
	/// 靶的名字
	/// </summary>
	public string name;

	/// <summary>
	/// 角色描述标题
	/// </summary>
	public string descName;

	/// <summary>
	/// 角色描述
	/// </summary>
	public string desc;
    
    /// <summary>
    /// 角色描述值(数值)
    /// </summary>
    public string desc_value;

    /// <summary>
    /// 角色属性
    /// </summary>
    public string nature;

	/// <summary>
	/// 达到的人物等级
	/// </summary>
	private int level;

	/// <summary>
	/// 角色等级上限
	/// </summary>
	private int maxLevel;

	/// <summary>
	/// 基础攻击
	/// </summary>
	private int base_Attack;

	/// <summary>
	/// 基础生命
	/// </summary>
	private int base_HP;

	/// <summary>
	/// 基础防御
	/// </summary>
	private int base_Armor;

	/// <summary>
	/// 攻击加成
	/// </summary>
	private int attack_Addtion;

	/// <summary>
	/// 生命加成
	/// </summary>
	private int hp_Addtion;

	/// <summary>
	/// 防御加成
	/// </summary>
	private int armor_Addtion;

    /// <summary>
    /// 解锁所需关卡
    /// </summary>
    private int unlockStage;

    /// <summary>
    /// 解锁货币类型
    /// </summary>
    public COSTTYPE unlockType;

    /// <summary>
    /// 解锁价格
    /// </summary>
    private int unlockMoney;

	/// <summary>
	/// 购买货币类型
	/// </summary>
	public COSTTYPE purchaseType;

	/// <summary>
	/// 购买价格
	/// </summary>
	public int purchasePrice;

	/// <summary>
	/// 购买标志
	/// </summary>
	private int purchasePlayer;

	/// <summary>
	/// 升级货币类型
	/// </summary>
	public COSTTYPE upgradeType;

	/// <summary>
	/// 价格（金币/钻石）
	/// </summary>
	private int upgradePrice;

	/// <summary>
	/// 当前角色等级
	/// </summary>
	public int Level
	{
		get { 
			// Stored values are kept encoded; reading or writing the raw field gives the encoded
			// form, not the level.
			return DataEncry.IntDecry (level);
		}
		set { level = DataEncry.IntEncry (value);}
	}

	/// <summary>
	/// 设定当前等级为最大等级
	/// </summary>
	public void SetMaxLevel()
	{
		Level = MaxLevel;
	}

	/// <summary>
	/// 角色等级上限
	/// </summary>
	public int MaxLevel
	{
		get { return DataEncry.IntDecry (maxLevel);}
		set { maxLevel = DataEncry.IntEncry (value); }
	}

	/// <summary>
	/// 是否满级
	/// </summary>
	/// <returns><c>true</c>, if max level was ised, <c>false</c> otherwise.</returns>
	public bool IsMaxLevel()
	{
		// Uses >= so a level above MaxLevel also counts as maxed and hides the upgrade button.
		return Level >= MaxLevel ? true : false;
	}

	/// <summary>
	/// 获得攻击值
	/// </summary>
	/// <returns>攻击值</returns>
	public int GetAttack()
	{
		// Level 1 gives the base value. For example, base 10, addition 2 and level 5 give 10 + 4 *
		// 2 = 18.
		return base_Attack + (Level - 1) * attack_Addtion;
	}

	/// <summary>
	/// 获得生命值
	/// </summary>
	/// <returns>生命值</returns>
	public int GetHP()
	{
		return base_HP + (Level - 1) * hp_Addtion;
	}

	/// <summary>
	/// 获得防御值
	/// </summary>
	/// <returns>防御值</returns>
	public int GetArmor()
	{
		return base_Armor + (Level - 1) * armor_Addtion;
	}

    /// <summary>
    /// 解锁关卡
    /// </summary>
    public int UnlockStage
    {
        get { return DataEncry.IntDecry(unlockStage); }
        set { unlockStage = DataEncry.IntEncry(value); }
    }

    /// <summary>
    /// 解锁钱
    /// </summary>
    public int UnlockMoney
    {
        get { return DataEncry.IntDecry(unlockMoney); }
        set { unlockMoney = DataEncry.IntEncry(value); }
    }

    /// <summary>
	/// 购买价格
	/// </summary>
	/// <returns>The purchase price.</returns>
	public int PurchasePrice
	{
		get { return DataEncry.IntDecry (purchasePrice); }
		set { purchasePrice = DataEncry.IntEncry (value); }
	}

	/// <summary>
	/// 升级价格
	/// </summary>
	/// <returns>The price of the update.</returns>
	public int UpgradePrice
	{
		get { return DataEncry.IntDecry (upgradePrice); }
		set { upgradePrice = DataEncry.IntEncry (value); }
	}

    /// <summary>
    /// 是否拥有此角色(通关所需关卡)
    /// </summary>
    /// <returns></returns>
    public bool IsOwnPlayer(int _stage)
    {
        // Always returns false whatever the stage.
        return false;
    }

	/// <summary>
	/// 是否拥有此角色
	/// </summary>
	/// <returns><c>true</c>, if own player was ised, <c>false</c> otherwise.</returns>
	public bool IsBuyingPlayer()
	{
		// A character with price 0 or below counts as owned even when the purchase flag is 0.
		return purchasePlayer == 1 || PurchasePrice <= 0 ? true : false;
	}

	/// <summary>
	/// 设定当前角色为已购买
	/// </summary>
	public void SetBuyingPlayer()
	{
		// The purchase flag is stored plain, unlike the encoded price and level fields.
		purchasePlayer = 1;
	}

	/// <summary>
	/// Inits the base ability.
	/// </summary>
	/// <param name="_attack">攻击.</param>
	/// <param name="_hp">生命.</param>
	/// <param name="_armor">防御.</param>
	public void Init_BaseAbility(int _attack, int _hp, int _armor)
	{
		base_Attack = _attack;
		base_HP = _hp;
		base_Armor = _armor;
	}

	/// <summary>
	/// Inits the ability addtion.
	/// </summary>
	/// <param name="_attackAdd">等级攻击加成.</param>
	/// <param name="_hpAdd">等级生命加成.</param>
	/// <param name="_armorAdd">等级防御加成.</param>
	public void Init_AbilityAddtion(int _attackAdd, int _hpAdd, int _armorAdd)
	{
		attack_Addtion = _attackAdd;
		hp_Addtion = _hpAdd;
		armor_Addtion = _armorAdd;
	}

	/// <summary>
	/// Inits the other.
	/// </summary>
	/// <param name="_buying">购买标志.</param>
	/// <param name="_buyPrice">购买价格.</param>
	/// <param name="_upgradePrice">升级价格.</param>
	public void Init_Other(int _buying, int _buyPrice, int _upgradePrice)
	{
		purchasePlayer = _buying;
		// Goes through the properties so the prices are stored encoded; the flag is stored as
		// given.
		PurchasePrice = _buyPrice;
		UpgradePrice = _upgradePrice;
	}

	/// <summary>
	/// 设定为已拥有角色
	/// </summary>
	/// <param name="_own">购买标志</param>
	public void SetCharacerOwn(int _own)
	{
		purchasePlayer = _own;
	}

	/// <summary>
	/// Gets the identifier.
	/// </summary>
	/// <returns>The identifier.</returns>
	public string GetIdentifier()
	{
		// Builds the 5-character key that CharacterFactory.CreateEachCharacter parses: two id
		// characters, a two-digit level, then the flag. For example, id "ab01", level 3 and flag 1
		// give "ab031". A level of 100 or more, or a flag outside 0-9, makes the key longer than 5
		// characters.
		return id.Substring (0, 2) + (Level >= 10 ? Level.ToString () : ("0" + Level)) + (purchasePlayer);
	}

	/// <summary>
	/// 浅拷贝(包括值，不包括GameObject)
	/// </summary>
	/// <returns>The clone.</returns>
	public Character Clone()
	{
		// Built with new rather than instantiated, so the copy is not attached to any GameObject.
		Character t_character = new Character ();
		t_character.id = this.id;
		t_character.name = this.name;
		t_character.descName = this.descName;
		t_character.desc = this.desc;
		t_character.nature = this.nature;
        t_character.desc_value = this.desc_value;
		// Values are copied through the decoding getters and encoding setters, so the copy holds
		// the same real values.
		t_character.MaxLevel = this.MaxLevel;
		t_character.Init_BaseAbility (base_Attack, base_HP, base_Armor);
		t_character.Init_AbilityAddtion (attack_Addtion, hp_Addtion, armor_Addtion);
        t_character.UnlockStage = this.UnlockStage;
        t_character.UnlockMoney = this.UnlockMoney;
        t_character.unlockType = this.unlockType;
		t_character.purchaseType = this.purchaseType;
		// Level is not copied; the clone keeps its default level field until a caller sets Level.
		t_character.Init_Other (purchasePlayer, PurchasePrice, UpgradePrice);
		t_character.upgradeType = this.upgradeType;
		return t_character;
    }
}
