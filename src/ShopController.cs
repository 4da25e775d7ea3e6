/*
 * Runs the real-money shop panel: six gem-pack slots, a new-player gift that gives way to a
 * generic gift once bought, and a clear-screen item bundle. Each purchase goes through
 * PGIAPManager.BuyItemTrigger with success and failure lambdas. The success handlers add rewards
 * to GameRunningData's user info, save the profile, refresh the menu and log an analytics event.
 * currentPurchaseIndex and isBuySuccess are shared between the gem-purchase steps and
 * CloseShopPanel, which runs the caller's success or failure callback before hiding the panel.
 * ShowShopPanel's type picks the visible sections, and AlawaysTipAd reshapes the same panel into a
 * persistent prompt.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopController : MonoBehaviour
{
    public GameObject ShopPanel;
    public Animation showAnim;
    public GameObject[] Items;
    public GameObject[] GemNums;
    public GameObject[] Moneys;
    public GameObject[] Dis;
    public GameObject[] Discounts;

    public GameObject[] givePics;
    public SpriteText[] giveGems;
    public static ShopController instance;
        /// <summary>
        /// 1-based gem slot of the purchase in progress; while it is -1, PurchaseGemSuccess ignores
        /// results.
        /// </summary>
        public int currentPurchaseIndex = -1;
    /// <summary>
    /// Per-slot tables indexed by slot minus one; Start and the Set methods push them into the
    /// matching labels.
    /// </summary>
    public int[] gemNums = new int[6] { 2, 10, 20, 130, 300, 570 };
    public float[] moneys = new float[6] {
       100f,500f,1000f,6f,12f,20f
    };
    /// <summary>
    /// Seven entries; a zero hides the matching Dis badge and any other value shows it.
    /// </summary>
    public float[] discounts = new float[7] { 1f,0.83f,0f,8f,0.76f,0.73f,0.71f};
    public int[] shopId = new int[6] { 1634, 4, 67, 17, 45, 632 };

    /// <summary>
    /// Bonus gems per slot, shown in giveGems and added to the count reported to analytics.
    /// </summary>
    public int[] giveCounts = new int[6];
    public bool freeGem;
    BuySuccessCallBack buysuccessCallBack;
    BuyFailedCallBack buyFailedCallBack;
    /// <summary>
    /// Set only by the gem flow: cleared when Purchase starts and raised in PurchaseSuccess;
    /// CloseShopPanel reads it to choose which callback to run.
    /// </summary>
    private bool isBuySuccess;

    //5.0 new shop UI
    public GameObject obj_NewPlayerParent;  //新手礼包界面
    public GameObject obj_GenericGiftPar;   //一般礼包界面   -- default
    //New Player Gift
    public SpriteText newGift_Gems;
    public SpriteText newGift_Coins;
    public SpriteText newGift_AwardD;

    //Generic Gift
    public SpriteText gift_Gems;
    public SpriteText gift_AwardD;
    public SpriteText gift_Cards;
    public SpriteText gift_ScreenItems;

    public SpriteText SomeGift_RMB; //两个界面都要显示出来
    public UIButton buyBtn;

    public GameObject NBombItem;
    public SpriteText itemCounts;
    public SpriteText itemPrice;

    public GameObject obj_PersistTipsParent;
    public GameObject obj_GemItemsParent;
    public GameObject obj_BGParent;

    public SpriteText title_Line_1;
    public SpriteText title_Line_2;
    public SpriteText title_Line_3;

    void Start()
    {
        instance = this;
        // The shop object survives scene loads, so instance stays valid across scenes.
        DontDestroyOnLoad(this);
        // Passing the component's own arrays back in writes the Inspector values into the labels.
        SetGemNums(gemNums);
        SetMoneys(moneys);
        SetDiscount(discounts);
        SetGiveGems(giveCounts);
        ShopPanel.SetActive(false);
        buysuccessCallBack = null;
        buyFailedCallBack = null;
        isBuySuccess = false;

        DisplaySimpleItems();
    }

    public void ShowShopPanel(int _type)
    {
        // Type 2 opens the panel without its entrance animation; every other type plays it.
        if (_type == 2)
        {
            //出现动画是关闭的
            showAnim.playAutomatically = false;
            showAnim.enabled = false;
        }
        else {
            showAnim.playAutomatically = true;
            showAnim.enabled = true;
        }
        ShopPanel.SetActive(true);
        // Opening without callbacks clears any left over from an earlier callback-based opening,
        // so closing fires none.
        buysuccessCallBack = null;
        buyFailedCallBack = null;
        CheckType(_type);
        SetDiscount(discounts);
        // Undoes the layout that AlawaysTipAd type 3 applies, resetting the item position and
        // restoring the tips and background.
        NBombItem.transform.localPosition = new Vector3(0f, 0f, 0f);
        obj_PersistTipsParent.SetActive(false);
        obj_BGParent.SetActive(true);


    }

    public void ShowShopPanel()
    {
        ShowShopPanel(1);
    }

    /// <summary>
    /// Unlike the one-argument-type overload, this keeps the given callbacks for CloseShopPanel and
    /// does not re-apply discounts.
    /// </summary>
    public void ShowShopPanel(int _type, BuySuccessCallBack _success, BuyFailedCallBack _failed)
    {
        buysuccessCallBack = _success;
        buyFailedCallBack = _failed;
        if (_type == 2)
        {
            //出现动画是关闭的
            showAnim.playAutomatically = false;
            showAnim.enabled = false;
        }
        else {
            showAnim.playAutomatically = true;
            showAnim.enabled = true;
        }
        ShopPanel.SetActive(true);
        CheckType(_type);
        NBombItem.transform.localPosition = new Vector3(0f, 0f, 0f);
        obj_PersistTipsParent.SetActive(false);
        obj_BGParent.SetActive(true);

    }

    /// <summary>
    /// 0-全部显示，1-只显示钻石列表，2-显示简单商品
    /// </summary>
    void CheckType(int _type)
    {
        // Type 1 shows slots 4 to 6 and hides the item bundle, type 2 does the reverse, and any
        // other type leaves both as they were.
        obj_GemItemsParent.SetActive(true);
        if (_type == 1)
        {
            for (int i = 3; i < 6; i++)
            {
                Items[i].SetActive(true);
            }
            NBombItem.SetActive(false);
        }
        else if (_type == 2)
        {
            //只显示简单道具购买
            NBombItem.SetActive(true);

            for (int i = 3; i < 6; i++)
            {
                Items[i].SetActive(false);
            }
        }
        // A flag of 0 means the new-player gift has not been bought, so that gift is shown; any
        // other value shows the generic gift.
        bool _firstInitGift = (GameRunningData.m_pIns.userInfo.isBugNewGift == 0);
        obj_NewPlayerParent.SetActive(false);
        obj_GenericGiftPar.SetActive(false);
        if (_firstInitGift)
        {
            DisplayNewPlayerGift();
        }
        else
        {
            DisplayGenericGift();
        }
        
    }

    void Invoke_CloseShopPanel()
    {
        CloseShopPanel();
        SoundController.m_pIns.PlaySoundByName("Back");
    }

    void HideGivePic()
    {
        for (int i = 0; i < givePics.Length; i++)
        {
            givePics[i].SetActive(false);
        }
    }

    public void CloseShopPanel()
    {
        // Runs the success callback only if a gem purchase completed since Purchase last cleared
        // the flag; otherwise it runs the failure callback. Either may be null.
        if (isBuySuccess)
        {
            if (buysuccessCallBack != null)
            {
                buysuccessCallBack();
            }
        }
        else
        {
            if (buyFailedCallBack != null)
            {
                buyFailedCallBack();
            }
        }
        CloseRealShop();
    }

    void CloseRealShop()
    {
        ShopPanel.SetActive(false);
        CancelInvoke("DisplayShopActivity");
    }

    /// <summary>
    /// Copies as many ids as are passed, so the array passed in must not be longer than shopId.
    /// </summary>
    public void SetShopId(int[] _ids)
    {
        for (int i = 0; i < _ids.Length; i++)
        {
            shopId[i] = _ids[i];
        }
    }

    public void SetGiveGems(int[] _gives)
    {
        for (int i = 0; i < _gives.Length; i++)
        {
            giveGems[i].Text = "" + _gives[i];
            giveCounts[i] = _gives[i];
        }
    }

    public void SetGemNums(int[] _nums)
    {
        // These loop over the label arrays, so the passed array needs at least as many entries as
        // there are labels.
        for (int i = 0; i < GemNums.Length; i++)
        {
            SpriteText _spriteText = GemNums[i].GetComponent<SpriteText>();
            _spriteText.Text = "" + _nums[i];
            gemNums[i] = _nums[i];
        }
    }

    public void SetMoneys(float[] _moneys)
    {
        for (int i = 0; i < Moneys.Length; i++)
        {
            SpriteText _spriteText = Moneys[i].GetComponent<SpriteText>();
            _spriteText.Text = @"\" + _moneys[i];
            moneys[i] = _moneys[i];
        }
    }

    public void SetDiscount(float[] _discount)
    {
        for (int i = 0; i < _discount.Length; i++)
        {
            if (_discount[i] == 0)
            {
                Dis[i].SetActive(false);
            }
            else
            {
                Dis[i].SetActive(true);
            }
            discounts[i] = _discount[i];
        }
    }

    public void Invoke_Purchase(string _index)
    {
        SoundController.m_pIns.PlaySoundByName("SelectCard");
        currentPurchaseIndex = int.Parse(_index);
        Purchase();
    }

    public void Purchase()
    {
        isBuySuccess = false;
        // The success lambda converts the bought item's position in itemList to text as position
        // minus one; PurchaseGemSuccess compares that with the slot.
        PGIAPManager.m_pIns.BuyItemTrigger(currentPurchaseIndex, (item) => PurchaseGemSuccess("" + (PGIAPManager.m_pIns.payInfo.itemList.IndexOf(item) - 1)), (item) => PurchaseGemFailed());
    }

    //执行购买成功后的逻辑
    public void PurchaseSuccess()
    {
        isBuySuccess = true;
        SoundController.m_pIns.PlaySoundByNameSolo("GainGems");
        // Only the base count for the slot is added, e.g. slot 2 adds gemNums[1].
        GameRunningData.m_pIns.userInfo.gem += gemNums[currentPurchaseIndex - 1];

        DialogManager.instance.Init(GlobalText.Dialog_Shop_SuccessBuy, GlobalText.Shop_Dialog_BuySuccess, CloseShopPanel);
        Dictionary<string, string> dictionary = new Dictionary<string, string>();
        dictionary.Add("PlayerID", "" + GameRunningData.m_pIns.userInfo.userId);
        dictionary.Add("IAP", "Gem : " + (gemNums[currentPurchaseIndex - 1] + giveCounts[currentPurchaseIndex - 1]));
        Analytics.onEvent("FinishIAP", dictionary);
		// isGemBought goes from 0 to 1 here, so UniquePayingUser is logged on the first gem
		// purchase only.
		if (GameRunningData.m_pIns.userInfo.isGemBought == 0) {

			Analytics.onEvent ("UniquePayingUser", dictionary);

			GameRunningData.m_pIns.userInfo.isGemBought++;
		}

        ProfileManager.GetSingleton().SaveUserInfo();
        UIMenuControl.singleton.RefreshUserInfoData();
    }

    //游戏中调用支付点击购买成功-砖石礼包
    public void PurchaseGemSuccess(params string[] str)
    {
        int _amount = int.Parse(str[0]);
        if (currentPurchaseIndex != -1)
        {
            // Accepts only the item that matches the current slot, e.g. slot 3 needs the item at
            // list position 3, which arrives as "2". Any other item shows the failure dialog
            // instead.
            if (_amount == currentPurchaseIndex - 1)
            {
                PurchaseSuccess();
            }
            else
            {
                DialogManager.instance.Init(GlobalText.Dialog_Shop_FailBuy, GlobalText.Shop_Dialog_BuyFailed, CloseShopPanel);
            }
        }
    }

    //游戏中支付购买失败
    public void PurchaseGemFailed(params string[] strs)
    {
        ServerLoading.instance.Hidden();
        DialogManager.instance.Init(GlobalText.Dialog_Shop_FailBuy, GlobalText.Shop_Dialog_BuyFailed, CloseShopPanel);
    }

    //-------------[NEW 新手礼包和一般礼包统计]------------
    /// <summary>
    /// 新手礼包显示
    /// </summary>
    void DisplayNewPlayerGift()
    {
        obj_NewPlayerParent.SetActive(true);
        obj_GenericGiftPar.SetActive(false);
        newGift_Gems.Text = GameConstant.NewPlayerGift_Gems + "";
        newGift_Coins.Text = GameConstant.NewPlayerGift_Coins + "";
        newGift_AwardD.Text = GameConstant.NewPlayerGift_AwardDTimes + "";

        SomeGift_RMB.Text = GameConstant.NewPlayerGift_RMB + "";
        // The shared buy button is routed by name to Invoke_PurchaseGift with the gift's index.
        buyBtn.methodWithParam = "Invoke_PurchaseGift(0)";

    }

    void DisplayGenericGift()
    {
        obj_NewPlayerParent.SetActive(false);
        obj_GenericGiftPar.SetActive(true);
        gift_Gems.Text = GameConstant.GenericGift_Gems + "";
        gift_Cards.Text = GameConstant.GenericGift_Cards + "";
        gift_ScreenItems.Text = GameConstant.GenericGift_ClearItem + "";
        gift_AwardD.Text = GameConstant.GenericGift_AwardD + "";

        SomeGift_RMB.Text = @"\" + GameConstant.GenericGift_RMB;
        buyBtn.methodWithParam = "Invoke_PurchaseGift(1)";
    }

    //统一调用购买
    public void Invoke_PurchaseGift(string _index)
    {
        SoundController.m_pIns.PlaySoundByName("Select");
        // Gift index 0 buys product 2 (new-player gift) and index 1 buys product 3 (generic gift);
        // the success branch is chosen by comparing the index text.
        PGIAPManager.m_pIns.BuyItemTrigger(int.Parse(_index) + 2, (item) => { if (_index == "0") Successs_NewPlayerGift(); else Success_GenericGift(); }, (item) => Purchase_Failed());
    }

    //新手礼包购买成功
    void Successs_NewPlayerGift(params string[] str)
    {
        // The dialog's callback switches the panel to the generic gift before closing, because the
        // new-player gift is no longer offered.
        DialogManager.instance.Init(GlobalText.Reward_TipHead, GlobalText.NewPlayerGift, () =>
        {
            SoundController.m_pIns.PlaySoundByName("GainGems");
            //进入一般礼包界面
            DisplayGenericGift();
            CloseShopPanel();
        });
        GameRunningData.m_pIns.userInfo.gem += GameConstant.NewPlayerGift_Gems;
        GameRunningData.m_pIns.userInfo.gold += GameConstant.NewPlayerGift_Coins;
        GameRunningData.m_pIns.userInfo.DoubleReward += GameConstant.NewPlayerGift_AwardDTimes;
        // Setting this to 1 makes CheckType show the generic gift from now on.
        GameRunningData.m_pIns.userInfo.isBugNewGift = 1;

        ProfileManager.GetSingleton().SaveUserInfo();

        // Any exception from the menu refresh is discarded, so the gift-shop refresh and analytics
        // event still run.
        try
        {
            UIMenuControl.singleton.RefreshUserInfoData();
        }
        catch
        {
        }
        WeaponShopManager.instance.RefreshGiftShop();
        Dictionary<string, string> dictionary = new Dictionary<string, string>();
        dictionary.Add("PlayerID", "" + GameRunningData.m_pIns.userInfo.userId);
        Analytics.onEvent("BuyNewbieGiftSuccess", dictionary);
    }

    //一般礼包购买成功
    void Success_GenericGift(params string[] str)
    {
        DialogManager.instance.Init(GlobalText.Reward_TipHead, GlobalText.GenericGift, () =>
        {
            SoundController.m_pIns.PlaySoundByName("GainGems");
            CloseShopPanel();
        });
        // Creates one weapon per card in the gift and adds each at the package's MaxIndex; a
        // failure on one card is discarded and the loop goes on.
        for (int i = 0; i < GameConstant.GenericGift_Cards; i++)
        {
            Weapon _weapon = WeaponFactory.Instance().CreateWeapon(GameConstant.GenericGift_CardID);
            try
            {
				ScrollListManager.instance.AddWeapon(GameRunningData.m_pIns.package.MaxIndex,_weapon);
            }catch
            {
            }
        }
        GameRunningData.m_pIns.userInfo.gem += GameConstant.GenericGift_Gems;
        GameRunningData.m_pIns.userInfo.DoubleReward += GameConstant.GenericGift_AwardD;
        GameRunningData.m_pIns.userInfo.NBombNum += GameConstant.GenericGift_ClearItem;
        ProfileManager.GetSingleton().SaveUserInfo();
        try
        {
            UIMenuControl.singleton.RefreshUserInfoData();
        }
        catch
        {
        }

        Dictionary<string, string> dictionary = new Dictionary<string, string>();
        dictionary.Add("PlayerID", "" + GameRunningData.m_pIns.userInfo.userId);
        Analytics.onEvent("BuyNormalGiftSuccess", dictionary);
    }

    //-----------------[NBomb Items]-------
    void DisplaySimpleItems()
    {
        itemCounts.Text = GameConstant.Gift_ItemCounts + "";
        itemPrice.Text = @"\" + GameConstant.Gift_ItemPrices;
    }

    public void INvoke_SimpleClearScreenItem()
    {
        SoundController.m_pIns.PlaySoundByName("Select");
        // The clear-screen bundle is product 7 and adds Gift_ItemCounts items on success.
        PGIAPManager.m_pIns.BuyItemTrigger(7, (item) => Purchase_ItemsSuccess(), (item) => Purchase_Failed());
    }

    void Purchase_ItemsSuccess(params string[] str)
    {
        DialogManager.instance.Init(GlobalText.Reward_TipHead, GlobalText.BuyItemOver.Replace("x", GameConstant.Gift_ItemCounts + ""), () =>
        {
            SoundController.m_pIns.PlaySoundByName("GainGems");
        });
        GameRunningData.m_pIns.userInfo.NBombNum += GameConstant.Gift_ItemCounts;
        ProfileManager.GetSingleton().SaveUserInfo();
        Dictionary<string, string> dictionary = new Dictionary<string, string>();
        dictionary.Add("PlayerID", "" + GameRunningData.m_pIns.userInfo.userId);
        Analytics.onEvent("BuyNBombSuccess", dictionary);
    }

    public void Purchase_Failed(params string[] str)
    {
        DialogManager.instance.Init("", GlobalText.BoughtGame_Failed);
    }
    //获取砖石数量
    public int[] GetGemsCounts()
    {
        return gemNums;
    }
    //获取砖石代表的RMB价格
    public float[] GetGemsPrice()
    {
        return moneys;
    }

    //---------------[5.0 强制购买礼包提示]---------------
    public void AlawaysTipAd(string _line1, string _line2, string _line3, int _type)
    {
        // Hides the gem list and shows the three title lines. Types 1 and 2 also hide the item
        // bundle. Type 3 hides the generic gift and background and moves the bundle up to y = 140.
        // ShowShopPanel later undoes the position and visibility changes.
        obj_PersistTipsParent.SetActive(true);
        obj_GemItemsParent.SetActive(false);
        title_Line_1.Text = _line1;
        title_Line_2.Text = _line2;
        title_Line_3.Text = _line3;
        if (_type == 1 || _type == 2)
        {
            NBombItem.SetActive(false);
        }
        else if (_type == 3)
        {
            obj_GenericGiftPar.SetActive(false);
            NBombItem.SetActive(true);
            obj_BGParent.SetActive(false);
            NBombItem.transform.localPosition = new Vector3(0f, 140f, 0f);
        }
    }
}
