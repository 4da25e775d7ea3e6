/*
 * Sells coin packs for gems in six 1-based slots. Start writes each slot's coin, bonus and gem
 * price into its labels. Invoke_PurchaseCoin stores the chosen slot in currentIndex, then either
 * redirects to buying gems or opens a confirmation dialog. That dialog's callback runs
 * PurchaseSuccess, which reads the same currentIndex to move gems into gold, save the profile and
 * report the sale.
 */
using UnityEngine;
using System.Collections.Generic;

public class CoinShopController : MonoBehaviour {
    public static CoinShopController instance;
    private int currentIndex;

    public GameObject ShopPanel;

    /// <summary>
    /// Parallel per-slot tables: index i describes slot i+1, and every lookup subtracts one from
    /// the 1-based slot number.
    /// </summary>
    public int[] coin_num = new int[6];
    public int[] cost_gem = new int[6];
    public int[] dis_num = new int[6];

    public GameObject[] disCount;
    public SpriteText[] disCountText;

    public SpriteText[] coinText;
    public SpriteText[] gemText;

    void Start()
    {
        instance = this;
        for (int i = 0; i < 6; i++)
        {
            disCountText[i].Text = "" + dis_num[i];
            // A bonus of zero or less hides the slot's discount badge, though its label text is
            // still written.
            if (dis_num[i] <= 0)
            {
                disCount[i].SetActive(false);
            }
            coinText[i].Text = "" + coin_num[i];
            gemText[i].Text = "" + cost_gem[i];
        }

    }

    //Invoke_PurchaseCoin
    public void Invoke_PurchaseCoin(string _index)
    {
        // The button passes a 1-based slot as text, e.g. "3" reads the third entry (index 2) of
        // each table.
        currentIndex = int.Parse(_index);
        SoundController.m_pIns.PlaySoundByName("SelectCard");
        if (GameRunningData.m_pIns.userInfo.gem < cost_gem[currentIndex-1])
        {
            GameConstant.DirectToBuyGemTips();
        }
        else
        {
            // The message template has "x" replaced by the gem cost and "y" by the coin amount.
            DialogManager.instance.Init(GlobalText.Dialog_Shop_SureBuy, GlobalText.Shop_Dialog_Buy2.Replace("x", "" + cost_gem[currentIndex-1]).Replace("y", "" + coin_num[currentIndex-1]), () =>
            {
                PurchaseSuccess();
            });
        }

    }


    void PurchaseSuccess(params string[] strs)
    {
        // Gold gained is base coins plus bonus, e.g. 1000 coins with a bonus of 200 gives 1200,
        // while the gem cost stays unchanged.
        int _number = coin_num[currentIndex - 1] + dis_num[currentIndex-1];
        GameRunningData.m_pIns.userInfo.gold += _number;
        GameRunningData.m_pIns.userInfo.gem -= cost_gem[currentIndex - 1];
        Dictionary<string, string> dictionary = new Dictionary<string, string>();
        dictionary.Add("CoinNum", "" + _number);
        Analytics.onEvent("BuyCoin", dictionary);

       UIMenuControl.singleton.RefreshUserInfoData();
       SoundController.m_pIns.PlaySoundByNameSolo("GainGold");
       ProfileManager.GetSingleton().SaveUserInfo();
       DialogManager.instance.Init(GlobalText.Dialog_Shop_SuccessBuy, GlobalText.Shop_Dialog_BuySuccess);
    }

    void PurchaseFailed(params string[] strs)
    {
        ServerLoading.instance.Hidden();
        // Only a two-value reply overwrites the balances: gem from the first string, gold from the
        // second.
        if (strs.Length == 2)
        {
            //覆盖刷新数据
            GameRunningData.m_pIns.userInfo.gem = int.Parse(strs[0]);
            GameRunningData.m_pIns.userInfo.gold = int.Parse(strs[1]);
        }
        UIMenuControl.singleton.RefreshUserInfoData();
        DialogManager.instance.Init(GlobalText.Dialog_Shop_FailBuy, GlobalText.Shop_Dialog_BuyFailed, ClosePanel);
    }

    void ClosePanel()
    {
        SoundController.m_pIns.PlaySoundByName("Back");
        ShopPanel.SetActive(false);
    }
    public void ShowShopPanel()
    {
        ShopPanel.SetActive(true);
    }

}
