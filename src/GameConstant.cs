/*
 * Holds the game's tuning numbers and formulas as static members of one class. These cover
 * level-based caps, skill-up, evolution, upgrade and sell prices, gacha values and gift contents.
 * SelectHelper fills GameRunningData's helpPartnerDic with up to five friends that pass
 * CheckFriendHelper and three random strangers, treating per-user PlayerPrefs timestamps as helper
 * cooldowns. When fewer than three strangers are cached, it first asks the server for more, and at
 * the end it rebuilds the helper scroll list. The Setting* methods and SetWeaponFrame write a
 * Weapon's data into EZ GUI texts, stars and frame objects. The DirectToBuy* methods open a
 * DialogManager prompt whose confirm callback asks ShopController to start a purchase.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using EasyMotion2D;

public class GameConstant
{
    public static int MaxAttack = 1000;
    public static int MaxRate = 1000;
    public static int MaxCapacity = 200;

    public static int HelpFriendOfFriendValue = 30;
    public static int HelpStrangerOfFriendValue = 20;
    public static int UnlockLevel_UpgradeSkill = 5;
    /// <summary>
    /// The negative teach-node ids keep tutorial steps apart: -1 is the normal tutorial, -2 and -3
    /// open and close the skill-upgrade teaching, and -4 and -5 open and close the evolution
    /// teaching.
    /// </summary>
    public static int Tutorial_UpgradeSkill_BeginningTeachNode = -2;
    public static int Tutorial_UpgradeSkill_EndTeachNode = -3;
    
    
    public static int UnlockLevel_Evolution = 4;
    public static int Tutorial_Evolution_BeginningTeachNode = -4;
    public static int Tutorial_Evolution_EndTeachNode = -5;
    
    public static int NormalTutorial_TeachNode = -1;

    public static int SkillUp_ClickGemsFactor = 20;

    /// <summary>
    /// The weapon and material ids are kept as strings, so their leading zeros stay part of the id.
    /// </summary>
    public static string Tutorial_UpgradeSkill_GiveID = "11330100000001";
    public static string Tutorial_Evolution_GiveWeaponID = "11112000000001";
    public static string Tutorial_Evolution_GiveMaterialID = "0112";
    public static int Tutorial_Evolution_GiveMaterialNum = 1;

    public static int Tutorial_UpgradeSkill_GiveGems = 40;
    public static int Tutorial_UpgradeSkill_GiveCoins = 100;

    public static int Tutorial_Evolution_GivGolds = 1000;

    public static int Tutorial_OverAward_Gems = 100;
    public static int Tutorial_OverAward_ScreenItem = 4;//4 - Dinamite

    public static int UnlockIceSkillLevel = 5;
    public static int UnlockWindSkillLecel = 8;

    public static int maxSellCounts = 5;

    public static int Gashapon_costFriendVlaue = 300;
    public static int Gashapon_CostGold = 300;
    public static int Gashapon_costGem = 100;

    public static int Gashapon_FriValueDiscount = 9;
    public static int Gashapon_GemDiscount = 10;

    public static int ChangeFacadeLv1 = 16;

    public static int ChangeFacadeLv2 = 28;

    //每关后回复的体力
    public static int ResumeManaEveryWave = 5;

    public static int NinthStageFail = 9;

    public static int SuccessStage_105 = 106;

    public static int UnlockNextWaveStage = 6;

    #region 扩充包裹
    /// <summary>
    /// Fifteen expansions of OnceExpandCount (4) slots each add 60, the same figure as
    /// BagEnlage_TotalPos and FriendEnlage_TotalPeople.
    /// </summary>
    public static int BagEnlageMaxCounts = 15;                   //最大扩充次数
    public static int FriendEnlageMaxCounts = 15;                //最大扩充次数
    public static int OnceExpandCount = 4;						//扩充一次增加的数量
    public static int BagEnlage_TotalPos = 60;                   //扩充包裹上限
    public static int FriendEnlage_TotalPeople = 60;             //扩充助战好友上限
    #endregion
    #region 每日礼包
    public static int DailyAward_TotalTasks = 4;				//礼物单次津贴数
    #endregion
    static int SelectHelperCount = 0;
    /// <summary>
    /// The coin cost of one skill-up, keyed by the weapon's current skill level 1 to 9.
    /// SkillUp_NeedCoins returns 0 for any level not listed here, such as 10.
    /// </summary>
    static Dictionary<int, int> SkillLevelCoinsDic = new Dictionary<int, int>() {
        {1, 100},
        {2, 200},
        {3, 500},
        {4, 1000},
        {5, 2000},
        {6, 3000},
        {7, 5000},
        {8, 8000},
        {9, 10000}
    };
    /// <summary>
    /// The base success chance, in percent, of a skill-up at each current skill level.
    /// SkillUp_NormalProbability scales it when the material's skill differs.
    /// </summary>
    static Dictionary<int, int> SkillLevelBaseProDic = new Dictionary<int, int>() {
        {1, 80},
        {2, 60},
        {3, 60},
        {4, 40},
        {5, 40},
        {6, 20},
        {7, 20},
        {8, 10},
        {9, 10}
    };
    /// <summary>
    /// The factor applied to the base chance when the material weapon has a different skill, keyed
    /// by the material's star count. There is no entry for 1 star, so such a material yields 0.
    /// </summary>
    static Dictionary<int, float> StarProDic = new Dictionary<int, float>() {
        {2, 0.2f},
        {3, 0.3f},
        {4, 0.4f},
        {5, 0.5f}
    };
    /// <summary>
    /// The gem price of the first skill-up attempt at each skill level. SkillUp_NeedGems adds a
    /// growing surcharge for each later attempt.
    /// </summary>
    static Dictionary<int, int> SkillLevelGemsDic = new Dictionary<int, int>() {
        {1, 40},
        {2, 60},
        {3, 80},
        {4, 200},
        {5, 300},
        {6, 400},
        {7, 500},
        {8, 600},
        {9, 800}
    };
    /// <summary>
    /// The evolution coin cost by the weapon's current star count. Any star count not listed falls
    /// back to 10000 in Evolution_NeedCoins.
    /// </summary>
    static Dictionary<int, int> m_StarCoinsPair = new Dictionary<int, int>(){
		{1, 1000}, {2, 3000}, {3, 5000}, {4, 10000}
	};
    /// <summary>
    /// The evolution gem cost per missing material, by star count. Stars not listed fall back to 20
    /// per material in Evolution_NeedGems.
    /// </summary>
    static Dictionary<int, int> m_StarGemsPair = new Dictionary<int, int>(){
		{1, 4}, {2, 10}, {3, 20}, {4, 40}
	};
    #region Lansquenet
    public static int Lansquenet_CostGems = 30;
    public static int Lansquenet_CostCoins_3Star = 500;
    public static int Lansquenet_CostCoins_4Star = 1000;
    #endregion

    #region Gift
    public static int NewPlayerGift_Gems = 40;
    public static int NewPlayerGift_Coins = 2000;
    public static int NewPlayerGift_AwardDTimes = 10;
    public static float NewPlayerGift_RMB = 0.1f;

    public static int GenericGift_Gems = 500;
    public static int GenericGift_AwardD = 20;
    public static int GenericGift_Cards = 3;
    public static string GenericGift_CardID = "0013";
    public static int GenericGift_ClearItem = 5;
    public static float GenericGift_RMB = 12f;

    public static int Gift_ItemCounts = 4;
    public static int Gift_ItemPrices = 4;

    public static int GameGem_ThreeStage = 10;
    #endregion

    #region 单抽
    public static int Gashapon_UniqueOne_CostGemOneTime = 100;
    #endregion

    #region Action Points
    public static int Gems_RestoreFullAP = 20;
    #endregion

    #region 独占
    public static int MonopolizeProbability = 2;
    public static int MonopolizeMaxTimes = 30;
    #endregion

    /// <summary>
    /// The cap rises by one per level up to 11, where level 11 gives 30. After that it rises by one
    /// every two levels through integer division, so levels 12 and 13 both give 25 + 6 = 31.
    /// </summary>
    public static int GetAP_UpperLimit(int _level)
    {
        if (_level <= 11)
        {
            return 19 + _level;
        }
        else
        {
            return 25 + _level / 2;
        }
    }
    public static int GetLeaderShip_UpperLimit(int _level)
    {
        return 21 + _level;
    }
    /// <summary>
    /// Each bought expansion adds OnceExpandCount slots on top of a level-based base. Level 6 with
    /// 2 expansions gives 8 + 12 + 6 = 26. Level 7 with 2 expansions gives 8 + 17 + 7/3 = 27.
    /// </summary>
    public static int GetFriends_UpperLimit(int _level, int times)
    {
        int count = times * OnceExpandCount;
        if (_level <= 6)
        {
            count += 12 + _level;
        }
        else
        {
            count += 17 + _level / 3;
        }
        return count;
    }
    /// <summary>
    /// Same shape as the friend cap, with a larger base. Level 6 with no expansions gives 20 + 2 =
    /// 22, level 7 gives 21 + 1 = 22 and level 8 gives 21 + 2 = 23.
    /// </summary>
    public static int GetPackage_UpperLimit(int _level, int times)
    {
        int count = times * OnceExpandCount;
        if (_level <= 6)
        {
            count += 20 + (_level / 3);
        }
        else
        {
            count += 21 + _level / 4;
        }
        return count;
    }
    public static int GetAngry_UpperLimit(int _level)
    {
        // The division runs before the multiplication, so the cap steps up by 20 every five
        // levels: level 4 gives 50 and level 9 gives 50 + 1 * 20 = 70.
        return 50 + _level / 5 * 20;
    }
    public static float GetArmorMitigate(int _armor)
    {
        // Returns the share of damage left after armor. With x = armor / 10 * 0.06, the result is
        // 1 - x / (1 + x). Armor 100 gives x = 0.6 and a result of 1 - 0.375 = 0.625. Armor 0
        // gives 1, and larger armor moves the result toward 0 without reaching it.
        return 1 - _armor / 10f * 0.06f / (1f + _armor / 10f * 0.06f);
    }

    public static int GetBlood_UpperLimit(int _level)
    {
        // The level argument is not used here. The cap is the HP of the character selected in
        // userInfo, read from the package's character array.
        return GameRunningData.m_pIns.package.characters[(int)GameRunningData.m_pIns.userInfo.character].GetHP();
    }
    public static int GetStageExp(int _stage)
    {
        // Stage 1 yields 120 exp and every further stage adds 20.
        return 100 + _stage * 20;
    }
    /// <summary>
    /// Stages 1 to 9 form chapters 1 to 3 of three stages each, so stage 4 is in chapter 2. Stages
    /// 10 to 999 form six-stage chapters starting at chapter 4, so stage 16 is in chapter 5. Stage
    /// numbers of 1000 or more use their first two digits followed by a zero, so 1203 gives 120.
    /// Zero and negative stages give 0.
    /// </summary>
    public static int GetChapterByStage(int stage)
    {
        if (stage >= 1 && stage <= 9)
        {
            return (stage - 1) / 3 + 1;
        }
        else if (stage > 9 && stage < 1000)
        {
            return (stage - 10) / 6 + 4;
        }
        else if (stage >= 1000)
        {
            string temp = string.Empty + stage;
            string chapter = temp.Substring(0, 2);
            return int.Parse(chapter + "0");
        }
        return 0;
    }
    /// <summary>
    /// Returns how many stages lie before the first stage of the chapter, matching the ranges in
    /// GetChapterByStage. Chapter 2 gives 3, chapter 4 gives 9 (stage 10 opens it), chapter 5 gives
    /// 15, and chapter 1 or lower gives 0.
    /// </summary>
    public static int GetLastChapterStages(int _chapter)
    {
        if (_chapter >= 4)
        {
            return 9 + (_chapter - 4) * 6;
        }
        else if (_chapter >= 2)
        {
            return (_chapter - 1) * 3;
        }
        return 0;
    }
    #region Get Table
	public static void SelectHelper()
	{
	    // Stale cooldown entries are cleared before any candidate's timestamp is read.
	    ClearFriendCDCache();
	    // With fewer than three cached strangers, the three-stranger draw below cannot run. The
	    // method asks the server instead and re-enters itself from the callback after hiding the
	    // loading view.
	    if (GameRunningData.m_pIns.strangersDic.Count < 3)
	    {
	        C2SManager.m_pIns.GetStrangerHelper(delegate(string[] result)
	        {
	            ServerLoading.instance.Hidden();
	            SelectHelper();
	        }, 0, 0);
	    }
	    else
	    {
	        // The previous selection is dropped, so the dictionary only ever holds this call's
	        // picks.
	        GameRunningData.m_pIns.helpPartnerDic.Clear();

	        List<string> keys = new List<string>();

	        Dictionary<string, FriendInfo> allowedFriends = CheckFriendHelper();//friend helper
	        // Five or fewer eligible friends are all taken. Otherwise five distinct friends are
	        // drawn at random, and each drawn key is removed from the pool so it cannot be drawn
	        // twice.
	        if (allowedFriends.Count <= 5)
	        {
	            foreach (KeyValuePair<string, FriendInfo> pair in allowedFriends)
	            {
	                GameRunningData.m_pIns.helpPartnerDic.Add(pair.Key, pair.Value);
	            }
	        }
	        else
	        {
	            foreach (KeyValuePair<string, FriendInfo> pair in allowedFriends)
	            {
	                keys.Add(pair.Key);
	            }
	            for (int i = 0; i < 5; i++)
	            {
	                // The integer Random.Range excludes its upper bound, so rangeInt is always a
	                // valid index into keys.
	                int rangeInt = Random.Range(0, keys.Count);
	                GameRunningData.m_pIns.helpPartnerDic.Add(keys[rangeInt], allowedFriends[keys[rangeInt]]);
	                keys.Remove(keys[rangeInt]);
	            }
	        }
	        keys = new List<string>();
	        foreach (KeyValuePair<string, FriendInfo> pair in GameRunningData.m_pIns.strangersDic)
	        {
	            keys.Add(pair.Key);
	        }
	        for (int i = 0; i < 3 && keys.Count > 0; i++)
	        {
	            int rangeInt = Random.Range(0, keys.Count);
	            // A stranger used as a helper within the last friendHelperMaxCd minutes, as stored
	            // under userId + "HelperTime" + key, leaves the draw, and stepping i back repeats
	            // that draw among the rest. A timestamp that fails to parse is ignored, and the
	            // stranger is taken.
	            string cacheStr = PlayerPrefs.GetString(GameRunningData.m_pIns.userInfo.userId + "HelperTime" + keys[rangeInt], "null");
	            if (!"null".Equals(cacheStr))
	            {
	                try
	                {
	                    System.DateTime dt = System.Convert.ToDateTime(cacheStr);
	                    System.TimeSpan ts = System.DateTime.Now.Subtract(dt);
	                    if (ts.TotalMinutes <= GameRunningData.m_pIns.friendHelperMaxCd)
	                    {
	                        keys.Remove(keys[rangeInt]);
	                        i--;
	                        continue;
	                    }
	                }
	                catch
	                {
	                }
	            }
	            GameRunningData.m_pIns.helpPartnerDic.Add(keys[rangeInt], GameRunningData.m_pIns.strangersDic[keys[rangeInt]]);
	            // Picked strangers leave strangersDic, so later calls do not offer them again.
	            // This is also what drops the cache below three, the point at which the fetch
	            // branch above runs.
	            GameRunningData.m_pIns.strangersDic.Remove(keys[rangeInt]);//if the list's elementary isn't enough then request it from server
	            keys.Remove(keys[rangeInt]);
	        }
	        // The list is cleared and rebuilt from helpPartnerDic only after the dictionary is
	        // fully filled. The filled list is then passed to HidePackageList.
	        ScrollListManager.instance.helpPartnerList.RemoveAll();
	        ScrollListManager.instance.InitWithHelpPartnerWeapons();
	        ScrollListManager.instance.UpdateFriendWeaponElements(WayToWeaponList.Stage_FriendSelect,
	                                                                      ScrollListManager.instance.helpPartnerList,
	                                                                      GameRunningData.m_pIns.helpPartnerDic);
	        ScrollListManager.instance.HidePackageList(ScrollListManager.instance.helpPartnerList);

	        // keys started with every cached stranger and lost those picked or cooling down. Fewer
	        // than three left means the next call could not draw three, so a stranger request
	        // with an empty callback is sent now.
	        if(keys.Count<3){
	            C2SManager.m_pIns.GetStrangerHelper(delegate(string[] result)
	            {
	            }, 0, 0);
	        }
	    }
	}
	#endregion
	
	/// <summary>
	/// Builds a new dictionary of the friends allowed to help now. A friend more than five levels
	/// above the user must have logged in within 48 hours and be past friendHelperMaxCd minutes
	/// since last helping. Any other friend needs a login within 30 hours and friendHelperMinCd
	/// minutes since last helping. A friend whose login time or helper timestamp fails to parse is
	/// left out.
	/// </summary>
	public static Dictionary<string, FriendInfo> CheckFriendHelper()
    {
        string userId = GameRunningData.m_pIns.userInfo.userId;
        Dictionary<string, FriendInfo> ret = new Dictionary<string, FriendInfo>();
        foreach (KeyValuePair<string, FriendInfo> pair in GameRunningData.m_pIns.friends)
        {
            try
            {
                System.DateTime lastLoginTime = System.Convert.ToDateTime(pair.Value.lastLoginTime);
                // Current server time is estimated as the last synced server time plus the local
                // time passed since that sync, rather than read from the device clock directly.
                System.TimeSpan ts = DailyTime.m_pIns.m_currentDateTime.Add(System.DateTime.Now.Subtract(DailyTime.m_pIns.m_currentLocalDateTime)).Subtract(lastLoginTime);
                if (pair.Value.level - GameRunningData.m_pIns.userInfo.level > 5
                    && ts.TotalHours > 48)
                {
                    continue;
                }
                else if (pair.Value.level - GameRunningData.m_pIns.userInfo.level <= 5
                    && ts.TotalHours > 30)
                {
                    continue;
                }
            }
            catch
            {
                continue;
            }

            // The cooldown is keyed by friendId. A missing entry returns the "null" default,
            // meaning the friend has never helped, and passes this check.
            string cacheStr = PlayerPrefs.GetString(userId + "HelperTime" + pair.Value.friendId, "null");
            if (!"null".Equals(cacheStr))
            {
                try
                {
                    System.DateTime dt = System.Convert.ToDateTime(cacheStr);
                    System.TimeSpan ts = System.DateTime.Now.Subtract(dt);
                    if (pair.Value.level - GameRunningData.m_pIns.userInfo.level > 5
                        && ts.TotalMinutes < GameRunningData.m_pIns.friendHelperMaxCd)
                    {
                        continue;
                    }
                    else if (pair.Value.level - GameRunningData.m_pIns.userInfo.level <= 5
                        && ts.TotalMinutes < GameRunningData.m_pIns.friendHelperMinCd)
                    {
                        continue;
                    }
                }
                catch
                {
                    continue;
                }
            }
            ret.Add(pair.Key, pair.Value);
        }
        return ret;
    }
    /// <summary>
    /// Walks the '|'-separated helper list stored in PlayerPrefs. The loop stops one short of the
    /// array length because each entry is written with a trailing '|', which leaves an empty last
    /// element. An entry becomes "null" in the rebuilt list, and its "HelperTime" key is deleted
    /// where one exists, when its timestamp is absent, fails to parse, or is older than
    /// friendHelperMaxCd minutes. Other entries are kept as they are.
    /// </summary>
    public static void ClearFriendCDCache()
    {
        string userId = GameRunningData.m_pIns.userInfo.userId;
        string helperStrs = PlayerPrefs.GetString(userId + "HelperList", string.Empty);
        string[] helperTimes = helperStrs.Split(new char[] { '|' });
        string result = string.Empty;
        for (int i = 0; i < helperTimes.Length - 1; i++)
        {
            string cacheStr = PlayerPrefs.GetString(userId + "HelperTime" + helperTimes[i], "null");
            if (!"null".Equals(cacheStr))
            {
                try
                {
                    System.DateTime dt = System.Convert.ToDateTime(cacheStr);
                    System.TimeSpan ts = System.DateTime.Now.Subtract(dt);
                    if (ts.TotalMinutes > GameRunningData.m_pIns.friendHelperMaxCd)
                    {
                        PlayerPrefs.DeleteKey(userId + "HelperTime" + helperTimes[i]);
                        helperTimes[i] = "null";
                    }
                }
                catch
                {
                    PlayerPrefs.DeleteKey(userId + "HelperTime" + helperTimes[i]);
                    helperTimes[i] = "null";
                }
            }
            else
            {
                helperTimes[i] = "null";
            }
            result = result + helperTimes[i] + "|";
        }
        PlayerPrefs.SetString(userId + "HelperList", result);
    }

    /// <summary>
    /// Up to five refreshes, the value is level*20 - 100 + level*2*refreshCount; after that it is
    /// level*30 - 100, with a floor of 20. Level 10 after 3 refreshes gives 200 - 100 + 60 = 160.
    /// Level 4 with no refreshes gives -20, which is raised to 20.
    /// </summary>
    public static int refreshFriendCoeffcient()
    {
        int refreshCount = PlayerPrefs.GetInt("RefushFriendCount", 0);
        int friendCD = 0;
        if (refreshCount <= 5)
        {
            friendCD = GameRunningData.m_pIns.userInfo.level*20 - 100 + GameRunningData.m_pIns.userInfo.level *2* refreshCount;
        }
        else
        {
            friendCD = GameRunningData.m_pIns.userInfo.level*30 - 100;
        }
        if (friendCD < 20)
        {
            friendCD = 20;
        }
        return friendCD;
    }

    /// <summary>
    /// The numeral is joined from a tens row and a units row, so it works for 0 to 99. For example,
    /// 47 gives "XL" + "VII" = "XLVII", and 10 gives "X".
    /// </summary>
    public static string GetRomanNumber(int _level)
    {
        string[,] romans = new string[,] {  { string.Empty, "I", "II", "III", "IV", "V", "VI", "VII", "VIII", "IX" },
                                            { string.Empty, "X", "XX", "XXX", "XL", "L", "LX", "LXX", "LXXX", "XC" } };
        int unit = _level % 10;
        int ten = _level / 10;
        return romans[1, ten] + romans[0, unit];
    }
    public static bool IsTextAllNotJapanese(string _name)
    {
        // The pattern matches any character that is not an ASCII letter or digit. The method
        // returns true only when no such character is present, so a space, punctuation or kana
        // gives false.
        Regex reg = new Regex("[^a-zA-Z0-9]");

        if (reg.IsMatch(_name))
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    public static void HandleNotificationOnbackground()
    {
    }

    public static void CancelNotificationAction()
    {
    }

    public static void SettingWeaponName(SpriteText _name, WEAPON_NAME _weaponName)
    {
        // The scale is reset first because text objects are reused between weapons; only the two
        // listed weapon names are then shrunk to 0.85.
        _name.transform.localScale = new Vector3(1, 1, 1);
        switch (_weaponName)
        {
            case WEAPON_NAME.Barrett:
            case WEAPON_NAME.Zxal:
                _name.transform.localScale = new Vector3(0.85f, 0.85f, 1);
                break;
        }
    }
    #region Weapon Info UI 预制件 
    /// <summary>
    /// If the attribute animation fails, the error is logged and the rest still runs. The first
    /// star star objects are shown and the rest hidden, which assumes _starObjs holds at least that
    /// many entries. The level text is optional and skipped when null.
    /// </summary>
    public static void SettingWeaponInfo(Weapon _weapon, SpriteAnimation _attribute, GameObject _weaponObj, List<GameObject> _starObjs, SpriteText _weaponLevel)
    {
        try
        {
            _attribute.Play(UIMenuControl.singleton.GetWeaponAttribute(_weapon.Color));
        }
        catch
        {
            Debug.LogError("No Attribute!");
        }

        WeaponManager.Instance.InitByWeapon(_weapon, _weaponObj, new Vector3(0.45f, 0.45f, 1));
        for (int i = _weapon.star; i < _starObjs.Count; i++)
        {
            _starObjs[i].SetActive(false);
        }
        for (int i = 0; i < _weapon.star; i++)
        {
            _starObjs[i].SetActive(true);
        }
        if (_weaponLevel != null)
        {
            _weaponLevel.Text = _weapon.Level + "";
        }
    }
    public static void SettingWeaponAttribute(Weapon _weapon, SpriteText _attack, SpriteText _rate, SpriteText _capacity, SpriteText _maxLV)
    {
        // The cast truncates damage to a whole number for display, so 12.9 shows as 12.
        _attack.Text = (string.Empty + (int)_weapon.damage);
        _rate.Text = _weapon.rate + "";
        _capacity.Text = _weapon.capacity + "";
        if (_maxLV != null)
        {
            _maxLV.Text = _weapon.GetMaxLv() + "";
        }
    }

    /// <summary>
    /// The name text is cleared before the prefix call, and the weapon name is appended with +=, so
    /// anything the prefix call leaves in the text stays in front of the name.
    /// </summary>
    public static void SettingWeaponFrame(Weapon _weapon, GameObject _gold, GameObject _silver, GameObject _copper, SpriteText _nameText)
    {
        SetWeaponFrame(_gold, _silver, _copper, _weapon.star);
        if (_nameText != null)
        {
            _nameText.Text = string.Empty;
            UIMenu_DetailWeaponInfo.singleton.SetWeaponNamePrefix(_nameText, _weapon.WeaponName, _weapon.star);	//添加武器名字的前缀
            GameConstant.SettingWeaponName(_nameText, _weapon.WeaponName);
            _nameText.Text += _weapon.name;
        }
    }
    public static void SettingMaterialFrame(int _star, GameObject _gold, GameObject _silver, GameObject _copper, string _name, SpriteText _nameText)
    {
        SetWeaponFrame(_gold, _silver, _copper, _star);
        if (_nameText != null)
        {
            _nameText.Text = _name;
        }
    }


    /// <summary>
    /// Weapons under two stars show no skill name or level, and a skill level of 10 or more is
    /// displayed as "0". A non-zero skillinfo.type counts as active and shows CD and mp with their
    /// labels. Type 0 counts as passive and blanks those four texts. The CD and angry texts are
    /// touched only when _skillType is given, and in that case they must not be null.
    /// </summary>
    public static void GenericWeaponSkillDescript(Weapon _weapon,
                                                  SpriteText _skillType, SpriteText _skillDescript, SpriteText _skillName, SpriteText _skillLevel, SpriteText _skillAngry, SpriteText _skillAngryBG, SpriteText _skillCD, SpriteText _skillCDBG)
    {
        if (_skillName != null)
        {
            if (_weapon.star < 2)
            {
                _skillName.Text = string.Empty;
            }
            else
            {
                _skillName.Text = _weapon.skillinfo.name;
            }
        }
        if (_skillLevel != null)
        {
            if (_weapon.star < 2)
            {
                _skillLevel.Text = string.Empty;
            }
            else
            {
                if (_weapon.SkillLevel >= 10)
                {
                    _skillLevel.Text = "0";
                }
                else
                {
                    _skillLevel.Text = _weapon.SkillLevel + "";
                }
            }
        }
        if (_skillType != null)
        {
            if (_weapon.skillinfo.type != 0)
            {
                _skillType.Text = GlobalText.WeaponSkill_ActiveType;
                _skillCD.Text = _weapon.skillinfo.CD + "";
                _skillCDBG.Text = GlobalText.WeaponSkill_CD;
                _skillAngry.Text = _weapon.skillinfo.mp + "";
                _skillAngryBG.Text = GlobalText.WeaponSkill_Angry;
            }
            else
            {
                _skillType.Text = GlobalText.WeaponSkill_PassiveType;
                _skillCD.Text = string.Empty;
                _skillCDBG.Text = string.Empty;
                _skillAngry.Text = string.Empty;
                _skillAngryBG.Text = string.Empty;
            }
            _skillDescript.Text = _weapon.skillinfo.effect;
        }
    }

    #endregion
    /// <summary>
    /// Shows one frame by star count: copper for 1 or 2, silver for 3, gold for 4 or 5, and returns
    /// the frame it showed. With _hide, all three frames are hidden and null is returned. Any other
    /// star count leaves the frames as they were and also returns null.
    /// </summary>
    public static GameObject SetWeaponFrame(GameObject _gold, GameObject _silver, GameObject _copper, int _star, bool _hide = false)
    {
        if (!_hide)
        {
            if (_star == 1 || _star == 2)
            {
                _gold.SetActive(false);
                _silver.SetActive(false);
                _copper.SetActive(true);
                return _copper;
            }
            else if (_star == 3)
            {
                _gold.SetActive(false);
                _silver.SetActive(true);
                _copper.SetActive(false);
                return _silver;
            }
            else if (_star == 4 || _star == 5)
            {
                _gold.SetActive(true);
                _silver.SetActive(false);
                _copper.SetActive(false);
                return _gold;
            }
        }
        else
        {
            _gold.SetActive(false);
            _silver.SetActive(false);
            _copper.SetActive(false);
        }
        return null;
    }
    #region 合成 SkillUp
    public static int SkillUp_NeedCoins(int _skillLevel)
    {
        int result = 0;
        if (SkillLevelCoinsDic.ContainsKey(_skillLevel))
        {
            result = SkillLevelCoinsDic[_skillLevel];
        }
        return result;
    }
    /// <summary>
    /// A material with the same skillId gives the full base rate. A different skill scales the base
    /// rate by the material's star factor. For example, skill level 2 (base 60) with a
    /// different-skill 3-star material gives 60 * 0.3 = 18. A 1-star material with a different
    /// skill, or a skill level outside 1 to 9, gives 0.
    /// </summary>
    public static float SkillUp_NormalProbability(Weapon _selectedWeapon, Weapon _itemWeapon)
    {
        float result = 0;
        int baseProbability = 0;
        if (SkillLevelBaseProDic.ContainsKey(_selectedWeapon.SkillLevel))
        {
            baseProbability = SkillLevelBaseProDic[_selectedWeapon.SkillLevel];
        }

        if (_selectedWeapon.skillId.Equals(_itemWeapon.skillId))
        {
            result = baseProbability;
        }
        else
        {
            if (StarProDic.ContainsKey(_itemWeapon.star))
            {
                result = baseProbability * StarProDic[_itemWeapon.star];
            }
        }
        return result;
    }
    /// <summary>
    /// Each attempt costs addGems more than the one before, where addGems is 20% of the level price
    /// rounded down to a multiple of ten. At level 4 the price is 200, and 200 / 10 * 0.2 = 4,
    /// times 10 gives 40. Three attempts then cost 200 + 240 + 280 = 720, and _oneTimeGems gets the
    /// next attempt's price of 320. At level 1, 4 * 0.2 truncates to 0, so every attempt costs 40.
    /// Unknown levels return 0 and leave _oneTimeGems unchanged.
    /// </summary>
    public static int SkillUp_NeedGems(int _skillLevel, int _times, ref int _oneTimeGems)
    {
        int result = 0;
        if (SkillLevelGemsDic.ContainsKey(_skillLevel))
        {
            int skillLevelGems = SkillLevelGemsDic[_skillLevel];
            int addGems = (int)((float)(skillLevelGems / 10) * 0.2f) * 10;
            if (_times > 0)
            {
                for (int i = 0; i < _times; i++)
                {
                    result += skillLevelGems + (addGems * i);
                }
            }
            else
            {
                result = 0;
            }
            _oneTimeGems = skillLevelGems + (addGems * _times);
        }
        return result;
    }
    #endregion
    #region 扩充格子
    /// <summary>
    /// The cost doubles every four expansions: the 1st to 4th cost 40, the 5th to 8th cost 80, the
    /// 9th to 12th cost 160 and the 13th to 15th cost 320. A count beyond 15 gives 0.
    /// </summary>
    public static int PackageFriendExpandFormula(int _times)
    {
        int i = 0;
        if (_times <= 4)
        {
            i = 40;
        }
        else if (_times <= 8)
        {
            i = 80;
        }
        else if (_times <= 12)
        {
            i = 160;
        }
        else if (_times <= 15)
        {
            i = 320;
        }
        return i;
    }
    #endregion
    #region 进化 EvolutionUP
    //进化消耗金币
    public static int Evolution_NeedCoins(Weapon weapon)
    {
        // For example, a 2-star weapon costs 3000 coins to evolve.
        if (m_StarCoinsPair.ContainsKey(weapon.star))
        {
            return m_StarCoinsPair[weapon.star];
        }

        return 10000;
    }

    //进化消耗钻石
    public static int Evolution_NeedGems(Weapon weapon, int leftNum)
    {
        if (m_StarGemsPair.ContainsKey(weapon.star))
        {
            // The per-material price is multiplied by the number still missing, so a 3-star weapon
            // missing 2 materials costs 20 * 2 = 40 gems.
            return m_StarGemsPair[weapon.star] * leftNum;
        }
        return 20 * leftNum;
    }
    #endregion

    #region 武器升级 WeaponUpgrade
    //合成一次武器消耗金币
    public static int WeaponUpdate_NeedCoins(Weapon weapon, int materialWeaponCount)
    {
        // For example, a level-5 weapon fed 3 materials costs 5 * 3 * 75 = 1125 coins.
        return weapon.Level * materialWeaponCount * 75;
    }
    #endregion
    public static int GetMaxBagID(Dictionary<int, Weapon> weapons)
    {
        // Starting from 0 means an empty dictionary, or one with only non-positive keys, yields 0.
        int maxBagID = 0;
        foreach (KeyValuePair<int, Weapon> pair in weapons)
        {
            if (pair.Key > maxBagID)
            {
                maxBagID = pair.Key;
            }
        }
        return maxBagID;
    }
    #region 将武器卖出出售金币
    public static int getWeaponSell(List<WeaponInfo> weapons)
    {
        int sum = 0;
        foreach (WeaponInfo wpInfo in weapons)
        {
            // Each weapon's price comes from getWeaponSellCoin after casting its kind, rarity and
            // level fields to int.
            sum += getWeaponSellCoin((int)wpInfo.kind, (int)wpInfo.rarity, (int)wpInfo.level);
        }
        return sum;
    }
    public static int getWeaponSellCoin(int kind, int rarity, int level)
    {
        Dictionary<int, int> price = new Dictionary<int, int>(){
			{11,100},{12,150},{13,200},
			{21,200},{22,400},{23,800},
			{31,300},{32,700},{33,1600},{34,2000},{35,3000},
			{41,450},{42,850},{43,1750}
		};
        // The lookup key puts kind in the tens place and rarity in the units place. Kind 3 with
        // rarity 4 looks up 34, which is 2000, so a level-2 weapon of that kind sells for 4000.
        // Pairs missing from the table sell for 0, and the table is rebuilt on every call.
        int priceIndex = kind * 10 + rarity;
        if (price.ContainsKey(priceIndex))
        {
            return price[priceIndex] * level;
        }

        return 0;
    }
    #endregion

    #region Lansquenet 雇佣兵
    public static int Lansquenet_GetFight(int _star, int _weaponLevel)
    {
        // For example, a 3-star weapon at level 20 gives 300 + 200 = 500.
        return (_star * 100) + (_weaponLevel * 10);
    }
    #endregion
    #region 稀有武器和稀有武器獲取機率常亮
    /// <summary>
    /// Appends 18 ids, each built from a kind code, a digit from 1 to 3 and "5", so "01" + 1 + "5"
    /// gives "0115". The list is appended to and never cleared here.
    /// </summary>
    public static void SetMonopolizeWeapons()
    {
        string[] kinds = new string[] { "01", "04", "10", "02", "08", "13" };
        for (int i = 0; i < kinds.Length; i++)
        {
            for (int j = 1; j <= 3; j++)
            {
                GameRunningData.m_pIns.monopolizeWeapons.Add(kinds[i] + j + "5");
            }
        }
    }

    public static string GetMonopolizeWeapon()
    {
        System.DateTime dt = System.DateTime.Now;
        // DayOfYear / 2 % 2 flips between 0 and 1 every two days: day 1 gives 0, days 2 and 3 give
        // 1, and days 4 and 5 give 0. This makes a stored pick last for that period.
        int k = dt.DayOfYear / 2 % 2;
        string key = "Monopolize" + k;
        int index = 0;
        if (ProfileManager.GetSingleton().HasKey(key))
        {
            index = ProfileManager.GetSingleton().GetInt(key);
        }
        else
        {
            // When the current period has no stored pick, both period keys are removed, the user's
            // UniqueOne_Times is reset, and a new random index is saved. monopolizeWeapons must
            // already be filled, for example by SetMonopolizeWeapons, because the returned entry
            // is read by that index.
            if (ProfileManager.GetSingleton().HasKey("Monopolize0"))
            {
                ProfileManager.GetSingleton().DeleteKey("Monopolize0");
            }
            if (ProfileManager.GetSingleton().HasKey("Monopolize1"))
            {
                ProfileManager.GetSingleton().DeleteKey("Monopolize1");
            }
            GameRunningData.m_pIns.userInfo.UniqueOne_Times = 0;

            index = Random.Range(0, GameRunningData.m_pIns.monopolizeWeapons.Count);
            ProfileManager.GetSingleton().SetInt(key, index);
            ProfileManager.GetSingleton().SaveUserInfo();
        }

        return GameRunningData.m_pIns.monopolizeWeapons[index];
    }
    #endregion


    #region 武器說明
    /// <summary>
    /// Only red, blue and green weapons get an attribute text appended in GetWeaponDescInfo. Other
    /// colors show star, title and name only.
    /// </summary>
    static Dictionary<WEAPON_COLOR, string> weaponAttribute = new Dictionary<WEAPON_COLOR, string>(){
		{WEAPON_COLOR.RED, GlobalText.Gashapon_Fire},
		{WEAPON_COLOR.BLUE, GlobalText.Gashapon_Water},
		{WEAPON_COLOR.GREEN, GlobalText.Gashapon_Green}
	};

    //這三個顏色稀有武器的對應資料
    public static string GetWeaponDescInfo(Weapon _weapon)
    {
        if (weaponAttribute.ContainsKey(_weapon.Color))
        {
            return _weapon.star + GlobalText.Gashapon_OneTitle + _weapon.name + weaponAttribute[_weapon.Color];
        }
        return _weapon.star + GlobalText.Gashapon_OneTitle + _weapon.name;
    }


    #endregion

    public static void DirectToBuyGemTips()
    {
        DialogManager.instance.Init(GlobalText.Reward_TipHead,
                                    GlobalText.ShopBuyed_200,
                                    delegate ()
                                    {
                                        // This overload always shows the 200-gem text and opens
                                        // shop item "4", whatever amount is needed.
                                        ShopController.instance.Invoke_Purchase("4");//4-第一级
                                    });
    }
    /// <summary>
    /// The text and the shop index follow the same thresholds. More than 500 gems uses the 1000
    /// text and index "6", 201 to 500 uses the 500 text and "5", and anything else uses the 200
    /// text and "4".
    /// </summary>
    public static void DirectToBuyGemTips(int _gems)
    {
        string tempStr = string.Empty;
        string index = GetPrivateIndex(_gems);
        if (_gems > 500)
        {
            tempStr = GlobalText.ShopBuyed_1000;//钻石数量购买
        }
        else if (_gems > 200)
        {
            tempStr = GlobalText.ShopBuyed_500;
        }
        else
        {
            tempStr = GlobalText.ShopBuyed_200;
        }
        DialogManager.instance.Init(GlobalText.Reward_TipHead,
                                    tempStr,
                                    delegate()
                                    {
                                        ShopController.instance.Invoke_Purchase(index);
                                    });
    }
    public static void DirectToBuyGemTips(int _gems, bool _direct)
    {
        // Starts the purchase at once with no dialog. The bool only selects this overload.
        ShopController.instance.Invoke_Purchase(GetPrivateIndex(_gems));
    }
    /// <summary>
    /// Maps a needed gem amount to a shop item index: more than 500 gives "6", 201 to 500 gives
    /// "5", and 200 or less gives "4".
    /// </summary>
    private static string GetPrivateIndex(int _gems)
    {
        string index = "4";
        if (_gems > 500)
        {
            index = "6";
        }
        else if (_gems > 200)
        {
            index = "5";
        }
        else
        {
            index = "4";//4-第一级
        }
        return index;
    }
    public static void DirectToBuy_NewGift()
    {
        // The dialog's confirm callback starts gift "0". The NormalGift prompt below follows the
        // same pattern with "1".
        DialogManager.instance.Init(GlobalText.PlayerGiftName_1, GlobalText.Tips_NewPlayerGift, delegate()
        {
            ShopController.instance.Invoke_PurchaseGift("0");
        });//0-NewPlayerGift
    }
    public static void DirectToBuy_NormalGift()
    {
        DialogManager.instance.Init(GlobalText.PlayerGiftName_2, GlobalText.Tips_NormalPlayerGift, delegate()
        {
            ShopController.instance.Invoke_PurchaseGift("1");
        });//1-NormalGift
    }
    public static void DirectToBuy_BombGift()
    {
        // Unlike the other gift prompts, confirming here buys the clear-screen item directly
        // instead of passing a gift index.
        DialogManager.instance.Init(GlobalText.PlayerGiftName_3, GlobalText.Tips_BombGift, delegate()
        {
            ShopController.instance.INvoke_SimpleClearScreenItem();//清屏物品购买
        });//3-BombGift
    }
    public static int GetStangeGems()
    {
        return 1;								//重點！！！因為現在的遊戲方式是拿第一把，不是傳統的扭蛋方式，所以獎卷資料可以先隨便定一個
    }
    #region [Challenge mode] 挑戰模式
    public static int ChallengeMode_NowChallenge_CostGem = 1;//進某一關前直接開啟挑戰模式的花費
    public static bool IsChallengeModeUnlock()
    {
        // Unlocks once userInfo.Days reaches 5, counted as login days.
        int logInDays = GameRunningData.m_pIns.userInfo.Days;
        int unlock_onLoginDays = 5;
        return logInDays >= unlock_onLoginDays ? true : false;//开启条件
    }
    public static bool IsChallengeNow()
    {
        // Returns true when the user holds at least ChallengeMode_NowChallenge_CostGem gems,
        // currently 1. No gems are deducted here.
        int remainGem = GameRunningData.m_pIns.userInfo.gem;
        if (remainGem < ChallengeMode_NowChallenge_CostGem)
        {
            return false;
        }
        return true;
    }
    #endregion
}
