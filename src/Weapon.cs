/*
 * Holds one weapon's stats, prices and unlock and purchase state, and derives its level-scaled
 * values and identifier strings. Level, skill level, damage, rate, crit and the prices are stored
 * as returned by DataEncry's encode calls and decoded in each property, so code touching those raw
 * fields must go through DataEncry the same way. WeaponInit sets colour, star and level and
 * recomputes id, cp, damage and the experience-card flag. The identifiers feed WeaponConstant and
 * WeaponFactory for next-level, max-level and evolution lookups.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Weapon
{
    /// <summary>
    /// 存储在数据库中的索引
    /// </summary>
    public int index;
    /// <summary>
    /// 武器的颜色
    /// </summary>
    WEAPON_COLOR color;
    /// <summary>
    /// 弹容 
    /// </summary>
    public int capacity;
    /// <summary>
    /// 武器的名字
    /// </summary>
    public string name;
    /// <summary>
    /// 武器CP值
    /// </summary>
    public int cp;
    /// <summary>
    /// 武器描述
    /// </summary>
    public string describe;
    /// <summary>
    /// 伤害
    /// </summary>
    float m_damage;
    /// <summary>
    /// 基础伤害
    /// </summary>
    public float baseDamage;

    /// <summary>
    /// 等级
    /// </summary>
    int level;
    /// <summary>
    /// 名称指数
    /// </summary>
    public string id;

    /// <summary>
    /// 子弹投射射速
    /// </summary>
    float m_rate;
    /// <summary>
    /// 子弹投射距离
    /// </summary>
    public int range;
    /// <summary>
    /// 重装弹时间
    /// </summary>
    public float reloadTime;
    /// <summary>
    /// 品质
    /// </summary>
    public int rarity;
    /// <summary>
    /// 星级 0品质样式
    /// </summary>
    public int star;
    /// <summary>
    /// 类别
    /// </summary>
    public int kind;                         //EXP 1 武器 0
    /// <summary>
    /// 升级经验值
    /// </summary>
    public int exp;
    /// <summary>
    /// 经验百分数
    /// </summary>
    public int expPrecent = 0;
    /// <summary>
    /// 锁定
    /// </summary>
    public int locked;
    /// <summary>
    /// 是否是经验卡
    /// </summary>
    public bool isExpCard = false;
    /// <summary>
    /// 武器类型
    /// </summary>
    public WEAPON_TYPE weaponType;
    /// <summary>
    /// 武器名
    /// </summary>
    WEAPON_NAME weaponName;

    /// <summary>
    /// 技能编号
    /// </summary>
    public string skillId;
    /// <summary>
    /// 技能等级
    /// </summary>
    int skillLevel;
    /// <summary>
    /// 最大技能等级 
    /// </summary>
    public int maxSkilllevel;
    /// <summary>
    /// 武器能力信息
    /// </summary>
    public WeaponSkillInfo skillinfo = null;
    /// <summary>
    /// 武器的额外价格表
    /// </summary>
    public Dictionary<string, int> materials;
    /// <summary>
    /// 武器的额外属性
    /// </summary>
    public int po1;
    /// <summary>
    /// po1 to po3 act as flags: a value of 1 turns on the matching boost in ChangeAttrbyPo. All
    /// three are also written into the identifier as they stand.
    /// </summary>
    public int po2;
    public int po3;

    /// <summary>
    /// 暴击
    /// </summary>
    int m_crit;
    /// <summary>
    /// 加成 
    /// </summary>
    int m_critAddition;
    /// <summary>
    /// These per-level coefficients are set by InitAdditionCoefficient. They stay zero until that
    /// call, which leaves UpdateDamage, RealCrit and GetUpgradeCost without any level bonus.
    /// </summary>
    int m_damageAddition;
    int m_rateAddition;



    /// <summary>
    /// 子弹计费
    /// </summary>
    public COSTTYPE bulletSpendType;
    /// <summary>
    /// 子弹购买所需
    /// </summary>
    int m_bulletPrice;
    /// <summary>
    /// 武器计费
    /// </summary>
    public COSTTYPE unlockStageSpendType;
    /// <summary>
    /// 解锁关卡
    /// </summary>
    int m_unlockStages;
    /// <summary>
    /// 解锁所需
    /// </summary>
    int m_unlockPrice;
    /// <summary>
    /// 购买计费 
    /// </summary>
    public COSTTYPE purchaseSpendType;
    /// <summary>
    /// 购买所需
    /// </summary>
    int m_purchasePrice;
    /// <summary>
    /// 升级计费 
    /// </summary>
    public COSTTYPE upgradeSpendType;
    /// <summary>
    /// 升级加成 
    /// </summary>
    int m_upgradeAddition;

    /// <summary>
    /// 是否解锁 
    /// </summary>
    int m_isWeaponUnlock;
    /// <summary>
    /// 是否购买 
    /// </summary>
    int m_isWeaponPurchased;


    /// <summary>
    /// 无参构造 
    /// </summary>
    public Weapon()
    {
        materials = new Dictionary<string, int>();
    }

    /// <summary>
    /// 有参构造
    /// </summary>
    /// <param name="_name"></param>
    public Weapon(WEAPON_NAME _name)
    {
        weaponName = _name;
        materials = new Dictionary<string, int>();
    }



    #region 属性
    /// <summary>
    /// Level has only a getter. WeaponInit, CheckUpdate, the level-up methods and
    /// GetEvolutionWeapon write the raw field in encoded form.
    /// </summary>
    public int Level
    {
        get
        {
            return DataEncry.IntDecry(level);
        }
    }

    public WEAPON_COLOR Color
    {
        get
        {
            return color;
        }
    }

    public WEAPON_NAME WeaponName
    {
        get
        {
            return weaponName;
        }
    }


    public float damage
    {
        get
        {
            return DataEncry.FloatDecry(m_damage);
        }
        set
        {
            m_damage = DataEncry.FloatEncry(value);
        }
    }

    public float rate
    {
        get
        {
            return DataEncry.FloatDecry(m_rate);
        }
        set
        {
            m_rate = DataEncry.FloatEncry(value);
        }
    }

    public int SkillLevel
    {
        get
        {
            return DataEncry.IntDecry(skillLevel);
        }
        set
        {
            skillLevel = DataEncry.IntEncry(value);
        }
    }
    public int Crit
    {
        get
        {
            return DataEncry.IntDecry(m_crit);
        }
        set
        {
            m_crit = DataEncry.IntEncry(value);
        }
    }

    /// <summary>
    /// 动态得到暴击
    /// </summary>
    /// <returns></returns>
    public int RealCrit()
    {
        // Adds the crit coefficient once for each level above 1: crit 5 at level 4 with
        // coefficient 2 gives 11.
        return Crit + (Level - 1) * this.m_critAddition;
    }


    public int BulletPrice
    {
        get
        {
            return DataEncry.IntDecry(m_bulletPrice);
        }
        set
        {
            m_bulletPrice = DataEncry.IntEncry(value);
        }
    }

    public int UnlockStage
    {
        get
        {
            return DataEncry.IntDecry(m_unlockStages);
        }
        set
        {
            m_unlockStages = DataEncry.IntEncry(value);
        }
    }

    public int UnlockPrice
    {
        get
        {
            return DataEncry.IntDecry(m_unlockPrice);
        }
        set
        {
            m_unlockPrice = DataEncry.IntEncry(value);
        }
    }

    public int PurchasePrice
    {
        get
        {
            return DataEncry.IntDecry(m_purchasePrice);
        }
        set
        {
            m_purchasePrice = DataEncry.IntEncry(value);
        }
    }
    #endregion

    /// <summary>
    /// 初始化武器属性加成系数
    /// </summary>
    /// <param name="_attackCoefficient"></param>
    /// <param name="_rateCoe"></param>
    /// <param name="_critCoe"></param>
    public void InitAdditionCoefficient(int _attackCoefficient, int _rateCoe, int _critCoe, int _upgradeCoe)
    {
        this.m_damageAddition = _attackCoefficient;
        this.m_rateAddition = _rateCoe;
        this.m_critAddition = _critCoe;
        this.m_upgradeAddition = _upgradeCoe;
    }

    /// <summary>
    /// 得到升级所需花费
    /// </summary>
    /// <returns></returns>
    public int GetUpgradeCost()
    {
        // The cost grows linearly with level: coefficient 100 at level 3 costs 300.
        return this.m_upgradeAddition * Level;
    }

    /// <summary>
    /// 初始化武器的解锁情况
    /// </summary>
    /// <param name="_weaponUnlocked"></param>
    /// <param name="_weaponPurchased"></param>
    public void InitWeaponPriceInfo(int _weaponUnlocked, int _weaponPurchased)
    {
        this.m_isWeaponUnlock = _weaponUnlocked;
        this.m_isWeaponPurchased = _weaponPurchased;
    }

    /// <summary>
    /// 解锁武器
    /// </summary>
    public void SetWeaponUnlock()
    {
        m_isWeaponUnlock = 1;
    }

    /// <summary>
    /// 购买武器
    /// </summary>
    public void SetWeaponPurchase()
    {
        m_isWeaponPurchased = 1;
    }

    /// <summary>
    /// 判断武器是否解锁
    /// </summary>
    public bool DoesTheWeaponUnlocked(int _stage)
    {
        // Reaching the unlock stage or having the unlock flag set both count. This check never
        // sets the flag.
        if (_stage >= this.UnlockStage || m_isWeaponUnlock == 1)
        {
            return true;
        }
        return false;
    }

    public bool DoesTheWeaponUnlocked()
    {
        if (m_isWeaponUnlock == 1)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 判断武器是否已经被购买
    /// </summary>
    public bool IsWeaponPurchased()
    {
        return (m_isWeaponPurchased == 1) ? true : false;
    }

    public bool IsWeaponUnlocked()
    {
        return (m_isWeaponUnlock == 1) ? true : false;
    }
    /// <summary>
    /// 初始武器信息
    /// </summary>
    /// <param name="_color"></param>
    /// <param name="_star"></param>
    /// <param name="_level"></param>
    public void WeaponInit(WEAPON_COLOR _color, int _star, int _level)
    {
        color = _color;
        star = _star;
        level = DataEncry.IntEncry(_level);
        // id is the weapon name number padded to two digits, then colour, then star: name 7,
        // colour 2 and star 3 give "0723".
        id = ((int)weaponName >= 10 ? string.Empty + (int)weaponName : "0" + (int)weaponName) +
            (int)color + star;
        this.cp = WeaponConstant.GetCpByStar(star);
        // The damage already held becomes the base, then UpdateDamage adds the per-level bonus.
        // For the result to include both, damage must be set and InitAdditionCoefficient called
        // before this.
        baseDamage = this.damage;
        UpdateDamage();
        //如果这是经验卡
        if (weaponName == WEAPON_NAME.AK47)
        {
            // AK47 marks an experience card, and GetExp also gives it the star-based card value.
            isExpCard = true;
        }
        else
        {
            isExpCard = false;
        }
    }

    /// <summary>
    /// 克隆复制一份
    /// </summary>
    /// <returns></returns>
    public Weapon Clone()
    {
        Weapon w = new Weapon();
        w.weaponName = this.weaponName;
        w.kind = this.kind;
        // WeaponInit runs before the coefficients are copied, so the damage it computes is
        // replaced by the copied damage and baseDamage below.
        w.WeaponInit(color, star, DataEncry.IntDecry(level));
        w.capacity = capacity;
        w.cp = cp;
        w.name = name;
        w.damage = damage;
        w.baseDamage = baseDamage;
        w.describe = describe;
        w.rarity = rarity;
        w.range = range;
        w.rate = rate;
        w.reloadTime = reloadTime;
        w.weaponType = weaponType;
        w.exp = exp;
        w.expPrecent = expPrecent;
        w.locked = locked;
        w.m_isWeaponUnlock = this.m_isWeaponUnlock;
        w.m_isWeaponPurchased = this.m_isWeaponPurchased;
        w.po1 = po1;
        w.po2 = po2;
        w.po3 = po3;
        w.isExpCard = isExpCard;
        w.skillId = skillId;
        w.SkillLevel = SkillLevel;
        w.maxSkilllevel = maxSkilllevel;
        w.skillinfo = skillinfo;
        // materials and skillinfo are assigned by reference, so the clone and the source share the
        // same dictionary and skill info object.
        w.materials = this.materials;

        w.Crit = this.Crit;

        w.unlockStageSpendType = this.unlockStageSpendType;
        w.UnlockStage = this.UnlockStage;
        w.UnlockPrice = this.UnlockPrice;

        w.purchaseSpendType = this.purchaseSpendType;
        w.PurchasePrice = this.PurchasePrice;

        w.upgradeSpendType = this.upgradeSpendType;

        w.bulletSpendType = this.bulletSpendType;
        w.BulletPrice = this.BulletPrice;
        w.InitAdditionCoefficient(m_damageAddition, m_rateAddition, m_critAddition, m_upgradeAddition);
        return w;
    }

    /// <summary>
    /// 得到武器的标识符
    /// </summary>
    /// <returns></returns>
    public string GetWeaponIdentifier()
    {
        string s = (int)weaponName >= 10 ? string.Empty + (int)weaponName : "0" + (int)weaponName;
        string ss = DataEncry.IntDecry(level) >= 10 ? string.Empty + DataEncry.IntDecry(level) : "0" + DataEncry.IntDecry(level);
        string ssS = SkillLevel >= 10 ? string.Empty + SkillLevel : "0" + SkillLevel;
        // Joins the name padded to two digits, colour, star, level padded to two digits, unlock
        // flag, purchase flag, locked, po1, po2, po3 and skill level padded to two digits. Name 7,
        // colour 2, star 3, level 5, unlocked, not purchased, locked 0, po 1 0 0 and skill 2 give
        // "07230510010002". The fields stay aligned only while each single field is one digit and
        // each padded one stays below 100.
        return s + (int)color + star + ss + m_isWeaponUnlock + m_isWeaponPurchased + locked + po1 + po2 + po3 + ssS;
    }


    public string GetNextLevelIdentifier()
    {
        return WeaponConstant.GetNextLevelWeaponId(GetWeaponIdentifier(),
            Level, star);
    }

    public string GetMaxLevelIdentifier()
    {
        return WeaponConstant.GetMaxLevelWeaponId(GetWeaponIdentifier(), GameConstant_StandAlone.MaxWeaponLevel, star);
    }


    public int GetPrice()
    {
        return WeaponConstant.WeaponPrice(kind, rarity, DataEncry.IntDecry(level));
    }

    public int GetMaxLv()
    {
        return WeaponConstant.GetMaxLevelByStar(star);
    }

    public bool IsMaxLV()
    {
        // Compares against the global MaxWeaponLevel, while GetMaxLv and CheckUpdate use the
        // star-based cap from WeaponConstant.
        return Level >= GameConstant_StandAlone.MaxWeaponLevel;
    }

    /// <summary>
    /// 获得经验值
    /// </summary>
    /// <returns></returns>
    public int GetExp()
    {
        if (weaponName == WEAPON_NAME.AK47)
        {
            return WeaponConstant.GetExpCarExp(star);
        }
        return WeaponConstant.GetProvideExp(kind, rarity, DataEncry.IntDecry(level));
    }

    public int GetNeedExp()
    {
        return WeaponConstant.GetUpgradeNeedExp(kind, DataEncry.IntDecry(level));
    }

    public void SetExpByPercent(string _percent)
    {
        // "50" stores 50 and sets exp to half of GetNeedExp. int.Parse throws on a decimal string
        // such as "50.5" before exp is changed.
        this.expPrecent = int.Parse(_percent);
        float num = (float.Parse(_percent) / 100);
        this.exp = (int)(GetNeedExp() * num);
    }

    /// <summary>
    /// 根据prop加成属性
    /// </summary>
    public void ChangeAttrbyPo()
    {
        // Each boost multiplies the current value, so calling this twice applies it twice.
        if (po1 == 1)
            damage += damage * WeaponConstant.Po1;
        if (po2 == 1)
            rate += rate * WeaponConstant.Po2;
        if (po3 == 1)
            capacity += (int)(capacity * WeaponConstant.Po3);
    }

    /// <summary>
    /// 检测武器是否可以升级
    /// </summary>
    /// <returns></returns>
    public bool CheckUpdate()
    {
        // At or above the star-based cap, the level is clamped down to the cap and false is
        // returned.
        if (DataEncry.IntDecry(level) >= GetMaxLv())
        {
            level = DataEncry.IntEncry(GetMaxLv());
            return false;
        }
        return true;
    }



    public void Update()
    {
        // Adds one level without checking a cap; CheckUpdate is what clamps it.
        level = DataEncry.IntEncry(DataEncry.IntDecry(level) + 1);
    }

    public void SuperUpdate()
    {
        // Adds 20 levels, clamped to the star-based cap: level 35 with cap 40 ends at 40.
        level = DataEncry.IntEncry(DataEncry.IntDecry(level) + 20);
        if (DataEncry.IntDecry(level) > GetMaxLv())
            level = DataEncry.IntEncry(GetMaxLv());
    }

    public void UpdateSkillEffect()
    {
    }

    public void UpdateDamage()
    {
        // Damage is the base plus one coefficient per level above 1: base 10 at level 3 with
        // coefficient 2 gives 14.
        damage = baseDamage + (Level - 1) * this.m_damageAddition;
    }



    /// <summary>
    /// 得到进阶的武器，如果返回null表示是武器已经达到最大强化等级
    /// </summary>
    /// <returns></returns>
    public Weapon GetEvolutionWeapon()
    {
        // Star 5 is the top tier, so no evolved weapon is returned.
        if (star >= 5)
        {
            return null;
        }
        int tempSkillLevel = this.SkillLevel;
        int tempLevel = this.Level;

        // Temporarily raises star and resets level and skill level to 1 to build the next tier's
        // identifier, then restores them. Star 3 at level 20 asks the factory for a star 4 weapon
        // at level 01 with skill 01.
        ++star;
        level = DataEncry.IntEncry(1);
        this.SkillLevel = 1;
        string identifier = GetWeaponIdentifier();
        --star;
        level = DataEncry.IntEncry(tempLevel);
        this.SkillLevel = tempSkillLevel;
        return WeaponFactory.Instance().CreateWeapon(identifier);
    }

    public int GetEvolutionNeedGem(int _leftnum)
    {
        return WeaponConstant.GetEvolutionNeedGem(star, _leftnum);
    }

    public int GetEvolutionNeedGold()
    {
        return WeaponConstant.GetEvolutionNeedGold(star);
    }
}
