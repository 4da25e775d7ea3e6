/*
 * Waiting state: it stops all of the enemy's sprite animations on entry and does nothing per
 * frame.
 */
using UnityEngine;

/// <summary>
/// 等待状态
/// </summary>
public class EnemyStateWaiting : EnemyStateBase
{
    public override void BeginState(EnemyBase InEnemy)
    {
        m_Enemy = InEnemy;
        m_EnemyState = ENEMY_STATE.ENEMY_WAITING;
        m_Enemy.spriteAnimation.StopAll();
    }


    public override void EndState()
    {

    }

    public override void ProcessLogic()
    {
        
    }

}
