/*
 * Sets up the fourth zombie kind. Only type ENEMY_ZOMBIE_08 gets changed equipment on its right
 * hand and an emptied blood slot.
 */
using UnityEngine;
using EasyMotion2D;

public class EnemyZombie04 : EnemyBase
{
    public override void Init()
    {
        EnemyName = "Zombie4_";
        if (GameRunningData.m_pIns == null)
        {
            return;
        }
        m_WaitingTime = 3f;
        m_AttackDistance = 0;
        m_AttackDistancesNear = 0;

        m_MoveType = MOVE_TYPE.MOVE_LINE;
        m_ShadowPositionY = 35.0f;
        // Here the equipment check runs before Relogic, while the other zombie classes run it
        // after.
        CheckEnemyType();
        Relogic();
    }

    private void CheckEnemyType()
    {
        if (type == ENEMY_TYPE.ENEMY_ZOMBIE_08)
        {
            ChangeEquip("/root/Upper body/arm_right/hand", equipSprite);
            // Puts an empty Sprite on the blood path for type 08.
            ChangeEquip("/root/Upper body/blood", new Sprite());
        }
        else
        {
            return;
        }
    }

    public override void BeAttack()
    {
        base.BeAttack();
    }
}
