/*
 * Drives one boss enemy: incoming damage messages become HP loss, a timed random loop decides when
 * to cast skills, and a set of state objects carries out moving, attacking, skills and death. Each
 * frame, Update hands control to the head of the queued actions if there are any, and otherwise to
 * the current state; ChangeState ends the old state before beginning the new one. BossManager
 * calls AttributeInit right after instantiation and before Start runs, so the stats loaded there
 * are in place when Start sets the walk speed and begins thinking. On death the boss is retagged,
 * schedules its loot drop and destroys itself once its dead clip has played.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EasyMotion2D;

public class BossBase : EnemySpuerBase {

    public string bossName;
    public GameObject head;
    public UIProgressBar HpBar;

    public int baseHP = 300;
    public int HP = 300;
    public int damage = 100;
    public float moveSpeed = 30.0f;
    public float currentSpeed;
    public int row;
    public WEAPON_COLOR color;
    /// <summary>
    /// Frame rate of the walk clip, read in Start from the clip named bossName plus Walk; it stays
    /// 0 if no clip has that name.
    /// </summary>
    public int baseFrameRate;
    public float attackDistance;
    public int intelligence;
    /// <summary>
    /// Only the head of the queue runs; ActionsEnqueue and ActionsDequeue begin each action in
    /// turn.
    /// </summary>
    public Queue<BossAction> actions;
    public List<BossSkillBase> skillList;
    public GameObject attactTraget;

    /// <summary>
    /// Starts as the waiting state, so the first ChangeState has a real object to end.
    /// </summary>
    public BossStateBase bossState;
    /// <summary>
    /// Per-state objects built in Start; OverRideState can replace any of them except the action
    /// state.
    /// </summary>
    BossStateBase stateWaitting;
    BossStateBase stateMove;
    BossStateBase stateAttack;
    BossStateBase stateSkill;
    BossStateBase stateDie;
    BossStateAction stateAction;

    public EasyMotion2D.SpriteRenderer spriteRenderer;
    public SpriteAnimation spriteAnimation;

    private int drop = 0;
    private string dropItemId;
    /// <summary>
    /// Set while a damage number is on screen, so hits in quick succession don't each spawn one;
    /// Invoke_digit clears it.
    /// </summary>
    private bool isdigitShow = false;

    public BossInfomation bossinfo;
    private float CriticalTimeCounter;
    private GameObject EffectObject;

    /// <summary>
    /// Records whether the last hit that went through a weapon handler was a headshot.
    /// </summary>
    public bool DeadInHeadShot;
    GameObject comboManager;

    /// <summary>
    /// Runs during Instantiate, before AttributeInit, so the NONE colour set here is only a default
    /// that AttributeInit replaces.
    /// </summary>
    void Awake()
    {
        isBoss = true;
        color = WEAPON_COLOR.NONE;
        spriteRenderer = gameObject.GetComponent<EasyMotion2D.SpriteRenderer>();
        spriteAnimation = gameObject.GetComponent<SpriteAnimation>();
    }

    void Start()
    {
        stateWaitting = new BossStateWaitting(this);
        stateMove = new BossStateMove(this);
        stateAttack = new BossStateAttack(this);
        stateSkill = new BossStateSkill(this);
        stateDie = new BossStateDie(this);
        stateAction = new BossStateAction(this);

        // Starting in the waiting state lets the ChangeState in Init call EndState on a real
        // object.
        bossState = stateWaitting;

        skillList = new List<BossSkillBase>();
        actions = new Queue<BossAction>();

        // Both scene objects are looked up once here; CheckHP sends ComboAdd to the combo manager
        // when the boss dies.
        attactTraget = GameObject.Find("Fence");
        comboManager = GameObject.Find("ComboManager");

        // Both effect timers start now, so the first hit or headshot effect can appear 0.3 seconds
        // after spawn.
        HitedCreateTime = Time.time;
        HeadShotCreateTime = Time.time;
        HitedCreateRate = 0.3f;

        // intelligence was already set by AttributeInit, which runs before Start.
        thinkRate = GetTinkTate(intelligence);

        // If several clips matched, the last one would win.
        foreach (SpriteAnimationClip clip in spriteAnimation.animations)
        {
            if (clip.name.Equals(bossName + "Walk"))
            {
                baseFrameRate = clip.frameRate;
            }
        }

        // AttributeInit has already set moveSpeed, so this makes currentSpeed equal to moveSpeed
        // and gives the walk clip a speed factor of 1.
        SetBossSpeed(moveSpeed);

        HpBar.gameObject.SetActive(true);
        isdigitShow = false;

        RefushHpBar();

        // Init is virtual; an override decides which state the boss enters first and whether
        // thinking begins.
        Init();
    }

    void Update()
    {
        // A dead or resting boss does no per-frame work, neither actions nor state logic.
        if (bossState.state == BOSS_STATE.DIE || isRest)
        {
            return;
        }
        // Queued actions take precedence over the state machine; bossState runs again only once
        // the queue is empty.
        if (actions.Count > 0)
        {
            actions.Peek().ProcessLogic();
        }
        else
        {
            bossState.ProcessLogic();
        }
    }

    public virtual void Init()
    {
        ChangeState(BOSS_STATE.MOVE);

        BeganThink();
    }

    public void AttributeInit(BossInfomation _info)
    {
        // The boss starts at full HP, equal to baseHP.
        HP = baseHP = _info.hp;
        currentSpeed = moveSpeed = _info.speed;
        damage = _info.damage;
        color = _info.color;
        intelligence = _info.iq;
        drop = _info.drop;
        dropItemId = _info.dropItemId;
        row = _info.row;

        EnemyManager.m_pInstance.AddToBossList(this);

        // Multiplies the prefab's existing scale instead of setting it, so a scale of 1.5 on a
        // prefab at 2 gives 3.
        transform.localScale = transform.localScale * _info.scale;

        bossinfo = _info;

        // Only coloured bosses rebuild their clips; WHITE and the enum's zero value keep the
        // prefab art.
        if (color != WEAPON_COLOR.WHITE && color != 0)
        {
            ChangeBody();
        }
    }

    public virtual void BossSkillInit(List<BossSkillInfo> skills)
    {
        // Attributes are applied by position, and only when both lists have the same length;
        // otherwise nothing changes.
        if (skills.Count == skillList.Count)
        {
            for (int i = 0; i < skills.Count; i++)
            {
                skillList[i].SetAttribute(skills[i]);
            }
        }
    }

    public virtual void OnAnimaEvent(SpriteAnimationEvent evt)
    {
        bossState.ProcessAnimEvent(evt);
    }

    public virtual void MSG_Game(MessageBase _message)
    {
        bossState.ProcessMessage(_message);
    }

    /// <summary>
    /// Must be called before the replaced state is entered. The action state cannot be replaced
    /// here, and SetSkill expects the skill state to remain a BossStateSkill.
    /// </summary>
    public void OverRideState(BOSS_STATE _type, BossStateBase _state)
    {
        switch (_type)
        {
            case BOSS_STATE.WAITTING:
                stateWaitting = _state;
                break;

            case BOSS_STATE.MOVE:
                stateMove = _state;
                break;

            case BOSS_STATE.ATTACK:
                stateAttack = _state;
                break;

            case BOSS_STATE.SKILL:
                stateSkill = _state;
                break;

            case BOSS_STATE.DIE:
                stateDie = _state;
                break;
        }
    }

    public virtual void Rest(float _duration)
    {
        StartCoroutine(IRest(_duration));
    }

    /// <summary>
    /// Stuns the boss for _duration seconds: its speed drops to 0, an active skill is cancelled
    /// (scale reset, back to MOVE) and the current clip is paused.
    /// </summary>
    IEnumerator IRest(float _duration)
    {
        isRest = true;
        currentSpeed = 0.0f;

        if (bossState.state == BOSS_STATE.SKILL)
        {
            transform.localScale = Vector3.one;
            ChangeState(BOSS_STATE.MOVE);
        }

        spriteAnimation.Pause(spriteAnimation.clip.name);

        yield return new WaitForSeconds(_duration);

        isRest = false;

        // Death retags the object away from Enemy, so a boss that died during the rest stays still
        // and is not resumed.
        if (tag == "Enemy")
        {
            spriteAnimation.StopAll();
            spriteAnimation.Play(spriteAnimation.clip.name);
            currentSpeed = moveSpeed;
        }
    }

    /// <summary>
    /// Shows at most one damage number at a time. A normal hit blocks further numbers for 0.3
    /// seconds and a headshot for 0.5 seconds, while a critical shows its label without blocking.
    /// Friendly hits show nothing, but every hit still lowers HP unless the game is over. The HP
    /// bar is not refreshed here; ProcessMessage and SnipeDot do that.
    /// </summary>
    public void BeDamage(int nDamage, bool isFriend, bool isHeadShoot, bool isCritical)
    {
        if (GameRunningData.m_pIns.isGameOver)
        {
            return;
        }

        if (!isFriend && !isdigitShow)
        {
            if (isCritical)
            {
                BattleDigitManager.instance.Show(DIGIT_TYPE.CRITICAL, string.Empty, HpBar.transform.position + new Vector3(-50.0f, 28, 0.0f), DigitAnimType.LARGEN);
            }
            else
            {
                if (isHeadShoot)
                {
                    BattleDigitManager.instance.Show(DIGIT_TYPE.NORMAL, string.Empty + nDamage, HpBar.transform.position + new Vector3(-50.0f, 28, 0.0f), DigitAnimType.LARGEN);
                    Invoke("Invoke_digit", 0.5f);
                }
                else
                {
                    BattleDigitManager.instance.Show(DIGIT_TYPE.NORMAL, string.Empty + nDamage, HpBar.transform.position + new Vector3(5.0f, 10, 0.0f), DigitAnimType.NORMAL);
                    Invoke("Invoke_digit", 0.3f);
                }
                isdigitShow = true;
            }
        }

        HP -= nDamage;

        CheckHP();
    }

    void CheckHP()
    {
        // Any HP at or below zero counts as death; the retag lets IRest and other tag checks treat
        // the boss as dead.
        if (HP <= 0)
        {
            Debug.LogError("boss died++++++++++++++++++++++++++++++++++++++++++++++++++++++++++");
            tag = "InDeadList";
            head.tag = "None";

            if (GameRunningData.m_pIns.GameMode == CLEAR_MODE.BossMode)
            {
                EnemyManager.m_pInstance.EnterResultPanel();
            }
            comboManager.SendMessage("ComboAdd");
            // Once in the DIE state, Update and ProcessMessage stop working, so no further damage
            // arrives through messages.
            ChangeState(BOSS_STATE.DIE);
            // Loot appears one second after death; BossDieMonitor removes the object once the dead
            // clip has played, plus one more second.
            Invoke("DropItem", 1.0f);
            StartCoroutine(BossDieMonitor());
        }
        else 
        {
            // Hit effects are limited to one per HitedCreateRate, which is 0.3 seconds.
            if(Time.time > HitedCreateTime + HitedCreateRate)
            {
                EffectObject = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.Effect_Hited);
                EffectObject.transform.position = transform.position;
                HitedCreateTime = Time.time;
            }
        }
    }

    public IEnumerator BossDieMonitor()
    {
        yield return new WaitForSeconds(spriteAnimation.animationStates[bossName + "Dead"].length + 1.0f);
        // Skipped if the object was deactivated or its renderer disabled during the wait.
        if (gameObject.activeSelf && spriteRenderer.enabled)
        {
            spriteAnimation.StopAll();
            EnemyManager.m_pInstance.BossDie(this);
            DestorySelf();
        }
    }

    /// <summary>
    /// Damage is computed in order: attack times the colour factor, then a possible triple crit,
    /// then the headshot multiplier, then the character attack ratio and attack bonus, truncating
    /// to int at each step. Unlike the other weapon handlers, the headshot step here does not
    /// include HeadShootRatio. The local damage hides the damage field.
    /// </summary>
    public virtual void BeAttack(MsgBattle battle)
    {
        bool isCritical;
        int damage = (int)(battle.Attacker.m_Attack * BossCommon.RestrainRelation(color, battle.color));
        damage = DamageConstant(damage, battle.Attacker.m_CritRatio, out isCritical);

        if (battle.Attacker.isHeadShot)
        {
            damage = (int)(CombatData.m_pIns.headshotDamage * damage);
            DeadInHeadShot = true;
        }
        else
        {
            DeadInHeadShot = false;
        }

        damage = (int)(damage * WeaponSkillConstant.CharacterAttackRatio * BattleRunningData.instance.characterAttackUp);

        BeDamage(damage, battle.Attacker.isFriend, battle.Attacker.isHeadShot, isCritical);
    }

    public void BeSnipeAttack(MsgSnipe msg)
    {
        bool isCritical;
        int damage = (int)(msg.damage * BossCommon.RestrainRelation(color, msg.color));
        damage = DamageConstant(damage, msg.critRatio, out isCritical);
        if (msg.isHeadShoot)
        {
            damage = (int)(CombatData.m_pIns.headshotDamage * damage * GameRunningData.m_pIns.HeadShootRatio);
            DeadInHeadShot = true;
        }
        else
        {
            DeadInHeadShot = false;
        }

        damage = (int)(damage * WeaponSkillConstant.CharacterAttackRatio * BattleRunningData.instance.characterAttackUp);

        BeDamage(damage, msg.isFriend, msg.isHeadShoot, isCritical);

        // Only one damage-over-time runs at a time; a snipe that lands while one is ticking adds
        // no second one.
        if (msg.HashDotSkill && !isAttachDot)
        {
            StartCoroutine(SnipeDot(msg.dotDamage, msg.dotDuration, msg.dotInterval));
        }
    }

    public void Withered(MsgWithered msg)
    {
        // Deals half of m_ratio of max HP, so a ratio of 0.2 on 300 base HP gives 30; it counts as
        // non-friendly, so a number is shown.
        int damage = (int)(msg.m_ratio * baseHP * 0.5f);

        BeDamage(damage, false, false, false);
    }

    public virtual void BeShotByLaser(MsgLaser msg)
    {
        bool isCritical;
        // Each count removes pop_DamageRatio of the damage; if that ratio were 0.1, a count of 2
        // would keep 80 percent.
        int damage = (int)(msg.damage * BossCommon.RestrainRelation(color, msg.color) * (1 - WeaponSkillConstant.pop_DamageRatio * msg.count));
        damage = DamageConstant(damage, msg.critRatio, out isCritical);

        if (msg.isHeadShoot)
        {
            damage = (int)(CombatData.m_pIns.headshotDamage * damage * GameRunningData.m_pIns.HeadShootRatio);
            DeadInHeadShot = true;
        }
        else
        {
            DeadInHeadShot = false;
        }

        damage = (int)(damage * WeaponSkillConstant.CharacterAttackRatio * BattleRunningData.instance.characterAttackUp);

        BeDamage(damage, msg.isFriend, msg.isHeadShoot, isCritical);
    }

    public virtual void BeShotGunAttack(MsgShotgun msg)
    {
        bool isCritical;
        int damage = (int)(msg.damege * BossCommon.RestrainRelation(color, msg.color));
        damage = DamageConstant(damage, msg.critRatio, out isCritical);

        if (msg.isHeadShot)
        {
            damage = (int)(CombatData.m_pIns.headshotDamage * damage * GameRunningData.m_pIns.HeadShootRatio);
            DeadInHeadShot = true;
        }
        else
        {
            DeadInHeadShot = false;
        }

        damage = (int)(damage * WeaponSkillConstant.CharacterAttackRatio * BattleRunningData.instance.characterAttackUp);

        BeDamage(damage, msg.isFriend, msg.isHeadShot, isCritical);
    }
    #region 技能伤害

    public virtual void BeSkillByIce(MsgSkillIce msg)
    {
        int damage = 0;
        // A revive-triggered cast deals 20 percent of its power, so 500 becomes 100, and it cannot
        // interrupt a skill.
        if (msg.isRevive)
        {
            damage = (int)(0.2f * msg.m_Power);
        }
        else
        {
            damage = msg.m_Power;
        }
        DamageBySkill(damage, msg.isRevive);
    }

    /// <summary>
    /// 火瓶技能伤害
    /// </summary>
    public virtual void BeSkillByBomb(MsgItemFireBomb msg)
    {
        int damage = 0;
        if (msg.isRevive)
        {
            damage = (int)(0.2f * msg.m_Power);
        }
        else
        {
            damage = msg.m_Power;
        }
        DamageBySkill(damage, msg.isRevive);
    }

    /// <summary>
    /// 闪电技能
    /// </summary>
    public virtual void BeSkillByThunder(MsgSkillThunder msg)
    {
        int damage = 0;
        if (msg.isRevive)
        {
            damage = (int)(0.2f * msg.m_Power);
        }
        else
        {
            damage = msg.m_Power;
        }
        DamageBySkill(damage, msg.isRevive);
    }


    /// <summary>
    /// Set for three seconds after the think loop casts a skill, which blocks another cast during
    /// that time.
    /// </summary>
    bool isReleaseSkill = false;
    /// <summary>
    /// Set for one second after a skill hit interrupts the boss's skill, so a burst of skill damage
    /// interrupts only once.
    /// </summary>
    protected bool isBreakSkillByResurgence = false;
    virtual protected void DamageBySkill(int _damage, bool _isRevive)
    {
        if (GameRunningData.m_pIns.isGameOver)
        {
            return;
        }

        // A non-revive skill hit cancels the boss's own skill, resets its scale and sends it back
        // to moving.
        if (bossState.state == BOSS_STATE.SKILL && !isBreakSkillByResurgence && !_isRevive)
        {
            isBreakSkillByResurgence = true;
            transform.localScale = Vector3.one;
            ChangeState(BOSS_STATE.MOVE);
            Invoke("canBeBreakSkill", 1.0f);
        }

        HP -= _damage;

        CheckHP();
    }

    void canBeBreakSkill()
    {
        isBreakSkillByResurgence = false;
    }
    #endregion
    private float HitedCreateTime;
    private float HitedCreateRate;
    private float HeadShotCreateTime;
    private float HeadShotCreateRate;
    /// <summary>
    /// Headshot effects are limited by the same 0.3 second HitedCreateRate as hit effects and are
    /// not shown once the boss is dead.
    /// </summary>
    public void ShowHeadShootEffect()
    {
        if (HP > 0)
        {
            if(Time.time > HeadShotCreateTime + HitedCreateRate)
            {
                EffectObject = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.Effect_HeadShot);
                EffectObject.transform.position = transform.position;
                HeadShotCreateTime = Time.time;
            }
        }
    }

    void Invoke_digit()
    {
        isdigitShow = false;
    }

    public void RefushHpBar()
    {
        // Gives the fraction of full HP, so 150 of 300 gives 0.5; the value can fall below 0
        // because HP is not clamped.
        HpBar.Value = ((float)HP) / baseHP;
    }

    public void ResumeHp()
    {
        // Heals healRatio of max HP, capped at the maximum: 0.1 on 300 adds 30, so 290 becomes 300
        // rather than 320.
        HP += (int)(bossinfo.healRatio * baseHP);
        if (HP > baseHP)
        {
            HP = baseHP;
        }
        RefushHpBar();
        EffectFactory.m_pInstance.CreateBossEffect(EFFECT_TYPE.Effect_NurseHeal, head.transform.position);
    }

    private void DropItem()
    {
        EffectFactory.m_pInstance.CreateBossEffect(EFFECT_TYPE.Effect_BossDie, transform.position);
        EffectFactory.m_pInstance.CreateBossEffect(EFFECT_TYPE.Effect_BossDie2, transform.position);

        SoundController.m_pIns.PlaySoundByNameSolo("BossDropGold");

        // In survive mode the reward depends on the boss wave. In waves 1 to 4, the three
        // bossIndex values listed for that wave earn half the wave's full reward, so wave 2 with
        // bossIndex 5 gives 2000 gold and 2 gems instead of 4000 and 4. Wave 5 pays a flat 5000
        // and 5, and other waves pay nothing. Each amount is added to both the user's totals and
        // the challenge tallies.
        if (GameRunningData.m_pIns.isSurviveMode)
        {
            int i = EnemyManager.m_pInstance.BossCurrentWave;
            switch (i)
            {
                case 1:
                    if(EnemyManager.m_pInstance.bossIndex != 1 && EnemyManager.m_pInstance.bossIndex != 2 && EnemyManager.m_pInstance.bossIndex != 3)
                    {
                        GameRunningData.m_pIns.userInfo.gold += 2000;
                        GameRunningData.m_pIns.userInfo.gem += 2;
                        GameRunningData.m_pIns.challengeMode_Coins += 2000;
                        GameRunningData.m_pIns.challengeMode_Gems += 2;
                    }
                    else
                    {
                        GameRunningData.m_pIns.userInfo.gold += 1000;
                        GameRunningData.m_pIns.userInfo.gem += 1;
                        GameRunningData.m_pIns.challengeMode_Coins += 1000;
                        GameRunningData.m_pIns.challengeMode_Gems += 1;
                    }
                   
                    break;
                case 2:
                    if (EnemyManager.m_pInstance.bossIndex != 4 && EnemyManager.m_pInstance.bossIndex != 5 && EnemyManager.m_pInstance.bossIndex != 6)
                    {
                        GameRunningData.m_pIns.userInfo.gold += 4000;
                        GameRunningData.m_pIns.userInfo.gem += 4;
                        GameRunningData.m_pIns.challengeMode_Coins += 4000;
                        GameRunningData.m_pIns.challengeMode_Gems += 4;
                    }
                    else
                    {
                        GameRunningData.m_pIns.userInfo.gold += 2000;
                        GameRunningData.m_pIns.userInfo.gem += 2;
                        GameRunningData.m_pIns.challengeMode_Coins += 2000;
                        GameRunningData.m_pIns.challengeMode_Gems += 2;
                    }
                    break;
                case 3:
                    if (EnemyManager.m_pInstance.bossIndex != 7 && EnemyManager.m_pInstance.bossIndex != 8 && EnemyManager.m_pInstance.bossIndex != 9)
                    {
                        GameRunningData.m_pIns.userInfo.gold += 6000;
                        GameRunningData.m_pIns.userInfo.gem += 6;
                        GameRunningData.m_pIns.challengeMode_Coins += 6000;
                        GameRunningData.m_pIns.challengeMode_Gems += 6;
                    }
                    else
                    {
                        GameRunningData.m_pIns.userInfo.gold += 3000;
                        GameRunningData.m_pIns.userInfo.gem += 3;
                        GameRunningData.m_pIns.challengeMode_Coins += 3000;
                        GameRunningData.m_pIns.challengeMode_Gems += 3;
                    }
                    
                    break;
                case 4:
                    if (EnemyManager.m_pInstance.bossIndex != 10 && EnemyManager.m_pInstance.bossIndex != 11 && EnemyManager.m_pInstance.bossIndex != 12)
                    {
                        GameRunningData.m_pIns.userInfo.gold += 8000;
                        GameRunningData.m_pIns.userInfo.gem += 8;
                        GameRunningData.m_pIns.challengeMode_Coins += 8000;
                        GameRunningData.m_pIns.challengeMode_Gems += 8;
                    }
                    else
                    {
                        GameRunningData.m_pIns.userInfo.gold += 4000;
                        GameRunningData.m_pIns.userInfo.gem += 4;
                        GameRunningData.m_pIns.challengeMode_Coins += 4000;
                        GameRunningData.m_pIns.challengeMode_Gems += 4;
                    }
                    
                    break;
                case 5:
                    GameRunningData.m_pIns.userInfo.gold += 5000;
                    GameRunningData.m_pIns.userInfo.gem += 5;
                    GameRunningData.m_pIns.challengeMode_Coins += 5000;
                    GameRunningData.m_pIns.challengeMode_Gems += 5;
                    break;
            }
        }
        // The UI refresh and profile save happen in every mode, after any reward has been added.
        BattleUIControler.m_pIns.RefreshUIData();
        ProfileManager.GetSingleton().SaveUserInfo();

        // A drop value of 1 to 3 is passed to DropManager and the item id is recorded; any other
        // value drops nothing.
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
        }
    }

    public float thinkRate;
    int thinkCount = 0;

    public void BeganThink()
    {
        StartCoroutine(think(thinkRate));
    }

    /// <summary>
    /// Every thinkRate seconds, while the boss is moving and not resting, rolls a number and casts
    /// a skill when the roll is below intelligence plus 5 for each failed roll since the last cast.
    /// With intelligence 30 after two misses the threshold is 40, so rolls 1 to 39 cast. A cast
    /// resets the miss counter and blocks casting for 3 seconds.
    /// </summary>
    public virtual IEnumerator think(float thinkRate)
    {
        while (true)
        {
            yield return new WaitForSeconds(thinkRate);
            if (bossState.state == BOSS_STATE.MOVE && !isRest)
            {
                // Integer Random.Range excludes its upper bound, so ran is between 1 and 99.
                int ran = UnityEngine.Random.Range(1, 100);
                float skill = GetSkillProbability() + thinkCount * 5;

                // While the 3 second block is on, the roll is discarded and the miss counter does
                // not grow.
                if (isReleaseSkill)
                {
                    continue;
                }

                if (0 < ran && ran < skill && !isReleaseSkill)
                {
                    thinkCount = 0;
                    ReleaseSkill();
                    isReleaseSkill = true;
                    Invoke("RemoveReleaseState", 3.0f);
                }
                else
                {
                    thinkCount++;
                }
            }
        }
    }

    public void RemoveReleaseState()
    {
        isReleaseSkill = false;
    }

    public virtual float GetSkillProbability()
    {
        return intelligence;
    }

    /// <summary>
    /// An intelligence of 1 to 100 maps linearly from 3.97 seconds down to 1 second, so 50 gives
    /// 2.5; any other value gives 1000 seconds between thoughts.
    /// </summary>
    public virtual float GetTinkTate(int _iq)
    {
        if (_iq > 0 && _iq <= 100)
        {
            return 4 - 0.03f * _iq;
        }

        return 1000.0f;
    }

    public virtual void ReleaseSkill()
    {
        if (skillList.Count > 0)
        {
            // Every skill in the list is equally likely.
            int index = UnityEngine.Random.Range(0, skillList.Count);
            SetSkill(skillList[index]);
        }
    }

    /// <summary>
    /// The old state is ended first and the new one then begun; a value not listed keeps the same
    /// object, which is ended and begun again.
    /// </summary>
    public virtual void ChangeState(BOSS_STATE _state)
    {
        bossState.EndState();

        switch (_state)
        {
            case BOSS_STATE.WAITTING:
                bossState = stateWaitting;
                break;

            case BOSS_STATE.MOVE:
                bossState = stateMove;
                break;

            case BOSS_STATE.ATTACK:
                bossState = stateAttack;
                break;

            case BOSS_STATE.SKILL:
                bossState = stateSkill;
                break;

            case BOSS_STATE.DIE:
                bossState = stateDie;
                break;

            case BOSS_STATE.ACTION:
                bossState = stateAction;
                break;
        }

        bossState.BeginState();
    }

    /// <summary>
    /// Hands the skill to the skill state before entering it, so BeginState can see it; stateSkill
    /// must be a BossStateSkill, or the cast yields null.
    /// </summary>
    public void SetSkill(BossSkillBase _skill)
    {
        (stateSkill as BossStateSkill).SetSkill(_skill);

        ChangeState(BOSS_STATE.SKILL);
    }

    public void ShowReleaseAnim()
    {
        Vector3 pos = head.transform.position;
        EffectFactory.m_pInstance.CreateBossEffect(EFFECT_TYPE.Effect_ReleaseSkill, pos);
    }

    /// <summary>
    /// Sets the movement speed and scales the walk clip's playback by currentSpeed divided by
    /// moveSpeed, cast to int.
    /// </summary>
    public void SetBossSpeed(float _speed)
    {
        currentSpeed = _speed;



        foreach (var t in spriteAnimation.animationStates)
        {
            if (t.Key.Equals(bossName + "Walk"))
            {
                t.Value.speed = (int)(currentSpeed / moveSpeed);
            }
        }
    }

    public void AnimationPlay(string _clipname)
    {
        spriteAnimation.StopAll();

        try
        {
            // Clip names are prefixed with bossName, so asking for Walk plays the clip named
            // bossName plus Walk.
            spriteAnimation.Play(bossName + _clipname);
        }
        catch (Exception e)
        {
            Debug.LogWarning("动画列表中未找到" + _clipname + "! 错误详细：" + e.Message);
        }
    }

    public virtual void RefreshDepth()
    {
        if (null != spriteRenderer)
        {
            // Depth follows y in steps of 10 units, offset by 100, so y 250 gives 125 and y -50
            // gives 95.
            spriteRenderer.depth = (int)(transform.position.y / 10.0f) + 100;
        }
    }

    public void DestorySelf()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Only an action that lands in an empty queue begins at once; later ones begin when
    /// ActionsDequeue removes the one before them.
    /// </summary>
    public void ActionsEnqueue(BossAction action)
    {
        actions.Enqueue(action);

        if (actions.Count == 1)
        {
            actions.Peek().BeginAction();
        }
    }

    public void ActionsDequeue()
    {
        // Queue.Dequeue throws InvalidOperationException on an empty queue.
        actions.Dequeue();

        if (actions.Count > 0)
        {
            actions.Peek().BeginAction();
        }
    }

    bool isAttachDot = false;

    /// <summary>
    /// Deals whole-number damage a set number of times: duration divided by interval, truncated,
    /// with the first tick at once. A duration of 3 and an interval of 1 give three ticks at 0, 1
    /// and 2 seconds. It stops early if HP has already reached 0, and the ticks skip the game-over
    /// check and the damage number.
    /// </summary>
    IEnumerator SnipeDot(float _damage, float _duration, float _interval)
    {
        isAttachDot = true;

        int count = (int)(_duration / _interval);

        for (int i = 0; i < count; i++)
        {
            if (HP <= 0)
            {
                yield break;
            }

            HP -= (int)_damage;
            RefushHpBar();
            CheckHP();
            yield return new WaitForSeconds(_interval);
        }

        isAttachDot = false;
    }

    public bool isRest = false;

    /// <summary>
    /// Replaces every clip with a copy in which each body part with exactly three children shows
    /// only the child for the boss colour: the first for RED, the second for BLUE, the third for
    /// GREEN and none for NONE. Other colours leave visibility as it was. The copies are
    /// initialised and swapped in, and playback restarts.
    /// </summary>
    public void ChangeBody()
    {
        SpriteAnimationClip[] sprites = new SpriteAnimationClip[spriteAnimation.animations.Length];
        for (int i = 0, max = spriteAnimation.animations.Length; i < max; i++)
        {
            SpriteAnimationClip sprite = SpriteAnimationClip.Duplicate(spriteAnimation.animations[i], true);
            foreach (var t in sprite.subComponents)
            {
                switch (color)
                {
                    case WEAPON_COLOR.RED:
                        if ("body".Equals(t.name) && t.children.Length == 3)
                        {
                            sprite.subComponents[t.children[0]].visible = true;
                            sprite.subComponents[t.children[1]].visible = false;
                            sprite.subComponents[t.children[2]].visible = false;
                        }
                        break;

                    case WEAPON_COLOR.BLUE:
                        if ("body".Equals(t.name) && t.children.Length == 3)
                        {
                            sprite.subComponents[t.children[0]].visible = false;
                            sprite.subComponents[t.children[1]].visible = true;
                            sprite.subComponents[t.children[2]].visible = false;
                        }
                        break;

                    case WEAPON_COLOR.GREEN:
                        if ("body".Equals(t.name) && t.children.Length == 3)
                        {
                            sprite.subComponents[t.children[0]].visible = false;
                            sprite.subComponents[t.children[1]].visible = false;
                            sprite.subComponents[t.children[2]].visible = true;
                        }
                        break;

                    case WEAPON_COLOR.NONE:
                        if ("body".Equals(t.name) && t.children.Length == 3)
                        {
                            sprite.subComponents[t.children[0]].visible = false;
                            sprite.subComponents[t.children[1]].visible = false;
                            sprite.subComponents[t.children[2]].visible = false;
                        }
                        break;
                }
            }

            sprite.Init(true);
            sprites[i] = sprite;
        }

        spriteAnimation.animations = sprites;
        spriteAnimation.resetClip();
        spriteAnimation.Play();
    }

    /// <summary>
    /// Does nothing when the sprite is null or no sprite transform exists at _path.
    /// </summary>
    public void ChangeEquip(string _path, EasyMotion2D.Sprite _sprite)
    {
        if (_sprite != null)
        {
            SpriteTransform s = spriteRenderer.GetSpriteTransform(_path);

            if (s != null)
            {
                s.overrideSprite = _sprite;
            }
        }
    }

    /// <summary>
    /// Crit chance is critRatio/3000 out of the roll 0..2999; a crit deals triple damage.
    /// </summary>
    public int DamageConstant(int _damage, int _critRatio, out bool isCritical)
    {
        // With critRatio 300, rolls 0 to 299 crit, a 10 percent chance; a critRatio of 3000 or
        // more always crits.
        if (UnityEngine.Random.Range(0, 3000) < _critRatio)
        {
            isCritical = true;
            return _damage * 3;
        }
        else
        {
            isCritical = false;
            return _damage;
        }
    }
}

/// <summary>
/// Sits on the head object and forwards its messages to the boss, so hits on the head reach the
/// same MSG_Game handler as hits on the body.
/// </summary>
public class BossHead : MonoBehaviour
{
    public BossBase boss;

    public void MSG_Game(MessageBase _message)
    {
        boss.MSG_Game(_message);
    }
}
