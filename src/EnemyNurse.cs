/*
 * A zombie that heals others once it has reached x ≤ 300. At random intervals it first looks for a
 * boss at or below half HP, then for the lowest-HP alive enemy below half HP. It picks a target,
 * enters waiting and plays its Blood animation. The Blood animation event restores the target's
 * HP. After 2 seconds outofCd resumes movement.
 */
using UnityEngine;
using System.Collections.Generic;
using EasyMotion2D;


public class EnemyNurse : EnemyBase {

   private float lastJudgeTime;
   private bool isSkillinCd;
   private EnemySpuerBase target;

   public override void Init() 
   {
        EnemyName = "NurseZombie_";
        m_WaitingTime = 3.0f;
        m_AttackDistance = 0;
        m_AttackDistancesNear = 0;
        m_MoveType = MOVE_TYPE.MOVE_LINE;
        isSkillinCd = false;
        lastJudgeTime = Time.time;
        Relogic();
   }

    public override void Update()
    {
        base.Update();
        //进入攻击状态后
        if (transform.position.x <= 300 && !this.m_bDead && !isSkillinCd && Time.time > lastJudgeTime + Random.Range(0.5f, 1.5f) && !isRest && !bStun)
        {
            SearchWeakEnemy();
        }
    }

    public override void OnAnimEventTrigger(SpriteAnimationEvent evt)
    {

        base.OnAnimEventTrigger(evt);

        if (evt.stringParameter == "Blood")
        {
            SoundController.m_pIns.PlaySoundByNameSolo("Recover");
            // The heal applies only if the target is still active, still tagged "Enemy" and not
            // dead or in the boss DIE state.
            if (target.gameObject.activeSelf && target.tag == "Enemy")
            {
                if (target.isBoss)
                {
                    if (((BossBase)target).bossState.state != BOSS_STATE.DIE)
                        ((BossBase)target).ResumeHp();
                }
                else if (!((EnemyBase)target).m_bDead) 
                 ((EnemyBase)target).ResumeHP(0.3f);
            }
        }
    }

    /// <summary>
    /// 查找需要加血的怪物
    /// </summary>
    private void SearchWeakEnemy()
    {
        lastJudgeTime = Time.time;
        // Bosses take priority. A boss is chosen if HP ≤ (int)(0.5 × baseHP), for example baseHP
        // 301 gives a threshold of 150.
        foreach (BossBase boss in EnemyManager.m_pInstance.bossList)
        {
            if (boss.HP <= (int)(0.5f * boss.baseHP))
            {
                AddBlood();
                this.target = boss;
                return;
            }
        }
        EnemyBase emenytemp = null;
        List<EnemyBase> list = new List<EnemyBase>();
        list= EnemyManager.m_pInstance.aliveEnemyList;
        if (list.Count == 0) return;
        //冒泡排序,找到最少血量的，且生命值少于50%则开始治疗
        for (int i = 0, b = list.Count - 1; i < b; i++)
        {
            if (list[i].m_HP < list[i + 1].m_HP)
            {
                emenytemp = list[i];
                list[i] = list[i + 1];
                list[i + 1] = emenytemp;
            }
        }

        emenytemp = list[list.Count - 1];

        if (emenytemp.m_HP < 0.5f * emenytemp.m_BaseHP )
        {
            target = emenytemp;
            AddBlood();
        }
    }

    public void AddBlood()
    {
        isSkillinCd = true;
        ChangeState(ENEMY_STATE.ENEMY_WAITING);
        spriteAnimation.StopAll();
        spriteAnimation.Play(EnemyName + "Blood");
        // Invoke calls outofCd after 2 seconds, and a new search can start only then.
        Invoke("outofCd", 2);
    }

    private void outofCd()
    {
        // If the nurse is dead or inactive, isSkillinCd stays true and it never heals again.
        if(m_bDead || !this.gameObject.activeSelf)
            return;
        spriteAnimation.StopAll();
        isSkillinCd = false;
        ChangeState(ENEMY_STATE.ENEMY_MOVE);
    }

}
