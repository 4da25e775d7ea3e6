/*
 * Drives the sell screen for weapons and materials. Weapons are toggled into curSellWeapons by
 * package key, and UpdateSellInfo re-totals the price and count after each change. The sell button
 * runs through one or two confirmation dialogs before SellWeaponSuccess removes the items from the
 * list and the package, adds gold, saves the profile and clears the selection. Materials are sold
 * one kind at a time: SellMaterialLogic picks the entry and opens a quantity frame, and the add,
 * minus and text-field handlers keep the count between 0 and the owned amount. The confirm handler
 * sends the sale to the server and applies gold and stock only in its success callback.
 */
using System.Collections.Generic;
using System;
using System.Text.RegularExpressions;

using UnityEngine;

public class UIMenu_Sell:MonoBehaviour {

    public static UIMenu_Sell singleton;

    public SpriteText text_Money;                         // 金币增值
    public SpriteText text_packageLimit;
    public SpriteText text_PackageWeaponLimit;
    /// <summary>
    /// Holds package keys as strings; each is parsed with int.Parse to index package.weapons, so
    /// every entry must be numeric.
    /// </summary>
    public List<string> curSellWeapons;                  // 当前出售武器列表
    /// <summary>
    /// Weapon id values collected during a sale for the daily statistics call; ClearSellWeapons
    /// empties it.
    /// </summary>
    List<string> sellWeaponID;

    /***********以下是材料出售的处理***********/
    public GameObject obj_MaterialParent;                // 材料出售的部分
    public UITextField textFieldCount;                   // 材料出售数量
    public SpriteText materialText;                      // 材料名字+材料数量
    public SpriteText materialPrices;                    // 出售材料的总价格
    MaterialBase curSelectedMaterial;                    // 当前选中的材料
    /// <summary>
    /// Key into package.materials for curSelectedMaterial, used by the sale callback to update the
    /// stored entry.
    /// </summary>
    string curSelectedIndex;
    int curSellMaterialCounts;                           // 出售材料的数量
    /*****************************************/
    void Awake() {
        singleton = this;
        curSellWeapons = new List<string>();
        sellWeaponID = new List<string>();
    }

    void Start() {
        text_Money.Text = "0";
        text_PackageWeaponLimit.Text = "0";
    }


    /*********************************
        Tips: 显示获得金币
    *********************************/
    public void UpdateSellInfo() {
        // Sums GetPrice over every selected weapon, e.g. two picks priced 100 and 250 show 350 and
        // a count of 2; with nothing selected both read 0.
        int count = curSellWeapons.Count;
        float price = 0;
        for (int i = 0; i < count; i++) {
            price += GameRunningData.m_pIns.package.weapons[int.Parse(curSellWeapons[i])].GetPrice();
        }
        if(count<1){
            price = 0;
        }
        text_Money.Text = price.ToString();
        text_PackageWeaponLimit.Text = curSellWeapons.Count.ToString();
    }
    /*********************************
        Tips: 出售武器逻辑 
    *********************************/
    public void SetSellLogic(string _id) {
        bool isSelled = false;
        WeaponSpirit tempSpirit = (WeaponSpirit)ScrollListManager.instance.packageList.GetItem(_id);
        // Equipped weapons, and weapons with locked == 1, are ignored, so they never enter the
        // sell list.
        if (tempSpirit.isEquip) {
            return;
        } else if (tempSpirit.weapon.locked == 1) {
            return;
        }
        // The result of SetWeaponMakeup decides membership: true adds the key, false removes it,
        // and removing a key not in the list does nothing.
        isSelled = tempSpirit.SetWeaponMakeup();

        if (isSelled) {
            curSellWeapons.Add(_id);
        } else {
            curSellWeapons.Remove(_id);
        }
        /*********************************
           刷新出售列表
        *********************************/
        UpdateSellInfo();
    }
    /*********************************
        Tips: 清空出售列表
    *********************************/
    public void ClearSellWeapons() {
        curSellWeapons.Clear();
        // Also empties sellWeaponID, so ids from one sale do not carry into the next statistics
        // report.
        sellWeaponID.Clear();
        UpdateSellInfo();
    }
    /*********************************
        Tips: 出售武器
    *********************************/
    List<WeaponInfo> weapons;     // 出售武器列表
    void BeSureToSellWeapons() {
        // Builds a fresh WeaponInfo list, totals the coin from each weapon's GetPrice and records
        // each id for the statistics; the package list is hidden here and SellWeaponSuccess shows
        // it again.
        weapons = new List<WeaponInfo>();
        int _coin = 0;
        foreach (string _key in curSellWeapons) {
            var _weapon = GameRunningData.m_pIns.package.weapons[int.Parse(_key)];
            var info = new WeaponInfo();
            info.id = int.Parse(_key);   // 唯一序列号

            info.weaponid = _weapon.GetWeaponIdentifier();
            info.kind = _weapon.kind;
            info.level = _weapon.Level;
            info.rarity = _weapon.rarity;
            weapons.Add(info);
            _coin += _weapon.GetPrice();
            sellWeaponID.Add(_weapon.id);
        }
        // 隐藏列表
        ScrollListManager.instance.HidePackageList(ScrollListManager.instance.packageList);

        SellWeaponSuccess(_coin);
    }
    public void SellWeaponSuccess(int coin) {
        // Copies the keys to an array first, because the same keys drive removal from the scroll
        // list and from package.weapons, and ClearSellWeapons later empties the list.
        var _tempWeapons = curSellWeapons.ToArray();
        ScrollListManager.instance.packageList.RemoveItem(_tempWeapons);
        foreach (string _key in _tempWeapons) GameRunningData.m_pIns.package.weapons.Remove(int.Parse(_key));
        ScrollListManager.instance.ShowPackageList(ScrollListManager.instance.packageList);
        // More than four remaining entries shows the scroll buttons; four or fewer hides them.
        if (ScrollListManager.instance.packageList.spirits.Count > 4)
        {
            UIMenuControl.singleton.normalWeaponSrollList.ShowWeaponScrollBtn();
        }
        else 
        {
            UIMenuControl.singleton.normalWeaponSrollList.HideWeaponScrollBtn();
        }
        // Gold is added and both user and package data are saved before the statistics call and
        // ClearSellWeapons. That call has to come last because it empties sellWeaponID and resets
        // the totals.
        GameRunningData.m_pIns.userInfo.gold += coin;
        UIMenuControl.singleton.RefreshUserInfoData();
        ProfileManager.GetSingleton().SaveUserInfo();
        ProfileManager.GetSingleton().SavePackageInfo();
        StatisticsDialyAwardData.DailyInfo_SellWeapon(sellWeaponID);
        ClearSellWeapons();
	}
    public void SellWeaponFailed(params string[] strs)
    {
        // Shows a connection error dialog whose callback re-shows the package list that was hidden
        // during the sale.
        DialogManager.instance.Init(GlobalText.Dialog_Network_ConnectError, GlobalText.Connect_Error, ShowPackageList);
    }

    public void ShowPackageList()
    {
        ScrollListManager.instance.ShowPackageList(ScrollListManager.instance.packageList);
    }
   

    /*********************************
        Tips: 进入出售武器的交互逻辑
    *********************************/
    public void Invoke_SellWeapons()                     // 出售武器的点击回调
    {
        SoundController.m_pIns.PlaySoundByName("Select");
        // Nothing selected returns silently. If any selected weapon is flagged below, a warning
        // dialog must be confirmed first, and then SellPreciousWeapon shows the count confirmation
        // that leads to BeSureToSellWeapons.
        bool notSelectAnyone = false;
        bool alreadySelectHighStar = false;
        if (curSellWeapons.Count < 1)
        {
            notSelectAnyone = true;
        }
        else 
        {
            foreach (var _key in curSellWeapons)
            {
                // Reads the fourth character of the weapon's id as a single digit; a value of 3 or
                // more flags the selection and stops the scan.
                var _rarityCounts = GameRunningData.m_pIns.package.weapons[int.Parse(_key)].id.Substring(3,1);
                if(int.Parse(_rarityCounts) >= 3)
                {
                    alreadySelectHighStar = true;
                    break;
                }
            }
        }
        if (notSelectAnyone) 
        {
            return;
        }
        else if ( alreadySelectHighStar )
        {
            DialogManager.instance.Init(GlobalText.Dialog_Sell_HighStar,GlobalText.Sell_Warning,SellPreciousWeapon,null);
        }
        else 
        {
            SellPreciousWeapon();
        }
    }
    void SellPreciousWeapon()
    {
        // Every "x" in the content text is replaced by the number of selected weapons.
        string _content = GlobalText.Sell_Content_Weapon.Replace("x", curSellWeapons.Count + "");
        DialogManager.instance.Init(GlobalText.Dialog_Sell, _content, BeSureToSellWeapons,null);
    }
    /*********************************
        Tips: 进入出售材料的交互逻辑
    *********************************/
    public void CloseMaterialFrame()
    {
        // Undoes OpenMaterialFrame: the materials list can scroll again, its scroll buttons return
        // and the count field is reset.
        ScrollListManager.instance.materialsList.RestoreScrollistMoving();
        ScrollListManager.instance.materialsList.ShowWeaponScrollBtn();
        obj_MaterialParent.SetActive(false);
        textFieldCount.Text = "0";
        materialText.Text = string.Empty;
    }
    public void OpenMaterialFrame()
    {
        // Freezes the materials list and hides its scroll buttons while the frame is up. It reads
        // curSelectedMaterial, so SellMaterialLogic must set it first.
        ScrollListManager.instance.materialsList.SettingScrolListStop();
        ScrollListManager.instance.materialsList.HideWeaponScrollBtn();
        obj_MaterialParent.SetActive(true);
        textFieldCount.Text = "0";
        materialPrices.Text = "0";
        materialText.Text = curSelectedMaterial.name + " :  x" + curSelectedMaterial.Num;
    }
    // Scheme1:增加一个材料数量
    void Invoke_AddSellMaterials(){
        SoundController.m_pIns.PlaySoundByName("Select");
        // Increments and then clamps to the owned amount, e.g. with 5 owned a field of 5 becomes 6
        // and is cut back to 5.
        if (!IsInputValid()) return;
        textFieldCount.Text = int.Parse(textFieldCount.Text)+1+"";
        if(int.Parse(textFieldCount.Text)>=curSelectedMaterial.Num){
            textFieldCount.Text = curSelectedMaterial.Num+"";
        }
        RefreshPriceData();
    }
    // Scheme2:减少一个材料数量
    void Invoke_MinusSellMaterials(){
        SoundController.m_pIns.PlaySoundByName("Select");
        if (!IsInputValid()) return;
        // Clamps to the owned amount before decrementing, so an oversized 9 with 5 owned becomes
        // 4; results below 1 settle at 0.
        if (int.Parse(textFieldCount.Text) >= curSelectedMaterial.Num){
            textFieldCount.Text = curSelectedMaterial.Num+"";
        }
        textFieldCount.Text = (int.Parse(textFieldCount.Text)-1)+"";
        if (int.Parse(textFieldCount.Text) <= 0) {
            textFieldCount.Text = "0";
        }
        RefreshPriceData();
    }
    // Scheme3:确认出售所需的材料数量
    void Invoke_SureToSellMaterials(){
        SoundController.m_pIns.PlaySoundByName("Select");

        if (!IsInputValid()) return;
        // IsInputValid must pass before IsPriceValid, since IsPriceValid parses with int.Parse and
        // would throw on non-numeric text.
        if (!IsPriceValid()) return;

        // The count is captured now, so the success callback credits the amount that was sent even
        // if the field changes while the request is pending.
        int sellMaterialCounts = int.Parse(textFieldCount.Text);
        C2SManager.m_pIns.MaterialSell(curSelectedMaterial.id, int.Parse(textFieldCount.Text),
            delegate(string[] strs)
            {
                // Gold and stock change only after the server reports success; e.g. 3 units at
                // price 20 add 60 gold and reduce Num by 3.
                GameRunningData.m_pIns.userInfo.gold += sellMaterialCounts * curSelectedMaterial.GetPrice();
                GameRunningData.m_pIns.package.materials[curSelectedIndex].Num -= sellMaterialCounts;
                ScrollListManager.instance.UpdateTheMaterialData(curSelectedIndex);
                ScrollListManager.instance.ShowPackageList(ScrollListManager.instance.materialsList);
                AfterCommitRefreshData();
                UIMenuControl.singleton.RefreshUserInfoData();
                // The frame closes if the material entry is gone or its count has reached zero, so
                // it never shows empty stock.
                if (!GameRunningData.m_pIns.package.materials.ContainsKey(curSelectedIndex) ||
                    GameRunningData.m_pIns.package.materials[curSelectedIndex].Num <= 0)
                {
                    CloseMaterialFrame();
                }
            },
            delegate(string[] strs)
            {
                // On failure only the loading indicator is hidden; gold, stock and the field are
                // left as they were.
                ServerLoading.instance.Hidden();
            }
        );
    }
    bool IsInputValid()
    {
        // Accepts digits only. Signs, spaces and decimals are rejected and reset the field to "1".
        // A digits-only value past int range is rejected the same way.
        Regex reg = new Regex("[^0-9]");
        int parsedCount;
        if (string.IsNullOrEmpty(textFieldCount.Text) || reg.IsMatch(textFieldCount.Text) ||
            !int.TryParse(textFieldCount.Text, out parsedCount)) 
        {
            DialogManager.instance.Init( GlobalText.Reward_TipHead,GlobalText.Sell_RegularPression, null);
            // Resetting to "1" also keeps the text parseable for RefreshPriceData, which uses
            // int.Parse.
            textFieldCount.Text = "1";
            RefreshPriceData();
            return false;
        }
        return true;
    }
    /// <summary>
    /// Over the owned amount resets the field to that amount, and zero or below resets it to 0,
    /// each with a notice and a price refresh.
    /// </summary>
    bool IsPriceValid()
    {
        if (int.Parse(textFieldCount.Text) > curSelectedMaterial.Num) {
            DialogManager.instance.Init( GlobalText.Reward_TipHead,GlobalText.Sell_MaxMaterialsCounts, null);
            textFieldCount.Text = curSelectedMaterial.Num + "";
            RefreshPriceData();
            return false;
        }
        if (int.Parse(textFieldCount.Text) <=0) {
            DialogManager.instance.Init(GlobalText.Reward_TipHead,GlobalText.Sell_MinMaterialsCounts, null);
            textFieldCount.Text = "0";
            RefreshPriceData();
            return false;
        }
        return true;
    }
    // 刷新数值逻辑
    void RefreshPriceData()
    {
        // Total price is count × unit price, e.g. 4 × 15 shows 60; callers must leave the field
        // numeric first.
        materialPrices.Text = (int.Parse(textFieldCount.Text) * curSelectedMaterial.GetPrice())+"";
    }
    // 确认出售后会刷新数据
    void AfterCommitRefreshData()
    {
        // Resets the field to 0 and re-reads curSelectedMaterial.Num for the label after a sale.
        textFieldCount.Text = "0";
        materialText.Text = curSelectedMaterial.name + " :  x" + curSelectedMaterial.Num;
        RefreshPriceData();
    }
    // 输入框输入数值，需要判断无效输入
    void Invoke_TextField(){
        // Typed values pass the same two checks as the confirm button; each check rewrites the
        // field on failure before returning false.
        if (!IsInputValid()) return;
        if (!IsPriceValid()) return;
        RefreshPriceData();
    }
    void Invoke_CancelSellMaterial(){
        SoundController.m_pIns.PlaySoundByName("Back");
        CloseMaterialFrame();
    }
    /*********************************
        Tips: 进入出售材料逻辑
    *********************************/
    public void SellMaterialLogic(string _index)
    {
		// Index and material are set before OpenMaterialFrame, which reads them for its label.
		curSelectedIndex = _index;
        curSelectedMaterial = GameRunningData.m_pIns.package.materials[_index];
        OpenMaterialFrame();
    }
}
