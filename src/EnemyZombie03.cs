/*
 * Sets up the shielded zombie kinds. It keeps a ZombieShield child in step with the enemy: the
 * shield's attributes, colour state, animation state, pauses and death effects follow the enemy's.
 * Shotgun hits are split at random between the enemy and the shield. When ZombieShield breaks for
 * a type ENEMY_ZOMBIE_11 master, it calls Flury on this class.
 */
using UnityEngine;
using System.Collections;
using EasyMotion2D;

public class EnemyZombie03 : EnemyBase
{
    public Sprite[] chanageSprite_07;                // 护盾怪
    public Sprite[] chanageSprite_11;                 // boss
    /// <summary>
    /// This is the shield object that this enemy turns on, colours and forwards events to.
    /// </summary>
    public ZombieShield shield;

    // change equip state..
    private bool isChangeEquip;
    private bool isChange;

    public override void Init()
    {
        EnemyName = "Zombie3_";
        if (GameRunningData.m_pIns == null)
        {
            return;
        }
        m_WaitingTime = 3f;
        m_AttackDistance = 0;
        m_AttackDistancesNear = 0;

        m_MoveType = MOVE_TYPE.MOVE_LINE;
        m_ShadowPositionY = 35.0f;

        Relogic();

        // show shield
        shield.gameObject.SetActive(true);
        // Sets the shield's depth from this enemy's position depth. SetRenderDepth subtracts one
        // from it.
        shield.SetRenderDepth(GetPositionDepth());
        spriteAnimation.Play();
        CheckEnemyType();
    }

    public override void EnemyDead()
    {
        base.EnemyDead();
        if (shield.gameObject.activeSelf)
        {
            shield.MasterDied(transform.localScale);
            // Types 07 and 11 use shield colour 4. Other types use this enemy's WEAPON_COLOR cast
            // to an int, which is the same rule CheckEnemyType applies.
            int _color = 1;
            if (type == ENEMY_TYPE.ENEMY_ZOMBIE_07)
            {
                _color = 4;
            }
            else if(type == ENEMY_TYPE.ENEMY_ZOMBIE_11)
            {
                _color = 4;
            }
            else
            {
                _color = (int)color;
            }
            // The effect depth is one below this enemy's renderer depth.
            EffectFactory.m_pInstance.PlayShieldDead(transform.position, transform.localScale, _color, spriteRenderer.depth - 1);
        }
    }

    public override void AutoDie()
    {
        // Handles the shield the same way EnemyDead does, for an automatic death.
        base.AutoDie();
        if (shield.gameObject.activeSelf)
        {
            shield.MasterDied(transform.localScale);
            int _color = 1;
            if (type == ENEMY_TYPE.ENEMY_ZOMBIE_07)
            {
                _color = 4;
            }
            else if (type == ENEMY_TYPE.ENEMY_ZOMBIE_11)
            {
                _color = 4;
            }
            else
            {
                _color = (int)color;
            }
            EffectFactory.m_pInstance.PlayShieldDead(transform.position, transform.localScale, _color, spriteRenderer.depth - 1);
        }
    }

    public override void EnemyGameOver()
    {
        base.EnemyGameOver();
        // Stops the shield's animation together with the enemy at game over.
        shield.spriteAnimation.Stop();
    }

    public override void ResumeEnemyAnim()
    {
        base.ResumeEnemyAnim();
        shield.spriteAnimation.Play();
    }

    protected override void BeenThunderAttack()
    {
        base.BeenThunderAttack();
        shield.PlayAnim("Walk");
        // Starts the shield's walk clip and pauses it at once, so the shield stays frozen while
        // the enemy is stunned.
        shield.spriteAnimation.Pause("ZombieShield_Walk");
    }

    protected override void ResumeFormStun()
    {
        base.ResumeFormStun();
        shield.PlayAnim("Walk");
    }

    private void CheckEnemyType()
    {
        if (type == ENEMY_TYPE.ENEMY_ZOMBIE_07)
        {
            // These shield states select which sub-sprites are visible in
            // ZombieShield.ChangeShieldState. Types 07 and 11 use state 4, and ZombieShield
            // switches them to 5 at half HP.
            shield.ChangeShieldState(4);
        }
        else if (type == ENEMY_TYPE.ENEMY_ZOMBIE_11)
        {
            shield.ChangeShieldState(4);
        }
        else
        {
            shield.ChangeShieldState((int)color);
        }
    }

    public override void SetAttribute(EnemyInfomation _info)
    {
        base.SetAttribute(_info);
        // The shield gets the enemy's HP as its own base HP, along with the enemy's colour and
        // type. The type is what ZombieShield.CheckHP branches on.
        shield.SetAttribute(_info.hp, _info.color, _info.enemyType);
    }

    public override void ChangeState(ENEMY_STATE InState)
    {
        base.ChangeState(InState);
        // Entering the move state restarts the shield's walk clip as well.
        if (InState == ENEMY_STATE.ENEMY_MOVE)
        {
            shield.PlayAnim("Walk");
        }
    }

    public override void Rest(float _duration)
    {
        base.Rest(_duration);
        shield.Reset(_duration);
    }

    public override void PrepareAttack()
    {
        // This does not call the base method. Preparing to attack only plays the shield's attack
        // clip.
        shield.PlayAnim("Attack");
    }

    public override void BeShotByShotgun(MessageBase message)
    {
        if (shield.gameObject.activeSelf && shield.tag == "Enemy")
        {
            // Random.Range(0, 9) yields 0 to 8. Values 0 to 3, four out of nine, let the shot
            // reach the zombie. The other five go to the shield.
            if (Random.Range(0, 9) <= 3)
            {
                base.BeShotByShotgun(message);
            }
            else
            {
                shield.MSG_Game(message);
                MsgShotgun msgShotGun = message as MsgShotgun;

                // When the shield takes the shot, the zombie is still knocked back. This needs a
                // near shot, no slow or stun on the enemy, and a positive repelTime.
                if (!msgShotGun.isFar && !bSlowDown && !bStun && CombatData.m_pIns.repelTime > 0)
                {
                    JiTui(true);
                }
            }
        }
        else
        {
            base.BeShotByShotgun(message);
        }
    }


    public void Flury()
    {
        // ZombieShield calls this when a type 11 shield breaks, right after doubling the master's
        // speed.
        StartCoroutine(FluryAnim());
    }

    IEnumerator FluryAnim()
    {
        // Five steps of 0.15 seconds each, about 0.75 seconds in total. Even steps are green and
        // odd steps are yellow.
        for (int i = 0; i < 5; i++)
        {
            if (i%2 == 0)
            {
                spriteRenderer.color = Color.green;
            }
            else
            {
                spriteRenderer.color = Color.yellow;
            }
            yield return new WaitForSeconds(0.15f);
        }
        spriteRenderer.color = Color.white;
        // Each call grows the enemy by 5% more, on top of any earlier growth.
        this.transform.localScale = this.transform.localScale * 1.05f;
    }
}
