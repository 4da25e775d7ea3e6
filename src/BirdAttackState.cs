/*
 * Bird attack state. It plays the Attack clip and sends the boss's damage to its target on the
 * Attack event. On AttackEnd it may release a skill.
 */
using UnityEngine;

public class BirdAttackState : BossStateBase
{
    int beforeAttackHp = 0;

    public BirdAttackState(BossBase _boss)
    {
        boss = _boss;
        state = BOSS_STATE.ATTACK;
    }

    //进入当前状态
    public override void BeginState()
    {
        boss.AnimationPlay("Attack");
        beforeAttackHp = boss.HP;
    }

    public override void ProcessAnimEvent(EasyMotion2D.SpriteAnimationEvent evt)
    {
        if (evt.stringParameter.Equals("Attack"))
        {
            SoundController.m_pIns.PlaySoundByNameSolo("BigBirdAttack");

            MsgDamage msgdamage = new MsgDamage();
            msgdamage.m_DirectHarm =boss.damage;
            boss.attactTraget.SendMessage("MSG_Game", msgdamage);
        }
        else if (evt.stringParameter.Equals("AttackEnd"))
        {
            // The integer Range(1, 100) returns 1 to 99. So an intelligence of 30 releases a skill
            // on 30 of 99 rolls, and 99 or more always does.
            if (Random.Range(1, 100) <= boss.intelligence)
            {
                boss.ReleaseSkill();
            }
        }
    }
}
