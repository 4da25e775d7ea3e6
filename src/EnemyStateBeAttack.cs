/*
 * Handles an enemy that has been hit. Time builds up only while m_bPeg is false. Once
 * STATE_LASTING_TIME has passed, a living, unstunned enemy still to the right of its stop line
 * goes back to moving.
 */
using UnityEngine;

/// <summary>
/// 被攻击状态
/// </summary>
public class EnemyStateBeAttack : EnemyStateBase
{
    public override void BeginState(EnemyBase InEnemy)
    {
        m_Enemy = InEnemy;
    }


    public override void ProcessLogic()
    {
        if (!m_Enemy.m_bPeg)
        {
            m_CurrentLastingTime += Time.deltaTime;
        }

        // The stop line matches EnemyStateMove: FENCE_X plus a positive attack distance, otherwise
        // FENCE_X itself.
        if (m_CurrentLastingTime > STATE_LASTING_TIME)
        {
            float x;
            if (m_Enemy.m_AttackDistance > 0)
            {
                x = Common.FENCE_X + m_Enemy.m_AttackDistance;
            }
            else
            {
                x = Common.FENCE_X;
            }

            if (m_Enemy.m_HP > 0 && !m_Enemy.bStun)
            {
                if (m_Enemy.transform.position.x > x)
                {

                    m_Enemy.ChangeState(ENEMY_STATE.ENEMY_MOVE);
                }
            }
        }
    }

    float m_CurrentLastingTime;
    float STATE_LASTING_TIME;
}
