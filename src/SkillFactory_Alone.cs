/*
 * Builds the skill catalogue from the SkillInfo XML resource and hands out copies of it. Skill
 * holds one skill's static data and its level, stored through DataEncry like the cooldown. The
 * damage, duration and cost formulas live in SkillConstant, and unlocking depends on another
 * skill's level in the running package. SkillFactory_Alone is a lazily created singleton whose
 * constructor parses the XML once into a static pool keyed by two-character id. CreateSkill
 * returns a clone from that pool, optionally with a level taken from a four-character identifier
 * like the one GetSkillIdentifier produces.
 */
using System.Collections.Generic;
using System.Xml;

using UnityEngine;

public class Skill : MonoBehaviour
{
    public string id;
    public SkillSeries skillType;
    public string name;
    public string describe;

    private int m_cd;
    /// <summary>
    /// Held in encoded form; read and write it only through Level.
    /// </summary>
    private int m_level;
    /// <summary>
    /// Plain int, unlike level and cooldown; Level at or above this counts as max.
    /// </summary>
    private int m_maxLevel;

    public string unlockDesc;
    /// <summary>
    /// Key of the skill whose level gates this one; unlockRequire is the level that skill must
    /// reach.
    /// </summary>
    public string unlockId;
    private int unlockRequire;

    public UpgradeType changeType;
    public COSTTYPE currency;
    private int m_upgradePrice;

    public float m_baseValue;
    private float m_upgradeCoe;

    public int Level
    {
        get
        {
            return DataEncry.IntDecry(m_level);
        }
        set
        {
            m_level = DataEncry.IntEncry(value);
        }
    }

    public int CD
    {
        get
        {
            return DataEncry.IntDecry(m_cd);
        }
        set
        {
            m_cd = DataEncry.IntEncry(value);
        }
    }

    public void Init_MaxLv(int _level)
    {
        m_maxLevel = _level;
    }

    public bool IsMaxLv()
    {
        return Level >= m_maxLevel;
    }
    public void Init_SkillValue(float _basic, float _upgradeCoe)
    {
        m_baseValue = _basic;
        m_upgradeCoe = _upgradeCoe;
    }

    public void Init_SkillUpgrade(int _price, int _unlockRequire)
    {
        m_upgradePrice = _price;
        unlockRequire = _unlockRequire;
    }

    public bool DoesSkillUnlock()
    {
        return SkillConstant.DoesTheSkillUnlock(unlockId, unlockRequire);
    }

    /// <summary>
    /// True only for a skill that is unlocked but not yet upgraded; a locked level-0 skill gives
    /// false.
    /// </summary>
    public bool DoesSkillLvZero()
    {
        return Level == 0 && DoesSkillUnlock();
    }

    public float GetSkill_Damage()
    {
        return SkillConstant.Calc_Damage(Level, m_baseValue, m_upgradeCoe);
    }

    /// <summary>
    /// Returns 0 at max level, so there is no next value to show.
    /// </summary>
    public float GetSkill_NextDamage()
    {
        if (!IsMaxLv())
            return SkillConstant.Calc_Damage(Level + 1, m_baseValue, m_upgradeCoe);
        return 0;
    }

    public float GetSkill_Duration()
    {
        return SkillConstant.Calc_Duration(Level, m_baseValue, m_upgradeCoe);
    }

    public float GetSkill_NextDuration()
    {
        return SkillConstant.Calc_Duration(Level + 1, m_baseValue, m_upgradeCoe);
    }

    public int GetUpgradeCost()
    {
        return SkillConstant.Calc_CostCurrency(Level, m_upgradePrice);
    }

    /// <summary>
    /// Appends the level as two digits: id "01" at level 5 gives "0105", and at level 12 gives
    /// "0112". Levels over 99 make a longer string, which CreateSkill rejects.
    /// </summary>
    public string GetSkillIdentifier()
    {
        string first = id;
        string second = Level <= 9 ? "0"+ Level : Level.ToString();

        return first + second;
    }

    /// <summary>
    /// Copies every field, including the private ones. Level and CD are decoded and re-encoded
    /// through their properties.
    /// </summary>
    public Skill Clone()
    {
        return new Skill
        {
            id = id,
            name = name,
            describe = describe,
            skillType = skillType,
            CD = this.CD,
            Level = Level,
            m_maxLevel = m_maxLevel,
            unlockDesc = unlockDesc,
            unlockId = unlockId,
            unlockRequire = unlockRequire,
            changeType = changeType,
            currency = currency,
            m_upgradePrice = m_upgradePrice,
            m_baseValue = m_baseValue,
            m_upgradeCoe = m_upgradeCoe
        };
    }
}

public class SkillFactory_Alone : MonoBehaviour
{
    private static SkillFactory_Alone instance;

    private static Dictionary<string, Skill> skillPool;
    private SkillFactory_Alone()
    {
        skillPool = new Dictionary<string, Skill>();
        LoadXmlInfo();
    }

    /// <summary>
    /// The first call parses the XML; later calls reuse the instance and the static pool.
    /// </summary>
    public static SkillFactory_Alone Instance()
    {
        if (object.ReferenceEquals(instance, null))
        {
            instance = new SkillFactory_Alone();
        }
        return instance;
    }

    private void LoadXmlInfo()
    {
        TextAsset _xml = Resources.Load("XML/SkillInfo") as TextAsset;

        XmlDocument document = new XmlDocument();
        document.LoadXml(_xml.text);

        XmlNode node = document.SelectSingleNode("SkillInfo");
        XmlNodeList list = node.ChildNodes;

        foreach (XmlNode var in list)
        {
            XmlElement element = var as XmlElement;

            Skill skill = new Skill();
            skill.id = element.GetAttribute("id");
            skill.name = element.GetAttribute("name");
            skill.describe = element.GetAttribute("effect");
            // The type attribute must be a key of GameConstant_StandAlone.SkillTypes, or the
            // lookup throws.
            skill.skillType = GameConstant_StandAlone.SkillTypes[element.GetAttribute("type")];
            skill.CD = int.Parse(element.GetAttribute("cd"));
            skill.Level = 0;
            skill.Init_MaxLv(int.Parse(element.GetAttribute("maxlv")));
            // Invariant culture makes a value like "1.5" parse the same on devices whose locale
            // uses a decimal comma.
            skill.Init_SkillValue(float.Parse(element.GetAttribute("baseValue"), System.Globalization.CultureInfo.InvariantCulture), float.Parse(element.GetAttribute("upgradeCoe"), System.Globalization.CultureInfo.InvariantCulture));

            string _changeType = element.GetAttribute("changeType");
            // Any value other than "1" counts as duration.
            skill.changeType = _changeType.Equals("1") ? UpgradeType.DAMAGE : UpgradeType.DURATION;

            skill.unlockDesc = element.GetAttribute("unlockDesc");
            // unlockCondition has the form key:level and upgradePrice the form currency:price.
            // Both need the colon, or index 1 throws.
            string[] unlockConditon = element.GetAttribute("unlockCondition").Split(':');
            skill.unlockId = unlockConditon[0];

            string[] prices = element.GetAttribute("upgradePrice").Split(':');
            // Only "coin", in any letter case, means coins; every other word means gems.
            skill.currency = prices[0].Equals("coin",System.StringComparison.CurrentCultureIgnoreCase) ? COSTTYPE.COINS : COSTTYPE.GEMS;
            skill.Init_SkillUpgrade(int.Parse(prices[1]), int.Parse(unlockConditon[1]));

            // A repeated id throws here and aborts the load.
            skillPool.Add(skill.id, skill);
        }
    }

    /**
     *  input form like: "0102"
     */
    public Skill CreateSkill(string _id)
    {
        // "0105" clones skill "01" and sets it to level 5. "01" clones it at the pool's level 0.
        // Any other length returns null, and an unknown id throws from the dictionary.
        if (_id.Length >= 2)
        {
            if (_id.Length == 4)
            {
                int level = int.Parse(_id.Substring(2, 2));
                Skill info = skillPool[_id.Substring(0, 2)].Clone();
                info.Level = level;
                return info;
            }
            else if (_id.Length == 2)
            {
                return skillPool[_id.Substring(0, 2)].Clone();
            }
        }
        return null;
    }
}
