/*
 * Runs an assigned skill as a boss state, passing it init, per-tick logic and animation events,
 * then returns to moving on "SkillEnd".
 */
using UnityEngine;
using EasyMotion2D;

public class BossStateSkill : BossStateBase
{
	public BossSkillBase skill;

	public BossStateSkill(BossBase _boss)
	{
		boss = _boss;
		state = BOSS_STATE.SKILL;
	}

	public void SetSkill(BossSkillBase _skill)
	{
        skill = _skill;
	}

	/// <summary>
	/// SetSkill must run before this state begins, because the skill is called here without a null
	/// check.
	/// </summary>
	public override void BeginState()
	{
		skill.SkillInit();
	}

	public override void ProcessLogic()
	{
		if (skill == null)
			return;

		skill.ProcessLogic();
	}

	public override void ProcessAnimEvent(SpriteAnimationEvent evt)
	{
		if (skill != null)
			skill.ProcessAnimEvent(evt);

		if (evt.stringParameter.Equals("SkillEnd"))
		{
            boss.ChangeState(BOSS_STATE.MOVE);
		}
	}
}
