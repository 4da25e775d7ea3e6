/*
 * Lays out the shop's gift and gem pages from ShopController data, and forwards the purchase and
 * tip buttons to ShopController. EnterBagGift caches whether the new-player gift was already
 * bought. The new-player buy and tip buttons read that cached flag, so EnterBagGift must run
 * before them.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 商城礼包逻辑
/// </summary>
public class ShopCity_Gift : MonoBehaviour {
    
    public GameObject obj_NewPlayerGift;
    public GameObject obj_GenericGift;
    public GameObject obj_ScreenItem;

    public List<SpriteText> bagGiftPrices; 
    public SpriteText screenItemCounts;
    public SpriteText button_NewPlayerText;
    
    public List<SpriteText> gemCountsText;
    public List<SpriteText> gemPricesText;

    private bool isBuyNewGift;
    private int[] gemNums;
    private float[] gemPrices;


    //主角礼包进入调用
    public void EnterBagGift()
    {
        // Any nonzero isBugNewGift counts as bought. When bought, the generic gift appears beside
        // the new-player gift and the button text is set; when not, the generic gift is hidden and
        // the new-player gift sits at the origin.
        isBuyNewGift = GameRunningData.m_pIns.userInfo.isBugNewGift == 0 ? false : true;
        if (isBuyNewGift)
        {
            obj_GenericGift.SetActive(true);
            obj_NewPlayerGift.transform.localPosition = new Vector3(-108,0,0);
            obj_GenericGift.transform.localPosition = new Vector3(147,0,0);
            obj_ScreenItem.transform.localPosition = new Vector3(85,0,0);
            button_NewPlayerText.Text = GlobalText.Gift_BuyIt;
        }
        else
        {
            obj_GenericGift.SetActive(false);
            obj_NewPlayerGift.transform.localPosition = new Vector3(0,0,0);
            obj_ScreenItem.transform.localPosition = new Vector3(-20, 0, 0);
        }
        
        // bagGiftPrices needs at least three entries: the new-player, generic and screen-item
        // prices.
        bagGiftPrices[0].Text = "" + GameConstant.NewPlayerGift_RMB;
        bagGiftPrices[1].Text = "" + GameConstant.GenericGift_RMB;
        bagGiftPrices[2].Text = "" + GameConstant.Gift_ItemPrices;
        screenItemCounts.Text = "x" + GameConstant.Gift_ItemCounts;
    }

    /// <summary>
    /// 调用ShopController函数进行购买的函数 - 新手礼包
    /// </summary>
    void Invoke_BuyNewPlayerGift()
    {
        // Does nothing once the cached flag says the gift was bought.
        if (isBuyNewGift)
        {
            return;
        }
        ShopController.instance.Invoke_PurchaseGift("0");
    }

    /// <summary>
    /// 调用ShopController函数进行购买的函数 - 普通礼包
    /// </summary>
    void Invoke_BuyGenericGift()
    {
        ShopController.instance.Invoke_PurchaseGift("1");
    }

     /// <summary>
    /// 调用ShopController函数进行购买的函数 - 炫屏道具
    /// </summary>
    void Invoke_BuyGemsGift()
    {
        ShopController.instance.INvoke_SimpleClearScreenItem();
    }

    /// <summary>
    /// 调用Tip的函数 - 新手礼包
    /// </summary>
    void Invoke_Shop_NewGift()
    {
        if (isBuyNewGift)
        {
            return;
        }
        ShopController.instance.ShowShopPanel();
        ShopController.instance.AlawaysTipAd(GlobalText.Tips_NewGift_Line1, GlobalText.Tips_NewGift_Line2, GlobalText.Tips_NewGift_Line3, 1);
    }

    /// <summary>
    /// 调用Tip的函数 - 普通礼包
    /// </summary>
    void Invoke_Shop_NormalGift()
    {
        ShopController.instance.ShowShopPanel(); 
        ShopController.instance.AlawaysTipAd(GlobalText.Tips_NormalGift_Line1, GlobalText.Tips_NormalGift_Line2, GlobalText.Tips_NormalGift_Line3, 2);
    }

    /// <summary>
    /// 魔力商品
    /// </summary>
    public void EnterGemsShop()
    {
        gemNums = ShopController.instance.GetGemsCounts();
        gemPrices = ShopController.instance.GetGemsPrice();
        // Fills the labels in reverse array order: with 6 entries, label 0 shows element 5 and
        // label 5 shows element 0. The price array is also indexed from gemNums' length, and each
        // label list needs no more entries than that length.
        int lenght = gemNums.Length;
        for (int i = 0; i < gemCountsText.Count; i++)
        {
            gemCountsText[i].Text = gemNums[lenght - i - 1] + ""; 
            gemPricesText[i].Text = gemPrices[lenght - i - 1] + "";
        }
    }
    
     void Invoke_BuyGems(string _index)
    {
        // The index string from the button is passed to ShopController unchanged.
        ShopController.instance.Invoke_Purchase(_index);
    }
    
    void GoToShop()
    {
        SoundController.m_pIns.PlaySoundByName("Select");
        ShopController.instance.ShowShopPanel();
    }
}
