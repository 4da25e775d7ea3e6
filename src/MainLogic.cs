/*
 * Sets up saved player data on the first run. Start restores normal time speed and the first
 * quality level. If the "FirstPlay" preference is 0, InitPrefs writes starting coins, stage,
 * level, equipment, statistics, talent and weapon levels to PlayerPrefs and seeds a few
 * GameRunningData fields. PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install takes
 * this path. InitPrefs stores 1 under "FirstPlay", so later launches skip it unless bClearData
 * forces it again.
 */
using UnityEngine;

public class MainLogic : MonoBehaviour
{
    //ui的gameobject
    public GameObject UIController;
	public GameObject m_TalentManager;
	public GameObject TutorialManager;

    public bool TestTeach;

    public bool bClearData;

    #region unity interface

    void Start()
    {
        // Time runs at normal speed from here, whatever scale an earlier scene left behind.
        Time.timeScale = 1;

        QualitySettings.currentLevel = 0;

        // When ticked, this sends every launch down the first-run branch, which overwrites all
        // saved progress listed in InitPrefs.
        if(bClearData)
        {
            PlayerPrefs.SetInt("FirstPlay", 0);
        }
        //如果是第一次进入游戏，那么就要初始化游戏试图
        if (PlayerPrefs.GetInt("FirstPlay") == 0)//0:第一次进入游戏    1：非第一次进入游戏
        {
            InitPrefs();//给各个数据初始化
        }
    }

	void StartLevel()
	{
	}

    void Update()
    {

    }

    void OnGUI()
    {

    }

    #endregion

    #region custom func

	// 永久化数据，不会轻易改变的数据存储
	void InitPrefs()
	{
        Debug.Log(":   InitPrefs ");
		//游戏的一些数据初始化
		PlayerPrefs.SetInt("FirstPlay", 1);  //Pre set for first time play
		PlayerPrefs.SetInt("Tutorial", 1);
		PlayerPrefs.SetInt("Coins", 150);  //Pre set for first time money
		// Coins start at 150, and any TapjoyEarnedCoins are added before that counter is reset to
		// 0. For example, 40 earned coins make a starting balance of 190.
		PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + PlayerPrefs.GetInt("TapjoyEarnedCoins"));    //  Add up TapJoy earned money
		PlayerPrefs.SetInt("TapjoyEarnedCoins", 0);     //  Set Tapjoy earned money back to 0
		PlayerPrefs.SetInt("Stage", 1);	//Stage
		PlayerPrefs.SetInt("PlayerLevel", 1);  //player level
		PlayerPrefs.SetInt("CurrentEXP",0);  //player exp

		// The fire slot starts at 0, while the ice and thunder slots start at -1.
		PlayerPrefs.SetInt("CurrentMagicEquip_Fire",0);  //current equip
		PlayerPrefs.SetInt("CurrentMagicEquip_Ice",-1);  //current equip
		PlayerPrefs.SetInt("CurrentMagicEquip_Thunder",-1);  //current equip

		PlayerPrefs.SetInt("CurrentEquip",0);  //current equip
		PlayerPrefs.SetInt("MoneyEarned",0);  //money earned
		PlayerPrefs.SetInt("MeatUsed",0);  //meat used
		PlayerPrefs.SetInt("MonsterKilled",0); //monster killed
		PlayerPrefs.SetInt("FireUsed",0); //fire used
		PlayerPrefs.SetInt("IceUsed",0); //ice used
		PlayerPrefs.SetInt("ThunderUsed",0); //thunder used

		//buy will check these record to decide which one buy next 
		PlayerPrefs.SetInt("Talent_01_Strength_Level",1); //Talent Level
		PlayerPrefs.SetInt("Talent_02_Agility_Level",1); //Talent Level
		PlayerPrefs.SetInt("Talent_03_PowerShot_Level",0); //Talent Level
		PlayerPrefs.SetInt("Talent_04_FatalBlow_Level",0); //Talent Level
		PlayerPrefs.SetInt("Talent_05_PenetrateShot_Level",0); //Talent Level
		PlayerPrefs.SetInt("Talent_06_StrikeShot_Level",0); //Talent Level
		PlayerPrefs.SetInt("Talent_07_ExtraGold_Level",0); //Talent Level
		PlayerPrefs.SetInt("Talent_08_ExtraEXP_Level",0); //Talent Level
		PlayerPrefs.SetInt("Talent_09_MultiArrow_Level",0); //Talent Level

		// Of the nineteen talents, only Strength, Agility, Mana_01 and Fire_01 start at level 1;
		// all the others start at 0.
		PlayerPrefs.SetInt("Talent_10_Mana_01_Level",1); //Talent Level
		PlayerPrefs.SetInt("Talent_11_Fire_01_Level",1); //Talent Level
		PlayerPrefs.SetInt("Talent_12_Fire_02_Level",0); //Talent Level
		PlayerPrefs.SetInt("Talent_13_Fire_03_Level",0); //Talent Level

		PlayerPrefs.SetInt("Talent_14_Ice_01_Level",0); //Talent Level
		PlayerPrefs.SetInt("Talent_15_Ice_02_Level",0); //Talent Level
		PlayerPrefs.SetInt("Talent_16_Ice_03_Level",0); //Talent Level
		
		PlayerPrefs.SetInt("Talent_17_Thunder_01_Level",0); //Talent Level
		PlayerPrefs.SetInt("Talent_18_Thunder_02_Level",0); //Talent Level
		PlayerPrefs.SetInt("Talent_19_Thunder_03_Level",0); //Talent Level

		// Only weapon 00 starts at level 1; weapons 01 to 10 start at 0.
		PlayerPrefs.SetInt("Weapon_00_Level",1); //Weapon Level
		PlayerPrefs.SetInt("Weapon_01_Level",0); //Weapon Level
		PlayerPrefs.SetInt("Weapon_02_Level",0); //Weapon Level
		PlayerPrefs.SetInt("Weapon_03_Level",0); //Weapon Level
		PlayerPrefs.SetInt("Weapon_04_Level",0); //Weapon Level
		PlayerPrefs.SetInt("Weapon_05_Level",0); //Weapon Level
		PlayerPrefs.SetInt("Weapon_06_Level",0); //Weapon Level
		PlayerPrefs.SetInt("Weapon_07_Level",0); //Weapon Level
		PlayerPrefs.SetInt("Weapon_08_Level",0); //Weapon Level
		PlayerPrefs.SetInt("Weapon_09_Level",0); //Weapon Level
        PlayerPrefs.SetInt("Weapon_10_Level", 0); //Weapon Level

        // These values go to the running GameRunningData instance, not to PlayerPrefs, and they
        // are seeded only when the first-run branch runs.
        GameRunningData.m_pIns.isSkillCD_On = true;
        GameRunningData.m_pIns.TalentHP = 100;          //瞎血
        GameRunningData.m_pIns.m_CurrentStage = 1;      //当前关卡变量
	}

    #endregion

}
