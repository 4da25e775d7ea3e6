using UnityEngine;

/// <summary>
/// 售卖采集箱管理类
/// </summary>
public class SellManager : ListManager {
    /// <summary>
    /// Holds which screen is shown: 0 for the collection box, 1 for the sell screen.
    /// </summary>
    int currentState;   //0 采集箱 1 售卖界面

    public override void Init()
    {
    }

    public override void Invoke_Item(string _str)
    {
    }
}
