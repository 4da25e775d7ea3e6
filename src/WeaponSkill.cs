/*
 * Defines the weapon skill lifecycle, the concrete skills, XML-bound skill data and tuning
 * constants. SkillInit gives a skill its Skill record. ReleaseSkill then passes that record's
 * damage or duration, plus fixed parameters, to the WeaponSkillFactory singleton and calls
 * EndRelease, which notifies SkillManager. CheckBeforeSkill, DelayInit and EndBattle default to
 * allowing release or doing nothing, and only the ice bomb overrides EndBattle. Missile skills
 * take bomb count and spread from a range type given to their constructor.
 */
using Core.Assets;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using Core;
using Core.Audio;
using Core.Resource;
using Core.Info;
using System.Xml.Serialization;
/// <summary>
/// 飞弹类武器技能
/// </summary>

public class WeaponSkill
{
    public Skill info;
    public int rank;
    /// <summary>
    /// Overrides must call this base so info is set, because every ReleaseSkill below reads info.
    /// </summary>
    public virtual void SkillInit(Skill _info,bool isRelease)
    {
        info = _info;
    }
    public virtual bool CheckBeforeSkill()
    {
        return true;
    }
    public virtual void ReleaseSkill()
    {

    }
    public virtual void DelayInit()
    {

    }
    /// <summary>
    /// Each subclass's ReleaseSkill below calls this last, after the factory call, so SkillManager
    /// is notified once per release.
    /// </summary>
    public virtual void EndRelease()
    {
        SkillManager.instance.AfterReleaseSkill();
    }

    public virtual void EndBattle()
    {

    }

}
/// <summary>
/// 武器技能信息
/// </summary>
public class WeaponSkillInfo
{
    /// <summary>
    /// With XmlSerializer, each field maps to an XML attribute of the same name, and numeric
    /// attributes must parse as the field's type.
    /// </summary>
    [XmlAttribute]
    public string id;
    [XmlAttribute]
    public string name;
    [XmlAttribute]
    public string effect;
    [XmlAttribute]
    public int color;
    [XmlAttribute]
    public int type;
    [XmlAttribute]
    public float param;
    [XmlAttribute]
    public float duration;
    [XmlAttribute]
    public float CD;
    [XmlAttribute]
    public int mp;
    [XmlAttribute]
    public float ratio;
    [XmlAttribute]

    public int maxlv;
}
public class WSMissile : WeaponSkill
{
    /// <summary>
    /// The spread of a volley, set by the constructor; damageRange is the damage radius of each
    /// bomb, passed to the factory.
    /// </summary>
    protected float range;
    public float damageRange;
}
/// <summary>
/// 火焰炸弹发射
/// </summary>
public class WSFireMissile : WSMissile
{
    int Num;

    public WSFireMissile(int _rangeType)
    {
        // Range type 1 gives 5 bombs at spread 0.6, type 2 gives 10 at 1.25, and type 3 gives 20
        // with no spread. Any other value leaves Num and range at 0.
        switch (_rangeType)
        {
            case 1://1
                Num = 5;
                range = 0.6f;
                break;
            case 2://0.5-1
                Num = 10;
                range = 1.25f;
                break;
            case 3://0-0.5
                Num = 20;
                range = 0f;
                break;
        }
        damageRange = 1.5f;
    }

    public override void SkillInit(Skill _info, bool isRelease)//isRelease是个无意义的参数
    {
        base.SkillInit(_info, isRelease);
    }
    public override void ReleaseSkill()//释放
    {
        // A count of 20 only comes from range type 3, so that type aims at a fixed point and the
        // others aim at GetNearerEnemyPosition's result.
        if (Num != 20)
        {
            Release(EnemyManager.m_pInstance.GetNearerEnemyPosition());
        }
        else
        {
            Release(new Vector2(80f, -40f));    //瞄准战场的中间位置
        }
    }
    private void Release(Vector2 position)
    {
        WeaponSkillFactory.instance.CreateFireBomb(Num, range, position, info.GetSkill_Damage(), damageRange, false);
        EndRelease();
    }
}
/// <summary>
/// 冰冻炸弹发射
/// </summary>
public class WSIceBomb : WSMissile
{
    int Num;

    public WSIceBomb(int _rangeType)
    {
        switch (_rangeType)
        {
            case 1://1
                Num = 5;
                range = 0.6f;
                break;
            case 2://0.5-1
                Num = 10;
                range = 1.25f;
                break;
            case 3://0-0.5
                Num = 20;
                range = 0f;
                break;
        }
        // Ice bombs use the same count and spread table as fire bombs but a smaller radius, 1
        // against 1.5.
        damageRange = 1f;
    }

    public override void SkillInit(Skill _info, bool isRelease)
    {
        base.SkillInit(_info, isRelease);
    }
    public override void ReleaseSkill()
    {
        if (Num != 20)
        {
            Release(EnemyManager.m_pInstance.GetNearerEnemyPosition());
        }
        else
        {
            Release(new Vector2(80f, -40f));    //瞄准战场的中间位置
        }
    }
    private void Release(Vector2 _position)
    {
        WeaponSkillFactory.instance.CreateIceBomb(Num, range, _position, info.GetSkill_Damage(), damageRange, false);
        EndRelease();
    }
    public override void EndBattle()
    {
        GameRunningData.m_pIns.IceBombShowDownRatio = 1;    //冰冻炸弹减速系数重置
    }
}
/// <summary>
/// 闪电链发射
/// </summary>
public class WSLightingHit : WeaponSkill
{
    int num;
    public WSLightingHit(int _num)
    {
        num = _num;
    }
    public override void ReleaseSkill()
    {
        // Damage is cast to int, so 99.9 becomes 99.
        WeaponSkillFactory.instance.LightingHit(20, (int)(info.GetSkill_Damage()), 50); //20是speed 50貌似是Z轴偏移
        EndRelease();
    }
    public override void SkillInit(Skill _info, bool isRelease)
    {
        base.SkillInit(_info, isRelease);
    }
}
/// <summary>
/// 时流球
/// </summary>
public class WSChronoSphere : WeaponSkill
{
    private int index;
    public WSChronoSphere(int _index)
    {
        index = _index;
    }
    public override void ReleaseSkill()
    {
        WeaponSkillFactory.instance.ChronoSphere(info.GetSkill_Duration(), index);
        EndRelease();
    }
}
public class WSAvatar : WeaponSkill
{
    private int index;
    public WSAvatar(int _index)
    {
        index = _index;
    }
    public override void ReleaseSkill()
    {
        WeaponSkillFactory.instance.Avatar(3, 2, info.GetSkill_Duration(), index);
        EndRelease();
    }
}
public class WSWeaponDamageUp : WeaponSkill
{
    private int index;
    public WSWeaponDamageUp(int _index)
    {
        index = _index;
    }
    public override void SkillInit(Skill _info, bool isRelease)
    {
        base.SkillInit(_info, isRelease);
    }
    public override void ReleaseSkill()
    {
        Debug.LogError(info.m_baseValue);
        // The damage-up factor 2 is fixed here, and m_baseValue is only logged.
        WeaponSkillFactory.instance.WeaponDamageUp(2, info.GetSkill_Duration(), index);
        EndRelease();
    }
}
/// <summary>
/// 伤害减免
/// </summary>
public class WSMitigateDamage : WeaponSkill
{
    private int index;
    public WSMitigateDamage(int _index)
    {
        index = _index;
    }
    public override void SkillInit(Skill _info, bool isRelease)
    {
        base.SkillInit(_info, isRelease);

    }
    public override void ReleaseSkill()
    {
        // The ratio comes from the shared constants, not the skill record, so every level uses 0.6
        // unless that static field changes.
        WeaponSkillFactory.instance.MitigateDamage(WeaponSkillConstant.MitigateSkillRatio, info.GetSkill_Duration(), index);
        EndRelease();
    }
}
/// <summary>
/// 根据武器吸血
/// </summary>
public class WSRecoverHpByWeapon : WeaponSkill
{
    private int index;
    public WSRecoverHpByWeapon(int _index)
    {
        index = _index;
    }
    public override void SkillInit(Skill _info, bool isRelease)
    {
        base.SkillInit(_info, isRelease);
    }
    public override void ReleaseSkill()
    {
        // Only the duration comes from the skill record; the ratio 0.01 comes from RecoverHpRatio.
        WeaponSkillFactory.instance.RecoverHp(WeaponSkillConstant.RecoverHpRatio, info.GetSkill_Duration(), index);
        EndRelease();
    }
}
public class WeaponSkillConstant
{
    /// <summary>
    /// Every field is public static and not readonly, so a change made anywhere at runtime is seen
    /// by every reader.
    /// </summary>
    public static bool IsKillHeal = false;
    /// <summary>
    /// The suffixes _3, _4 and _5 give one value per star tier; e.g. tier 5 pairs damage 500 with
    /// duration 10 and interval 0.5, while tiers 3 and 4 share damage 250.
    /// </summary>
    public static int dotDamage_3 = 250;//燃烧持续
    public static int dotDamage_4 = 250;
    public static int dotDamage_5 = 500;

    public static int dotDuration_3 = 5;
    public static int dotDuration_4 = 10;
    public static int dotDuration_5 = 10;

    public static float dotInterval_3 = 0.5f;
    public static float dotInterval_4 = 0.5f;
    public static float dotInterval_5 = 0.5f;

    public static int pop_Range = 100;
    public static float pop_DamageRatio = 0.1f;

    /// <summary>
    /// Lightning ratios rise by 8 per star: 24, 32, 40.
    /// </summary>
    public static int LightingDamageRatio_Star3 = 24;
    public static int LightingDamageRatio_Star4 = 32;
    public static int LightingDamageRatio_Star5 = 40;

    public static int Gold_HeadShot_Ratio = 2;
    public static int HealHp = 5;
    public static int HealHp_3 = 3;
    public static int HealHp_4 = 4;
    public static int HealHp_5 = 5;
    public static float MitigateRatio_3 = 0.33f;
    public static float MitigateRatio_4 = 0.5f;
    public static float MitigateRatio_5 = 0.66f;

    public static int Gold_HeadShot_upRatio_3 = 6;
    public static int Gold_HeadShot_upRatio_4 = 8;
    public static int Gold_HeadShot_upRatio_5 = 10;

    /// <summary>
    /// Rate multipliers rise by 0.2 per star, starting from 1.4.
    /// </summary>
    public static float RateUp_Star3 = 1.4f;
    public static float RateUp_Star4 = 1.6f;
    public static float RateUp_Star5 = 1.8f;


    public static float MitigateSkillRatio = 0.6f;
    public static float RecoverHpRatio = 0.01f;	// 根据武器而吸血武器技能 吸血系数;
    public static float HeadShotAmplify = 1f;
    public static float CharacterAttackRatio = 1f;

    public static float SimonSlowDownRatio = 0.8f;
    public static float WitheredRatio = 0.02f; //武器技能凋零系数

    public static float HeadKillPro = 0.02f; //恢复百分比血量
}
