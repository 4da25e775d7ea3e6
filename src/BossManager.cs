/*
 * Spawns bosses from their descriptions after each one's wait time, places them by row, applies
 * their stats and registers them with EnemyManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossManager : MonoBehaviour
{
    public static BossManager instance;

    public BossBase[] spirits;

    void Start()
    {
        // instance exists only after Start, so CreateBoss cannot be reached through it before
        // then.
        instance = this;
    }

    public void CreateBoss(BossInfomation _boss)
    {
        StartCoroutine(Create(_boss));
    }

    IEnumerator Create(BossInfomation _boss)
    {
        yield return new WaitForSeconds(_boss.wait);

        // x is the fixed top spawn line and y steps up by one row width per row from the minimum.
        // AttributeInit on the next line runs before the boss's own Start.
        BossBase boss = Instantiate(spirits[GetIndexByType(_boss.type)], new Vector3(Common.ENEMY_SPAWN_TOP, Common.ENEMY_SPAWN_MIN_X + _boss.row * Common.ENEMY_SPAWN_ROW_WIDTH, 0.0f), Quaternion.identity) as BossBase;

        boss.AttributeInit(_boss);

        EnemyManager.m_pInstance.allEnemys.Add(boss.gameObject);
    }

    //BOSS_TYPE转为index
    private int GetIndexByType(BOSS_TYPE _type)
    {
        // NewBird uses prefab slot 1; every other type uses its enum value minus 1.
        switch (_type)
        {
            case BOSS_TYPE.NewBird:
                return 1;
        }

        return (int)_type - 1;
    }
}
