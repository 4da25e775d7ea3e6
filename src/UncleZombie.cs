/*
 * The uncle boss: a plain walking and attacking boss that can be sent into a fury
 * (MSG_BOSS_SKILL_FURY). Fury adds HPMultiple of its base HP and multiplies its speed by
 * speedMultiple for sustainTime seconds; a second fury while one lasts is ignored.
 */
using UnityEngine;

public class UncleZombie : BossBase
{
	bool isFuryed = false;

	public void Fury(MsgBossSkillFury msg)
	{
		if (isFuryed)
		{
			return;
		}

		isFuryed = true;
		// HP is not capped, so the bar may read above full while the fury lasts.
		HP += (int)(msg.HPMultiple * baseHP);
		SetBossSpeed(currentSpeed * msg.speedMultiple);
		Invoke("OutFury", msg.sustainTime);
	}

	void OutFury()
	{
		isFuryed = false;
		SetBossSpeed(moveSpeed);
	}
}
