/*
 * Holds tuning values as public static fields, plus static helpers shared by menus and battles.
 * The helpers cover sound settings stored as on/off profile flags, currency deduction with shop
 * prompts on shortage, random entry gates and game modes for a level's stages, and a gift entry
 * index that avoids those gates. They also cover time formatting, stage rewards, and three
 * temporary tutorial weapons. Most helpers read and write GameRunningData.m_pIns and persist
 * through ProfileManager. Because the fields are static and writable, any code can change them at
 * run time.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class GameConstant_StandAlone : MonoBehaviour 
{
    #region name that could be switched

    /// <summary>
    /// game start scene name
    /// </summary>
    public static string MenuSceneName = "NewMenu";

    /// <summary>
    /// current MaxStageCounts
    /// </summary>
    public static int MaxStageCounts = 105;

    #endregion;

    #region weapon range

    /// <summary>
    /// maxWeapon Level
    /// </summary>
    public static int MaxWeaponLevel = 9;

    /// <summary>
    /// 武器属性可以强化的最大次数
    /// </summary>
    public static int MaxUpgradeGrid = 12;

    /// <summary>
    /// 同屏幕上弹一起出现的武器数量
    /// </summary>
    public static int MaxEquipWeaponsCount = 3;

    #endregion

    //进入点的名称
    public static string[] EntryName = { "西门", "实验室", "基地", "广告入口", "森林", "街道", "西区" };

    #region Game MOde parameter settings
    /// <summary>
    /// time mode 种子速度成倍
    /// </summary>
    public static float TimeModeSpeedMultiple = 3.0f;
    /// <summary>
    /// time mode hp成倍
    /// </summary>
    public static float TimeModeHpMultiple = 0.5f;

    /// <summary>
    /// 屠杀模式生命值加强成倍
    /// </summary>
    public static float SlaughterHpMultiple = 1.3f;

    /// <summary>
    /// 防守模式怪物速度倍数
    /// </summary>
    public static float DefenceSpeedMultiple = 2.5f;

	/// <summary>
	/// 防守模式怪物生命值加强成倍
	/// 注意区分 Defence 和 Defnce
	/// </summary>
	public static float DefnceHpMuliple = 0.6f;
    #endregion

    /// <summary>
    /// 角色表格最大格子数
    /// </summary>
    public static float Character_MaxGrid = 12.0f;
    /// <summary>
    /// 调整默认的音量
    /// </summary>
    public static float Audio_DefaultVolume = 0.5f;
    public static float Music_DefaultVolume = 0.5f;

    #region 描述技能类型
    /// <summary>
    /// 技能类型
    /// </summary>
    public static Dictionary<string, SkillSeries> SkillTypes = new Dictionary<string, SkillSeries>() 
    {
        {"1",SkillSeries.Damage},
		{"2",SkillSeries.Controller},
		{"3",SkillSeries.Assist}
	};
    #endregion

    #region 常用方法集合
    /// <summary>
	/// 读取音乐和音效的设置
	/// </summary>
    public static void GetVolume()
    {
        // Stored flags default to 1 (on). An on flag maps to the 0.5 default volume, and anything
        // else maps to 0. The keys must match the ones SetVolume writes.
        float MusicVolume = ProfileManager.GetSingleton().GetInt("MusicVolum", 1) == 1 ? Music_DefaultVolume : 0.0f;
        float AudioVolume = ProfileManager.GetSingleton().GetInt("AudioVolum", 1) == 1 ? Audio_DefaultVolume : 0.0f;

        //音乐和音效是单独设置的
        AudioManager.m_pIns.UpdateMusicVolume(MusicVolume);
        AudioManager.m_pIns.soundVolume = AudioVolume;
    }

    /// <summary>
    /// 设置音乐和音效的设置
    /// </summary>
    public static void SetVolume(bool _audioOpen, bool _musicOpen)
	{
        // The parameter order is audio first, then music, while the keys are written music first.
        ProfileManager.GetSingleton().SetInt("MusicVolum", _musicOpen ? 1 : 0);
        ProfileManager.GetSingleton().SetInt("AudioVolum", _audioOpen ? 1 : 0);
	}

    /// <summary>
    /// 查看是否越过极限关卡
    /// </summary>
    public static bool IsSurPassMaxStages(int _stage)
    {
        //不会溢出
       return _stage > MaxStageCounts ? true : false;
    }

    /// <summary>
    /// 看当前关卡选择的章节
    /// 章节划分与菜单的章节地图相同 (GameConstant.GetChapterByStage)
    /// </summary>
    public static int GetCurrentSelectChapter(int _stage)
    {
        // Plain pass-through, so chapter boundaries are wholly decided by
        // GameConstant.GetChapterByStage.
        return GameConstant.GetChapterByStage(_stage);
    }

    /// <summary>
    /// release first time default equiped wepon
    /// </summary>
    public static void DefaultEquiped()
    {
        // Acts only on an empty equip list. It equips bag id 1, makes it the primary weapon index
        // and saves. With any weapon already equipped, nothing changes.
        if (GameRunningData.m_pIns.package.currentEquips.Count <= 0)
        {
            GameRunningData.m_pIns.package.currentEquips.Add(1);
            //更新当前武器索引
            GameRunningData.m_pIns.curPriWeaponIndex = 1;
            //保存当前装备的武器
            ProfileManager.GetSingleton().SaveCurrentEquipWeapon();
        }
    }

    /// <summary>
    /// 是否扣除货币
    /// </summary>
    /// <param name="_type"></param>
    /// <param name="_cost"></param>
    /// <returns></returns>
    public static bool DoesDeductCurrency(COSTTYPE _type, int _cost)
    {
        UserInfo user = GameRunningData.m_pIns.userInfo;



        //判断「类型」扣除货币
        switch (_type)
        {
            // Example: 500 gold against a cost of 600 fails. A sound plays, the gold popup opens,
            // the view moves to the shop tip state, and nothing is charged, refreshed or saved.
            case COSTTYPE.COINS:
                if (user.gold < _cost)
                {
					SoundController.m_pIns.PlaySoundByName("Select");

                    SpentPopupFram.instance.SearchGoldPopup();

                    State_ViewPanel.instance.SetStateTransition(Context.State_ShopTip);
                    return false;
                }
                //保证扣除后之前是正整数
                GameRunningData.m_pIns.userInfo.gold -= _cost;
                break;
            case COSTTYPE.GEMS:
                if (user.gem < _cost)
                {
					SoundController.m_pIns.PlaySoundByName("Select");

                    // Unlike the gold popup, the gem popup receives the required amount.
                    SpentPopupFram.instance.SearchPopup(_cost);

                    State_ViewPanel.instance.SetStateTransition(Context.State_ShopTip);
                    return false;
                }
                GameRunningData.m_pIns.userInfo.gem -= _cost;
                break;
            case COSTTYPE.RMB:
                // An RMB cost only logs an error and falls through. The method still refreshes,
                // saves and returns true without deducting anything.
                Debug.LogError("RMB Price!!!");
                break;
        }

        //刷新UI （null 是在菜单场景null）
        if(GoldAndGemShow.m_pIns!=null)
            GoldAndGemShow.m_pIns.DisplayGoldNum();

        //数据到文本
        ProfileManager.GetSingleton().SaveUserInfo();

        return true;
    }

    /// <summary>
    /// 分配stage信息
    /// propertity of the game entry portal
    /// </summary>
    public static void ConfigStageinfo(int _level)
    {
        // StageLevelConfig[_level] lists the level's stage ids. NotPassStage and stageConfigs are
        // both cleared and rebuilt from it in the same order.
        List<int> stagelist = GameRunningData.m_pIns.StageLevelConfig[_level];

        GameRunningData.m_pIns.NotPassStage.Clear();
        GameRunningData.m_pIns.stageConfigs.Clear();

        //定义门 模式数据看是否能取出完成
        int[] arr_EnterNames = { 0, 1, 2, 3, 4, 5 };
        int[] arr_GameModes = { 0, 1, 2, 3 };

        //在洗牌之前记录前面三个关卡的EnteryIndex信息 ， 因为gift的使用没有洗牌
        List<int> entryIndexList = new List<int>();

        //assign the 3res game mode and entry port to the stage
        for (int index = 0, stagecount = stagelist.Count; index < stagecount; index++)
        {

            // Every stage of the level starts out as not passed.
            GameRunningData.m_pIns.NotPassStage.Add(stagelist[index]);


            StageConfig config = new StageConfig();
            config.stageId = stagelist[index];

            //进入门
            int select = UnityEngine.Random.Range(0, arr_EnterNames.Length - index);

            //保证之后随机都无重复
            entryIndexList.Add(arr_EnterNames[select]);
            // Draws gates without replacement. The pick comes from the first 6 - index slots, and
            // the last slot of that range is moved into the picked slot. Example: index 0 picks
            // slot 2 (gate 2), then slot 2 takes gate 5, so index 1 draws from 0, 1, 5, 3, 4. Six
            // gates allow at most six distinct picks.
            config.enteryIndex = arr_EnterNames[select];
            arr_EnterNames[select] = arr_EnterNames[arr_EnterNames.Length - index - 1];

            //在普通关卡插入3种模式的隐藏 和legend模式
            int GameModeindex;
            // Fixed rules come before the random pick. Stage 0 takes slot 0 (tested before the
            // modulo, since 0 % 6 is 0). Multiples of 6 take slot 3, stage 4 takes slot 2, and
            // stage 3 takes slot 0. These are slot positions in the shuffled array, not fixed mode
            // numbers.
            if (stagelist[index] == 0)
            {
                GameModeindex = 0;
            }
            else if (stagelist[index] % 6 == 0)
            {
                GameModeindex = 3; 
            }
            else if (stagelist[index] == 4)
            {
                GameModeindex = 2; 
            }
            else if (stagelist[index] == 3)
            {
                GameModeindex = 0; 
            }
            else
            {
                // Random slot from the first 3 - index slots, for example slots 0 to 2 for the
                // first stage and 0 to 1 for the second.
                GameModeindex = UnityEngine.Random.Range(0, arr_GameModes.Length - index - 1);
            }

            //玩法模式
            config.gameMode = arr_GameModes[GameModeindex];
            // The chosen slot takes the value from slot 2 - index, the top of the current random
            // range. A later random pick therefore does not return the same mode.
            arr_GameModes[GameModeindex] = arr_GameModes[arr_GameModes.Length - index - 2];

            //scene and mission info
            GameRunningData.m_pIns.stageConfigs.Add(config);
        }

        // Runs after the loop, once every stage's entry gate is known.
        GetGiftIndex(entryIndexList);
    }

    /// <summary>
    /// 根据EnteryIndex 信息 来确定不重复的giftIndex信息
    /// sure the gift index that it is not the same of previous entryIndex
    /// </summary>
    public static void GetGiftIndex(List<int> list)
    {
        // Starts from gates 0 to 5, removes each gate used by a stage, then stores a random
        // leftover as giftEnteryIndex. If all six gates are used the list is empty, and the index
        // lookup throws.
        List<int> entryIndexList = new List<int>() { 0, 1, 2, 3, 4, 5 };
        foreach (int number in list)
        {
            entryIndexList.Remove(number);
        }

        int giftIndex = entryIndexList[UnityEngine.Random.Range(0, entryIndexList.Count)];
        ProfileManager.GetSingleton().SetInt("giftEnteryIndex", giftIndex);
    }
    /// <summary>
    /// 转换时间显示
    /// time conver format
    /// </summary>
    public static string GetTimeFormat(int _time)
    {
        // Example: 125 seconds gives min 2 and sec 5, formatted as 02:05. Minutes are not capped,
        // so 6000 gives 100:00.
        int min = (int)((float)_time / 60);
        int sec = _time % 60;

        return (min >= 10 ? "" + min : "0" + min) + ":" + (sec >= 10 ? "" + sec : "0" + sec);
    }

    public static void CreateThreeWeaponForTutorial()
    {
        // Bag ids 100000 to 100002 must match DestroyTheThreeWeaponsForTutorial, which removes the
        // same three keys.
        int firstBagId = 100000;

        //创建对应的武器
        Weapon pistol = WeaponFactory.Instance().CreateWeapon("032560");
        Weapon shotgun = WeaponFactory.Instance().CreateWeapon("071560");
        Weapon crossbow = WeaponFactory.Instance().CreateWeapon("143560");

        // The equip list is replaced by exactly the three tutorial weapons.
        GameRunningData.m_pIns.package.currentEquips.Clear();
        //将武器以比较大的数字保存
        GameRunningData.m_pIns.package.weapons.Add(firstBagId, pistol);
        GameRunningData.m_pIns.package.weapons.Add(firstBagId + 1, shotgun);
        GameRunningData.m_pIns.package.weapons.Add(firstBagId + 2, crossbow);
        //设置武器到当前上阵
        GameRunningData.m_pIns.package.currentEquips.Add(firstBagId);
        GameRunningData.m_pIns.package.currentEquips.Add(firstBagId + 1);
        GameRunningData.m_pIns.package.currentEquips.Add(firstBagId + 2);
    }

    /// <summary>
    /// 销毁三把引导用的武器
    /// </summary>
    public void DestroyTheThreeWeaponsForTutorial()
    {
        // An instance method, unlike the other helpers. It resets the equips to bag ids 0 and 1
        // instead of the list from before the tutorial, sets tutorialProgress to -1, and saves
        // only the user info.
        int firstBagId = 100000;
        //销毁对应的武器
        GameRunningData.m_pIns.package.weapons.Remove(firstBagId);
        GameRunningData.m_pIns.package.weapons.Remove(firstBagId + 1);
        GameRunningData.m_pIns.package.weapons.Remove(firstBagId + 2);
        GameRunningData.m_pIns.package.currentEquips.Clear();
        GameRunningData.m_pIns.package.currentEquips.Add(0);
        GameRunningData.m_pIns.package.currentEquips.Add(1);

        //表示是否是第一次的的 -1 : 是  0 : 不是 
        GameRunningData.m_pIns.userInfo.tutorialProgress = -1;

        ProfileManager.GetSingleton().SaveUserInfo();
    }

    public static int GetStagenRewardGemNum(CLEAR_MODE _mode)
    {
        // Boss mode earns 2 gems, and every other clear mode earns 1.
        if (_mode == CLEAR_MODE.BossMode)
        {
            return 2;
        }
        return 1;
    }

    public static int GetStageRewardGoldNum()
    {
        // Gold = floor(stage / 3) * 100 + 600. Example: stage 10 gives 3 * 100 + 600 = 900.
        return ((int)(StagePopupFram.m_pIns.stage / 3.0f) * 100 + 600);
    }

    /// <summary>
    /// play audio when select weapon
    /// </summary>
    public static void SetSelectAudio(Weapon _weapon)
    {
        // The weapon's unlock check uses the player's Days count to choose between the locked and
        // select sounds.
        if (!_weapon.DoesTheWeaponUnlocked(GameRunningData.m_pIns.userInfo.Days))
        {
            SoundController.m_pIns.PlaySoundByName("Locked");
        }
        else
        {
            SoundController.m_pIns.PlaySoundByName("Select");
        }
    }
    #endregion
}
