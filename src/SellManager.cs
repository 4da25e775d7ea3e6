using UnityEngine;

/// <summary>
/// 售卖采集箱管理类
/// </summary>
public class SellManager : ListManager {
    /// <summary>
    /// Holds which screen is shown: 0 for the collection box, 1 for the sell screen.
    /// </summary>
    int currentState;   //0 采集箱 1 售卖界面

    /// <summary>
    /// Lists every weapon of the package in the sell frames.
    /// </summary>
    public override void Init()
    {
        package = GameRunningData.m_pIns.package;
        ItemNumber = package.weapons.Count;
        originNumber = 0;
        weaponFrame = FrameType.SellWeapon;
        curDataInfo = DataSort.Package;
        enterWay = WayToPackage.Click_Sell;
    }

    /// <summary>
    /// A tap puts the weapon into the sale or takes it out again, on either screen; equipped and
    /// locked weapons are refused by UIMenu_Sell.
    /// </summary>
    public override void Invoke_Item(string _str)
    {
        currentSelected = int.Parse(_str);
        UIMenu_Sell.singleton.SetSellLogic(_str);
    }
}
