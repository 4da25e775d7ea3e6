/*
 * Puts an enemy into the skill state and restarts its sprite animation on the skill's clip.
 * ProcessAnimEvent compares that clip's Begin, Attack and End event strings.
 */
using UnityEngine;
using EasyMotion2D;

/// <summary>
/// 攻击状态
/// </summary>
public class EnemyStateSkill : EnemyStateBase
{
    public override void BeginState(EnemyBase InEnemy)
    {
        m_Enemy = InEnemy;
        m_EnemyState = ENEMY_STATE.ENEMY_SKILL;
        m_Enemy.spriteAnimation.StopAll();
        // The clip name joins the prefix and skill name, for example "NurseZombie_" followed by
        // m_CurrentUsedSkillName.
        m_Enemy.spriteAnimation.Play(m_Enemy.EnemyName + m_Enemy.m_CurrentUsedSkillName);
    }


    public override void ProcessAnimEvent(SpriteAnimationEvent evt)
    {
        if (evt.stringParameter == "Begin")
        {
           
        }
        else if (evt.stringParameter == "Attack")
        {
            if (m_Enemy.m_AttackTarget)
            {
            }

        }
        else if (evt.stringParameter == "End")
        {
          
        }
    }
}
