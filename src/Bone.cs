/*
 * Throws a bone along a gravity arc toward the fence. Once it is 50 units past the fence, the bone
 * deals its enemy's attack value, spawns a hit effect and deactivates so the pool can reuse it.
 */
using UnityEngine;

public class Bone : ThrowItem {

    private EnemyBase enemy;

    public override void Throw(EnemyBase _enemy, int row, float attackDis)
    {
        // Lower rows allow steeper upward angles: row 3 picks from -0.3 to 0, and row 5 always
        // gets 0.
        float _Angle = Random.Range(-0.15f * (5 - row), 0);
        float _Distance = Random.Range(-attackDis - 500.0f, -attackDis - 100.0f);
        float _Time = (-_Distance - attackDis - 100) * 0.01f + 0.5f;
        Create(0.5f, _Angle, _Distance);
        SetGravity(536);
        this.StartThrow();
        enemy = _enemy;
    }

    public override void CheckThrow()
    {
        // ThrowLogic calls this check every frame. It stops the arc and sends the damage to the
        // enemy's current attack target.
        if (gameObject.transform.position.x <= Common.FENCE_X - 50)
        {
            isThrow = false;
            MsgDamage MsgDamage = new MsgDamage();
            MsgDamage.m_DirectHarm = enemy.m_Attack;
            enemy.m_AttackTarget.SendMessage("MSG_Game", MsgDamage);
            EffectFactory.m_pInstance.CreateBossEffect(EFFECT_TYPE.Effect_ThrowItemHit, this.transform.position);
            gameObject.SetActive(false);
        }
    }
}
