/*
 * Builds four computer-made helper partners and hands them to the Stage_FriendSelect scroll list.
 * Each FriendInfo gets a random prefix plus a distinct random name, a level fixed by its type, and
 * a weapon ID assembled from the static tables, the player's level and random draws. The result
 * replaces helpPartnerDic in GameRunningData. Each random source is a System.Random seeded from a
 * new Guid hash.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LansquenetSystem : MonoBehaviour
{
    /// <summary>
    /// Used only for the dictionary capacity and the name count; four partners are built whatever
    /// its value.
    /// </summary>
    private static int lansquenetCounts = 4;

    /// <summary>
    /// Two-character codes, one picked at random to start a non-Recruit weapon ID.
    /// </summary>
    static List<string> weaponId;

    /// <summary>
    /// Complete four-character starts used instead for Recruit partners.
    /// </summary>
    private static List<string> weaponIDFree;

    /// <summary>
    /// Prefix text per type as slash-separated choices; the two veteran types share one text.
    /// </summary>
    static Dictionary<LansquenetType, string> prefixDic;

    static LansquenetSystem()
    {
        weaponId = new List<string>();
        weaponId.Add("01");
        weaponId.Add("02");
        weaponId.Add("04");
        weaponId.Add("05");
        weaponId.Add("06");
        weaponId.Add("07");
        weaponId.Add("08");
        weaponId.Add("09");
        weaponId.Add("10");
        weaponId.Add("13");
        weaponIDFree = new List<string>();
        weaponIDFree.Add("1112");
        weaponIDFree.Add("1122");
        weaponIDFree.Add("1132");
        weaponIDFree.Add("1113");
        weaponIDFree.Add("1123");
        weaponIDFree.Add("1133");
        weaponIDFree.Add("1212");
        weaponIDFree.Add("1222");
        weaponIDFree.Add("1232");
        weaponIDFree.Add("1213");
        weaponIDFree.Add("1223");
        weaponIDFree.Add("1233");

        prefixDic = new Dictionary<LansquenetType, string>();
        prefixDic.Add(LansquenetType.Recruit, GlobalText.Lansquenet_Prefix_Recruit);
        prefixDic.Add(LansquenetType.Veteran_3Star, GlobalText.Lansquenet_Prefix_Veteran);
        prefixDic.Add(LansquenetType.Veteran_4Star, GlobalText.Lansquenet_Prefix_Veteran);
        prefixDic.Add(LansquenetType.SpecialTroop, GlobalText.Lansquenet_Prefix_SpecialTroop);
    }

    public static void CreateLansquenetInfo()
    {
        int _playerLevel = GameRunningData.m_pIns.userInfo.level;

        GameRunningData.m_pIns.helpPartnerDic.Clear();
        // 傭兵字典
        Dictionary<string, FriendInfo> lansquenetDic = new Dictionary<string, FriendInfo>(lansquenetCounts);

        // Returns _count plus one distinct names; only the first four are used.
        List<string> realNames = GetLansquenetName_Formal(lansquenetCounts);
        #region 特殊兵团
        //兵团1
        FriendInfo lansquenetOne = CreateOneFriendInfo(_playerLevel,
            "10000",
            LansquenetType.SpecialTroop,
            realNames[0]);
        #endregion

        #region 精英兵团
        //兵团2
        FriendInfo lansquenetTwo = CreateOneFriendInfo(_playerLevel,
            "10001",
            LansquenetType.Veteran_4Star,
            realNames[1]);
        #endregion
        #region 精英兵团
        //兵团3
        FriendInfo lansquenetThree = CreateOneFriendInfo(_playerLevel,
            "10002",
            LansquenetType.Veteran_3Star,
            realNames[2]);

        //兵团4
        FriendInfo lansquenetFour = CreateOneFriendInfo(_playerLevel,
            "10003",
            LansquenetType.Veteran_3Star,
            realNames[3]);
        #endregion
        // 保存好友信息
        lansquenetDic.Add(lansquenetOne.friendId, lansquenetOne);
        lansquenetDic.Add(lansquenetTwo.friendId, lansquenetTwo);
        lansquenetDic.Add(lansquenetThree.friendId, lansquenetThree);
        lansquenetDic.Add(lansquenetFour.friendId, lansquenetFour);

        // The scroll list is built from this dictionary only while it has no elements; after that
        // it is only updated.
        GameRunningData.m_pIns.helpPartnerDic = lansquenetDic;

        // 初始化star的等级
        if (ScrollListManager.instance.helpPartnerList.spirits.Count <= 0)
            ScrollListManager.instance.InitWithFriendSelectWeapons(lansquenetDic);
        // 更新显示(仅保留指定数量的显示)
        ScrollListManager.instance.UpdateFriendWeaponElements(WayToWeaponList.Stage_FriendSelect,
            ScrollListManager.instance.helpPartnerList, lansquenetDic);
    }

    /// <summary>
    /// 创建一个好友信息
    /// </summary>
    /// <param name="_playerLevel"></param>
    /// <param name="_friendid"></param>
    /// <returns></returns>
    static FriendInfo CreateOneFriendInfo(int _playerLevel,string _friendid, LansquenetType _type, string _name)
    {
        // Level here depends on type alone (Recruit 10, veterans 20, special troop 30, anything
        // else 10); the player-based level goes into the weapon ID instead.
        FriendInfo _lansquenet = new FriendInfo();
        _lansquenet.friendId = _friendid;
        _lansquenet.name = GetLansquenetName_Prefix(_type) + _name;
        switch (_type)
        {
            case LansquenetType.Recruit:
                _lansquenet.level = 10;
                break;
            case LansquenetType.Veteran_3Star:
            case LansquenetType.Veteran_4Star:
                _lansquenet.level = 20;
                break;
            case LansquenetType.SpecialTroop:
                _lansquenet.level = 30;
                break;
            default:
                _lansquenet.level = 10;
                break;
        }

        _lansquenet.weaponId = GetRandomWeaponID(_playerLevel,_type);

        _lansquenet.weapon = WeaponFactory.Instance().CreateWeapon(_lansquenet.weaponId);
        _lansquenet.lansquenetType = _type;
        return _lansquenet;
    }
    /// <summary>
    /// 随机获取武器 ID
    /// </summary>
    /// <returns></returns>
    static string GetRandomWeaponID(int _playerLevel, LansquenetType _type)
    {
        Guid _guid = Guid.NewGuid();
        System.Random random = new System.Random(_guid.GetHashCode());

        #region 随机武器ID

        // The ID is built from pieces: a weaponId code, a digit 1 to 3, a type digit 3, 4 or 5,
        // the two-digit level, seven zeros and a digit 1 to 5. For example, 05, 2, the 4-star
        // digit 4, level 23 and a final 3 give 05242300000003. Recruit replaces the first two
        // pieces with a four-character free ID, so the length stays 14.
        string lansquenetWeaponSerialNume = weaponId[random.Next(0, weaponId.Count)];
        lansquenetWeaponSerialNume += (random.Next(1, 4));

        switch (_type)
        {
            case LansquenetType.Recruit:
                lansquenetWeaponSerialNume = string.Empty;
                lansquenetWeaponSerialNume = weaponIDFree[random.Next(0, weaponIDFree.Count)];
                break;
            case LansquenetType.Veteran_3Star:
                lansquenetWeaponSerialNume += (3);
                break;
            case LansquenetType.Veteran_4Star:
                lansquenetWeaponSerialNume += (4);
                break;
            case LansquenetType.SpecialTroop:
                lansquenetWeaponSerialNume += (5);
                break;
            default:
                break;
        }

        string lansquenetLevel = GetLansquenetLevel(_playerLevel, _type);
        // A level below 10 gets a leading zero, so 7 becomes 07; the caps keep the value at most
        // 60.
        lansquenetWeaponSerialNume += (
            int.Parse(lansquenetLevel) >= 10 ? lansquenetLevel : "0" + lansquenetLevel);

        lansquenetWeaponSerialNume += "0000000" + random.Next(1, 6) + string.Empty;

        #endregion
        return lansquenetWeaponSerialNume;
    }

    /// <summary>
    /// 获取傭兵等级
    /// </summary>
    /// <param name="_playerLevel">玩家等级</param>
    /// <param name="_type">傭兵种类</param>
    /// <returns></returns>
    static string GetLansquenetLevel(int _playerLevel,LansquenetType _type)
    {
        // Adds a random bonus to the player level and caps the sum: Recruit 0 to 2 up to 40,
        // 3-star 5 to 10 up to 40, 4-star 8 to 14 up to 50, special troop 10 to 20 up to 60. A
        // level-45 player with a 4-star bonus of 12 reaches 57, which is capped to 50. Unlisted
        // types keep 1 with a cap of 0, so any non-negative sum becomes 0.
        int _resultLevel = 1;
        int _limitLevel = 0;
        // 取随机数范围
        System.Random random = new System.Random(Guid.NewGuid().GetHashCode());
        switch (_type)
        {
            case LansquenetType.Recruit:
                _resultLevel = random.Next(0, 3);
                _limitLevel = 40;
                break;
            case LansquenetType.Veteran_3Star:
                _resultLevel = random.Next(5, 11);
                _limitLevel = 40;
                break;
            case LansquenetType.Veteran_4Star:
                _resultLevel = random.Next(8, 15);
                _limitLevel = 50;
                break;
            case LansquenetType.SpecialTroop:
                _resultLevel = random.Next(10, 21);
                _limitLevel = 60;
                break;
            default:
                break;
        }
        _resultLevel += _playerLevel;
        // 傭兵上限制判断
        if (_resultLevel >= _limitLevel)
            _resultLevel = _limitLevel;
        return _resultLevel.ToString();
    }

    /// <summary>
    /// 获取真实佣兵名
    /// </summary>
    /// <param name="_count"></param>
    /// <returns></returns>
    static List<string> GetLansquenetName_Formal(int _count)
    {
        // 调用真实佣兵
        List<string> resultNames = new List<string>();
        // The loop runs _count + 1 times, and each name is redrawn until it differs from those
        // already chosen.
        for (int i = 0; i <= _count; i++)
        {
            string namedTemp = GetLansquenetName_Real();
            while (resultNames.Contains(namedTemp))
            {
                namedTemp = GetLansquenetName_Real();
            }
            resultNames.Add(namedTemp);
        }
        return resultNames;
    }
    /// <summary>
    /// 获取军团前缀
    /// </summary>
    /// <param name="_type"></param>
    /// <returns></returns>
    static string GetLansquenetName_Prefix(LansquenetType _type)
    {
        Guid _guid = Guid.NewGuid();
        System.Random random = new System.Random(_guid.GetHashCode());
        // Next's upper bound is exclusive, so every index of the split choices can be picked.
        string[] results = prefixDic[_type].Split('/');
        return results[random.Next(0, results.Length)];
    }

    /// <summary>
    /// 获取开始的测试佣兵名字
    /// </summary>
    /// <returns></returns>
    static string GetLansquenetName_Real()
    {
        Guid _guid = Guid.NewGuid();
        System.Random random = new System.Random(_guid.GetHashCode());

        string[] results = GlobalText.Lansquenet_Names.Split('/');
        return results[random.Next(0, results.Length)];
    }
}
