/*
 * Drives one enemy: its HP, movement speed, colour variant and a swappable state object (m_pSate)
 * that does the per-frame and per-message work. Hit messages that pass MSG_Game go to the current
 * state's ProcessMessage. ProcessMessage(MessageBase) turns each message type into damage through
 * RestrainRelation, DamageConstant, the headshot factor and the buff factors, subtracts it from
 * m_HP, then lets BeDamage or CheckHp show numbers, push the enemy and run the death sequence.
 * Update polls time-stamped flags for burning, JiTui, slow, stun and the hit tint before calling
 * m_pSate.ProcessLogic, and calls Remove once the death delay has passed. Relogic resets the
 * values for each life, and SetAttribute and SetColor load per-spawn data and the body variant.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EasyMotion2D;

public class EnemyBase : EnemySpuerBase
{
    public GameObject Head;
    public EnemyEffect effectManager;
    public GameObject m_EffectFireLeft;
    public GameObject m_EffectStar;
    public GameObject m_EffectIceLeft;
    public GameObject m_HP_Group;
    public UIProgressBar HpBar;
    public string EnemyName = "Enemy";
    // 怪物基本属性
    public int m_BaseHP = 300;
    /// <summary>
    /// Current HP. RefreshHpBar divides it by m_BaseHP, and Relogic, SetHP and SetAttribute reset
    /// it to m_BaseHP.
    /// </summary>
    public int m_HP = 300;
    public int m_Attack = 100;
    /// <summary>
    /// The speed that the slow, stun, rest, fury and JiTui effects restore when they end, while
    /// m_MoveSpeed holds the speed currently applied.
    /// </summary>
    public float m_BaseMoveSpeed = 30.0f;
    public float m_OrigSpeed = 30.0f;
    public float m_MoveSpeed = 30.0f;
    public float m_WaitingTime = 3.0f;
    public ENEMY_TYPE m_EnemyType;
    public MOVE_TYPE m_MoveType;
    /// <summary>
    /// Relogic resets x to -1, and JiTui replaces the whole vector with a unit vector pointing
    /// toward x = Common.ENEMY_SPAWN_TOP.
    /// </summary>
    public Vector3 m_Direction = new Vector3(-1, 0, 0);
    public ENEMY_STATE m_LastState;
    public ENEMY_STATE m_CurrentState;
    //新增
    public ENEMY_TYPE type;
    /// <summary>
    /// Wave number copied from EnemyInfomation in SetAttribute; in survive mode DropItem feeds it
    /// into the coin formulas.
    /// </summary>
    public int m_Wava;
    public int m_KillMoney;
    private float m_WaitTime = 3f;
    /// <summary>
    /// Throttles damage-number popups: set after a number is shown and cleared by Invoke_digit 0.3
    /// s later, or 0.5 s after a headshot. Critical popups neither check nor set it differently;
    /// they are skipped only while it is true.
    /// </summary>
    public bool isdigitShow = false;
    public WEAPON_COLOR color;
    /// <summary>
    /// Index-aligned with red_Sprites, blue_Sprites and green_Sprites: ChangeBody gives the
    /// component whose fullPath equals paths[j] the sprite at index j of the array for the current
    /// colour.
    /// </summary>
    public string[] paths;
    public EasyMotion2D.Sprite[] red_Sprites;
    public EasyMotion2D.Sprite[] blue_Sprites;
    public EasyMotion2D.Sprite[] green_Sprites;
    public EasyMotion2D.Sprite equipSprite;
    //召唤出来的怪物
    public bool isSummon = false;
    /// <summary>
    /// Guards Fury so a second fury message does nothing until OutFury clears it.
    /// </summary>
    private bool isFuryed;
    /// <summary>
    /// Drop kind taken from EnemyInfomation; DeadDrop acts only on 1, 2 or 3.
    /// </summary>
    private int drop;
    private string dropItemId;
    public EnemyInfomation infomation;

    /// <summary>
    /// Vertical offset that AddEffect adds to the enemy's position when placing an effect.
    /// </summary>
    private int EffectAdjust = 35;
    //移动过程中检测的距离
    public float m_AttackDistance;
    public float m_AttackDistancesNear;
    public bool m_bUsedSkill = false;
    //停顿
    public bool m_bPeg = false;
    //更新危险值
    public bool m_bUpdateDangerVolume = false;
    //攻击的目标
    public GameObject m_AttackTarget;
    public MessageBase m_CurrentEffectBattleInfo;
    public List<GameObject> m_EffectList;
    public GameObject m_ParentCreator;
    /// <summary>
    /// Current state object. ChangeState replaces it, and Update, collisions, messages and
    /// animation events are forwarded to it.
    /// </summary>
    public EnemyStateBase m_pSate;
    public float m_ShadowPositionY = 35f;
    //怪物受击后持续变色的时间
    private float ColorShowTime = 0.15f;
    //受击后持续显示血条的时间
    private float HpShowTime = 1f;
    public EasyMotion2D.SpriteRenderer spriteRenderer;
    public SpriteAnimation spriteAnimation;


    public GameObject m_ShadowPrefab;
    private Transform m_Shadow;
    private bool isKilledByFriend;

    public float MoveSpeedAdjust = 1.7f;
    public bool isRest = false;
    //是否暂停状态 
    bool Stoped = false;
    private float ChangeColorTimeCounter = 0f;
    private float HP_Adjust = 0.35f;
    private bool bChangeColor = false;
    private float ShowHpTimeCounter = 0f;
    private bool bShowHP = false;
    private GameObject pUI;
    private GameObject EffectObject;
    private EnemyBase EnemyBaseScript;
    /// <summary>
    /// Timestamp of the last hit effect; HitEffect and ShowHeadShootEffect compare it against
    /// HitedCreateRate (0.3 s after Relogic) to rate-limit effects.
    /// </summary>
    private float HitedCreateTime;
    private float HitedCreateRate;
    private float HeadShotCreateTime;
    private float HeadShotCreateRate;
    /// <summary>
    /// Multiplies every damage source except MsgDamage, MsgWithered and the sniper DoT; IRest
    /// raises it to 2 for the duration of a rest.
    /// </summary>
    public float amplifyDamageRatio = 1f;
    public bool DeadInHeadShot = false;
    //animation duration
    public float m_AnimationDeadDuration = 2.0f;
    /// <summary>
    /// Seconds between EnemyDead and Remove when the last hit was a headshot, against
    /// m_AnimationDeadDuration otherwise.
    /// </summary>
    public float m_AnimationDeadDuration_HeadShot = 4.0f;

    private GameObject m_ComboManager;
    /// <summary>
    /// Seconds since the last RefreshHpBar; Update hides the bar once this reaches 2.
    /// </summary>
    private float showHpBarTime = 0f;

    /// <summary>
    /// Set by RestrainRelation on weapon hits and reset to NormalDamage by Relogic. It picks the
    /// sound and effect in HitSound and HitEffect and the mana in GetMana, and LowDamage blocks
    /// JiTui in BeDamage.
    /// </summary>
    private HitType hitType;
    /// <summary>
    /// Walk animation speed captured in Relogic; changeSpeed multiplies it to slow the walk cycle.
    /// </summary>
    private float initalFrameSpeed;
    public string m_CurrentUsedSkillName = "Skill";
    private bool isResumeHp;
    /// <summary>
    /// Copied from the most recent shotgun message; LaserShotGunLow only slows the enemy when it is
    /// true.
    /// </summary>
    private bool isLaser;
    //AttackRate 表示怪物两次攻击动作之间的等待时间 单位秒
    public float m_AttackRate = 1f;//攻击速率
    //死亡逻辑
    public bool m_bDead = false;
    /// <summary>
    /// Time.time at EnemyDead; Update measures the death delay from it.
    /// </summary>
    private float m_TimeCounter = 0.0f;
    //X Real reference to self , Y is Fake  about  JiTui effect.
    private Vector3 DesPosition;

    public bool bJiTui = false;
    /// <summary>
    /// Time.time when the current JiTui began. It serves both as the duration start (JiTuiTime) and
    /// as the cooldown start (repelCD).
    /// </summary>
    private float JiTuiCounter = 0;
    private int JiTuiMoveSpeed;
    //新增 散弹枪减速
    private bool isShotGunSlow = false;

    public bool bSlowDown = false;
    /// <summary>
    /// Time.time of the last ice hit; Update ends the slow IceDeltaTime * IceBombShowDownRatio
    /// seconds after it.
    /// </summary>
    private float SlowDownCounter = 0;

    public bool bStun = false;
    /// <summary>
    /// Time.time of the last thunder hit; Update ends the stun ThunderShunTime *
    /// ThunderBombStunRatio seconds after it.
    /// </summary>
    private float StunCounter = 0;

    private bool bFireDot = false;
    /// <summary>
    /// Burn start time. The burn lasts FireDotTime seconds, and DotCounter/DotRate space the ticks
    /// 0.9 s apart inside it.
    /// </summary>
    private float FireDotCounter = 0;
    public float FireDotTime = 3f;
    private float DotCounter = 0;
    private float DotRate = 0.9f;
    private float JiTuiTime = 0.1f;

    public float m_HPAddRate = 1f;
    private float CriticalTimeCounter = 0;

    /// <summary>
    /// Set only while a SnipeDot coroutine runs, so a second sniper DoT is not started on top of
    /// it.
    /// </summary>
    bool isAttachDot = false;

    /// <summary>
    /// Resets the per-life values when an enemy is (re)spawned. It reads the Walk animation state,
    /// so spriteAnimation from Awake must already be set. Setting HitedCreateTime and
    /// HeadShotCreateTime to now means no hit or headshot effect appears in the first 0.3 s.
    /// </summary>
    public void Relogic()
    {
        CriticalTimeCounter = 0;
        DeadInHeadShot = false;
        Head.tag = "Head";
        hitType = HitType.NormalDamage;
        // Base that changeSpeed scales; it must be captured before any slow changes the walk
        // speed.
        initalFrameSpeed = this.spriteAnimation.animationStates[EnemyName + "Walk"].speed;
        JiTuiMoveSpeed = GameRunningData.m_pIns.JiTuiMoveSpeed;
        m_Direction.x = -1;
        HitedCreateTime = Time.time;
        HeadShotCreateTime = Time.time;
        HitedCreateRate = 0.3f;
        m_EffectFireLeft.SetActive(false);
        m_EffectStar.SetActive(false);
        if (m_EffectIceLeft != null)
        {
            m_EffectIceLeft.SetActive(false);
        }
        // Sets the draw depth from the spawn height, so lower enemies draw above higher ones.
        FreshDepth();
        m_MoveSpeed = m_BaseMoveSpeed;
        m_HP = m_BaseHP;
        m_HP_Group.SetActive(true);
        if (Head != null)
        {
            Head.SetActive(true);
        }
        isdigitShow = false;
        // The bar stays hidden until the first RefreshHpBar.
        HpBar.gameObject.SetActive(false);
    }
    public virtual void Init()
    {
    }

    /// <summary>
    /// Hook for subclasses; Start calls it right after the initial move state has begun.
    /// </summary>
    public virtual void RealStart()
    {

    }

    public virtual void StopSkill()
    {

    }

    /// <summary>
    /// Hook for subclasses; ProcessMessage calls it at the end of every message, including
    /// non-damage ones.
    /// </summary>
    public virtual void BeAttack()
    {

    }

    /// <summary>
    /// Runs by name through Invoke after a damage number is shown, reopening popups for this enemy.
    /// </summary>
    void Invoke_digit()
    {
        isdigitShow = false;
    }
    public void HiddenHPbar()
    {
        HpBar.gameObject.SetActive(false);
    }

    /// <summary>
    /// Presentation and follow-up after a weapon hit; the caller has already subtracted _nDamage
    /// from m_HP. It may roll a head kill that sets HP to 0, shows the number popup, and, if the
    /// enemy survives, shows the HP group, may push it with JiTui and plays the hit effect. Last,
    /// CheckHp runs the death sequence if HP is gone.
    /// </summary>
    void BeDamage(int _nDamage, bool isFriend, bool isHeadShoot, bool isPlaySound, bool isCritical)
    {
        bool isHeadKKill = false;
        
        if (BattleRunningData.instance.HeadKillEnable)
        {
            // Random.Range(int, int) excludes the upper bound, so this draws 0..99 and the "<"
            // test passes on HeadKillPro * 100 of them: a HeadKillPro of 0.05 passes on 0..4,
            // which is 5 of 100 rolls.
            if (UnityEngine.Random.Range(0, 100) < WeaponSkillConstant.HeadKillPro * 100)
            {
                m_HP = 0;
                isHeadKKill = true;
            }
        }
        

        if(isHeadKKill)
        {
            // A head kill shows its own effect instead of a damage number, whether or not the hit
            // came from a friend.
            EffectFactory.m_pInstance.CreateBossEffect(EFFECT_TYPE.Effect_HeadKill, HpBar.transform.position + new Vector3(-50, 10, 0));
        }
        else if (!isFriend && !isdigitShow)
        {
            if(isCritical)
            {
                // A critical shows the critical marker with no number text.
                BattleDigitManager.instance.Show(DIGIT_TYPE.CRITICAL, string.Empty, HpBar.transform.position + new Vector3(-50, 10, 0), DigitAnimType.LARGEN);
                
            }
            else
            {
                if (isHeadShoot)
                {
                    BattleDigitManager.instance.Show(DIGIT_TYPE.NORMAL, string.Empty + _nDamage, HpBar.transform.position + new Vector3(-50, 10, 0), DigitAnimType.LARGEN);
                    this.Invoke("Invoke_digit", 0.5f);

                }
                else
                {
                    BattleDigitManager.instance.Show(DIGIT_TYPE.NORMAL, string.Empty + _nDamage, HpBar.transform.position + new Vector3(5, 10, 0), DigitAnimType.NORMAL);
                    this.Invoke("Invoke_digit", 0.3f);
                }
                isdigitShow = true;
            }
        }
        // Only a surviving enemy gets the HP display, the push and the hit flash; a dead one goes
        // straight to CheckHp.
        if (m_HP > 0)
        {
            m_HP_Group.SetActive(true);
            ShowHpTimeCounter = Time.time;
            bShowHP = true;

            // The push is skipped while attacking or waiting, while slowed or stunned, when
            // repelTime is zero, on LowDamage hits and for ENEMY_ZOMBIE_04.
            if (m_CurrentState != ENEMY_STATE.ENEMY_ATTACK && m_CurrentState != ENEMY_STATE.ENEMY_WAITING
                && !bSlowDown && !bStun
                && CombatData.m_pIns.repelTime > 0 && hitType != HitType.LowDamage && m_EnemyType != ENEMY_TYPE.ENEMY_ZOMBIE_04)
            {
                JiTui(false);
            }
            HitEffect();
        }

        // isFriend is passed on so friendly kills are not counted toward stage success.
        CheckHp(isPlaySound, isFriend);
    }

    /// <summary>
    /// Runs the death sequence when m_HP is at or below 0. Kills from friends are not counted in
    /// EnemyKilled and do not trigger JudgeStageSuccess, but still add combo, drop coins and items
    /// and grant mana. Retagging to "InDeadList" makes MSG_Game ignore later messages, so that path
    /// cannot trigger the sequence twice.
    /// </summary>
    public void CheckHp(bool isPlaySounds, bool isFriend)
    {
        if (m_HP <= 0)
        {
            if (isPlaySounds)
            {
                HitSound();
            }
            if (!isFriend)
            {
                BattleRunningData.instance.EnemyKilled++;
                //判断本关死亡怪物数量是否等于总数量
                EnemyManager.m_pInstance.JudgeStageSuccess();
            }
            // m_ComboManager is found in Start, so CheckHp must not run before Start.
            m_ComboManager.SendMessage("ComboAdd");
            DropItem();
            DeadDrop();
            // EnemyDead removes the enemy from aliveEnemyList and starts the timer that Update
            // uses to call Remove.
            EnemyDead();
            GetMana();
            ChangeState(ENEMY_STATE.ENEMY_DIE);
            tag = "InDeadList";
            Head.tag = "None";
        }
    }

    /// <summary>
    /// Heals a fraction of base HP at most once per 0.5 s, with the cap at m_BaseHP. For example,
    /// base 300 and ratio 0.2 add 60, so 200 becomes 260, while 280 would be capped at 300.
    /// </summary>
    public void ResumeHP(float _ratio)
    {
        if (!isResumeHp)
        {
            isResumeHp = true;
            m_HP += (int)(m_BaseHP * _ratio);
            if (m_HP > m_BaseHP)
            {
                m_HP = m_BaseHP;
            }
            RefreshHpBar();
            EffectFactory.m_pInstance.CreateBossEffect(EFFECT_TYPE.Effect_NurseHeal, effectManager.animations[0].gameObject.transform.position);
            Invoke("ResetResumeHp", 0.5f);
        }
    }
    void ResetResumeHp()
    {
        isResumeHp = false;
    }
    /// <summary>
    /// Turns one message into damage or a visual change. Weapon messages (bullet, snipe, laser,
    /// shotgun) go through colour ratio, crit roll, headshot factor and buff factors, truncating to
    /// int at each step. Skill and item messages apply flat power times amplifyDamageRatio.
    /// MsgDamage and MsgWithered use HP directly. Every path ends with RefreshHpBar and BeAttack.
    /// </summary>
    public virtual void ProcessMessage(MessageBase message)
    {
        if (message == null)
            return;

        switch (message.m_MsgType)
        {
            case MESSAGE_TYPE.MSG_BATTLE:
                MsgBattle battleMessage = (MsgBattle)message;
                NormalBullet bullet = battleMessage.Attacker;
                // For example, m_Attack 100 with ratio 1 gives 100. A crit makes it 300, and with
                // the other factors at 1 the enemy loses 300 HP.
                int nHurt = (int)(bullet.m_Attack * RestrainRelation(color, battleMessage.color));
                bool isCritical;
                nHurt = DamageConstant(nHurt, bullet.m_CritRatio, out isCritical);

                // DeadInHeadShot is reassigned on every weapon hit, so only the last hit decides
                // the longer death delay and the doubled coins.
                if (bullet.isHeadShot)
                {
                    nHurt = (int)(CombatData.m_pIns.headshotDamage * nHurt * GameRunningData.m_pIns.HeadShootRatio * WeaponSkillConstant.HeadShotAmplify);

                    DeadInHeadShot = true;
                }
                else
                {
                    DeadInHeadShot = false;
                }

                // buff 及 character skill 加成（计算顺序需调整到此处）
                nHurt = (int)(amplifyDamageRatio * nHurt * WeaponSkillConstant.CharacterAttackRatio * BattleRunningData.instance.characterAttackUp);


                m_HP -= nHurt;
                // isPlaySound is true only for bullets, so only their killing blow plays HitSound
                // from CheckHp.
                BeDamage(nHurt, battleMessage.isFriend, bullet.isHeadShot, true, isCritical);
                break;
            case MESSAGE_TYPE.MSG_SNIPE:
                MsgSnipe snipeMessage = (MsgSnipe)message;
                int damage = (int)(snipeMessage.damage * RestrainRelation(color, snipeMessage.color));
                bool isSnipeCritical;
                damage = DamageConstant(damage, snipeMessage.critRatio, out isSnipeCritical);
                if (snipeMessage.isHeadShoot)
                {
                    damage = (int)(CombatData.m_pIns.headshotDamage * damage * GameRunningData.m_pIns.HeadShootRatio * WeaponSkillConstant.HeadShotAmplify);



                    DeadInHeadShot = true;
                }
                else
                {
                    DeadInHeadShot = false;
                }
                // hitCount 0 plays the first-shot sound; any later hit of the same snipe plays the
                // second one.
                if (snipeMessage.hitCount == 0)
                {
                    SoundController.m_pIns.PlaySoundByNameSolo("Sniper_1stAttack");
                }
                else
                {
                    SoundController.m_pIns.PlaySoundByNameSolo("Sniper_2stAttack");
                }
                //伤害加成
                damage = (int)(amplifyDamageRatio * damage * WeaponSkillConstant.CharacterAttackRatio * BattleRunningData.instance.characterAttackUp);

                m_HP -= damage;
                BeDamage(damage, snipeMessage.isFriend, snipeMessage.isHeadShoot, false, isSnipeCritical);
                // isAttachDot keeps a second sniper DoT from stacking while one is running; it is
                // set to false when the coroutine ends, including when death cuts it short.
                if (snipeMessage.HashDotSkill && !isAttachDot)
                {
                    StartCoroutine(SnipeDot(snipeMessage.dotDamage, snipeMessage.dotDuration, snipeMessage.dotInterval));
                }
                break;
            case MESSAGE_TYPE.MSG_LASER:
                MsgLaser laserMessage = (MsgLaser)message;

                //(1-局内技能锤炼的伤害倍率(0-1)*已施加伤害次数)表示敌人受到的伤害系数
                int damage1 = (int)(laserMessage.damage * RestrainRelation(color, laserMessage.color) * (1 - WeaponSkillConstant.pop_DamageRatio * laserMessage.count));
                bool isLaserCritical;
                damage1 = DamageConstant(damage1, laserMessage.critRatio, out isLaserCritical);
                if (laserMessage.isHeadShoot)
                {
                    damage1 = (int)(CombatData.m_pIns.headshotDamage * damage1 * GameRunningData.m_pIns.HeadShootRatio *WeaponSkillConstant.HeadShotAmplify);



                    DeadInHeadShot = true;
                }
                else
                {
                    DeadInHeadShot = false;
                }

                // buff 及 character skill 加成（计算顺序需调整到此处）
                damage1 = (int)(amplifyDamageRatio * damage1 * WeaponSkillConstant.CharacterAttackRatio * BattleRunningData.instance.characterAttackUp);


                m_HP -= damage1;
                BeDamage(damage1, laserMessage.isFriend, laserMessage.isHeadShoot, false, isLaserCritical);
                break;
            case MESSAGE_TYPE.MSG_SHOTGUN:
                BeShotByShotgun(message);
                break;
            case MESSAGE_TYPE.MSG_ITEM_FIREBOMB:
                // Flat damage with no crit or headshot; a survivor also starts or restarts the
                // burn that Update ticks.
                MsgItemFireBomb firebombMessage = (MsgItemFireBomb)message;
                int m_Power = firebombMessage.m_Power;

                m_Power = (int)(amplifyDamageRatio * m_Power);

                m_HP -= m_Power;

                if (m_HP > 0)
                {
                    m_HP_Group.SetActive(true);

                    ShowHpTimeCounter = Time.time;

                    bShowHP = true;

                    BeenFireAttack();
                }

                CheckHp(false, false);
                break;
            case MESSAGE_TYPE.MSG_SKILL_FIREDOT:
                // This is the message Update sends on each burn tick; its power is reduced only by
                // amplifyDamageRatio.
                MsgItemFireDot firedotMessage = (MsgItemFireDot)message;
                int powerValue = firedotMessage.m_Power;

                powerValue = (int)(amplifyDamageRatio * powerValue);
                m_HP -= powerValue;


                if (m_HP > 0)
                {
                    m_HP_Group.SetActive(true);
                    ShowHpTimeCounter = Time.time;
                    bShowHP = true;
                }
                CheckHp(false, false);
                break;
            case MESSAGE_TYPE.MSG_SKILL_ICE:
                // A survivor is slowed by BeenIceAttack, and each ice hit restarts the slow timer.
                MsgSkillIce iceMessage = (MsgSkillIce)message;
                int power = iceMessage.m_Power;

                power = (int)(amplifyDamageRatio * power);

                m_HP -= power;


                if (m_HP > 0)
                {
                    m_HP_Group.SetActive(true);
                    ShowHpTimeCounter = Time.time;
                    bShowHP = true;
                    BeenIceAttack();
                }
                CheckHp(false, false);
                break;
            case MESSAGE_TYPE.MSG_SKILL_THUNDER:
                // A survivor is stunned by BeenThunderAttack.
                MsgSkillThunder thunderMessage = (MsgSkillThunder)message;
                int power1 = thunderMessage.m_Power;

                power1 = (int)(amplifyDamageRatio * power1);

                m_HP -= power1;


                if (m_HP > 0)
                {
                    m_HP_Group.SetActive(true);
                    ShowHpTimeCounter = Time.time;
                    bShowHP = true;
                    BeenThunderAttack();
                }
                CheckHp(false, false);
                break;
            case MESSAGE_TYPE.MSG_LIGHTING:
                MsgSkillLighting skillLighting = (MsgSkillLighting)message;
                int power2 = skillLighting.m_Power;

                power2 = (int)(amplifyDamageRatio * power2);

                m_HP -= power2;
                if (m_HP > 0)
                {
                    m_HP_Group.SetActive(true);
                    bShowHP = true;
                }
                CheckHp(false, false);
                break;

            case MESSAGE_TYPE.MSG_CHANGECOLORBLACK:

                // Dims the sprite to 60 % grey until MSG_CHANGECOLORORIG or a hit tint resets it.
                spriteRenderer.color = new Color(0.6f, 0.6f, 0.6f);

                break;
            case MESSAGE_TYPE.MSG_CHANGECOLORORIG:

                spriteRenderer.color = new Color(1f, 1f, 1f);

                break;
            case MESSAGE_TYPE.MSG_DAMAGE:
                // Direct damage plus a percentage of base HP, not scaled by amplifyDamageRatio.
                // For example, base 300 with 10 direct and 10 percent removes 10 + 30 = 40.
                MsgDamage msgDamage = (MsgDamage)message;
                m_HP -= msgDamage.m_DirectHarm;
                //百分比伤害
                m_HP -= (int)(m_BaseHP * msgDamage.m_PercentageHarm / 100f);

                CheckHp(true, false);
                break;
            case MESSAGE_TYPE.MSG_BOSS_SKILL_FURY:
                Fury((MsgBossSkillFury)message);
                break;
            case MESSAGE_TYPE.MSG_WITHERED:
                // Removes m_ratio of base HP; a ratio of 0.25 on base 300 removes 75.
                MsgWithered msgWithered = (MsgWithered)message;
                m_HP -= (int)(msgWithered.m_ratio * m_BaseHP);
                CheckHp(true, false);
                break;
            default:
                break;
        }
        // Runs after every message type, so even colour messages reveal the HP bar.
        RefreshHpBar();
        BeAttack();
    }

    /// <summary>
    /// Shotgun hit with the same damage pipeline as bullets, plus its own popups and push. It
    /// stores isLaser for LaserShotGunLow and pushes only when the shot is not far, without the
    /// hitType and enemy-type checks that BeDamage applies. A laser shotgun hit also plays its own
    /// sound and effect.
    /// </summary>
    public virtual void BeShotByShotgun(MessageBase message)
    {
        MsgShotgun shogunMessage = (MsgShotgun)message;
        int damage2 = (int)(shogunMessage.damege * RestrainRelation(color, shogunMessage.color));
        bool isShobCritical;
        damage2 = DamageConstant(damage2, shogunMessage.critRatio, out isShobCritical);
        // Read later by LaserShotGunLow, which JiTui(true) schedules.
        this.isLaser = shogunMessage.isLaser;
        if (shogunMessage.isHeadShot)
        {
            damage2 = (int)(CombatData.m_pIns.headshotDamage * damage2 * GameRunningData.m_pIns.HeadShootRatio * WeaponSkillConstant.HeadShotAmplify);



            DeadInHeadShot = true;
        }
        else
        {
            DeadInHeadShot = false;
        }

        // buff 及 character skill 加成（计算顺序需调整到此处）
        damage2 = (int)(amplifyDamageRatio * damage2 * WeaponSkillConstant.CharacterAttackRatio * BattleRunningData.instance.characterAttackUp);



        m_HP -= damage2;
        if (!shogunMessage.isFriend && !isdigitShow)
        {
            if (isShobCritical)
            {
                BattleDigitManager.instance.Show(DIGIT_TYPE.CRITICAL, string.Empty, HpBar.transform.position + new Vector3(50, 10, 0), DigitAnimType.LARGEN);
            }
            else
            {
                if (shogunMessage.isHeadShot)
                {
                    BattleDigitManager.instance.Show(DIGIT_TYPE.NORMAL, string.Empty + damage2, HpBar.transform.position + new Vector3(-50, 10, 0), DigitAnimType.LARGEN);
                    this.Invoke("Invoke_digit", 0.5f);

                }
                else
                {
                    BattleDigitManager.instance.Show(DIGIT_TYPE.NORMAL, string.Empty + damage2, HpBar.transform.position + new Vector3(5, 10, 0), DigitAnimType.NORMAL);
                    this.Invoke("Invoke_digit", 0.3f);
                }
                isdigitShow = true;
            }
        }

        if (m_HP > 0)
        {

            m_HP_Group.SetActive(true);
            ShowHpTimeCounter = Time.time;

            bShowHP = true;

            if (shogunMessage.isLaser)
            {
                SoundController.m_pIns.PlaySoundByNameSolo("hit1");
                effectManager.Play(spriteRenderer.depth, ENEMY_EFFECT.BeShotByLaser);

            }

            if (!shogunMessage.isFar && !bSlowDown && !bStun
                && CombatData.m_pIns.repelTime > 0)
            {
                // Passing true sets the shotgun push speed and schedules LaserShotGunLow.
                JiTui(true);
            }
            HitEffect();
        }

        CheckHp(true, shogunMessage.isFriend);
    }

    /// <summary>
    /// Adds HPMultiple of base HP with no cap, so m_HP may exceed m_BaseHP and the bar value goes
    /// above 1. It multiplies the current speed and schedules OutFury after sustainTime.
    /// </summary>
    public void Fury(MsgBossSkillFury msg)
    {
        if (!isFuryed)
        {
            m_HP += (int)(msg.HPMultiple * m_BaseHP);
            m_MoveSpeed *= msg.speedMultiple;
            isFuryed = true;
            Invoke("OutFury", msg.sustainTime);
        }
    }

    /// <summary>
    /// Resets speed to m_BaseMoveSpeed, replacing any slow still active at that moment; the extra
    /// HP from Fury stays.
    /// </summary>
    public void OutFury()
    {
        if (isFuryed)
        {
            m_MoveSpeed = m_BaseMoveSpeed;
            isFuryed = false;
        }
    }

    /// <summary>
    /// Shows the bar at m_HP / m_BaseHP, so 150 of 300 shows 0.5. It leaves the bar alone once the
    /// enemy is in the die state, and restarts the 2 s hide countdown.
    /// </summary>
    public void RefreshHpBar()
    {
        if (m_CurrentState == ENEMY_STATE.ENEMY_DIE)
        {
            return;
        }
        this.HpBar.gameObject.SetActive(true);
        this.HpBar.Value = (float)m_HP / m_BaseHP;
        showHpBarTime = 0f;
    }

    public virtual void BeFly()
    {

    }

    public virtual void MoveStart()
    {

    }

    public virtual void MovingTouchGround()
    {

    }

    public virtual void MoveEnd()
    {

    }

    public virtual void PrepareAttack()
    {

    }

    public virtual void AttackBegin()
    {

    }

    /// <summary>
    /// Sends m_Attack as direct damage to m_AttackTarget, the "Fence" object found in Start,
    /// through its MSG_Game method.
    /// </summary>
    public virtual void Attack()
    {
        if (m_AttackTarget != null)
        {
            MsgDamage damage = new MsgDamage();
            damage.m_DirectHarm = m_Attack;
            m_AttackTarget.SendMessage("MSG_Game", damage);
        }
    }

    /// <summary>
    /// Only an enemy still in the attack state moves on to waiting.
    /// </summary>
    public virtual void AttackEnd()
    {
        Debug.Log("AttackEnd");
        if (m_CurrentState == ENEMY_STATE.ENEMY_ATTACK)
        {
            ChangeState(ENEMY_STATE.ENEMY_WAITING);
        }
    }

    public virtual void WaitingStart()
    {

    }

    public virtual void WaitingEnd()
    {

    }

    /// <summary>
    /// Caches the renderer and animation components that Relogic, the hit tint and the speed
    /// changes rely on.
    /// </summary>
    private void Awake()
    {
        isBoss = false;
        spriteRenderer = GetComponent<EasyMotion2D.SpriteRenderer>();
        spriteAnimation = GetComponent<SpriteAnimation>();
        m_HP_Group.SetActive(true);
    }


    // Use this for initialization
    void Start()
    {
        // These objects are looked up by name, so scenes need objects called "Fence" and
        // "ComboManager".
        m_AttackTarget = GameObject.Find("Fence");
        m_ComboManager = GameObject.Find("ComboManager");
        // The first state is begun directly rather than through ChangeState, so m_CurrentState is
        // not updated here.
        m_pSate = new EnemyStateMove();
        m_pSate.BeginState(this);
        RealStart();

        if (null != m_ShadowPrefab)
        {
            // The shadow is created m_ShadowPositionY below the enemy as a separate object.
            Vector3 _shadowPos = new Vector3(transform.position.x, transform.position.y - m_ShadowPositionY, 0);
            GameObject _Shadow = (GameObject)Instantiate(m_ShadowPrefab, _shadowPos, Quaternion.identity);
            m_Shadow = _Shadow.transform;
        }
        if (m_HP_Group != null)
        {
            // Moves the HP group to z = -1 so it draws in front.
            m_HP_Group.transform.position = new Vector3(m_HP_Group.transform.position.x, m_HP_Group.transform.position.y, -1);
        }
    }

    // Update is called once per frame
    public virtual void Update()
    {
        // While loading or after game over, nothing updates, but Time.time keeps running, so any
        // effect whose time passed ends on the first frame after play resumes.
        if (GameRunningData.m_pIns.gLoading)
        {
            return;
        }

        if (GameRunningData.m_pIns != null && GameRunningData.m_pIns.isGameOver)
        {
            return;
        }
        // Burns tick every DotRate seconds inside the FireDotTime window. With 0.9 s and 3 s that
        // is about 0.9, 1.8 and 2.7 s: three ticks.
        if (bFireDot && Time.time < FireDotCounter + FireDotTime)
        {
            if (Time.time > DotCounter + DotRate)
            {
                DotCounter = Time.time;
                MsgItemFireDot firedot = new MsgItemFireDot();
                MSG_Game(firedot);
            }
        }
        if (bFireDot && Time.time > FireDotCounter + FireDotTime)
        {
            bFireDot = false;
            m_EffectFireLeft.SetActive(false);
        }


        // Ends the push after JiTuiTime. It restores speed (half if slowed) unless stunned,
        // shotgun-slowed or resting, and a living enemy returns to the move state.
        if (bJiTui && Time.time > JiTuiCounter + JiTuiTime)
        {
            bJiTui = false;
            if (!bStun && !isShotGunSlow && !isRest)
            {
                m_MoveSpeed = bSlowDown ? m_BaseMoveSpeed / 2 : m_BaseMoveSpeed;
            }
            if (m_HP > 0)
            {
                ChangeState(ENEMY_STATE.ENEMY_MOVE);
            }
        }
        // Ends the slow and resets the walk animation speed. A stunned or resting enemy keeps its
        // speed until that effect ends.
        if (bSlowDown && Time.time > SlowDownCounter + EnemyData.IceDeltaTime * GameRunningData.m_pIns.IceBombShowDownRatio)
        {
            bSlowDown = false;
            if (!bStun && !isRest)
            {
                m_MoveSpeed = m_BaseMoveSpeed;
                changeSpeed(1f);
            }
            m_EffectIceLeft.SetActive(false);
        }
        if (bStun && Time.time > StunCounter + EnemyData.ThunderShunTime * GameRunningData.m_pIns.ThunderBombStunRatio)
        {
            ResumeFormStun();
        }
        // Clears the red hit tint after ColorShowTime (0.15 s).
        if (bChangeColor && Time.time > ChangeColorTimeCounter + ColorShowTime)
        {
            bChangeColor = false;
            spriteRenderer.color = new Color(1f, 1f, 1f);
        }
        if (bShowHP && Time.time > ShowHpTimeCounter + HpShowTime)
        {
            bShowHP = false;
        }

        // State logic runs after the timers, so it sees this frame's speed and flags.
        m_pSate.ProcessLogic();

        // After EnemyDead, the enemy is removed 2 s later, or 4 s if the last hit was a headshot.
        if (m_bDead)
        {
            if (DeadInHeadShot)
            {
                if (Time.time > m_TimeCounter + m_AnimationDeadDuration_HeadShot)
                {
                    m_bDead = false;
                    Remove();
                }
            }
            else if (Time.time > m_TimeCounter + m_AnimationDeadDuration)
            {
                m_bDead = false;
                Remove();
            }
        }
        if (showHpBarTime >= 2)
        {
            this.HpBar.gameObject.SetActive(false);
        }
        else
        {
            showHpBarTime += Time.deltaTime;
        }
    }

    //更新层级
    public void FreshDepth()
    {
        if (null != spriteRenderer)
        {
            int index = (int)(transform.position.y / 10);
            spriteRenderer.depth = index + 100;
        }
    }

    /// <summary>
    /// Switches to the game-over state and then hands the enemy back to EnemyManager with its
    /// EnemyInfomation.
    /// </summary>
    public void Remove()
    {
        StopAnimation();
        EnemyManager.m_pInstance.RemoveEnemy(this, infomation);
    }

    /// <summary>
    /// Ends the current state and begins a new state object for the requested enum value. Values
    /// without a case, such as ENEMY_GAMEOVER, keep the old object but still update m_CurrentState.
    /// BeginState runs before m_CurrentState changes, so inside BeginState m_CurrentState still
    /// holds the previous state.
    /// </summary>
    public virtual void ChangeState(ENEMY_STATE InState)
    {
        if (m_pSate == null)
        {
            return;
        }

        switch (InState)
        {
            case ENEMY_STATE.ENEMY_MOVE:
                m_pSate.EndState();
                m_pSate = new EnemyStateMove();
                m_pSate.BeginState(this);
                break;
            case ENEMY_STATE.ENEMY_ATTACK:
                m_pSate.EndState();
                m_pSate = new EnemyStateAttack();
                m_pSate.BeginState(this);
                break;
            case ENEMY_STATE.ENEMY_BEATTACK:
                m_pSate.EndState();
                m_pSate = new EnemyStateBeAttack();
                m_pSate.BeginState(this);
                break;
            case ENEMY_STATE.ENEMY_DIE:
                // Resets the walk animation speed before dying, so a slowed enemy does not keep
                // the slowed speed.
                changeSpeed(1f);
                m_pSate.EndState();
                m_pSate = new EnemyStateDie();
                m_pSate.BeginState(this);
                break;
            case ENEMY_STATE.ENEMY_SKILL:
                m_pSate.EndState();
                m_pSate = new EnemyStateSkill();
                m_pSate.BeginState(this);
                break;
            case ENEMY_STATE.ENEMY_WAITING:
                m_pSate.EndState();
                m_pSate = new EnemyStateWaiting();
                m_pSate.BeginState(this);
                break;
            default:
                break;
        }

        m_LastState = m_CurrentState;
        m_CurrentState = InState;
    }

    /// <summary>
    /// Forwards a collision reported by the head to the current state.
    /// </summary>
    public void HeadShoot(Collider Other)
    {
        if (Other != null && m_pSate != null)
        {
            m_pSate.ProcessCollision(Other);
        }
    }

    void ShowHeadShootEffect()
    {
        // Uses HitedCreateRate with its own timestamp, so headshot effects are limited to one per
        // 0.3 s separately from hit effects.
        if (m_HP > 0 && Time.time > HeadShotCreateTime + HitedCreateRate)
        {
            EffectObject = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.Effect_HeadShot);
            EffectObject.transform.position = transform.position;
            HeadShotCreateTime = Time.time;
        }
    }

    /// <summary>
    /// Only a living enemy passes collisions to its state.
    /// </summary>
    void OnTriggerEnter(Collider Other)
    {
        if (m_HP > 0 && Other != null && m_pSate != null)
        {
            m_pSate.ProcessCollision(Other);
        }
    }

    public void MSG_Game_HeadShot(MessageBase InBattleInfo)
    {

        // Unlike MSG_Game, this path checks HP instead of the tag.
        if (m_HP > 0 && m_pSate != null)
        {
            m_pSate.ProcessMessage(InBattleInfo);
        }
        else
        {
            Debug.Log(": m_pSate==null   ");
        }

    }

    public void MSG_Game(MessageBase InBattleInfo)
    {
        // Enemies already retagged "InDeadList" drop every message silently.
        if (this.tag == "Enemy")
        {
            if (m_pSate != null)
            {
                m_pSate.ProcessMessage(InBattleInfo);
            }
            else
            {
                Debug.Log(": m_pSate==null   ");
            }
        }
    }

    public virtual void OnAnimEventTrigger(SpriteAnimationEvent evt)
    {
        // m_pSate is not null-checked here, unlike the message and collision paths.
        m_pSate.ProcessAnimEvent(evt);
    }

    /// <summary>
    /// Creates an effect, records it in m_EffectList and places it EffectAdjust units above the
    /// enemy with the same rotation; it returns null when the factory gives nothing.
    /// </summary>
    public GameObject AddEffect(EFFECT_TYPE effectType)
    {
        EffectObject = EffectFactory.m_pInstance.CreateEffect(effectType);
        if (EffectObject != null)
        {
            m_EffectList.Add(EffectObject);
            EffectObject.transform.position = transform.position;
            EffectObject.transform.rotation = transform.rotation;
            EffectObject.transform.position = new Vector3(transform.position.x, transform.position.y + EffectAdjust, transform.position.z);
        }
        return EffectObject;
    }

    public void changeEquipment(string equipname, EasyMotion2D.Sprite equipSprite)
    {
        SpriteTransform st = null;

        st = spriteRenderer.GetSpriteTransform(equipname);

        if (st != null)
        {
        }
    }

    /// <summary>
    /// Picks a coin amount and drops a gold item; the amount is added to the player only when
    /// DropItemManager runs the callback. Random.Range(int, int) never returns the upper bound. For
    /// example, a stage reward of 1000 gives min 4*4 = 16 and max 6*4 = 24, so the draw is 16..23.
    /// A headshot kill doubles it.
    /// </summary>
    public void DropItem()
    {
        int GetCoins;
        int minCoin;
        int maxCoin;
        if (GameRunningData.m_pIns.isSurviveMode)
        {
            // 怪物波数从0开始计算
            int testWave = EnemyManager.m_pInstance.currentWave + 1;
            // Survive mode takes the range from the wave polynomials below.
            minCoin = GetMinKillMenoy(m_Wava);
            maxCoin = GetMaxKillMenoy(m_Wava);
        }
        else
        {
            minCoin = (int)(GameConstant_StandAlone.GetStageRewardGoldNum() / 250f) * 4;
            maxCoin = (int)(GameConstant_StandAlone.GetStageRewardGoldNum() / 150f) * 4;
        }

        GetCoins = UnityEngine.Random.Range(minCoin, maxCoin);

        if (DeadInHeadShot)
        {
            GetCoins *= 2;
        }
        DropItemManager.instance.DropItem(DROP_ITEM.GOLD, transform.position,
            () =>
            {
                GameRunningData.m_pIns.userInfo.gold += GetCoins;
                GameRunningData.m_pIns.challengeMode_Coins += GetCoins;
                BattleUIControler.m_pIns.RefreshUIData();
                BattleUIControler.m_pIns.ShowGainGoldAnim();
            });
    }
    /// <summary>
    /// 0.8 times a cubic in the wave number, truncated. Wave 0 gives 46.076 * 0.8 = 36, and wave 10
    /// gives 64.087 * 0.8 = 51.
    /// </summary>
    public int GetMinKillMenoy(int _wave)
    {
        return (int)(0.8f * (0.0053 * (_wave * _wave * _wave) - 0.1436 * (_wave * _wave) + 2.7071 * _wave + 46.076));
    }
    /// <summary>
    /// 1.2 times the same cubic. Wave 0 gives 55 and wave 10 gives 76, so the range widens as waves
    /// rise.
    /// </summary>
    public int GetMaxKillMenoy(int _wave)
    {
        return (int)(1.2f * (0.0053 * (_wave * _wave * _wave) - 0.1436 * (_wave * _wave) + 2.7071 * _wave + 46.076));
    }

    /// <summary>
    /// Drop kinds 1 to 3 spawn that drop and record dropItemId; any other value drops nothing.
    /// SetAttribute clears the source info's drop, so a reused EnemyInfomation drops once.
    /// </summary>
    private void DeadDrop()
    {
        switch (drop)
        {
            case 1:
                DropManager.instance.Drop(transform.position, 1);
                EnemyManager.m_pInstance.AddDropList(dropItemId);
                break;
            case 2:
                DropManager.instance.Drop(transform.position, 2);
                EnemyManager.m_pInstance.AddDropList(dropItemId);
                break;
            case 3:
                DropManager.instance.Drop(transform.position, 3);
                EnemyManager.m_pInstance.AddDropList(dropItemId);
                break;
            default:
                break;
        }
    }

    public int GetPositionDepth()
    {
        if (spriteRenderer != null)
        {
            return spriteRenderer.depth;
        }
        return 0;
    }

    public float GetBottomPositionY()
    {
        return transform.position.y;
    }

    /// <summary>
    /// ENEMY_GAMEOVER has no case in ChangeState, so only m_CurrentState changes and the state
    /// object keeps running.
    /// </summary>
    public void StopAnimation()
    {
        ChangeState(ENEMY_STATE.ENEMY_GAMEOVER);
    }

    /// <summary>
    /// Sends mana to m_AttackTarget by hit type: none for LowDamage, angerRecover_restraint for
    /// HighDamage and angerRecover_normal for NormalDamage. RestrainRelation sets HighDamage on
    /// every weapon hit, so only an enemy never hit by a weapon since Relogic gives the normal
    /// amount.
    /// </summary>
    void GetMana()
    {
        if (hitType == HitType.LowDamage)
        {
            return;
        }
        MsgRecoverMana mrm = new MsgRecoverMana();
        if (hitType == HitType.HighDamage)
        {
            mrm.m_Mana = CombatData.m_pIns.angerRecover_restraint;
        }
        else if (hitType == HitType.NormalDamage)
        {
            mrm.m_Mana = CombatData.m_pIns.angerRecover_normal;
        }
        m_AttackTarget.SendMessage("MSG_Game", mrm);
    }

    /// <summary>
    /// Stops effects, leaves aliveEnemyList and starts the death timer that Update checks.
    /// </summary>
    public virtual void EnemyDead()
    {
        effectManager.StopAll();
        EnemyManager.m_pInstance.aliveEnemyList.Remove(this);
        m_TimeCounter = Time.time;
        m_bDead = true;
    }
    //更改敌人的颜色
    public void ResetColor()
    {
        spriteRenderer.color = new Color(1f, 1f, 1f);
    }
    /// <summary>
    /// _isShotgun 射线排除基本逻辑
    /// </summary>
    protected void JiTui(bool _isShotgun)
    {
        // Skipped while resting or already pushed, and within repelCD seconds of the last push
        // start.
        if (isRest || bJiTui || Time.time < JiTuiCounter + CombatData.m_pIns.repelCD)
        {
            return;
        }
        bJiTui = true;

        m_MoveSpeed = CombatData.m_pIns.repelSpeed;
        if (_isShotgun)
        {
            m_MoveSpeed = CombatData.m_pIns.repelSpeed_Shotgun;
            // The delay uses the JiTuiTime value from before the reassignment below: 0.1 s on the
            // first push, then the previous repelTime.
            Invoke("LaserShotGunLow", JiTuiTime);
        }
        //人道主义精神，对监狱怪特殊对待
        if (m_EnemyType == ENEMY_TYPE.ENEMY_ZOMBIE_04)
        {
            m_MoveSpeed = m_MoveSpeed / 3;
        }

        // The duration and its start time are set together; Update ends the push when JiTuiTime
        // has passed since JiTuiCounter.
        JiTuiTime = CombatData.m_pIns.repelTime;
        JiTuiCounter = Time.time;

        // The target shares the enemy's y, so the normalized direction is horizontal, +1 or -1
        // along x, toward ENEMY_SPAWN_TOP.
        DesPosition = new Vector3(Common.ENEMY_SPAWN_TOP, transform.position.y, 0);
        m_Direction = DesPosition - transform.position;
        m_Direction.Normalize();
        ChangeState(ENEMY_STATE.ENEMY_MOVE);
    }

    /// <summary>
    /// Runs after a shotgun push. If the last shotgun message was a laser, the enemy moves and
    /// walks at 30 % for 5 s with a slow effect, and LaserShotGunRecover undoes it.
    /// </summary>
    void LaserShotGunLow()
    {
        if (!m_bDead && isLaser && !isRest)
        {
            isShotGunSlow = true;
            m_MoveSpeed = 0.3f * m_BaseMoveSpeed;
            changeSpeed(0.3f);
            effectManager.Play(spriteRenderer.depth, ENEMY_EFFECT.SlowDown, 5f);
            Invoke("LaserShotGunRecover", 5f);
        }
    }
    /// <summary>
    /// Restores walk animation speed always, and move speed only when not resting.
    /// </summary>
    void LaserShotGunRecover()
    {
        if (!m_bDead && isShotGunSlow)
        {
            if (!isRest)
            {
                m_MoveSpeed = m_BaseMoveSpeed;
            }
            changeSpeed(1f);
            isShotGunSlow = false;
        }
    }

    /// <summary>
    /// Halves speed and sets walk animation speed to 0.4 unless stunned; the ice icon is shown
    /// either way and the slow timer restarts on every hit.
    /// </summary>
    void BeenIceAttack()
    {
        bSlowDown = true;
        SlowDownCounter = Time.time;
        if (!bStun)
        {
            m_MoveSpeed = m_BaseMoveSpeed / 2;
            effectManager.Play(spriteRenderer.depth, ENEMY_EFFECT.SlowDown, EnemyData.IceDeltaTime);
            changeSpeed(0.4f);
        }

        m_EffectIceLeft.SetActive(true);
    }

    //修改怪物动画播放速度//目前通过这个修改怪物的速度和攻击速度
    private void changeSpeed(float ratio)
    {
        spriteAnimation.animationStates[EnemyName + "Walk"].speed = ratio * initalFrameSpeed;
    }

    /// <summary>
    /// Stops movement and freezes the Dead clip in a paused pose. Update ends the stun after
    /// ThunderShunTime * ThunderBombStunRatio seconds, and each hit restarts the timer.
    /// </summary>
    protected virtual void BeenThunderAttack()
    {
        bStun = true;
        StunCounter = Time.time;
        m_MoveSpeed = 0f;
        spriteAnimation.StopAll();
        spriteAnimation.Play(EnemyName + "Dead");
        spriteAnimation.Pause(EnemyName + "Dead");
        m_EffectStar.SetActive(true);

        effectManager.Play(spriteRenderer.depth, ENEMY_EFFECT.Dizziness,
            EnemyData.ThunderShunTime * GameRunningData.m_pIns.ThunderBombStunRatio);
    }

    /// <summary>
    /// Starts IRest; a second call starts another coroutine alongside the first.
    /// </summary>
    public virtual void Rest(float _duration)
    {
        StartCoroutine(IRest(_duration));
    }
    IEnumerator IRest(float _duration)
    {
        // Doubles all damage taken and stops the enemy for the duration; if the enemy died,
        // changed tag or is stunned, motion is not restored.
        amplifyDamageRatio = 2;
        this.m_MoveSpeed = 0;
        isRest = true;
        spriteAnimation.Pause(this.spriteAnimation.clip.name);
        yield return new WaitForSeconds(_duration);
        amplifyDamageRatio = 1;
        isRest = false;
        if (!m_bDead && tag == "Enemy" && !bStun)
        {
            m_MoveSpeed = m_BaseMoveSpeed;
            spriteAnimation.StopAll();
            if (m_CurrentState == ENEMY_STATE.ENEMY_MOVE)
            {
                spriteAnimation.Play(EnemyName + "Walk");
            }
            else if (m_CurrentState == ENEMY_STATE.ENEMY_ATTACK)
            {
                spriteAnimation.Play(EnemyName + "Attack");
            }
        }
    }

    /// <summary>
    /// Clears the stun flag. While a rest is active it returns early and leaves motion to IRest;
    /// otherwise it restores speed (half if still slowed) and replays the walk or attack clip for
    /// the current state.
    /// </summary>
    protected virtual void ResumeFormStun()
    {
        bStun = false;
        if (isRest)
        {
            return;
        }
        m_MoveSpeed = m_BaseMoveSpeed;
        if (m_CurrentState == ENEMY_STATE.ENEMY_MOVE)
        {
            spriteAnimation.Play(EnemyName + "Walk");
        }
        else if (m_CurrentState == ENEMY_STATE.ENEMY_ATTACK)
        {
            spriteAnimation.Play(EnemyName + "Attack");
        }
        if (bSlowDown)
        {
            m_MoveSpeed = m_BaseMoveSpeed / 2;
        }
        m_EffectStar.SetActive(false);
    }

    /// <summary>
    /// Starts or restarts the burn window; the first tick comes DotRate seconds later.
    /// </summary>
    void BeenFireAttack()
    {
        bFireDot = true;
        FireDotCounter = Time.time;
        DotCounter = Time.time;
        m_EffectFireLeft.SetActive(true);
    }

    void SetWait()
    {
        ChangeState(ENEMY_STATE.ENEMY_WAITING);
    }

    public void SetMove()
    {
        ChangeState(ENEMY_STATE.ENEMY_MOVE);
    }

    /// <summary>
    /// Sets base and current HP together, so the bar reads full.
    /// </summary>
    public void SetHP(int _hp)
    {
        m_BaseHP = _hp;
        m_HP = m_BaseHP;
    }

    void SetType(ENEMY_TYPE _type)
    {
        type = _type;
    }

    /// <summary>
    /// Changing colour rebuilds every animation clip through ChangeBody.
    /// </summary>
    public virtual void SetColor(WEAPON_COLOR _color)
    {
        color = _color;
        ChangeBody();
    }
    /// <summary>
    /// Copies the spawn data. A speed of -1 keeps the prefab's base speed. The enemy keeps a
    /// reference to _info so Remove can return it to EnemyManager.
    /// </summary>
    public virtual void SetAttribute(EnemyInfomation _info)
    {
        type = _info.enemyType;
        color = _info.color;
        drop = _info.drop;
        dropItemId = _info.dropItemId;
        _info.drop = 0;//time-limit mode plays its waves again; a box drops once
        m_HP = m_BaseHP = _info.hp;
        isSummon = _info.isSummon;
        //如果是波次表读取的怪物，速度应读取自波次表中
        if (_info.speed != -1)
        {
            m_MoveSpeed = _info.speed;
            m_BaseMoveSpeed = _info.speed;
        }
        infomation = _info;
        m_Wava = _info.wave;
        effectManager.StopAll();
    }

    /// <summary>
    /// Rebuilds each animation clip as a duplicate and edits the copy. A "body" component with
    /// three children shows only child 0, 1 or 2 for red, blue or green, and none for NONE. Other
    /// components whose fullPath is in paths get every keyframe's sprite from the colour's sprite
    /// array. NONE changes only the body. The new clips replace spriteAnimation.animations and the
    /// walk clip restarts.
    /// </summary>
    public void ChangeBody()
    {
        SpriteAnimationClip[] scs = new SpriteAnimationClip[spriteAnimation.animations.Length];
        for (int i = 0, max = spriteAnimation.animations.Length; i < max; i++)
        {
            SpriteAnimationClip sc = SpriteAnimationClip.Duplicate(spriteAnimation.animations[i], true);
            foreach (SpriteAnimationComponent sac in sc.subComponents)
            {
                switch (color)
                {
                    case WEAPON_COLOR.RED:
                        if ("body".Equals(sac.name) && sac.children.Length == 3)
                        {
                            sc.subComponents[sac.children[0]].visible = true;
                            sc.subComponents[sac.children[1]].visible = false;
                            sc.subComponents[sac.children[2]].visible = false;
                        }
                        else
                        {
                            for (int j = 0; j < paths.Length; j++)
                            {
                                if (sac.fullPath.Equals(paths[j]))
                                {
                                    foreach (SpriteAnimationKeyFrame saccf in sac.keyFrames)
                                    {
                                        saccf.sprite = red_Sprites[j];
                                    }
                                }
                            }
                        }
                        break;
                    case WEAPON_COLOR.BLUE:
                        if ("body".Equals(sac.name) && sac.children.Length == 3)
                        {
                            sc.subComponents[sac.children[0]].visible = false;
                            sc.subComponents[sac.children[1]].visible = true;
                            sc.subComponents[sac.children[2]].visible = false;
                        }
                        else
                        {
                            for (int j = 0; j < paths.Length; j++)
                            {
                                if (sac.fullPath.Equals(paths[j]))
                                {
                                    foreach (SpriteAnimationKeyFrame saccf in sac.keyFrames)
                                    {
                                        saccf.sprite = blue_Sprites[j];
                                    }
                                }
                            }
                        }
                        break;
                    case WEAPON_COLOR.GREEN:
                        if ("body".Equals(sac.name) && sac.children.Length == 3)
                        {
                            sc.subComponents[sac.children[0]].visible = false;
                            sc.subComponents[sac.children[1]].visible = false;
                            sc.subComponents[sac.children[2]].visible = true;
                        }
                        else
                        {
                            for (int j = 0; j < paths.Length; j++)
                            {
                                if (sac.fullPath.Equals(paths[j]))
                                {
                                    foreach (SpriteAnimationKeyFrame saccf in sac.keyFrames)
                                    {
                                        saccf.sprite = green_Sprites[j];
                                    }
                                }
                            }
                        }
                        break;
                    case WEAPON_COLOR.NONE:
                        if ((("body".Equals(sac.name)) && sac.children.Length == 3))
                        {
                            sc.subComponents[sac.children[0]].visible = false;
                            sc.subComponents[sac.children[1]].visible = false;
                            sc.subComponents[sac.children[2]].visible = false;
                        }
                        break;
                }
            }
            // Initializes each rebuilt clip before it is stored.
            sc.Init(true);
            scs[i] = sc;
        }
        spriteAnimation.animations = scs;

        // resetClip runs after the clip array is replaced, and before Play.
        spriteAnimation.resetClip();
        spriteAnimation.Play(EnemyName + "Walk");

        spriteRenderer = GetComponent<EasyMotion2D.SpriteRenderer>();
    }

    /// <summary>
    /// Overrides the sprite drawn at _path; a null sprite or unknown path changes nothing.
    /// </summary>
    public void ChangeEquip(string _path, EasyMotion2D.Sprite _sprite)
    {
        if (_sprite != null)
        {
            SpriteTransform st = spriteRenderer.GetSpriteTransform(_path);
            if (st != null)
            {
                st.overrideSprite = _sprite;
            }
        }
    }

    /// <summary>
    /// Returns 1 for any pair of colours and sets hitType to HighDamage, so weapon damage is not
    /// scaled by colour.
    /// </summary>
    float RestrainRelation(WEAPON_COLOR _enemyColor, WEAPON_COLOR _bulletColor)
    {
        float realRatio = 1;
        hitType = HitType.HighDamage;

        return realRatio;
    }

    /// <summary>
    /// Plays the hit sound for hitType; NormalDamage uses the same clip as HighDamage.
    /// </summary>
    void HitSound()
    {
        if (hitType == HitType.HighDamage)
        {
            SoundController.m_pIns.PlaySoundByName("Hit_HighDamage");
        }
        else if (hitType == HitType.LowDamage)
        {
            SoundController.m_pIns.PlaySoundByName("Hit_LowDamage");
        }
        else if (hitType == HitType.NormalDamage)
        {
            SoundController.m_pIns.PlaySoundByName("Hit_HighDamage");
        }
    }

    /// <summary>
    /// At most once per HitedCreateRate seconds, plays the hit sound and shows the effect for
    /// hitType. HighDamage spawns Effect_Hited and tints the sprite red, NormalDamage only tints,
    /// and Update clears the tint after 0.15 s.
    /// </summary>
    void HitEffect()
    {
        if (Time.time > HitedCreateTime + HitedCreateRate)
        {
            HitSound();

            if (hitType == HitType.HighDamage)
            {
                EffectObject = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.Effect_Hited);
                EffectObject.transform.position = transform.position;
                bChangeColor = true;
                ChangeColorTimeCounter = Time.time;
                spriteRenderer.color = new Color(0.9f, 0.0f, 0.0f);
            }
            else if (hitType == HitType.LowDamage)
            {
                EffectObject = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.Effect_Restrained);
                EffectObject.transform.position = transform.position;
            }
            else if (hitType == HitType.NormalDamage)
            {
                bChangeColor = true;
                ChangeColorTimeCounter = Time.time;
                spriteRenderer.color = new Color(0.9f, 0.0f, 0.0f);
            }
            HitedCreateTime = Time.time;
        }
    }

    /// <summary>
    /// Hides the bar and stops the animation; ResumeEnemyAnim starts it again.
    /// </summary>
    public virtual void EnemyGameOver()
    {
        this.HpBar.gameObject.SetActive(false);
        spriteAnimation.Stop();
    }

    public virtual void ResumeEnemyAnim()
    {
        spriteAnimation.Play();
    }

    /// <summary>
    /// Deals count = duration / interval truncated ticks, the first at once. For example, 3 s at
    /// 0.5 s gives 6 ticks. Each tick subtracts the int part of _damage with no multipliers, shows
    /// a small hit effect and checks death. It stops early, clearing isAttachDot, if HP is already
    /// gone.
    /// </summary>
    IEnumerator SnipeDot(float _damage, float _duration, float _interval)
    {
        isAttachDot = true;
        int count = (int)(_duration / _interval);
        for (int i = 0; i < count; i++)
        {
            if (m_HP <= 0)
            {
                isAttachDot = false;
                yield break;
            }
            m_HP -= (int)_damage;
            EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.Effect_Hited, transform.position, new Vector3(0.8f, 0.8f, 1));
            RefreshHpBar();
            CheckHp(false, false);
            yield return new WaitForSeconds(_interval);
        }
        isAttachDot = false;
    }

    public void DestorySelf()
    {
        gameObject.SetActive(false);
        Destroy(gameObject);
    }

    /// <summary>
    /// Puts the enemy into the die state and retags it without kill count, coins, drops or mana.
    /// </summary>
    public virtual void AutoDie()
    {
        ChangeState(ENEMY_STATE.ENEMY_DIE);
        tag = "InDeadList";
        Head.tag = "None";
    }

    /// <summary>
    /// Freezes the walk pose, shows the disappear effects, leaves aliveEnemyList and is removed 0.5
    /// s later without death state or rewards.
    /// </summary>
    public void Disappear()
    {
        spriteAnimation.Play(EnemyName + "Walk");
        spriteAnimation.Pause(EnemyName + "Walk");
        BattleUIControler.m_pIns.ShowDisappearCircle(transform.position.y);

        EffectFactory.m_pInstance.CreateBossEffect(EFFECT_TYPE.Effect_Disappear, transform.position);

        EnemyManager.m_pInstance.aliveEnemyList.Remove(this);

        Invoke("Remove", 0.5f);
    }

    /// <summary>
    /// Like AutoDie, but removal comes 0.5 s later through IRest instead of the death timer.
    /// </summary>
    public void EnemyDie()
    {
        ChangeState(ENEMY_STATE.ENEMY_DIE);
        tag = "InDeadList";
        Head.tag = "None";
        Invoke("IRemove", 0.5f);
    }

    void IRemove()
    {
        EnemyManager.m_pInstance.aliveEnemyList.Remove(this);
        Remove();
    }

    /// <summary>
    /// Rolls a critical that triples damage. Character 3 raises the ratio by 1.4 before the roll,
    /// truncated: 300 becomes 420, a 14 % chance.
    /// </summary>
    public int DamageConstant(int _damage, int _critRatio, out bool _isCritical)
    {
        if (GameRunningData.m_pIns.userInfo.character == 3)
        {
            _critRatio = (int)(1.4f * _critRatio);
        }
        // Random.Range(int, int) excludes 3000, so critRandom is 0..2999 and the "<" test makes a
        // ratio of 300 pass on 300 rolls, 10%; a ratio of 0 never crits.
        int critRandom = UnityEngine.Random.Range(0, 3000);
        if (critRandom < _critRatio)
        {
            _isCritical = true;
            return _damage * 3;
        }
        else
        {
            _isCritical = false;
            return _damage;
        }
    }
}
