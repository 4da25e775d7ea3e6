/*
 * Sets up the second zombie kind. Type ENEMY_ZOMBIE_06 gets a helmet that changes look at half HP.
 * Once below half HP, any zombie of this class may, when hit, slide to another lane over several
 * frames. BeAttack calls checkChangeRow, which checks the HP ratio, the state, a frame cooldown
 * and the x position. It then picks a target row and starts the ChangeRow coroutine. The coroutine
 * moves along y until it reaches the target, hits a vertical bound or the enemy dies, and then
 * writes the new row into infomation.row.
 */
using UnityEngine;
using System.Collections;
using EasyMotion2D;
using System.Collections.Generic;

public class EnemyZombie02 : EnemyBase
{
    /// <summary>
    /// Holds the Time.frameCount of the last row change that was started, for the 100-frame
    /// cooldown.
    /// </summary>
    private int changeRowCd = 0;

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

        EnemyName = "Zombie2_";
        m_MoveType = MOVE_TYPE.MOVE_LINE;
        m_ShadowPositionY = 35.0f;
        Relogic();
        CheckEnemyType();
    }

    private void CheckEnemyType()
    {
        // Only ENEMY_ZOMBIE_06 wears equipSprite as a helmet. Other types get an empty Sprite on
        // that path.
        if (type == ENEMY_TYPE.ENEMY_ZOMBIE_06)
        {
            ChangeEquip("/root/upper body/head/helmet", equipSprite);
        }
        else
        {
            ChangeEquip("/root/upper body/head/helmet", new Sprite());
        }
    }

    public override void Update()
    {
        base.Update();

        if (type == ENEMY_TYPE.ENEMY_ZOMBIE_06)
        {
            if (!isChangeEquip && m_HP <= 0.5 * m_BaseHP)
            {
                ChangeEquip("/root/upper body/head/helmet", changeEquipSprite);
                isChangeEquip = true;
            }

            // recovery change state..
            if (!isChange)
            {
                // Runs once, on the first Update of a type 06 enemy. On that frame it comes after
                // the half-HP swap, so equipSprite is the sprite written last.
                ChangeEquip("/root/upper body/head/helmet", equipSprite);
                isChange = true;
            }
        }
    }

    public override void BeAttack()
    {
        base.BeAttack();
        // The lane-change check comes after base.BeAttack, so it sees the HP that is left after
        // this hit.
        checkChangeRow();
    }

    void checkChangeRow()
    {
        // No lane change while HP is at or above half. For example, with m_BaseHP 300 it needs
        // m_HP of 149 or less.
        if (m_HP >= 0.5f * m_BaseHP)
        {
            return;
        }
        if (m_CurrentState != ENEMY_STATE.ENEMY_MOVE)
        {
            return;
        }
        // A new change needs more than 100 frames since the last one started. changeRowCd starts
        // at 0, so during the first 100 frames of the game the check also blocks.
        if ((Time.frameCount - changeRowCd) <= 100)
            return;

        // Enemies whose x is below -100 keep their lane.
        if (transform.position.x < -100)
        {
            return;
        }

        // Random.Range with ints excludes the upper bound, so rate is 0 or 1. That gives a 50%
        // chance of moving.
        int rate = Random.Range(0, 2);
        int row = 0;
        if (rate == 1)
        {
            // Edge rows always move inward. Row 0 goes to 2, row 6 to 4, and rows 1 and 5 both go
            // to 3. Rows 2 to 4 pick up or down at random, two rows at a time. Going up, 4 is
            // capped at 5. Going down, 3 is floored at 2. For example, row 2 goes to 4 or 0.
            if(infomation.row==0)
            {
                row = 2;
            }
            else if(infomation.row==6)
            {
                row = 4;
            }
            else if(infomation.row==1)
            {
                row = 3;
            }
            else if(infomation.row ==5)
            {
                row = 3;
            }
            else
            {
                int up = Random.Range(0, 2);

                if (up == 1)
                {
                    if (infomation.row == 4)
                    {
                        row = 5;
                    }
                    else
                    {
                        row = infomation.row + 2;
                    }
                }
                else
                {
                    if (infomation.row == 3)
                    {
                        row = 2;
                    }
                    else
                    {
                        row = infomation.row - 2;
                    }
                }
            }

            // The cooldown starts only when a move is actually started. A roll of 0 leaves
            // changeRowCd as it was, so the next hit can try again.
            changeRowCd = Time.frameCount;

            StartCoroutine(ChangeRow(row));
        }
    }

    IEnumerator ChangeRow(int row)
    {
        Vector2 direction = new Vector2(0, 0);
        // The direction comes from the row stored at the start. The picked row always differs from
        // it, so a move of zero never happens.
        if (infomation.row < row)
        {
            direction = new Vector2(0.0f, 1.0f);
        }
        else
        {
            direction = new Vector2(0.0f, -1.0f);
        }

        int count = 0;
        // This allows at most 31 steps. If the target is not reached by then, the enemy stops
        // where it is, but the row is still updated.
        while (count <= 30)
        {
            //上边界
            if (transform.position.y >= 100f)
            {
                // Clamps to the upper y bound of 100 and stops the move early.
                transform.position = new Vector3(transform.position.x, 100f, transform.position.z);
                break;
            }

            // Clamps to the lower y bound of -180 and stops the move early.
            if (transform.position.y <= -180f)
            {
                transform.position = new Vector3(transform.position.x, -180f, transform.position.z);
                break;
            }

            if (m_bDead)
            {
                break;
            }
            count++;
            //目标点
            if (Mathf.Abs(transform.position.y - (Common.ENEMY_SPAWN_MIN_X + row * Common.ENEMY_SPAWN_ROW_WIDTH)) <= this.m_MoveSpeed * ((GameRunningData.m_pIns.GameMode == CLEAR_MODE.Defence || GameRunningData.m_pIns.GameMode == CLEAR_MODE.TimeLimit) ? 1 : 3) * Time.deltaTime)
            {
                // The target y is ENEMY_SPAWN_MIN_X plus row times ENEMY_SPAWN_ROW_WIDTH. When the
                // enemy is within one step of that value, it snaps to it exactly instead of moving
                // past it.
                transform.position = new Vector3(transform.position.x, Common.ENEMY_SPAWN_MIN_X + row * Common.ENEMY_SPAWN_ROW_WIDTH, transform.position.z);
                break;
            }

            // Defence and TimeLimit modes move at m_MoveSpeed. Every other mode moves at three
            // times that speed, which matches the step size used in the snap test above.
            if (GameRunningData.m_pIns.GameMode == CLEAR_MODE.Defence
                || GameRunningData.m_pIns.GameMode == CLEAR_MODE.TimeLimit
               )
            {
                this.transform.Translate(direction * m_MoveSpeed * Time.deltaTime);
            }
            else
            {
                this.transform.Translate(direction * m_MoveSpeed * 3 * Time.deltaTime);
            }
            // Updates the draw depth after each vertical step, since depth follows position.
            FreshDepth();
            // Waits roughly one frame's length of time between steps.
            yield return new WaitForSeconds(Time.deltaTime);
        }
        // This is reached after every exit, including a death or a boundary clamp, so the stored
        // row can differ from where the enemy stands.
        infomation.row = row;
    }
}
