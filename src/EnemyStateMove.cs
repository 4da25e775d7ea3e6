/*
 * Moves an enemy each frame by its move type. Line movers head straight left, or right when bJiTui
 * is set. Cross movers zigzag within 100 units of where the state began. Confusion movers wait
 * once they near m_TargetPosition. After each step, an enemy past the dead lines is removed. In
 * Defence mode, reaching Common.Boundary uses up defence time and makes the enemy disappear. In
 * other modes, reaching the stop line by the fence clamps the enemy there and switches it to
 * attack or waiting.
 */
using UnityEngine;
using EasyMotion2D;

/// <summary>
/// 移动逻辑
/// </summary>
public class EnemyStateMove : EnemyStateBase
{
    public override void BeginState(EnemyBase InEnemy)
    {
        m_Enemy = InEnemy;
        m_EnemyState = ENEMY_STATE.ENEMY_MOVE;

        m_LastPosition = m_Enemy.transform.position;

        switch (m_Enemy.m_MoveType)
        {
            case MOVE_TYPE.MOVE_LINE:
                // Only the x component is set; the y component of m_Direction is left as it was.
                if (m_Enemy.bJiTui)
                {
                    m_Enemy.m_Direction.x = 1.0f;
                }
                else
                {
                    m_Enemy.m_Direction.x = -1.0f;
                }
                break;

            case MOVE_TYPE.MOVE_CROSS:
                int randomNumber = Random.Range(0, 10);
                m_DistanceOffset = 100.0f;
                m_X_Dir_Offset = Random.Range(0.5f, 1.0f);
                // An even roll from 0–9 sends it right and an odd roll sends it left. Either way
                // the speed factor is 0.5–1.0.
                if (randomNumber % 2 == 0)
                {
                    m_Enemy.m_Direction.x = m_X_Dir_Offset;
                }
                else
                {
                    m_Enemy.m_Direction.x = -m_X_Dir_Offset;
                }
                break;
        }

        m_Enemy.spriteAnimation.StopAll();
        m_Enemy.spriteAnimation.Play(m_Enemy.EnemyName + "Walk");
        m_Enemy.MoveStart();
    }

    public override void EndState()
    {
        m_Enemy.MoveEnd();
    }

    public override void ProcessLogic()
    {
        switch (m_Enemy.m_MoveType)
        {
            case MOVE_TYPE.MOVE_LINE:
                m_Enemy.transform.Translate(m_Enemy.m_Direction * m_Enemy.m_MoveSpeed * Time.deltaTime);
                break;
            case MOVE_TYPE.MOVE_CROSS:
                // m_LastPosition stays fixed at the state's start, so the enemy turns back each
                // time it strays 100 units. Starting at x=500, it bounces between about 400 and
                // 600.
                if (Mathf.Abs(m_Enemy.transform.position.x - m_LastPosition.x) >= m_DistanceOffset)
                {
                    if (m_Enemy.transform.position.x < m_LastPosition.x)
                    {
                        m_Enemy.m_Direction.x = m_X_Dir_Offset;
                    }
                    else
                    {
                        m_Enemy.m_Direction.x = -m_X_Dir_Offset;
                    }
                }
                m_Enemy.transform.Translate(m_Enemy.m_Direction * m_Enemy.m_MoveSpeed * Time.deltaTime);
                break;
            case MOVE_TYPE.MOVE_CONFUSION:
                //判断距离
                if (Vector3.Distance(m_Enemy.transform.position, m_TargetPosition) < m_DistanceOffset)
                {
                    m_Enemy.ChangeState(ENEMY_STATE.ENEMY_WAITING);
                }
                m_Enemy.transform.Translate(m_Enemy.m_Direction * m_Enemy.m_MoveSpeed * Time.deltaTime);
                break;
        }

        // The position check below still runs after Remove in the same frame.
        if (m_Enemy.transform.position.x > Common.DEAD_LINE_X || m_Enemy.transform.position.x < -Common.DEAD_LINE_X ||
            m_Enemy.transform.position.y > Common.DEAD_LINE_Y || m_Enemy.transform.position.y < -Common.DEAD_LINE_Y)
        {
            m_Enemy.Remove();
        }

        ProcessMovePositionCheck();
    }

    private void ProcessMovePositionCheck()
    {
        GameObject target = m_Enemy.m_AttackTarget;

        if (GameRunningData.m_pIns.GameMode == CLEAR_MODE.Defence)
        {
            // Defence mode: an enemy reaching the boundary uses up one unit of DefenceTime,
            // triggers the stage check and vanishes instead of attacking.
            float x = Common.Boundary;
            if (m_Enemy.transform.position.x <= x)
            {
                m_Enemy.transform.position = new Vector3(x,
                    m_Enemy.transform.position.y, m_Enemy.transform.position.z);
                BattleRunningData.instance.DefenceTime--;
                EnemyManager.m_pInstance.JudgeStageSuccess();
                m_Enemy.ChangeState(ENEMY_STATE.ENEMY_WAITING);
                m_Enemy.Disappear();
            }
        }
        else
        {
            float x = 0;
            // For example, an attack distance of 200 stops the enemy at FENCE_X + 200; zero or
            // negative distances stop at the fence.
            if (m_Enemy.m_AttackDistance > 0)
            {
                x = Common.FENCE_X + m_Enemy.m_AttackDistance;
            }
            else
            {
                x = Common.FENCE_X;
            }
            if (m_Enemy.transform.position.x <= x)
            {
                m_Enemy.transform.position = new Vector3(x,
                    m_Enemy.transform.position.y, m_Enemy.transform.position.z);
                if (target != null && m_Enemy.m_MoveType != MOVE_TYPE.MOVE_CONFUSION && m_Enemy.m_HP > 0
                    && !m_Enemy.bStun)
                {
                    m_Enemy.m_AttackTarget = target;

                    // Enemies that have already used their skill wait instead of attacking.
                    if (!m_Enemy.m_bUsedSkill)
                    {
                        m_Enemy.ChangeState(ENEMY_STATE.ENEMY_ATTACK);
                    }
                    else
                    {
                        m_Enemy.ChangeState(ENEMY_STATE.ENEMY_WAITING);
                    }
                }
            }
        }
    }

    public override void ProcessAnimEvent(SpriteAnimationEvent evt)
    {
        if (evt.stringParameter == "TouchGround")
        {
            m_Enemy.MovingTouchGround();
        }
    }

    /// <summary>
    /// The 0.8 default is replaced with a random 0.5–1.0 whenever a cross mover begins this state.
    /// </summary>
    float m_X_Dir_Offset = 0.8f;
    float m_DistanceOffset = 100.0f;
    Vector3 m_LastPosition;			// 敌人的上一步位置
    Vector3 m_TargetPosition;
}
