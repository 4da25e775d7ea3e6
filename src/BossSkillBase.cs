/*
 * Base of a boss skill. The boss builds its skills with new in Init and keeps them in skillList;
 * BossBase.BossSkillInit hands each its BossSkillInfo through SetAttribute, and BossStateSkill
 * calls SkillInit when the skill starts, then ProcessLogic every frame and ProcessAnimEvent for
 * the clip's events. It is a MonoBehaviour made with new, like Skill, so that a skill can call
 * Instantiate to spawn what it throws (BirdSkillHurricane's hurricanes).
 */
using UnityEngine;
using EasyMotion2D;

public abstract class BossSkillBase : MonoBehaviour
{
	//释放技能的boss
	public BossBase boss;
	//技能的目标
	public GameObject beAttacker;
	//技能动画名 (boss名之后的部分)
	public string skillName;

	public virtual void SetAttribute(BossSkillInfo info)
	{
	}

	public virtual void SkillInit()
	{
	}

	public virtual void ProcessLogic()
	{
	}

	public virtual void ProcessAnimEvent(SpriteAnimationEvent evt)
	{
	}
}
