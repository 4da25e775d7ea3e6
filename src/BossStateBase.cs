/*
 * Defines the state object a boss delegates to. Each hook is empty by default, and the shared
 * message handler turns each damage message into a call on the boss's matching handler, then
 * refreshes the HP bar. BossStateWaitting keeps every default, so a waiting boss does nothing.
 */
using UnityEngine;
using EasyMotion2D;

public class BossStateBase
{
	//控制器
	protected BossBase boss;

	public BOSS_STATE state;

	//基类方法
	public virtual void BeginState()
    {
	}

	public virtual void ProcessLogic()
    {
	}

	public virtual void ProcessCollision(Collider other)
    {
	}

	public virtual void EndState()
    {
	}

	public virtual void ProcessAnimEvent(SpriteAnimationEvent evt)
    {
	}

    public virtual void ProcessMessage(MessageBase msg)
    {
        // A dead boss ignores all messages, so its damage and HP bar stop changing.
        if(boss.bossState.state == BOSS_STATE.DIE)
        {
            return;
        }
        switch (msg.m_MsgType)
        {
            case MESSAGE_TYPE.MSG_BATTLE:
                boss.BeAttack((MsgBattle)msg);
                break;
            case MESSAGE_TYPE.MSG_SHOTGUN:
                boss.BeShotGunAttack((MsgShotgun)msg);
                break;
            // Assumes the boss is an UncleZombie; for any other boss the cast yields null.
            case MESSAGE_TYPE.MSG_BOSS_SKILL_FURY:
                (boss as UncleZombie).Fury((MsgBossSkillFury)msg);
                break;
            case MESSAGE_TYPE.MSG_SKILL_ICE:
                boss.BeSkillByIce((MsgSkillIce)msg);
                break;
            case MESSAGE_TYPE.MSG_ITEM_FIREBOMB:
                boss.BeSkillByBomb((MsgItemFireBomb)msg);
                break;
            case MESSAGE_TYPE.MSG_SKILL_THUNDER:
                boss.BeSkillByThunder((MsgSkillThunder)msg);
                break;
            case MESSAGE_TYPE.MSG_SNIPE:
                boss.BeSnipeAttack((MsgSnipe)msg);
                break;
            case MESSAGE_TYPE.MSG_LASER:
                boss.BeShotByLaser((MsgLaser)msg);
                break;
        }

        // Runs after every message, known type or not, because the damage handlers don't refresh
        // the bar themselves.
        boss.RefushHpBar();
    }
}

public class BossStateWaitting : BossStateBase
{
	public BossStateWaitting(BossBase _boss)
	{
		boss = _boss;
		state = BOSS_STATE.WAITTING;
	}
}
