/*
 * Holds the player's barricade HP and mana for a battle. Both are kept in DataEncry-encoded
 * backing fields. It turns incoming MessageBase messages into damage, healing and mana changes.
 * Start reads the limits for the user's level and builds the tables used by the per-index skills.
 * After that, MSG_Game passes messages to BeAttack unless the three-second revival window is open.
 * Most changes end in UIFresh, which redraws the HP bar and text, the low-HP animation, the intact
 * or broken fence objects and the cross indicator. HP at zero calls BattleLogicManager's GameOver,
 * and only once until Resurgence clears the flag.
 */
using UnityEngine;
using System.Collections;
using Mitato;
using System.Collections.Generic;
using EasyMotion2D;

public class Fence : MonoBehaviour
{
    //UI
    public GameObject Cross;
   // 栅栏血量UI进度
    public UIProgressBar Progress_HP;
    public PackedSprite[] bloods;

    /// <summary>
    /// 栅栏血量
    /// </summary>
    public SpriteText Text_HP;

    public SpriteText CoinsNumber;
    public SpriteText GemsNumber;

    /// <summary>
    /// Copied from CombatData in Start.
    /// </summary>
    float ManaReduceRate;
    float ManaRecoverTimeCounter = 0;


    public Animation ani_NBomb;

    float m_ChangeColorTime = 0.2f;

    /// <summary>
    /// Seconds after the last mana-recover message before isReduce becomes true again.
    /// </summary>
    public float reduceManaDistance = 3;

    bool TurnDown = true;
    float Rate = 1.2f;


    private int _BaseHP;
    private int _HP;

    private int _BaseMP;
    private int _MP;

    private int deadLine;
    private int deadLineIndex;

    //护甲
    public float mitigate;

    bool isHpLowDamageUp;
    Dictionary<int, float> HpRatio;

    /// <summary>
    /// Keys 1 to 3 are created in Start, so SetHalfHpSkill must come after Start and use one of
    /// those keys.
    /// </summary>
    Dictionary<int, List<int>> weaponSkillIndex = new Dictionary<int, List<int>>();
    #region 修改HTL查看器 不要删除
    /// <summary>
    /// Each of the four HP and MP properties encodes with DataEncry.IntEncry on set and decodes
    /// with IntDecry on get. The backing fields therefore never hold the plain numbers, so always
    /// go through the properties.
    /// </summary>
    public int m_BaseHP
    {
        set
        {
            _BaseHP = DataEncry.IntEncry(value);
        }
        get
        {
            return DataEncry.IntDecry(_BaseHP);
        }
    }

    public int m_HP
    {
        set
        {
            _HP = DataEncry.IntEncry(value);
        }
        get
        {
            return DataEncry.IntDecry(_HP);
        }
    }

    public int m_BaseMP
    {
        set
        {
            _BaseMP = DataEncry.IntEncry(value);
        }
        get
        {
            return DataEncry.IntDecry(_BaseMP);
        }
    }

    public int m_MP
    {
        set
        {
            _MP = DataEncry.IntEncry(value);
        }
        get
        {
            return DataEncry.IntDecry(_MP);
        }
    }
    #endregion
    int lastIndex;

    FENCE_STATE m_State;
    private bool m_IsChangingColor;

    private float m_CurrentUpdateTime;

    public GameObject[] LiBa;

    float reduceManaTimer;
    bool isReduce;

    private bool isGameOver;
    private bool isResurgence;

    public GameObject[] fenceNormal;
    public GameObject[] fenceBreak;

    void Awake()
    {
        m_BaseHP = 0;
        m_HP = 0;

        m_BaseMP = 0;
        m_MP = 0;
    }

    void Start()
    {
        ManaReduceRate = CombatData.m_pIns.ManaReduceRate;

		// Both limits come from the user level. HP starts full and mana starts at zero.
		m_BaseMP = GameConstant.GetAngry_UpperLimit (GameRunningData.m_pIns.userInfo.level);

		m_BaseHP = GameConstant.GetBlood_UpperLimit (GameRunningData.m_pIns.userInfo.level);		
		m_HP = m_BaseHP;
		m_MP = 0;
        mitigate = 0;
		isReduce = false;
        deadLine = 0;
        isResurgence = false;
        isGameOver = false;

        UIFresh();
        FreshCoins();

        isHpLowDamageUp = false;
        // HpRatio starts each index's damage-up ratio at zero. SetHalfHpSkill overwrites these
        // values.
        HpRatio = new Dictionary<int, float>();
        HpRatio.Add(1, 0);
        HpRatio.Add(2, 0);
        HpRatio.Add(3, 0);


        weaponSkillIndex.Add(1, new List<int>());
        weaponSkillIndex.Add(2, new List<int>());
        weaponSkillIndex.Add(3, new List<int>());

        foreach (PackedSprite blood in bloods)
        {
            // Starts the blood overlays fully transparent. ShowBlood fades them in and out.
            blood.SetColor(new Color(1, 1, 1, 0));
        }
    }

    public void HpRefresh()
    {
        m_BaseHP = GameConstant.GetBlood_UpperLimit(GameRunningData.m_pIns.userInfo.level);
        m_HP = m_BaseHP;
        UIFresh();
    }

    public void ReduceMana()
    {
        
        // This adds mana and does not take any away: ResumeManaEveryWave times ResumeManaRatio,
        // cut down to an int. No cap applies here.
        m_MP += (int)(GameConstant.ResumeManaEveryWave*GameRunningData.m_pIns.ResumeManaRatio);
        UIFresh();
    }

    public void DisappearFence()
    {
        for (int i = 0; i < fenceNormal.Length; i++)
        {
            fenceNormal[i].SetActive(false);
            fenceBreak[i].SetActive(false);

            // After hiding them, each slot is replaced with a new empty GameObject, so later
            // UIFresh calls turn those on and off and not the real fence objects. fenceBreak must
            // be at least as long as fenceNormal.
            fenceNormal[i] = new GameObject();
            fenceBreak[i] = new GameObject();
        }
    }

    public void RecoverMana(int _mana)
    {
        m_MP += _mana;
        UIFresh();
    }

    public void Resurgence()
    {
        m_HP = m_BaseHP;
        isResurgence = true;
        // Raises mana to at least half the maximum. For example, with m_BaseMP 100 and m_MP 20,
        // mana becomes 50. Higher mana is kept.
        if (m_MP < m_BaseMP/2)
        {
            m_MP = m_BaseMP/2;
        }
        // For 3 seconds MSG_Game ignores every message, heals included, until overResurgence
        // clears the flag.
        Invoke("overResurgence", 3);

        List<int> r = new List<int>();

        r.Add(-1);
        lastIndex = 0;
 
        isGameOver = false;

        UIFresh();
     }

    public void SetDeadLine(int _deadLine, int _index)
    {
        deadLine = _deadLine;
        deadLineIndex = _index;
    }

    private void overResurgence()
    {
        isResurgence = false;
    }

    private void FreshHPMP()
    {
		// This refills HP against the current base HP without reading the HP limit again, and it
		// does not redraw the UI.
		m_BaseMP = GameConstant.GetAngry_UpperLimit (GameRunningData.m_pIns.userInfo.level);
		m_HP = m_BaseHP;
		m_MP = 0;
    }

    private void ResetLogic()
    {
		// Reads both limits from the level again, refills HP, zeroes mana and redraws.
		m_BaseHP = GameConstant.GetBlood_UpperLimit (GameRunningData.m_pIns.userInfo.level);		
		m_HP = m_BaseHP;

		m_MP = 0;		

		m_BaseMP = GameConstant.GetAngry_UpperLimit (GameRunningData.m_pIns.userInfo.level);		
		m_MP = 0;
        UIFresh();
    }

    public void UIFresh()
    {
		// Full mana hides the cross. No branch here shows it again.
		if (m_MP >= m_BaseMP)
		{
			EnoughMana();
		}
        // Both values are cast to float, so a zero base value gives NaN or infinity and no
        // exception.
        float hpProgress = (float)m_HP / (float)m_BaseHP;
		float mpProgress = (float)m_MP / (float)m_BaseMP;

        Progress_HP.Value = hpProgress;
        Text_HP.Text = m_HP + "";
        if (m_HP < 0)
        {
            Text_HP.Text = "0";
        }

        // With m_BaseHP 1000, the warning animation plays at 299 HP and stops at 300 or more.
        if (m_HP < 0.3 * m_BaseHP)
        {
            ani_NBomb.Play();
        }
        else
        {
            ani_NBomb.Stop();
        }

        // Below half HP the broken fence objects replace the intact ones. With base 1000, that
        // happens at 499 and below.
        if (m_HP < (0.5 * m_BaseHP))
        {
            foreach (GameObject temp in fenceNormal)
            {
                temp.SetActive(false);
            }

            foreach (GameObject temp in fenceBreak)
            {
                temp.SetActive(true);
            }
        }
        else
        {
            foreach (GameObject temp in fenceNormal)
            {
                temp.SetActive(true);
            }
            foreach (GameObject temp in fenceBreak)
            {
                temp.SetActive(false);

            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        CrossBling();
        AutoReduceMana();
        // Sets isReduce once reduceManaDistance seconds have passed since the last mana-recover
        // message.
        if(Time.time > reduceManaTimer + reduceManaDistance)
        {
            isReduce = true;
        }
        if(m_IsChangingColor)
        {
            m_CurrentUpdateTime += Time.deltaTime;
            // The hit flag set in BeAttack clears after m_ChangeColorTime, which is 0.2 seconds.
            if(m_CurrentUpdateTime >= m_ChangeColorTime)
            {
                m_CurrentUpdateTime = 0;
                m_IsChangingColor = false;
                // light off...
            }
        }
    }

               
    void AutoReduceMana()
    {
    }

    void RecoverMana()
    {

    }


    public void Remove()
    {
    }

    FENCE_STATE ComputeState()
    {
        // The thresholds are strict. For example, with base 1000, HP 750 is GOOD and HP 600 is
        // GOOD. HP 0 or less gives NONE.
        if (m_HP > 0.75f * m_BaseHP)
        {
            return FENCE_STATE.PERFECT;
        }
        else if (m_HP > 0.5f * m_BaseHP)
        {
            return FENCE_STATE.GOOD;
        }
        else if (m_HP > 0.25f * m_BaseHP)
        {
            return FENCE_STATE.WEAK;
        }
        else if (m_HP > 0)
        {
            return FENCE_STATE.CRASH;
        }

        return FENCE_STATE.NONE;
    }

    public void SetHalfHpSkill(int _index ,   float _damageUpRatios  ,int _wpindex)
    {
        isHpLowDamageUp = true;
        // Throws for an index other than 1 to 3. The same weapon index can be added more than
        // once.
        weaponSkillIndex[_index].Add(_wpindex);

        HpRatio[_index] = _damageUpRatios;
    }

    public void BeAttack(MessageBase msg)
    {
        //light ON....
        if (!m_IsChangingColor)
        {
            m_IsChangingColor = true;
            
        }

        switch (msg.m_MsgType)
        {
            case MESSAGE_TYPE.MSG_DAMAGE:
                SoundController.m_pIns.PlaySoundByName("EnemyAttack");
                MsgDamage _damage = (MsgDamage)msg;
                // Direct harm is reduced by the fence's mitigate and the global MitigateRatio,
                // plus 0.05, and then cut down to an int. For example, 100 with mitigate 0.2 and
                // ratio 0.1 gives 72. The result is then scaled by the armour factor of the
                // current character and cut down again.
                int damage1 = (int)(_damage.m_DirectHarm * (1 - mitigate) * (1 - GameRunningData.m_pIns.MitigateRatio) + 0.05f);
                damage1 = (int)(damage1 * GameConstant.GetArmorMitigate(GameRunningData.m_pIns.package.characters[GameRunningData.m_pIns.userInfo.character].GetArmor()));
                m_HP -= damage1;
                // Percentage harm is taken from base HP under the same two reductions. With base
                // 1000, mitigate 0.2, ratio 0.1 and 5%, that takes another 36.
                m_HP -= (int)(m_BaseHP * (1 - mitigate) * (1 - GameRunningData.m_pIns.MitigateRatio) * _damage.m_PercentageHarm / 100.0f);
                StartCoroutine(ShowBlood());
                FENCE_STATE _state = ComputeState();
                UIFresh();

                // isGameOver makes GameOver fire only once, even if more hits arrive at zero HP.
                // Resurgence resets it.
                if (m_HP <= 0 && !isGameOver)
                {
                    isGameOver = true;
                	BattleLogicManager.instance.GameOver();                    
                }

                // The state is worked out before the game-over check but applied after it. It only
                // changes on a move to a different band.
                if (_state != m_State)
                {
                    ChangeState(_state);
                }
                break;
            case MESSAGE_TYPE.MSG_HEAL:
                MsgHeal _heal = (MsgHeal)msg;
                m_HP += _heal.m_DirectHeal;
                // Percentage healing is based on base HP. For example, 10% of 1000 adds 100 on top
                // of the direct heal.
                m_HP += (int)(m_BaseHP * _heal.m_PercentageHeal / 100.0f);

                // Healing caps at base hp.
                if (m_HP > m_BaseHP)
                    m_HP = m_BaseHP;
                UIFresh();
                FENCE_STATE _s = ComputeState();
                if (_s != m_State)
                {
                    ChangeState(_s);
                }
                break;
            case MESSAGE_TYPE.MSG_REDUCEMANA:
                MsgReduceMana _mana = (MsgReduceMana)msg;
                // There is no floor here, so mana can go below zero.
                m_MP -= _mana.m_Mana;

                //check light...
                NotEnoughMana();

                // UIFresh hides the cross again if mana is still at or above the maximum.
                UIFresh();
                break;
            case MESSAGE_TYPE.MSG_RECOVERMANA:
                MsgRecoverMana _mana_recover = (MsgRecoverMana)msg;
                m_MP += _mana_recover.m_Mana;

                if (m_MP > m_BaseMP)
                    m_MP = m_BaseMP;
                UIFresh();
                // A recover resets the countdown that Update uses to set isReduce.
                reduceManaTimer = Time.time;
                isReduce = false;
                break;
        }
    }

    //cross light open
    private void NotEnoughMana()
    {
        Cross.active = true;
    }

    //cross light off
    private void EnoughMana()
    {
        Cross.active = false;
    }

    bool isShowBlood = false;
    bool isDamageResume = true;
    IEnumerator ShowBlood()
    {
        // A hit during a running fade does not start a second one.
        if (isShowBlood)
        {
            yield break;
        }

        isShowBlood = true;
        float alpha = 0;
        // Alpha rises by 0.1 per physics step over 10 steps. It holds for 0.3 seconds, falls over
        // 10 more steps, and then waits another 0.3 seconds before a new fade can start.
        for (int i = 0; i < 10; i++)
        {
            alpha += 0.1f;

            foreach (PackedSprite blood in bloods)
            {
                blood.SetColor(new Color(1, 1, 1, alpha));
            }
            yield return new WaitForFixedUpdate();
        }

        yield return new WaitForSeconds(0.3f);

        for (int i = 0; i < 10; i++)
        {
            alpha -= 0.1f;
            foreach (PackedSprite blood in bloods)
            {
                blood.SetColor(new Color(1, 1, 1, alpha));
            }
            yield return new WaitForFixedUpdate();
        }
        yield return new WaitForSeconds(0.3f);
        isShowBlood = false;
    }

    private void ChangeState(FENCE_STATE kState)
    {
        m_State = kState;
        switch (m_State)
        {
            case FENCE_STATE.PERFECT:
                break;
            case FENCE_STATE.GOOD:
                break;
            case FENCE_STATE.WEAK:
                break;
            case FENCE_STATE.CRASH:
                break;
            case FENCE_STATE.NONE:
                break;
        }
    }

    public void MSG_Game(MessageBase InBattleInfo)
    {
        // While the revival window is open, every message is dropped before it reaches BeAttack.
        if (isResurgence)
        {
            return;
        }

		switch (InBattleInfo.m_MsgType)
		{
			case MESSAGE_TYPE.MSG_DAMAGE:
				BeAttack(InBattleInfo);
				break;
			case MESSAGE_TYPE.MSG_HEAL:
				BeAttack(InBattleInfo);
				break;
			case MESSAGE_TYPE.MSG_REDUCEMANA:
				BeAttack(InBattleInfo);
				break;
			case MESSAGE_TYPE.MSG_RECOVERMANA:
				BeAttack(InBattleInfo);
				break;
		}
    }

    public virtual void OnAnimEventTrigger(SpriteAnimationEvent evt)
    {

    }

    void CrossBling()
    {
    }

    private void GetHP()
    {
        GameRunningData.m_pIns.CurrentHP = m_HP;
        GameRunningData.m_pIns.BaseHP = m_BaseHP;
    }

    public void FreshCoins()
    {
    }

    //教学模式获取魔法值
    public void Tutorial_GetMana()
    {
        // Only in tutorial sub-stage 1: mana is raised to at least 10 and never lowered.
        if (GameRunningData.m_pIns.currentSubStage == 1)
        {
            if(m_MP < 10)
            {
                m_MP = 10;
            }
            UIFresh();
        }

    }
    //回血
    public void RevertHp(int _hp)
    {
        // Healing is capped at base HP, the same way as MSG_HEAL.
        m_HP += _hp;
        if (m_HP > m_BaseHP)
        {
            m_HP = m_BaseHP;
        }
        UIFresh();
    }
}
