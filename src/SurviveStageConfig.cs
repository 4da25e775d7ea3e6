/*
 * Holds the survival-mode enemy data: fixed speed and HP tables for each enemy type, a list of
 * randomly generated enemy waves, and a random boss picker. Awake creates the collections and
 * fills both tables, so they are ready before other scripts reach their Start. The waves list
 * stays empty until Someinit is called. Someinit builds 30 waves that each hold one more enemy
 * than the last and widen the range of enemy types over the first nine waves. GetBossAppearProb
 * turns a boss-wave number and one random roll into a boss id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SurviveStageConfig : MonoBehaviour
{
    //创建出来的敌人
    public ENEMY_TYPE enemyType;
    /// <summary>
    /// color, row and waitTime only carry values from the random rolls to the EnemyInfomation
    /// constructor inside Someinit; enemyType is also left holding the last generated type.
    /// </summary>
    private WEAPON_COLOR color;
    private int row;
    private float waitTime;

    /// <summary>
    /// The outer index is the wave (0 for wave 1); the inner list holds that wave's enemies in the
    /// order Someinit generated them.
    /// </summary>
    public List<List<EnemyInfomation>> waves;
    //基于hp和speed的倍率
    public float HpMultiple;
    public float SpeedMultiple;
    //生存模式的敌人hp和speed
    public Dictionary<ENEMY_TYPE, int> Sur_enemyHP;
    public Dictionary<ENEMY_TYPE, int> Sur_enemySpeed;

    //Boss
    public List<BossInfomation> bosslist;

    private List<EnemyInfomation> wave;

    void Awake()
    {
        waves = new List<List<EnemyInfomation>>();
        //本次出现的敌人
        wave = new List<EnemyInfomation>();

        Sur_enemyHP = new Dictionary<ENEMY_TYPE, int>();
        Sur_enemySpeed = new Dictionary<ENEMY_TYPE, int>();
        bosslist = new List<BossInfomation>();

        // Uses Dictionary.Add, which throws on a duplicate key, so the tables can be filled only
        // once per instance; Awake runs it once.
        EnemyHPSpeedInit();
    }

    public void Someinit()
    {
        int i = 1;
        // Each call appends 30 new waves to waves without clearing the ones already there.
        while (i <= 30)
        {
            // A new list is needed for each wave because the list object itself is stored in
            // waves.
            wave = new List<EnemyInfomation>();
            // Wave i holds 4 + i enemies: 5 in wave 1 and 34 in wave 30.
            for (int j = 0; j < 4 + i; j++)
            {
                int enemyTypeID = -1;
                if (i <= 9)
                {
                    // Random.Range with ints excludes the upper bound, so wave i draws type ids 1
                    // to i + 1: wave 1 gets 1 or 2, and wave 9 gets 1 to 10.
                    enemyTypeID = UnityEngine.Random.Range(1, i + 2);
                }
                else
                {
                    // From wave 10 on, every id from 1 to 11 is possible.
                    enemyTypeID = UnityEngine.Random.Range(1, 12);
                }
                // Color ids run from 1 to 3 and rows from 0 to 6.
                int COLOR = UnityEngine.Random.Range(1, 4);
                int ROW = UnityEngine.Random.Range(0, 7);
                float WAITTIME;
                // The first enemy of every wave after wave 1 gets a fixed 2.0 second wait.
                if (j == 0 && i != 1)
                {
                    //为了上下路同时出现
                    WAITTIME = 2.0f;
                }
                else
                {
                    int temp = UnityEngine.Random.Range(0, 20);
                    // Draws 0 to 19 and divides by 10, giving waits from 0.0 to 1.9 seconds in 0.1
                    // steps; for example, a roll of 13 becomes 1.3.
                    WAITTIME = temp / 10f;
                }

                // Parsing the number's string yields the enum member whose underlying value equals
                // that number, so the ids above depend on how ENEMY_TYPE and WEAPON_COLOR are
                // numbered.
                enemyType = (ENEMY_TYPE)Enum.Parse(typeof(ENEMY_TYPE), enemyTypeID.ToString());
                color = (WEAPON_COLOR)Enum.Parse(typeof(WEAPON_COLOR), COLOR.ToString());
                row = ROW;
                waitTime = WAITTIME;

                EnemyInfomation enemyInfo = new EnemyInfomation(enemyType, color, row, waitTime);

                wave.Add(enemyInfo);
            }

            i++;
            waves.Add(wave);
        }
    }       

    private void EnemyHPSpeedInit()
    {
        //生存模式攻击力和速度
        Sur_enemySpeed.Add(ENEMY_TYPE.ENEMY_ZOMBIE_01, 32);
        Sur_enemySpeed.Add(ENEMY_TYPE.ENEMY_ZOMBIE_02, 70);
        Sur_enemySpeed.Add(ENEMY_TYPE.ENEMY_ZOMBIE_03, 20);
        Sur_enemySpeed.Add(ENEMY_TYPE.ENEMY_ZOMBIE_04, 20);
        Sur_enemySpeed.Add(ENEMY_TYPE.ENEMY_ZOMBIE_05, 36);
        Sur_enemySpeed.Add(ENEMY_TYPE.ENEMY_ZOMBIE_06, 70);
        Sur_enemySpeed.Add(ENEMY_TYPE.ENEMY_ZOMBIE_07, 20);
        Sur_enemySpeed.Add(ENEMY_TYPE.ENEMY_ZOMBIE_08, 24);
        Sur_enemySpeed.Add(ENEMY_TYPE.ENEMY_THROW, 40);
        Sur_enemySpeed.Add(ENEMY_TYPE.ENEMY_NURSE, 20);
        Sur_enemySpeed.Add(ENEMY_TYPE.ENEMY_ZOMBIE_11, 20);


        Sur_enemyHP.Add(ENEMY_TYPE.ENEMY_ZOMBIE_01, 176);
        Sur_enemyHP.Add(ENEMY_TYPE.ENEMY_ZOMBIE_02, 136);
        Sur_enemyHP.Add(ENEMY_TYPE.ENEMY_ZOMBIE_03, 350);
        Sur_enemyHP.Add(ENEMY_TYPE.ENEMY_ZOMBIE_04, 560);
        Sur_enemyHP.Add(ENEMY_TYPE.ENEMY_ZOMBIE_05, 250);
        Sur_enemyHP.Add(ENEMY_TYPE.ENEMY_ZOMBIE_06, 211);
        Sur_enemyHP.Add(ENEMY_TYPE.ENEMY_ZOMBIE_07, 630);
        Sur_enemyHP.Add(ENEMY_TYPE.ENEMY_ZOMBIE_08, 1200);
        Sur_enemyHP.Add(ENEMY_TYPE.ENEMY_THROW, 150);
        Sur_enemyHP.Add(ENEMY_TYPE.ENEMY_NURSE, 300);
        Sur_enemyHP.Add(ENEMY_TYPE.ENEMY_ZOMBIE_11, 900);
    }

    //生存模式boss出场概率
    public int GetBossAppearProb(int _currentBossWaves)
    {
        // Rolls 1 to 100 inclusive, so a range of n values below has an n percent chance.
        int x = UnityEngine.Random.Range(1, 101);
        int BossId = -1;
        // Waves 1 to 4 use the same split: roll 1 (1%) gives the highest id, 2–3 (2%) the next,
        // 4–5 (2%) the next, then 6–34 (29%), 35–67 (33%) and 68–100 (33%) give the lowest three.
        // The ids move up by three per wave, from 1–6 in wave 1 to 10–15 in wave 4; for example,
        // wave 2 with a roll of 20 returns 6.
        if (_currentBossWaves == 1)
        {
            if (x == 1)
            {
                BossId = 6;
            }
            else if (x > 1 && x <= 3)
            {
                BossId = 5;
            }
            else if (x > 3 && x <= 5)
            {
                BossId = 4;
            }
            else if (x > 5 && x <= 34)
            {
                BossId = 3;
            }
            else if (x > 34 && x <= 67)
            {
                BossId = 2;
            }
            else
            {
                BossId = 1;
            }
        }
        else if (_currentBossWaves == 2)
        {
            if (x == 1)
            {
                BossId = 9;
            }
            else if (x > 1 && x <= 3)
            {
                BossId = 8;
            }
            else if (x > 3 && x <= 5)
            {
                BossId = 7;
            }
            else if (x > 5 && x <= 34)
            {
                BossId = 6;
            }
            else if (x > 34 && x <= 67)
            {
                BossId = 5;
            }
            else
            {
                BossId = 4;
            }
        }
        else if (_currentBossWaves == 3)
        {
            if (x == 1)
            {
                BossId = 12;
            }
            else if (x > 1 && x <= 3)
            {
                BossId = 11;
            }
            else if (x > 3 && x <= 5)
            {
                BossId = 10;
            }
            else if (x > 5 && x <= 34)
            {
                BossId = 9;
            }
            else if (x > 34 && x <= 67)
            {
                BossId = 8;
            }
            else
            {
                BossId = 7;
            }
        }
        else if (_currentBossWaves == 4)
        {
            if (x == 1)
            {
                BossId = 15;
            }
            else if (x > 1 && x <= 3)
            {
                BossId = 14;
            }
            else if (x > 3 && x <= 5)
            {
                BossId = 13;
            }
            else if (x > 5 && x <= 34)
            {
                BossId = 12;
            }
            else if (x > 34 && x <= 67)
            {
                BossId = 11;
            }
            else
            {
                BossId = 10;
            }
        }
        else if (_currentBossWaves == 5)
        {
            // Wave 5 picks only among 13, 14 and 15, at 33%, 33% and 34%.
            if (x <= 33)
            {
                BossId = 13;
            }
            else if (x > 33 && x <= 66)
            {
                BossId = 14;
            }
            else if (x > 66 && x <= 100)
            {
                BossId = 15;
            }
        }
        // Any wave number outside 1 to 5 leaves BossId at -1.
        return BossId;
    }
}
