/*
 * Builds and maintains the on-screen icon lists for the player's weapons, materials, friends,
 * friend requests, helpers and lottery rewards, keeping them in step with the shared
 * GameRunningData singleton. Each icon is created from a prefab and added to a ScrollList under a
 * string id. Its mask gets this object plus a call string such as "Invoke_WeaponSpiritClick(12)".
 * Clicks come back to Invoke_WeaponSpiritClick or Invoke_materialClick, which pick a UI handler
 * from curUIPanel or materialToWay, so a panel must set that mode before clicks do anything. The
 * sort and hide helpers reorder or hide existing items and then relayout the list.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 所有ScrollList管理
/// </summary>
public class ScrollListManager : MonoBehaviour {
    /// <summary>
    /// Set in Awake; when several instances wake, the last one assigned is the one other classes
    /// reach.
    /// </summary>
    public static ScrollListManager instance;
    public ScrollList packageList;  //武器列表
    public ScrollList lotteryList;  //抽取武器列表
    public ScrollList friendList;   //朋友列表
    public ScrollList friendRequestList;    //朋友请求列表
    public ScrollList helpPartnerList;  //帮手列表
    //显示约束的方式
    [HideInInspector]
    public WayToWeaponList curUIPanel;

    /// <summary>
    /// Prefab used for package, friend and lottery weapon icons; its root must carry a WeaponSpirit
    /// component, which is fetched with GetComponent right after each instantiation.
    /// </summary>
    public GameObject displayItem;  //一个武器图标
    /// <summary>
    /// Helper prefab used only by InitWithFriendSelectWeapons; it also needs a WeaponSpirit
    /// component.
    /// </summary>
    public GameObject Pre_WeaponInfo_Lansquenet;    //一个武器图标(帮手)
    public MaterialSprite materialSprite;   //一个材料图标
    /// <summary>
    /// Used only for material entries in the lottery list, separate from materialSprite, which
    /// builds the icons of owned materials.
    /// </summary>
    public MaterialSprite materialSprite2;  //可被抽取的
    public ScrollList materialsList;    //素材列表 
    /// <summary>
    /// Set through SettingWayToMaterialList and read by Invoke_materialClick to route a material
    /// click to the equip, sell or gashapon panel; any other value makes the click only play the
    /// sound.
    /// </summary>
    private WayToMaterialList materialToWay;

    /// <summary>
    /// Holds only the weapon entries of the current lottery, keyed by their position in the list
    /// passed to AddLotteryWeapon, so keys can skip positions taken by material entries.
    /// </summary>
    public Dictionary<int, Weapon> lotteryWeaponDic;

    private void Awake()
    {
        // Assigned in Awake so the Start methods of objects loaded with the scene can already
        // reach this instance and the lottery dictionary.
        instance = this;
        lotteryWeaponDic = new Dictionary<int, Weapon>();
    }

    void Start()
    {
        // Builds the package and material icons first, then the two friend lists, which
        // HandleFriendInfo moves off screen at once.
        InitWithPackage();
        InitWithMaterials();
        HandleFriendInfo(WayToWeaponList.Social_MyFriend, GameRunningData.m_pIns.friends, friendList);
        HandleFriendInfo(WayToWeaponList.Social_FriendRequset, GameRunningData.m_pIns.friendsRequest, friendRequestList);
        // With None, weapon clicks play the sound and do nothing until a panel sets a mode through
        // one of the Update methods.
        curUIPanel = WayToWeaponList.None;
        LansquenetSystem.CreateLansquenetInfo();
    }

    #region 初始化

    /// <summary>
    /// 利用用户Package中的武器信息最玩家拥有的所有武器的数据
    /// </summary>
    public void InitWithPackage()
    {
        InitWithWeapons(GameRunningData.m_pIns.package.weapons);
    }
    /// <summary>
    /// 利用帮手朋友中的武器信息最玩家拥有的所有帮手数据
    /// </summary>
    public void InitWithHelpPartnerWeapons()
    {
        InitWithFriendSelectWeapons(GameRunningData.m_pIns.helpPartnerDic);
    }
    /// <summary>
    /// 利用Package信息中的材料信息展现玩家拥有的所有材料
    /// </summary>
    public void InitWithMaterials()
    {
        // Each material key becomes both the list item id and the argument in the icon's click
        // string, so UpdateTheMaterialData and GetNewMaterial can find an icon by the same key.
        foreach (KeyValuePair<string, MaterialBase> pair in GameRunningData.m_pIns.package.materials)
        {
            MaterialSprite newMaterial = (MaterialSprite)GameObject.Instantiate(materialSprite,
                new Vector3(0, 0, 0), Quaternion.identity);
            newMaterial.Init(pair.Key, pair.Value);
            newMaterial.mask.scriptWithMethodToInvoke = this;
            newMaterial.mask.methodWithParam = "Invoke_materialClick(" + pair.Key + ")";
            materialsList.AddItem(newMaterial);
        }
        // Relayouts once after all items are added rather than per item, then parks the whole list
        // at (-1000, 500) so it stays off screen until shown.
        materialsList.RefushChildernPosition();
        materialsList.transform.position = new Vector3(-1000.0f, 500.0f, 0.0f);
    }

    /// <summary>
    /// 更新一个素材数据（用例：出售素材后，消耗素材后）
    /// </summary>
    /// <param name="_index"></param>
    public void UpdateTheMaterialData(string _index)
    {
        // The dictionary indexer throws KeyNotFoundException if _index is not in the package, so
        // call this only for a material still held and after its count has already been changed.
        MaterialBase material = GameRunningData.m_pIns.package.materials[_index];
        MaterialSprite materialSprite = (MaterialSprite)materialsList.GetItem(_index);
        int num = material.Num;
        // A count of zero or below removes the entry from both the data and the list, e.g. selling
        // the last one of a material drops its icon; a positive count only redraws the number.
        if (num > 0)
        {
            materialSprite.RefreshNum(num);
        }
        else
        {
            GameRunningData.m_pIns.package.materials.Remove(_index);
            materialsList.RemoveItem(materialSprite);
        }
    }
    /// <summary>
    /// 响应材料单击事件
    /// </summary>
    /// <param name="_index">材料的名称 - 素材标识符来标识</param>
    private void Invoke_materialClick(string _index)
    {
        // The sound plays for every click, even when materialToWay matches no case.
        SoundController.m_pIns.PlaySoundByName("SelectCard");
        switch (materialToWay)
        {
            case WayToMaterialList.Material_Package:
                UIMenu_Equip.singleton.DetailWeaponInfo_Material(_index);
                break;
            case WayToMaterialList.Material_Sell:
                UIMenu_Sell.singleton.SellMaterialLogic(_index);
                break;
            case WayToMaterialList.Material_Lottery:
                UIMenu_Gashapon.singleton.Invoke_CheckMaterial(_index);
                break;
            default:
                break;
        }
    }
    //设置点击武器的方式
    public void SettingWayToMaterialList(WayToMaterialList _way)
    {
        materialToWay = _way;
    }

    /// <summary>
    /// 获得了新的素材
    /// 1.在任务中获得可以调用
    /// 2.失败返还也可以调用
    /// </summary>
    /// <param name="_material"></param>
    public void GetNewMaterial(MaterialBase _material)
    {
        // An owned material gains exactly one regardless of _material's own count, e.g. Num 4
        // becomes 5 and its icon shows 5.
        if (GameRunningData.m_pIns.package.materials.ContainsKey(_material.id))
        {
            GameRunningData.m_pIns.package.materials[_material.id].Num = GameRunningData.m_pIns.package.materials[_material.id].Num + 1;
            ((MaterialSprite)materialsList.GetItem(_material.id)).RefreshNum(GameRunningData.m_pIns.package.materials[_material.id].Num);
        }
        else
        {
            // A new entry stores the record returned by MaterialReader for that id, not the passed
            // object, so its starting count is whatever that record holds.
            GameRunningData.m_pIns.package.materials.Add(_material.id,
                MaterialReader.Instance().GetMaterialById(_material.id));
            MaterialSprite newMaterial = (MaterialSprite)GameObject.Instantiate(materialSprite,
                new Vector3(0, 0, 0), Quaternion.identity);
            newMaterial.Init(_material.id, GameRunningData.m_pIns.package.materials[_material.id]);
            newMaterial.mask.scriptWithMethodToInvoke = this;
            newMaterial.mask.methodWithParam = "Invoke_materialClick(" + _material.id + ")";
            materialsList.AddItem(newMaterial);
            // Relayout is needed only when an icon was added; a count change keeps the positions.
            materialsList.RefushChildernPosition();
        }
        // Runs on both paths, so each gained material is saved immediately.
        ProfileManager.GetSingleton().SaveMaterialInfo();
    }

    #endregion

    #region Functions

    /// <summary>
    /// Creates one icon per weapon with the dictionary key as both item id and click argument,
    /// places each off screen, and relayouts once at the end.
    /// </summary>
    public void InitWithWeapons(Dictionary<int, Weapon> _weapons)
    {
        foreach (KeyValuePair<int, Weapon> pair in _weapons)
        {
            GameObject item = (GameObject)GameObject.Instantiate(displayItem, new Vector3(-1000.0f, 500.0f, 0.0f), Quaternion.identity);
            WeaponSpirit weapon = item.GetComponent<WeaponSpirit>();
            weapon.mask.scriptWithMethodToInvoke = this;
            weapon.mask.methodWithParam = "Invoke_WeaponSpiritClick(" + pair.Key + ")";
            // The key is passed as a string because ScrollList items are looked up by string;
            // UpdateOnWeapon, SetMask and RemoveMask convert the int index the same way.
            weapon.Init("" + pair.Key, pair.Value);
            packageList.AddItem(weapon);
        }
        packageList.RefushChildernPosition();
    }

    /// <summary>
    /// 武器 - 的处理类别
    /// 1.我的帮手列表 - 邀请
    /// 2.朋友 - 雇佣
    /// 3.我的朋友列表 - 
    /// </summary>
    /// <param name="_way">展现的方式 - WayToWeaponList</param>
    /// <param name="_friends">朋友数据</param>
    /// <param name="_list">展现的列表</param>
    public void HandleFriendInfo(WayToWeaponList _way, Dictionary<string, FriendInfo> _friends, ScrollList _list)
    {
        foreach (KeyValuePair<string, FriendInfo> pair in _friends)
        {
            // A fresh Weapon is built from the friend's weaponId; the FriendInfo's own weapon
            // field is not set here.
            Weapon weapon = WeaponFactory.Instance().CreateWeapon(pair.Value.weaponId);
            GameObject item = (GameObject)GameObject
                .Instantiate(displayItem, new Vector3(-1000.0f, -500.0f, 0.0f), Quaternion.identity);
            WeaponSpirit weaponSpirit = item.GetComponent<WeaponSpirit>();
            weaponSpirit.mask.scriptWithMethodToInvoke = this;
            weaponSpirit.mask.methodWithParam = "Invoke_WeaponSpiritClick(" + pair.Key + ")";
            // Both Init overloads run: the first sets id and weapon like a package icon, the
            // second adds the display mode and friend data.
            weaponSpirit.Init(pair.Key, weapon);
            weaponSpirit.Init(_way, pair.Value, weapon);
            _list.AddItem(weaponSpirit);
        }
        _list.RefushChildernPosition();
        // Friend lists are hidden right after being built, so they appear only when a panel calls
        // ShowPackageList.
        HidePackageList(_list);
    }

    /// <summary>
    /// 利用目前玩家拥有的帮手数据描绘出帮手图标 - 名字是帮手是为了和StageLevel区分出
    /// </summary>
    /// <param name="_partner"></param>
    public void InitWithFriendSelectWeapons(Dictionary<string, FriendInfo> _partner)
    {
        // Helper icons use the helper prefab and only the id-and-weapon Init, so no display mode
        // or friend data is set on them here.
        foreach (KeyValuePair<string, FriendInfo> pair in _partner)
        {
            GameObject item = (GameObject)GameObject.Instantiate(Pre_WeaponInfo_Lansquenet, new Vector3(-1000.0f, -500.0f, 0.0f), Quaternion.identity);
            WeaponSpirit weapon = item.GetComponent<WeaponSpirit>();
            weapon.mask.scriptWithMethodToInvoke = this;
            weapon.mask.methodWithParam = "Invoke_WeaponSpiritClick(" + pair.Key + ")";
            weapon.Init(pair.Key, WeaponFactory.Instance().CreateWeapon(pair.Value.weaponId));
            helpPartnerList.AddItem(weapon);
        }
        helpPartnerList.RefushChildernPosition();
    }

    public void UpdateOnWeapon(int index)
    {
        // Looks up the icon by the string form of the index and rebinds it to the weapon now
        // stored in the package, e.g. after that weapon's data changed; a missing package key
        // throws.
        WeaponSpirit weapon = (WeaponSpirit)packageList.GetItem("" + index);
        weapon.Init("" + index, GameRunningData.m_pIns.package.weapons[index]);
    }

    /// <summary>
    /// 更新所有武器
    /// </summary>
    /// <param name="_way"></param>
    public void UpdatePackageWeaponElements(WayToWeaponList _way)
    {
        // Setting curUIPanel here also decides how later clicks on these icons are handled.
        curUIPanel = _way;
        foreach (KeyValuePair<int, Weapon> pair in GameRunningData.m_pIns.package.weapons)
        {
            // Every package key must already have an icon in packageList, as made by
            // InitWithWeapons or AddWeapon, before this loop runs.
            WeaponSpirit spirit = (WeaponSpirit)packageList.GetItem(pair.Key.ToString());
            spirit.Init(_way, pair.Key, pair.Value);
        }
    }

    public void UpdateLotteryWeaponList(WayToWeaponList _way)
    {
        curUIPanel = _way;
        // Only weapon entries are rebound; material entries of the lottery list keep their state.
        foreach (KeyValuePair<int, Weapon> pair in lotteryWeaponDic)
        {
            WeaponSpirit spirit = (WeaponSpirit)lotteryList.GetItem(pair.Key.ToString());
            spirit.Init(_way, pair.Key, pair.Value);
        }
    }

    /// <summary>
    /// 处理数据 - 对于不同之处理  - 武器和朋友
    /// 这个方法的调用会初始化ScrollList
    /// </summary>
    /// <param name="_way"></param>
    /// <param name="_list"></param>
    /// <param name="weapons"></param>
    public void UpdateFriendWeaponElements(WayToWeaponList _way, ScrollList _list, Dictionary<string, FriendInfo> weapons)
    {
        // curUIPanel changes only while the battle panel is active; otherwise the icons get the
        // new mode but clicks keep the previous routing.
        if (UIMenuControl.singleton.IsBattlePanelActive())
        {
            curUIPanel = _way;
        }
        foreach (KeyValuePair<string, FriendInfo> pair in weapons)
        {
            WeaponSpirit spirit = (WeaponSpirit)_list.GetItem(pair.Key);
            if (spirit == null)
            {
                Debug.LogError("WeaponSpirit == null");
            }
            // Uses the weapon already stored on FriendInfo, unlike UpdateMyFriendInfo, which
            // builds a new one from weaponId.
            spirit.Init(_way, pair.Value, pair.Value.weapon);
        }
    }

    /// <summary>
    /// 更新武器数据 - 或是请求武器信息改变了某种状态（仅对武器图标的改变）
    /// </summary>
    /// <param name="_way"></param>
    /// <param name="_list">展现的列表</param>
    /// <param name="_friend">帮手或是朋友的数据</param>
    public void UpdateMyFriendInfo(WayToWeaponList _way, ScrollList _list, Dictionary<string, FriendInfo> _friend)
    {
        // Always takes over click routing, then rebinds each friend's icon to a Weapon newly
        // created from weaponId, so icons follow the friend's current weapon id.
        curUIPanel = _way;
        foreach (KeyValuePair<string, FriendInfo> pair in _friend)
        {
            WeaponSpirit spirit = (WeaponSpirit)_list.GetItem(pair.Key);
            if (spirit == null)
            {
                Debug.LogError("WeaponSpirit == null");
            }
            Weapon weapon = WeaponFactory.Instance().CreateWeapon(pair.Value.weaponId);

            spirit.Init(_way, pair.Value, weapon);
        }
    }

    /// <summary>
    /// Adds one newly obtained weapon with the same id and click-string scheme as InitWithWeapons,
    /// relayouts, then updates the owned-weapon statistic; _index should be the weapon's key in the
    /// package so later lookups by index find it.
    /// </summary>
    public void AddWeapon(int _index, Weapon _weapon)
    {
        GameObject item = (GameObject)GameObject.Instantiate(displayItem, new Vector3(-1000.0f, 500.0f, 0.0f), Quaternion.identity);
        WeaponSpirit weapon = item.GetComponent<WeaponSpirit>();
        weapon.mask.scriptWithMethodToInvoke = this;
        weapon.mask.methodWithParam = "Invoke_WeaponSpiritClick(" + _index + ")";
        weapon.Init("" + _index, _weapon);
        packageList.AddItem(weapon);
        packageList.RefushChildernPosition();
        StatisticsDialyAwardData.Calc_OwnWeapons();
    }

    /// <summary>
    /// 添加可被抽取的奖励
    /// </summary>
    /// <param name="lotteryinofs"></param>
    public void AddLotteryWeapon(List<LotteryItemInfo> lotteryinofs)
    {
        // Only the dictionary is reset here; the items already in lotteryList are not touched by
        // this method.
        lotteryWeaponDic.Clear();
        // lotteryIndex counts every entry, including types other than 0 and 1, so ids match
        // positions in lotteryinofs: types [0, 1, 0] give weapon ids 0 and 2 and material id 1.
        int lotteryIndex = 0;
        foreach (LotteryItemInfo lotteryInfo in lotteryinofs)
        {
            // Type 0 entries become weapon icons and are recorded in lotteryWeaponDic; type 1
            // entries become material icons built from materialSprite2.
            if (lotteryInfo.type == 0)
            {
                GameObject item = (GameObject)GameObject.Instantiate(displayItem, new Vector3(-1000.0f, 500.0f, 0.0f), Quaternion.identity);
                WeaponSpirit weaponSpirit = item.GetComponent<WeaponSpirit>();
                Weapon newWeapon = WeaponFactory.Instance().CreateWeapon(lotteryInfo.itemId);
                weaponSpirit.mask.scriptWithMethodToInvoke = this;
                weaponSpirit.mask.methodWithParam = "Invoke_WeaponSpiritClick(" + lotteryIndex + ")";
                weaponSpirit.Init("" + lotteryIndex, newWeapon);
                lotteryList.AddItem(weaponSpirit);
                lotteryWeaponDic.Add(lotteryIndex, newWeapon);
            }
            else if (lotteryInfo.type == 1)
            {
                MaterialSprite newMaterial = (MaterialSprite)GameObject.Instantiate(materialSprite2,
                    new Vector3(0, 0, 0), Quaternion.identity);
                newMaterial.Init("" + lotteryIndex, MaterialReader.Instance().GetMaterialById(lotteryInfo.itemId));
                newMaterial.mask.scriptWithMethodToInvoke = this;
                // A lottery material's click passes its position, not a material id, to
                // Invoke_materialClick, which forwards it to the gashapon panel when materialToWay
                // is Material_Lottery.
                newMaterial.mask.methodWithParam = "Invoke_materialClick(" + lotteryIndex.ToString() + ")";
                lotteryList.AddItem(newMaterial);
            }
            lotteryIndex++;
        }
        lotteryList.RefushChildernPosition();
    }

    public void DeleteOneFriend(string _id)
    {
        // Removes the id from both friend dictionaries and from the friend list; Dictionary.Remove
        // on an absent id just returns false.
        GameRunningData.m_pIns.friends.Remove(_id);
        GameRunningData.m_pIns.friendsDic.Remove(_id);
        friendList.RemoveItem(friendList.GetItem(_id));
    }

    public void AddFriend(string _id)
    {
        // The request is read first because RefuseOneFriendRequest at the end deletes it; a
        // missing id throws here, and Add throws if the id is already a friend.
        FriendInfo friendInfo = GameRunningData.m_pIns.friendsRequest[_id];
        friendInfo.isFriend = 1;
        GameRunningData.m_pIns.friends.Add(_id, friendInfo);
        GameRunningData.m_pIns.friendsDic.Add(_id, friendInfo);
        GameObject item = (GameObject)GameObject.Instantiate(displayItem, new Vector3(-1000.0f, 500.0f, 0.0f), Quaternion.identity);
        Weapon weapon = WeaponFactory.Instance().CreateWeapon(friendInfo.weaponId);
        WeaponSpirit weaponSpirit = item.GetComponent<WeaponSpirit>();
        weaponSpirit.mask.scriptWithMethodToInvoke = this;
        weaponSpirit.mask.methodWithParam = "Invoke_WeaponSpiritClick(" + _id + ")";
        weaponSpirit.Init(_id, weapon);
        // Uses the same two-step Init as HandleFriendInfo, with the fixed Social_MyFriend mode.
        weaponSpirit.Init(WayToWeaponList.Social_MyFriend, friendInfo, weapon);
        friendList.AddItem(weaponSpirit);
        friendList.RefushChildernPosition();
        // Reusing the refuse path clears the request entry and its icon once the friend is added.
        RefuseOneFriendRequest(_id);
    }

    public void RefuseOneFriendRequest(string _id)
    {
        GameRunningData.m_pIns.friendsRequest.Remove(_id);
        friendRequestList.RemoveItem(friendRequestList.GetItem(_id));
    }

    public void RemoveWeapon(string[] _index)
    {
        // Forwards the string ids to the list; the package data itself is not changed here.
        packageList.RemoveItem(_index);
    }

    /// <summary>
    /// 当前列表的相应图标 - 处于不可用状态 - 比如：升级卡片，图标将会比较模糊
    /// 用于 : 1.强化一张卡
    /// </summary>
    /// <param name="_index"></param>
    public void SetMask(int _index)
    {
        WeaponSpirit spirit = (WeaponSpirit)(packageList.GetItem(_index.ToString()));
        // An overlay with alpha 0.8 dims the icon and the mask component is disabled; RemoveMask
        // restores alpha 0 and enables it again, so the two are paired by index.
        spirit.mask.SetColor(new Color(1.0f, 1.0f, 1.0f, 0.8f));
        spirit.mask.enabled = false;
    }

    /// <summary>
    /// 当前列表相应的图标 - 可以被点击
    /// 用于 : 1.强化一张卡
    /// </summary>
    /// <param name="_index"></param>
    public void RemoveMask(int _index)
    {
        WeaponSpirit spirit = (WeaponSpirit)(packageList.GetItem(_index.ToString()));
        spirit.mask.SetColor(new Color(1.0f, 1.0f, 1.0f, 0.0f));
        spirit.mask.enabled = true;
    }

    #endregion

    /// <summary>
    /// 定位列表的位置
    /// </summary>
    public void HidePacke()
    {
        // Only moves the package list away and stops scrolling; its items remain.
        HidePackageList(packageList);
    }
    public void ShowPackageList(ScrollList _scrollist)
    {
        // Places the list at (15, -35) in its parent, reinitialises it and resets Mousecount
        // before scrolling is enabled.
        _scrollist.transform.localPosition = new Vector3(15.0f, -35.0f, 0.0f);
        _scrollist.InitList();
        _scrollist.Mousecount = 0;
        _scrollist.isEnableMoving = true;
    }

    public void ShowPackageList(ScrollList _scrollist, Vector3 _pos)
    {
        // Unlike the other overload, this only moves the list and enables scrolling, without
        // InitList or a Mousecount reset.
        _scrollist.transform.localPosition = _pos;
        _scrollist.isEnableMoving = true;
    }

    public void HidePackageList(ScrollList _scrollist)
    {
        // Parks the list at local position (-1000, -500) and stops scrolling; every list is hidden
        // this way.
        _scrollist.transform.localPosition = new Vector3(-1000.0f, -500.0f, 0.0f);
        _scrollist.isEnableMoving = false;
    }

    public void Invoke_WeaponSpiritClick(string _index)
    {
        SoundController.m_pIns.PlaySoundByName("SelectCard");
        // Parsing runs before the switch, so each click string must be a valid int, friend and
        // helper keys included, or int.Parse throws FormatException; the cases that take strings
        // still use _index.
        int index = int.Parse(_index);

        switch (curUIPanel)
        {
            case WayToWeaponList.None:
                break;
            case WayToWeaponList.Stage_FriendSelect:
                // helpPartnerDic must contain the clicked key; the selected friend's weapon is
                // rebuilt from weaponId before the stage panel is told.
                GameRunningData.m_pIns.selectFriend = GameRunningData.m_pIns.helpPartnerDic[_index];
                GameRunningData.m_pIns.selectFriend.weapon = WeaponFactory.Instance().CreateWeapon(GameRunningData.m_pIns.selectFriend.weaponId);
                UIMenu_Stage.singleton.Invoke_SelectFriendWeapon(_index);
                break;
            case WayToWeaponList.Equip_CurEquipment:
                int curEquipWeaponIndex = UIMenu_Equip.singleton.CurEquipWeaponIndex();
                int userLevel = GameRunningData.m_pIns.userInfo.level;
                // Clicking the weapon already chosen for the current slot does nothing.
                if (curEquipWeaponIndex == index)
                {
                    return;
                }
                if (!GameRunningData.m_pIns.package.currentEquips.Contains(index))
                {
                    // A weapon not yet equipped must fit the remaining leadership: with a limit of
                    // 50 for the user's level, 40 in use and a weapon cp of 12, 10 < 12, so the
                    // click is ignored.
                    if ((GameConstant.GetLeaderShip_UpperLimit(userLevel) - GameRunningData.m_pIns.curLeaderShip) < GameRunningData.m_pIns.package.weapons[index].cp)
                        return;
                }

                // With no current slot weapon (a negative index), an already equipped weapon
                // cannot be picked.
                if (curEquipWeaponIndex < 0)
                {
                    if (GameRunningData.m_pIns.package.currentEquips.Contains(index))
                    {
                        return;
                    }
                }
                //只能装备卡片 - 经验卡不可以装备
                if (GameRunningData.m_pIns.package.weapons[index].isExpCard)
                {
                    return;
                }
                //完成装备的数据上的更换
                if (GameRunningData.m_pIns.package.currentEquips.Contains(index))
                {
                    // When the clicked weapon already sits in a slot, that slot receives the
                    // current slot's weapon: equips [3, 7, 9] with current 3 and click 9 give [3,
                    // 7, 3] here, and Invoke_SelectWeapon then handles index 9.
                    for (int i = 0; i < GameRunningData.m_pIns.package.currentEquips.Count; ++i)
                    {
                        if (GameRunningData.m_pIns.package.currentEquips[i] == index)
                        {
                            GameRunningData.m_pIns.package.currentEquips[i] = curEquipWeaponIndex;
                            // Slots 0, 1 and 2 are mirrored into the primary, secondary and third
                            // weapon index fields; any later slot changes only currentEquips.
                            if (i == 0)
                            {
                                GameRunningData.m_pIns.curPriWeaponIndex = curEquipWeaponIndex;
                            }
                            else if (i == 1)
                            {
                                GameRunningData.m_pIns.curSecWeaponIndex = curEquipWeaponIndex;
                            }
                            else if (i == 2)
                            {
                                GameRunningData.m_pIns.curThiWeaponIndex = curEquipWeaponIndex;
                            }
                        }
                    }
                }
                UIMenu_Equip.singleton.Invoke_SelectWeapon(_index);
                break;
            case WayToWeaponList.Equip_Strength_Base:
                //只能装备卡片 - 经验卡不可以装备
                if (GameRunningData.m_pIns.package.weapons[index].isExpCard)
                {
                    return;
                }
                // Only non-experience cards reach this point as the strengthening base.
                UIMenu_Equip.singleton.StrengthWeaponBase(index);
                break;
            case WayToWeaponList.Equip_Strength_Item:
                StrengthenController.instance.SelectItemWeapon(_index);
                break;
            case WayToWeaponList.Equip_Evolution:
                // The evolution panel's singleton is checked before use, so a click without that
                // panel does nothing.
                if (UIMenu_Evolution.singleton != null)
                {
                    UIMenu_Evolution.singleton.BackToEvolutionPanel(_index);
                }
                break;
            case WayToWeaponList.Equip_Sell:
                UIMenu_Sell.singleton.SetSellLogic(_index);
                break;
            case WayToWeaponList.Equip_Package:
                UIMenu_Equip.singleton.DetailWeaponInfo(index);
                break;
            case WayToWeaponList.Equip_WeaponSkill_Base:
                UIMenu_WeaponSkill.singleton.CurrentSelectedUpgradeWeapon(_index);
                break;
            case WayToWeaponList.Equip_WeaponSkill_Item:
                UIMenu_WeaponSkill.singleton.CurrentSelectTheItem(_index);
                break;
            case WayToWeaponList.Gashapon:
                UIMenu_Gashapon.singleton.Invoke_SelectWeapon(index);
                break;
            case WayToWeaponList.Social_MyFriend:
                SocialManager.singleton.Invoke_SelectMyFriend(_index);
                break;
            case WayToWeaponList.Social_SearchFriend:
                // Search results take no action here; the click only plays the sound.
                break;
            case WayToWeaponList.Social_FriendRequset:
                SocialManager.singleton.FriendRequestInfo(_index);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Orders items by weapon price, highest first, comparing each position with every later one
    /// and swapping when the later is larger: [3, 7, 5] becomes [7, 3, 5] after position 0 and [7,
    /// 5, 3] after position 1. It is O(n²), not stable, and every item must be a WeaponSpirit or
    /// the cast throws.
    /// </summary>
    public void SortByWeaponPrice(ScrollList _scrollist)
    {
        List<DisplaySpirit> spirits = _scrollist.spirits;
        for (int i = 0; i < spirits.Count - 1; i++)
        {
            for (int j = i + 1; j < spirits.Count; j++)
            {
                int cpi = ((WeaponSpirit)spirits[i]).weapon.GetPrice();
                int cpj = ((WeaponSpirit)spirits[j]).weapon.GetPrice();
                if (cpi < cpj)
                {
                    DisplaySpirit temp = spirits[i];
                    spirits[i] = spirits[j];
                    spirits[j] = temp;
                }
            }
        }
        _scrollist.spirits = spirits;
        _scrollist.RefushChildernPosition();
    }
    /// <summary>
    /// 按照经验排序 - 对于装备的处理
    /// </summary>
    /// <param name="_scrollist"></param>
    public void SortByWeaponExp(ScrollList _scrollist)
    {
        // Same swap ordering by GetExp, highest experience first.
        List<DisplaySpirit> spirits = _scrollist.spirits;
        for (int i = 0; i < spirits.Count - 1; i++)
        {
            for (int j = i + 1; j < spirits.Count; j++)
            {
                int cpi = ((WeaponSpirit)spirits[i]).weapon.GetExp();
                int cpj = ((WeaponSpirit)spirits[j]).weapon.GetExp();
                if (cpi < cpj)
                {
                    DisplaySpirit temp = spirits[i];
                    spirits[i] = spirits[j];
                    spirits[j] = temp;
                }
            }
        }
        _scrollist.spirits = spirits;
        _scrollist.RefushChildernPosition();
    }
    public void SortByWeaponCp(ScrollList _scrollist)
    {
        // Same swap ordering by the weapon's cp field, highest first.
        List<DisplaySpirit> spirits = _scrollist.spirits;
        for (int i = 0; i < spirits.Count - 1; i++)
        {
            for (int j = i + 1; j < spirits.Count; j++)
            {
                int cpi = ((WeaponSpirit)spirits[i]).weapon.cp;
                int cpj = ((WeaponSpirit)spirits[j]).weapon.cp;
                if (cpi < cpj)
                {
                    DisplaySpirit temp = spirits[i];
                    spirits[i] = spirits[j];
                    spirits[j] = temp;
                }
            }
        }
        _scrollist.spirits = spirits;
        _scrollist.RefushChildernPosition();
    }

    public void SortByUserLevel(ScrollList _scrollist)
    {
        // Same swap ordering by the friend's level, so every item needs friendInfo set, as
        // HandleFriendInfo and AddFriend set it.
        List<DisplaySpirit> spirits = _scrollist.spirits;
        for (int i = 0; i < spirits.Count - 1; i++)
        {
            for (int j = i + 1; j < spirits.Count; j++)
            {
                int cpi = ((WeaponSpirit)spirits[i]).friendInfo.level;
                int cpj = ((WeaponSpirit)spirits[j]).friendInfo.level;
                if (cpi < cpj)
                {
                    DisplaySpirit temp = spirits[i];
                    spirits[i] = spirits[j];
                    spirits[j] = temp;
                }
            }
        }
        _scrollist.spirits = spirits;
        _scrollist.RefushChildernPosition();
    }

    public void MoveEquipedHead()
    {
        // Converts the equipped indices, in slot order, to the string ids the list uses, e.g. [3,
        // 7, 9] becomes "3", "7", "9", for MoveToHead to bring those items to the front.
        string[] equipedIndex = new string[GameRunningData.m_pIns.package.currentEquips.Count];
        for (int i = 0; i < GameRunningData.m_pIns.package.currentEquips.Count; ++i)
        {
            equipedIndex[i] = "" + GameRunningData.m_pIns.package.currentEquips[i];
        }
        packageList.MoveToHead(equipedIndex);
    }

    #region 排序方法

    /// <summary>
    /// Comparison for List.Sort that returns -1 when the first weapon has the higher cp, giving a
    /// descending order; equal cp returns 0.
    /// </summary>
    private int CP_SortMethod(DisplaySpirit _spiritX,DisplaySpirit _spiritY)
    {
        if (((WeaponSpirit)_spiritX).weapon.cp > ((WeaponSpirit)_spiritY).weapon.cp)
        {
            return -1;
        }
        else if (((WeaponSpirit)_spiritX).weapon.cp < ((WeaponSpirit)_spiritY).weapon.cp)
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// 排序
    /// 
    /// </summary>
    /// <param name="_scrolllist"></param>
    public void Sorted_EquipmentWeaponCP(ScrollList _scrolllist)
    {
        List<DisplaySpirit> spirits = _scrolllist.spirits;
        // List.Sort is unstable, so items with equal cp may change their relative order.
        spirits.Sort(CP_SortMethod);
        _scrolllist.spirits = spirits;
        _scrolllist.RefushChildernPosition();
    }

    /// <summary>
    /// 按照CP排序 - 但是装备的卡片处于前面的位置
    /// </summary>
    /// <param name="_scrolllist"></param>
    public void EquipedWeaponAtHead(ScrollList _scrolllist)
    {
        // Collects every icon flagged isEquip, removes them and reinserts them at index 0 in the
        // order found, so equipped weapons lead while the rest keep their order: [a, B, c, D] with
        // B and D equipped becomes [B, D, a, c].
        List<DisplaySpirit> spirits = _scrolllist.spirits;
        //装备的武器
        List<DisplaySpirit> curEquipWeapons = new List<DisplaySpirit>();
        Package package = GameRunningData.m_pIns.package;
        int curEquipCount = package.currentEquips.Count;
        //需要处理并且放在列表的前面
        foreach (DisplaySpirit weaponSpirit in spirits)
        {
            if(((WeaponSpirit)weaponSpirit).isEquip)
            {
                curEquipWeapons.Add((WeaponSpirit)weaponSpirit);
            }
        }
        foreach (DisplaySpirit weaponSpirit in curEquipWeapons)
        {
            _scrolllist.spirits.Remove(weaponSpirit);
        }
        _scrolllist.spirits.InsertRange(0, curEquipWeapons);
        _scrolllist.RefushChildernPosition();
    }

    public void HideAllExpCard()
    {
        Package package = GameRunningData.m_pIns.package;
        // Package keys of experience cards become string ids, and those items are hidden in
        // packageList.
        List<string> expCardIndexs = new List<string>();
        foreach (KeyValuePair<int,Weapon> pair in package.weapons)
        {
            if (pair.Value.isExpCard)
            {
                expCardIndexs.Add(pair.Key.ToString());
            }
        }
        string[] expCardIndexArray = expCardIndexs.ToArray();
        packageList.HiddenItem(expCardIndexArray);
    }

    /// <summary>
    /// 隐藏所有【非经验卡】且【skill类型不同】且【升级星级较低】的列表
    /// </summary>
    /// <param name="_templateIdentifier">玩家选择的将要被继承的武器</param>
    /// <param name="_selectedWeapon">玩家选择的将要被继承的武器</param>
    public void OnlyLeaveSameSkillWeapons(int _templateIdentifier , Weapon _selectedWeapon)
    {
        // Hides each package weapon that is an experience card, has fewer than 2 stars or has a
        // skillId different from _selectedWeapon's; the tutorial check leads to the same test in
        // both branches.
        Package package = GameRunningData.m_pIns.package;
        List<string> skillConditionNotMatchedIndexs = new List<string>();
        foreach (KeyValuePair<int, Weapon> pair in package.weapons)
        {
            if (GameRunningData.m_pIns.userInfo.tutorialProgress == GameConstant.Tutorial_UpgradeSkill_BeginningTeachNode)
            {
                if (pair.Value.isExpCard || pair.Value.star < 2 || !pair.Value.skillId.Equals(_selectedWeapon.skillId))
                {
                    skillConditionNotMatchedIndexs.Add(pair.Key.ToString());
                }
            }
            else
            {
                if (pair.Value.isExpCard || pair.Value.star < 2 || !pair.Value.skillId.Equals(_selectedWeapon.skillId))
                {
                    skillConditionNotMatchedIndexs.Add(pair.Key.ToString());
                }
            }
        }
        // The template is hidden even when it passes the test, so it cannot be picked as its own
        // material.
        skillConditionNotMatchedIndexs.Add(_templateIdentifier.ToString());
        string[] skillConditionNotMatchedArray = skillConditionNotMatchedIndexs.ToArray();
        packageList.HiddenItem(skillConditionNotMatchedArray);
    }

    /// <summary>
    /// 主角技能升级环节
    /// 使相同技能的武器排在前面
    /// </summary>
    /// <param name="_scrolllist"></param>
    public bool SameSkillWeaponAtHead(ScrollList _scrolllist, Weapon _selectedWeapon)
    {
        // Moves icons whose weapon skillId equals the selected weapon's to the front, keeping
        // their order, then relayouts.
        List<DisplaySpirit> spirits = _scrolllist.spirits;
        //拥有相同技能的武器
        List<DisplaySpirit> sameSkillWeapons = new List<DisplaySpirit>();
        Package package = GameRunningData.m_pIns.package;
        //需要处理并且放在列表的前面
        foreach (DisplaySpirit weaponSpirit in spirits)
        {
            if (((WeaponSpirit)weaponSpirit).weapon.skillId == _selectedWeapon.skillId)
            {
                sameSkillWeapons.Add((WeaponSpirit)weaponSpirit);
            }
        }
        foreach (DisplaySpirit weaponSpirit in sameSkillWeapons)
        {
            _scrolllist.spirits.Remove(weaponSpirit);
        }
        _scrolllist.spirits.InsertRange(0, sameSkillWeapons);
        _scrolllist.RefushChildernPosition();
        // The result is true whenever the list holds any item, whether or not one matched the
        // skill.
        if (_scrolllist.spirits.Count > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 一个特定的卡牌 - 移动到列表的顶部
    /// </summary>
    public bool OneWeaponSetToHead(string _id , ScrollList _scrollist)
    {
        // A 6-character id carries a minimum weapon level in its last two digits: "123405" becomes
        // id "1234" with block 5; any other length keeps the id and a minimum of 1, and a
        // non-digit suffix makes int.Parse throw.
        int block = 1;
        if (_id.Length == 6)
        {
            block = int.Parse(_id.Substring(4, 2));
            _id = _id.Substring(0,4);
        }
        DisplaySpirit sp = null;
        foreach (DisplaySpirit spirit in _scrollist.spirits)
        {
            Weapon weapon = ((WeaponSpirit)spirit).weapon;
            // The first icon that matches the id and is unlocked, unequipped, at skill level 1 or
            // below and at level block or higher moves to the front; if none matches, false is
            // returned and the list is unchanged.
            if ( weapon.id.Equals(_id) && weapon.locked != 1 
                && !((WeaponSpirit)spirit).isEquip
                //技能等级最高为1 - 1级
                && weapon.SkillLevel <= 1 && weapon.Level >= block
                )
            {
                sp = spirit;
                break;
            }
        }
        if (sp == null)
        {
            return false;
        }
        _scrollist.spirits.Remove(sp);
        _scrollist.spirits.Insert(0,sp);
        _scrollist.RefushChildernPosition();
        return true;
    }

    /// <summary>
    /// 隐藏满级列表
    /// </summary>
    /// <param name="_scrolllist"></param>
    public void HiddenMaxStarWeapon(ScrollList _scrolllist)
    {
        List<string> _indexs = new List<string>();
        foreach (KeyValuePair<int, Weapon> pair in GameRunningData.m_pIns.package.weapons)
        {
            Weapon weapon = pair.Value;
            // Hidden are Magnum weapons at 3 stars or more, Desert_Eagle at 4 or more, any weapon
            // at 5 or more, and every experience card; their package keys become the string ids
            // handed to HiddenItem on the given list.
            if ((weapon.WeaponName == WEAPON_NAME.Magnum && weapon.star >= 3) 
                || (weapon.WeaponName == WEAPON_NAME.Desert_Eagle && weapon.star >= 4) 
                || weapon.star >= 5 
                || weapon.isExpCard)
            {
                _indexs.Add("" + pair.Key);
            }
        }
        string[] index = _indexs.ToArray();
        _scrolllist.HiddenItem(index);
    }
    #endregion
}
