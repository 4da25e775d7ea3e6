/*
 * Configures a ranged zombie and makes it throw a bone. Init sets a random attack range and
 * straight-line movement. Attack hands the throw to ThrowManager.
 */
using UnityEngine;

public class EnemyThrowZombie : EnemyBase
{
    public GameObject bone;

    public override void Init()
    {
        if (GameRunningData.m_pIns == null)
        {
            return;
        }
        m_WaitingTime = 3f;
        // The range is drawn once per Init, anywhere from 200 to 400.
        m_AttackDistance = Random.Range(200f, 400f);
        m_AttackDistancesNear = 0;

        EnemyName = "ThrowZombie_";
        m_MoveType = MOVE_TYPE.MOVE_LINE;
        Relogic();
    }

    public override void Attack()
    {
        ThrowManager.instance.Create(this,THROW_TYPE.BONE, bone.transform.position, this.transform.localScale, infomation.row, m_AttackDistance);
    }
}
