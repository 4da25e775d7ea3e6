/*
 * Holds static helpers shared by bosses: a colour factor for damage, which returns 1 for every
 * pair of colours, and a search of the living enemies for the most crowded row.
 */
using UnityEngine;
using System.Collections.Generic;
using EasyMotion2D;

//boss公用的静态方法
public class BossCommon {

    //颜色克制关系
    public static float RestrainRelation(WEAPON_COLOR _enemyColor, WEAPON_COLOR _bulletColor)
    {
        float a = 1;

        return a;
    }

    /// <summary>
    /// Counts the living enemies at each exact y, picks a y with the highest count, and returns the
    /// largest x in that row along with that enemy's speed. Enemies at y 10, 10 and 20 give row 10.
    /// With no enemies it returns (-1000, -1000) and a speed of 0.
    /// </summary>
    public static Vector2 GetMostEnemyRow(out float _speed)
    {
        List<EnemyBase> eList = EnemyManager.m_pInstance.aliveEnemyList;
        EnemyBase eItem = null;
        float header = -1000.0f;
        float chosedY = -1000.0f;

        _speed = 0.0f;

        if (eList.Count > 0)
        {
            Dictionary<float, int> yDic = new Dictionary<float, int>();

            int value = 0;

            int count = 0;

            foreach (EnemyBase e in eList)
            {
                // value holds the count before this enemy, and 0 for a new row, so value plus 1 is
                // the row's count now.
                if (yDic.TryGetValue(e.transform.position.y, out value))
                {
                    yDic[e.transform.position.y] += 1;
                }
                else
                {
                    yDic[e.transform.position.y] = 1;
                    value = 0;
                }

                if (value + 1 > count)
                {
                    count = value + 1;
                }
            }

            // On a tie, the last maximal row met in the enumeration wins.
            foreach (var v in yDic)
            {
                if (v.Value == count)
                {
                    chosedY = v.Key;
                }
            }

            for (int i = 0; i < eList.Count; i++)
            {
                if (eList[i].transform.position.y == chosedY)
                {
                    if (eList[i].transform.position.x > header)
                    {
                        header = eList[i].transform.position.x;
                        eItem = eList[i];
                    }
                }
            }

            _speed = eItem.m_MoveSpeed;
        }

        return new Vector2(header, chosedY);

    }
}
