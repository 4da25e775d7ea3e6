/*
 * Static helpers for the gashapon screen. They build a countdown string for an event's remaining
 * time, check whether one draw is affordable, do the bookkeeping after a draw, and handle a server
 * draw response. ProUpSuccess splits the response into key:value fields, overwrites the matching
 * userInfo totals while recording the gained amounts, and hands any weapon or material entries to
 * HandleLotteryWeapons. HandleLotteryWeapons adds those items to the package and scroll list, then
 * starts the draw display. FailRefrshTotalData only hides the loading indicator and re-enters the
 * gashapon menu.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 新的扭蛋系统
/// </summary>
public class NewGashapon_Data : MonoBehaviour {
	
	#region 函数

    /// <summary>
    /// 获得活动截止时间
    /// </summary>
    public static string GetActivityLeaveTimes(DateTime _curTime, DateTime _endTime)
    {
        string timeStr = string.Empty;
        string dayStr = GlobalText.Chapter_Activity_Day;
        string hourStr = GlobalText.Chapter_Activity_Hour;
        string minStr = GlobalText.Chapter_Activity_Min;
        
        // The span is negative once the end time has passed; every Total check then fails and the
        // one-minute text is returned.
        TimeSpan timeSpan = _endTime.Subtract(_curTime);
        // Shows at most the two largest units. For example, 1 day 5 h 30 min gives days then hours
        // (1, 5), 45 min gives minutes only (45), and anything under one minute gives the fixed
        // one-minute text.
        if( timeSpan.TotalDays >= 1)
        {
            timeStr =  timeSpan.Days + dayStr + timeSpan.Hours + hourStr;
        }
        else if( timeSpan.TotalHours >= 1)
        {
            timeStr =  timeSpan.Hours + hourStr + timeSpan.Minutes + minStr;
        }
        else if( timeSpan.TotalMinutes >= 1)
        {
            timeStr =  timeSpan.Minutes + minStr;
        }
        else
        {
            timeStr = GlobalText.Chapter_Activity_OneMin;
        }
        return timeStr;
    }
	
	/// <summary>
    /// 获得概率Up一次扭蛋次数
    /// </summary>
    public static int GetLotteryTimes_ProbabilityUp(int _totalGems, int _needGems)
    {
        // Returns 1 when the gems cover one draw and 0 otherwise; any surplus never yields more
        // than one. It is also used for the unique-one cost.
        if( _totalGems >= _needGems)
        {
            return 1;
        }
        return 0;
    }
	
	
    /// <summary>
    /// 数据上传服务器
    /// </summary>
    public static void UploadNewGashaponInfoToServer(EggType _type)
    {
        // Records one daily gashapon count for every egg type, before any type-specific work.
        StatisticsDialyAwardData.DailyInfo_Gashapon(_type,1);     // 每日奖励 - 扭蛋

        if( _type == EggType.ProbabilityUp)
        {

        }
        else if( _type == EggType.UniqueOne)
        {
            // Unique-one draws update the local count and gem balance first, then send the request
            // and save the profile, so the local values change before any server reply.
            GameRunningData.m_pIns.userInfo.UniqueOne_Times++;
            GameRunningData.m_pIns.userInfo.gem -= GameConstant.Gashapon_UniqueOne_CostGemOneTime;

            C2SManager.m_pIns.lottery(1, 4);
            ProfileManager.GetSingleton().SaveUserInfo();
        }
    }

    private static void FailRefrshTotalData(string[] strs)
    {
        ServerLoading.instance.Hidden();
        //新需求:需要刷新界面上的时间信息
        UIMenu_Gashapon.singleton.EnterGashaponMenu();
    }

    private static void ProUpSuccess(string[] strs)
    {
        ServerLoading.instance.Hidden();

        NewGashapon_AwardInfo awardInfo = new NewGashapon_AwardInfo();

        int curStage = 0;
        // A value of -1 marks MonopolizeTimes and Gem as absent; curStage and the other totals use
        // 0 to mean absent.
        int unopCount = -1;
        int gem = -1;
        int gold = 0;
        int friendValue = 0;
        int fatigue = 0;
        List<Dictionary<string, string>> dirs = new List<Dictionary<string, string>>();

        // Only the first string is read. It is a ';'-separated list of key:value entries such as
        // Gold:800, and an empty entry matches no key and changes nothing.
        string[] results = strs[0].Split(';');
        foreach (string data in results)
        {
            string result = string.Empty;
            if (data.Length > 0)
            {
                // Takes the text between the first and second colon. Weapon entries do not use
                // this value, because they are re-split below.
                result = data.Split(':')[1];
            }
            // CurStage and MonopolizeTimes are separate checks, so they are tested even when
            // another key matched; the remaining keys form one chain.
            if (data.StartsWith("CurStage"))
            {
                curStage = int.Parse(result);
            }
            if (data.StartsWith("MonopolizeTimes"))
            {
                unopCount = int.Parse(result);
            }
            if (data.StartsWith("Gem:"))
            {
                gem = int.Parse(result);
            }
            else if (data.StartsWith("Gold:"))
            {
                gold = int.Parse(result);
            }
            else if (data.StartsWith("FiendPoint"))
            {
                friendValue = int.Parse(result);
            }
            else if (data.StartsWith("Fatigue"))
            {
                fatigue = int.Parse(result);
            }
            else if (data.StartsWith("BagID"))
            {
                // A weapon entry holds comma-separated fields: BagID:12,WeaponID:0301 becomes
                // BagID 12 and WeaponID 0301. One dictionary is collected per entry.
                string[] params_weapon = data.Split(',');
                Dictionary<string, string> dic = new Dictionary<string, string>();
                foreach (string param in params_weapon)
                {
                    if (param.StartsWith("BagID"))
                    {
                        dic.Add("BagID", param.Split(':')[1]);
                    }
                    else if (param.StartsWith("WeaponID"))
                    {
                        dic.Add("WeaponID", param.Split(':')[1]);
                    }
                }
                dirs.Add(dic);
            }
        }

        UserInfo info = GameRunningData.m_pIns.userInfo;
        // Apart from gem, a zero value is treated as absent, so a real zero balance from the
        // server is never written back.
        if (curStage != 0)
        {
            GameRunningData.m_pIns.userInfo.ProbabilityUp_CurPhase = curStage;
        }
        if (unopCount != -1)
        {
            GameRunningData.m_pIns.userInfo.UniqueOne_Times = unopCount;
        }
        if (gem != -1)
        {
            GameRunningData.m_pIns.userInfo.gem = gem;
        }
        if (gold != 0)
        {
            // The gain is the new total minus the old one, with the old value read before the
            // overwrite. For example, old gold of 500 and Gold:800 give an award of 300.
            awardInfo.gold = gold - info.gold;
            GameRunningData.m_pIns.userInfo.gold = gold;
        }
        if (friendValue != 0)
        {
            awardInfo.friendPoint = friendValue - info.friendPoint;
            GameRunningData.m_pIns.userInfo.friendPoint = friendValue;
        }
        if (fatigue != 0)
        { 
            awardInfo.fatigue = fatigue - info.fatigue;
            GameRunningData.m_pIns.userInfo.fatigue = fatigue; 
        }
        // Weapon handling and the draw display start only when the response held at least one
        // BagID entry.
        if (dirs.Count > 0)
        {
            HandleLotteryWeapons(dirs, awardInfo);
        }
    }

    /// <summary>
    /// Turns each parsed entry into an item. A BagID of -1 means a material, added through
    /// ScrollListManager; any other BagID creates a weapon stored under that bag id. Each item is
    /// inserted at the front of the display list, so the list ends up in reverse response order.
    /// </summary>
    private static void HandleLotteryWeapons(List<Dictionary<string, string>> array, NewGashapon_AwardInfo _awardInfo)
    {
        List<LotteryItemInfo> tempList = new List<LotteryItemInfo>();
        foreach (Dictionary<string, string> dic in array)
        {
            if (dic["BagID"] == "-1")
            {
                string itemId = dic["WeaponID"];
                //加材料
                ScrollListManager.instance.GetNewMaterial(MaterialReader.Instance().GetMaterialById(itemId));
                tempList.Insert(0, new LotteryItemInfo(1, itemId));
            }
            else
            {
                //加武器
                int BagID = int.Parse(dic["BagID"]);
                Weapon weapon = WeaponFactory.Instance().CreateWeapon(dic["WeaponID"]);

                // Weapon ids beginning with 00 count as energy cards: the count covers all of
                // them, but only the last card's name is kept. Otherwise newWeapon holds the last
                // non-card weapon.
                if (dic["WeaponID"].StartsWith("00"))
                {
                    _awardInfo.energyCardCount++;
                    _awardInfo.energyCard = weapon.name;
                }
                else
                {
                    _awardInfo.newWeapon = weapon;
                }

                GameRunningData.m_pIns.package.weapons.Add(BagID, weapon);
                ScrollListManager.instance.AddWeapon(BagID, weapon);

                tempList.Insert(0, new LotteryItemInfo(0, dic["WeaponID"]));
            }
        }
        // The display list is set before StartGasahpon runs.
        GashaponManager.singleton.DesignGashaponList(tempList);
        UIMenu_Gashapon.singleton.StartGasahpon();
    }
	#endregion
}
