/*
 * Shows a popup offering one pack to buy when the player lacks currency. SearchPopup picks a gem
 * pack from the iap table by the amount needed, and SearchGoldPopup offers a fixed gold pack. Each
 * one stores curIndex, which Invoke_Confirm passes to ShopUIManager.Invoke_Purchase.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 用于购买不足提示时出现的购买弹窗
/// </summary>
public class SpentPopupFram : MonoBehaviour
{
    public static SpentPopupFram instance = null;
    /// <summary>
    /// Filled in Start, so SearchPopup must not be called before Start has run.
    /// </summary>
    private Dictionary<int, SpentInfo> iap;

    public GameObject curSpentPopupFram;
    public SpriteText Text_cost;
    public SpriteText Text_GemNums;
    public SpriteText Text_CoinNums;
    public SpriteText Text_dec;

    int cost;
    int nums;
    int curIndex;

    public GameObject gem;
    public GameObject gold;
  
	void Start () 
    {
        curSpentPopupFram.SetActive(false);
        iap = new Dictionary<int, SpentInfo>();
        // Each entry covers needed amounts from num1 up to but not including num2, and offers num2
        // gems at its price.
        iap.Add(0, new SpentInfo(0, 0, 20,1.99f));
        iap.Add(1, new SpentInfo(1, 20, 120,9.99f));
        iap.Add(2, new SpentInfo(2, 120, 400, 19.99f));
	}

    void Awake()
    {
        instance = this;
    }
    /// <summary>
    /// 查询符合条件的购买物品
    /// </summary>
    public void SearchPopup(int _cost)
    {
        gem.SetActive(true);
        gold.SetActive(false);
        Text_GemNums.gameObject.SetActive(true);
        Text_CoinNums.gameObject.SetActive(false);
        Text_dec.Text = GlobalText_StandAlone.Text_PopupType1;
        curSpentPopupFram.SetActive(true);
        // The loop visits every entry, and a matching entry sets the labels and curIndex. For 400
        // or more, each entry falls to the else branch and selects entry 2. For example, _cost 50
        // lies in [20,120), showing 120 gems for $9.99 with curIndex 1. A negative _cost matches
        // nothing and keeps the previous labels and curIndex.
        foreach (var item in iap)
        {
            if (_cost < item.Value.num2 && _cost >= item.Value.num1)
            {
                Text_cost.Text = "$" + item.Value.price;
                Text_GemNums.Text = item.Value.num2.ToString();
                curIndex = item.Key;
            }
            else if (_cost >= 400)
            {
                Text_cost.Text = "$" + iap[2].price;
                Text_GemNums.Text = iap[2].num2.ToString();
                curIndex = iap[2].index;
            }
        }
    }

    /// <summary>
    /// 金币
    /// </summary>
    public void SearchGoldPopup()
    {
        Text_GemNums.gameObject.SetActive(false);
        Text_CoinNums.gameObject.SetActive(true);
        Text_dec.Text = GlobalText_StandAlone.Text_PopupType2;
        curSpentPopupFram.SetActive(true);
        gem.SetActive(false);
        gold.SetActive(true);
        Text_cost.Text ="$"+ 4.99;
        Text_CoinNums.Text = "" + 80000;
        // Index 3 selects the gold-pack case of Invoke_Purchase.
        curIndex = 3;
    }

    /// <summary>
    /// 确定
    /// </summary>
    public void Invoke_Confirm()
    {
        ShopUIManager.instance.Invoke_Purchase("" + curIndex);
        Debug.LogError("curindex:" + curIndex);
    }

    public void Invoke_ClosePOP()
    {
        SoundController.m_pIns.PlaySoundByName("Back");
        curSpentPopupFram.SetActive(false);
    }

}

/// <summary>
/// 花费信息
/// </summary>
class SpentInfo
{
    /// <summary>
    /// Key of the entry; SearchPopup uses it as curIndex for the 400-and-above case.
    /// </summary>
    public int index;
    public int num1;
    public int num2;
    public float price;

    public SpentInfo(int _index,int _num1,int _num2,float _price)
    {
        index = _index;
        num1 = _num1;
        num2 = _num2;
        price = _price;
    }
}
