/*
 * Draws a result index for each of three slot machines from fixed weighted tables. Each call
 * increments a per-slot counter kept in the profile through ProfileManager; the first two draws
 * come from a small ten-outcome table and later draws come from a 100,000-outcome table. Each
 * outcome is a contiguous range of the roll, and an index is chosen when the roll falls in its
 * range.
 */
using UnityEngine;
using System;

public class SlotProbLogic : MonoBehaviour
{
    /// <summary>
    /// Static copies of the persisted draw counters, reloaded from ProfileManager on each call
    /// before being incremented.
    /// </summary>
    private static int higtProbTimes1;
    private static int higtProbTimes2;
    private static int higtProbTimes3;

    /// <summary>
    /// 拉霸一概率
    /// </summary>
    public static int GetSlotOneProb()
    {
        // Random.Range with integers excludes the maximum, so rolls run from 0 to 99999 and each
        // unit is 0.001%.
        int randomNum = UnityEngine.Random.Range(0, 100000);
        int index = -1;
        // The stored count is incremented and saved before the check, so the first call sees 1 and
        // the second sees 2.
        higtProbTimes1 = ProfileManager.GetSingleton().GetInt("higtProbTimes1");
        higtProbTimes1++;
        ProfileManager.GetSingleton().SetInt("higtProbTimes1", higtProbTimes1);
        // The first two draws use a 0-9 roll: index 3 at 40%, index 4 at 30% and index 8 at 30%.
        if (higtProbTimes1 < 3)
        {
            randomNum = UnityEngine.Random.Range(0, 10);
            if (randomNum < 4)
            {
                index = 3;
            }
            if (randomNum >= 4 && randomNum < 7)
            {
                index = 4;
            }
            if (randomNum >= 7 && randomNum < 10)
            {
                index = 8;
            }
        }
        else
        {
            // Weights out of 100000: index 5 has 1, 7 has 100, 6 has 399, 8 has 4000, 4 has 8000,
            // 3 has 15000, 0 has 15500, 1 has 22000 and 2 has 35000, which total 100000, so -1 is
            // never returned.
            if (randomNum < 1)
            {
                index = 5;
            }
            if (randomNum >= 1 && randomNum < 101)
            {
                index = 7;
            }
            if (randomNum >= 101 && randomNum < 500)
            {
                index = 6;
            }
            if (randomNum >= 500 && randomNum < 4500)
            {
                index = 8;
            }
            if (randomNum >= 4500 && randomNum < 12500)
            {
                index = 4;
            }
            if (randomNum >= 12500 && randomNum < 27500)
            {
                index = 3;
            }
            if (randomNum >= 27500 && randomNum < 43000)
            {
                index = 0;
            }
            if (randomNum >= 43000 && randomNum < 65000)
            {
                index = 1;
            }
            if (randomNum >= 65000 && randomNum < 100000)
            {
                index = 2;
            }
        }

        return index;
    }
    /// <summary>
    /// 拉霸三概率
    /// </summary>
    public static int GetSlotthreeProb()
    {
        int randomNum = UnityEngine.Random.Range(0, 100000);
        int index = -1;

        higtProbTimes3 = ProfileManager.GetSingleton().GetInt("higtProbTimes3");
        higtProbTimes3++;
        ProfileManager.GetSingleton().SetInt("higtProbTimes3", higtProbTimes3);
        // As for slot one, the first two draws give index 3 at 40%, 4 at 30% and 8 at 30%.
        if (higtProbTimes3 < 3)
        {
            randomNum = UnityEngine.Random.Range(0, 10);
            if (randomNum < 4)
            {
                index = 3;
            }
            if (randomNum >= 4 && randomNum < 7)
            {
                index = 4;
            }
            if (randomNum >= 7 && randomNum < 10)
            {
                index = 8;
            }
        }
        else
        {
            // Weights: 7 has 60, 6 has 140, 5 has 150, 8 has 1650, 4 has 5000, 3 has 18000, 0 has
            // 19000, 2 has 26000 and 1 has 30000, which together cover all 100000 rolls.
            if (randomNum >= 0 && randomNum < 60)
            {
                index = 7;
            }
            if (randomNum >= 60 && randomNum < 200)
            {
                index = 6;
            }
            if (randomNum >= 200 && randomNum < 350)
            {
                index = 5;
            }
            if (randomNum >= 350 && randomNum < 2000)
            {
                index = 8;
            }
            if (randomNum >= 2000 && randomNum < 7000)
            {
                index = 4;
            }
            if (randomNum >= 7000 && randomNum < 25000)
            {
                index = 3;
            }
            if (randomNum >= 25000 && randomNum < 44000)
            {
                index = 0;
            }
            if (randomNum >= 44000 && randomNum < 70000)
            {
                index = 2;
            }
            if (randomNum >= 70000 && randomNum < 100000)
            {
                index = 1;
            }
        }
        return index;
    }

    /// <summary>
    /// 拉霸二概率
    /// </summary>
    public static int GetSlotTwoprob()
    {
        int randomNum = UnityEngine.Random.Range(0, 100000);
        int index = -1;

        higtProbTimes2 = ProfileManager.GetSingleton().GetInt("higtProbTimes2");
        higtProbTimes2++;
        ProfileManager.GetSingleton().SetInt("higtProbTimes2", higtProbTimes2);
        // The first two draws here give index 2 at 20%, 4 at 50% and 5 at 30%.
        if (higtProbTimes2 < 3)
        {
            randomNum = UnityEngine.Random.Range(0, 10);
            if (randomNum < 2)
            {
                index = 2;
            }
            if (randomNum >= 2 && randomNum < 7)
            {
                index = 4;
            }
            if (randomNum >= 7 && randomNum < 10)
            {
                index = 5;
            }
        }
        else
        {
            // Weights: 8 has 21, 7 has 50, 6 has 430, 2 has 500, 5 has 8000, 4 has 18000, 1 has
            // 20000, 0 has 25000 and 3 has 27999, which end at 99999.
            if (randomNum < 21)
            {
                index = 8;
            }
            if (randomNum >= 21 && randomNum < 71)
            {
                index = 7;
            }
            if (randomNum >= 71 && randomNum < 501)
            {
                index = 6;
            }
            if (randomNum >= 501 && randomNum < 1001)
            {
                index = 2;
            }
            if (randomNum >= 1001 && randomNum < 9001)
            {
                index = 5;
            }
            if (randomNum >= 9001 && randomNum < 27001)
            {
                index = 4;
            }
            if (randomNum >= 27001 && randomNum < 47001)
            {
                index = 1;
            }
            if (randomNum >= 47001 && randomNum < 72001)
            {
                index = 0;
            }
            if (randomNum >= 72001 && randomNum < 100000)
            {
                index = 3;
            }
        }

        return index;
    }
}
