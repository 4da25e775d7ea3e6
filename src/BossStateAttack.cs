/*
 * Boss attack state. It plays the Attack clip, which loops at the fence, and on each Attack event
 * sends the boss's damage to its target. The bird swaps in BirdAttackState, which adds its own
 * sound and a skill roll on AttackEnd.
 */
using UnityEngine;
using EasyMotion2D;

public class BossStateAttack : BossStateBase
{
	public BossStateAttack(BossBase _boss)
	{
		boss = _boss;
		state = BOSS_STATE.ATTACK;
	}

	public override void BeginState()
	{
		boss.AnimationPlay("Attack");
		boss.RefreshDepth();
	}

	public override void ProcessAnimEvent(SpriteAnimationEvent evt)
	{
		// Hits are ignored once the game is over.
		if (GameRunningData.m_pIns.isGameOver)
		{
			return;
		}

		if (evt.stringParameter.Equals("Attack"))
		{
			MsgDamage msgdamage = new MsgDamage();
			msgdamage.m_DirectHarm = boss.damage;
			boss.attactTraget.SendMessage("MSG_Game", msgdamage);
		}
	}
}
