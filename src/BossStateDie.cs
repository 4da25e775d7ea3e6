/*
 * Boss death state. It hides the health bar and plays the Dead clip once; BossBase ignores
 * messages and runs no logic in this state, and BossDieMonitor removes the boss after the clip.
 */
using UnityEngine;

public class BossStateDie : BossStateBase
{
	public BossStateDie(BossBase _boss)
	{
		boss = _boss;
		state = BOSS_STATE.DIE;
	}

	public override void BeginState()
	{
		boss.HpBar.gameObject.SetActive(false);
		boss.AnimationPlay("Dead");
	}
}
