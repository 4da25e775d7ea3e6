/*
 * Sets up the first zombie kind and controls the sprite on its head barrel. Only type
 * ENEMY_ZOMBIE_05 is given an equipment sprite. While such an enemy has half or less of its base
 * HP, Update can switch that sprite to changeEquipSprite one time.
 */
using UnityEngine;
using EasyMotion2D;

public class EnemyZombie01 : EnemyBase
{
    public Sprite changeEquipSprite;

    // change equip state..
    private bool isChangeEquip;
    private bool isChange;

    public override void Init()
    {
        if (GameRunningData.m_pIns == null)
        {
            return;
        }
        m_WaitingTime = 3f;
        m_AttackDistance = 0;
        m_AttackDistancesNear = 0;

        EnemyName = "Zombie1_";
        m_MoveType = MOVE_TYPE.MOVE_LINE;
        m_ShadowPositionY = 35.0f;

        Relogic();
        CheckEnemyType();
    }

    public void CheckEnemyType()
    {
        if (type == ENEMY_TYPE.ENEMY_ZOMBIE_05)
        {
            ChangeEquip("/root/upper body /head/barrel", equipSprite);
        }
        else
        {
            // Every other type gets an empty Sprite on the barrel path instead of equipSprite.
            ChangeEquip("/root/upper body /head/barrel", new Sprite());
        }
    }

    public override void Update()
    {
        base.Update();

        if (type == ENEMY_TYPE.ENEMY_ZOMBIE_05)
        {
            // For example, with m_BaseHP 200 this fires the first frame m_HP is 100 or lower.
            // isChangeEquip stops it from firing again.
            if (!isChangeEquip && m_HP <= 0.5 * m_BaseHP)
            {
                ChangeEquip("/root/upper body /head/barrel", changeEquipSprite);
                isChangeEquip = true;
            }

            // recovery change state..
            if (!isChange)
            {
                // This runs on the first Update of a type 05 enemy, and isChange keeps it to that
                // one call. On that frame it comes after the half-HP swap, so it writes
                // equipSprite last.
                ChangeEquip("/root/upper body /head/barrel", equipSprite);
                isChange = true;
            }
        }
    }

    public override void BeAttack()
    {
        base.BeAttack();
    }
}
