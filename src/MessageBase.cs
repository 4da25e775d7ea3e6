/*
 * Message payload types for battle hits and effects. Each subclass sets m_MsgType in its
 * constructor, so a receiver can check the type and cast the MessageBase to the matching class.
 * The fields carry damage, bullet color, friendly fire, headshot, crit and direction data. Several
 * classes give their power a starting value that a sender may overwrite.
 */
using UnityEngine;

//消息的基础：消息枚举、基础类型、消息结构
public class MessageBase
{
    /// <summary>
    /// Only the subclass constructors set this; a plain MessageBase keeps the enum's default value.
    /// </summary>
    public MESSAGE_TYPE m_MsgType;
}

//子弹属性
public class MsgBattle : MessageBase
{
    public WEAPON_COLOR color;  
    public NormalBullet Attacker;
    public bool isDeadly;
    public bool isFriend;
    /// <summary>
    /// CritRatio is a float here, while MsgShotgun, MsgSnipe and MsgLaser carry an int critRatio.
    /// </summary>
    public float CritRatio;

    public MsgBattle()
    {
        m_MsgType = MESSAGE_TYPE.MSG_BATTLE;
    }
}

//霰弹枪属性
public class MsgShotgun : MessageBase
{
    public WEAPON_COLOR color;	//子弹颜色
    public int damege;			//伤害大小
    public bool isFriend;		//是否伤害己方
    public bool isHeadShot;		//是否出生点火
    public bool isFar;			//是否远距离
    public bool isLaser;		//是否是激光攻击
	public int critRatio;

    public MsgShotgun()
    {
        m_MsgType = MESSAGE_TYPE.MSG_SHOTGUN;
    }
}

//火焰弹属性
public class MsgItemFireBomb : MessageBase
{
    public Vector3 m_Direction;     //方向
    public bool isRevive;           //是否重生
    /// <summary>
    /// Fire bomb power starts at 110, fire-over-time power at 13, and ice and thunder power at 55
    /// each.
    /// </summary>
    public int m_Power = 110;        //伤害大小

    public MsgItemFireBomb()
    {
        m_MsgType = MESSAGE_TYPE.MSG_ITEM_FIREBOMB;
    }
}

//辅助技能——燃烧属性
public class MsgItemFireDot : MessageBase
{
    public int m_Power = 13;        //伤害大小
    public MsgItemFireDot()
    {
        m_MsgType = MESSAGE_TYPE.MSG_SKILL_FIREDOT;
    }
}

//辅助技能——冰枪属性
public class MsgSkillIce : MessageBase
{
    public Vector3 m_Direction;     //方向
    public bool isRevive;           //是否重生
    public int m_Power = 55;        //伤害大小

    public MsgSkillIce()
    {
        m_MsgType = MESSAGE_TYPE.MSG_SKILL_ICE;
    }
}

//辅助技能——雷电属性
public class MsgSkillThunder : MessageBase
{
    public Vector3 m_Direction;          //方向
    public bool isRevive;                //是否重生
    public int m_Power = 55;             //伤害大小

    public MsgSkillThunder()
    {
        m_MsgType = MESSAGE_TYPE.MSG_SKILL_THUNDER;
    }
}

//辅助技能——雷电属性
public class MsgSkillLighting : MessageBase
{
    /// <summary>
    /// This power has no initializer, so it stays 0 unless the sender sets it. Its type tag is
    /// MSG_LIGHTING, which differs from MsgSkillThunder's MSG_SKILL_THUNDER.
    /// </summary>
    public int m_Power;            //伤害大小

    public MsgSkillLighting()
    {
        m_MsgType = MESSAGE_TYPE.MSG_LIGHTING;
    }
}

//命中时伤害属性
public class MsgDamage : MessageBase
{
	public int m_DirectHarm;    //直接伤害
	/// <summary>
	/// The constructor does not set this flag, so it is false unless the sender sets it.
	/// </summary>
	public bool m_ignoreMitigate;
	public int m_PercentageHarm; //伤害的百分比（玩家攻击力)
	public Vector3 m_Direction;   //方向

    public MsgDamage()
    {
        m_MsgType = MESSAGE_TYPE.MSG_DAMAGE;
		m_DirectHarm = 0;
		m_PercentageHarm = 0;
		// A zero direction is what the receiver gets when the sender supplies no hit direction.
		m_Direction = Vector3.zero;
    }
}
public class MsgHeal : MessageBase
{
    public int m_DirectHeal;    //直接治疗
    public int m_PercentageHeal; //治疗的百分比（玩家血量的百分比)

    public MsgHeal()
    {
        m_MsgType = MESSAGE_TYPE.MSG_HEAL;
        m_DirectHeal = 0;
        m_PercentageHeal = 0;
    }
}
public class MsgReduceMana : MessageBase
{
    public int m_Mana;

    public MsgReduceMana()
    {
        m_MsgType = MESSAGE_TYPE.MSG_REDUCEMANA;
        m_Mana = 0;
    }
}

public class MsgWithered : MessageBase
{
	/// <summary>
	/// The constructor does not set m_ratio, so it starts at 0.
	/// </summary>
	public float m_ratio;
	
	public MsgWithered()
	{
		m_MsgType = MESSAGE_TYPE.MSG_WITHERED;
	}
}

public class MsgRecoverMana : MessageBase
{
    public int m_Mana;

    public MsgRecoverMana()
    {
        m_MsgType = MESSAGE_TYPE.MSG_RECOVERMANA;
        m_Mana = 0;
    }
}

public class MsgBossSkillFury : MessageBase
{
    /// <summary>
    /// The HP multiple is a float while the speed multiple is an int, so speed can only be scaled
    /// by whole numbers.
    /// </summary>
    public float HPMultiple;
    public int speedMultiple;
    public float sustainTime;

    public MsgBossSkillFury()
    {
        m_MsgType = MESSAGE_TYPE.MSG_BOSS_SKILL_FURY;
    }
}

//狙击枪属性
public class MsgSnipe : MessageBase
{
    public float damage;				//伤害大小
    public WEAPON_COLOR color;			//子弹颜色
    public int hitCount;				//碰的个数
    public bool isFriend;				//是否伤害己方
    public bool isHeadShoot;			//是否爆头
	
	public bool HashDotSkill;			//拥有类似燃烧的技能
	public float dotDamage;				//类似技能的伤害
	public float dotDuration;			//类似技能的持续时间
    public float dotInterval;           //两次技能施放的时间差
	
	public int critRatio;				//爆击比率	0~100

    public MsgSnipe()
    {
        m_MsgType = MESSAGE_TYPE.MSG_SNIPE;
    }
}

//激光枪属性(自减血)
public class MsgLaser : MessageBase
{
    public float damage;                //伤害大小
    public WEAPON_COLOR color;			//子弹颜色
	public bool isFriend;				//是否伤害己方
    public bool isHeadShoot;			//是否爆头
	
	public int count;					//双爆机率

	public int critRatio;				//小暴机率

    public MsgLaser()
    {
        m_MsgType = MESSAGE_TYPE.MSG_LASER;
    }
}
