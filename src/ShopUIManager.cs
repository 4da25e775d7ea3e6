/*
 * Drives the in-app store. It fills the price and quantity labels, shows either the new-player
 * gift or the overflow gift, and handles purchases and restores through PGIAPManager.
 * Invoke_Purchase maps a button index to a store product and passes success and failure callbacks.
 * The success callbacks credit GameRunningData's userInfo, refresh GoldAndGemShow and
 * SomeTipsManager, and hide the ad objects. Spending gems on bombs happens locally without the
 * store. While enabled, the component listens to PGIAPManager's static billing and restore events
 * to show the processing mask and the result panels.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopUIManager : MonoBehaviour
{
    /// <summary>
    /// 宝石和金币对象
    /// </summary>
    public SpriteText[] Text_ItemNums;

    /// <summary>
    /// 购买价格对象
    /// </summary>
    public SpriteText[] Text_Prices;

    /// <summary>
    /// 宝石和金币数量
    /// </summary>
    public int[] Num_ItemNums;

    /// <summary>
    /// 购买价格数值
    /// </summary>
    public float[] Num_Prices;

    /// <summary>
    /// 购买新手礼包状态
    /// </summary>
    public int isBuyNewGift;

    /// <summary>
    /// 新手礼包
    /// </summary>
    public GameObject newPlayGift;

    /// <summary>
    /// 溢出礼包
    /// </summary>
    public GameObject overFlowGift;

    /// <summary>
    /// 购买成功面板
    /// </summary>
    public GameObject panel_Success;

    /// <summary>
    /// 购买失败面板
    /// </summary>
    public GameObject panel_failed;

    /// <summary>
    /// Both objects are hidden by InitAdRemove once isBuyRemoveAds is 1 and shown for any other
    /// value.
    /// </summary>
    public GameObject adButton;
    public GameObject adFrees;

    /// <summary>
    /// Set in Awake; SpentPopupFram's confirm button reaches Invoke_Purchase through it.
    /// </summary>
    public static ShopUIManager instance = null;

    /// <summary>
    /// Shown from OnBillingStart until OnBillingFinished, and while a restore is pending until
    /// CallBack_RestoreResult.
    /// </summary>
    public GameObject Processing_Mask;
    public GameObject Panel_CannotConnectToStore;
    public GameObject Panel_NothingRestore;
    public GameObject Panel_SuccessRestore;

    void Start()
    {
        // InitGift and InitAdRemove read userInfo, so GameRunningData.m_pIns must be ready by the
        // time Start runs.
        InitUI();
        InitGift();
        InitAdRemove();
        Processing_Mask.SetActive(false);
        Panel_CannotConnectToStore.SetActive(false);
    }

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// 初始化界面
    /// </summary>
    private void InitUI()
    {
        // Num_ItemNums must be at least as long as Text_ItemNums, and Num_Prices at least as long
        // as Text_Prices, or indexing goes out of range.
        for (int i = 0, length = Text_ItemNums.Length; i < length; i++)
        {
            Text_ItemNums[i].Text = "" + Num_ItemNums[i];
        }
        for (int i = 0, length = Text_Prices.Length; i < length; i++)
        {
            // The float is concatenated with default formatting, so 0.99f shows "$0.99" and 5f
            // shows "$5".
            Text_Prices[i].Text = "$" + Num_Prices[i];
        }
    }

    /// <summary>
    /// 初始化礼包状态
    /// </summary>
    private void InitGift()
    {
        // A stored isBugNewGift of 0 shows the new-player gift, and any other value shows the
        // overflow gift; exactly one of the two ends up active.
        isBuyNewGift = GameRunningData.m_pIns.userInfo.isBugNewGift;
        newPlayGift.SetActive(false);
        overFlowGift.SetActive(false);
        if (isBuyNewGift == 0)
        {
            //新手礼包
            newPlayGift.SetActive(true);
        }
        else
        {
            //溢出礼包
            overFlowGift.SetActive(true);
        }
    }

    /// <summary>
    /// 购买调用
    /// </summary>
    /// <param name="_index"></param>
    public void Invoke_Purchase(string _index)
    {
        SoundController.m_pIns.PlaySoundByName("Select");
        State_ViewPanel.instance.SetStateTransition(Context.State_ShopTip);
        Debug.LogError("PurchaseIndex:" + _index);
        // int.Parse throws on non-numeric text; a number without a case, such as 4, only plays the
        // sound and changes the state.
        int index = int.Parse(_index);
        switch (index)
        {
            // Cases 0 to 3 buy store product index+4, so button 0 maps to product 4 and button 3
            // to product 7. Cases 6 and 7 use index-4 (products 2 and 3), and case 8 uses index-7
            // (product 1).
            case 0:
                //0.99
                PGIAPManager.m_pIns.BuyItemTrigger(index + 4, (payItem) =>
                {
                    SpentPopupFram.instance.curSpentPopupFram.SetActive(false);
                    Debug.LogError("GemIndex:" + index + ";刚刚购买了：" + payItem.others[0] + "个宝石");
                    // others[0] carries the pack's gem amount. After it is added, the profile is
                    // saved and the tip badges are refreshed so newly affordable items are
                    // counted.
                    GameRunningData.m_pIns.userInfo.gem += payItem.others[0];
                    SoundController.m_pIns.PlaySoundByName("GainGems");
                    ProfileManager.GetSingleton().SaveUserInfo();
                    GoldAndGemShow.m_pIns.DisplayGoldNum();
                    // Every successful paid purchase also turns on remove-ads through
                    // Invoke_RemoreAds, which shows the success panel; InitAdRemove then hides the
                    // ad objects.
                    Invoke_RemoreAds();
                    InitAdRemove();
                    SomeTipsManager.m_pIns.RefreshData();
                }, (payItem) =>
                {
                    Debug.LogError("购买失败！");
                    panel_failed.SetActive(true);
                });
                break;
            case 1:
                //4.99
                PGIAPManager.m_pIns.BuyItemTrigger(index + 4, (payItem) =>
                {
                    SpentPopupFram.instance.curSpentPopupFram.SetActive(false);
                    Debug.LogError("GemIndex:" + index + ";刚刚购买了：" + payItem.others[0] + "个宝石");
                    GameRunningData.m_pIns.userInfo.gem += payItem.others[0];
                    SoundController.m_pIns.PlaySoundByName("GainGems");
                    ProfileManager.GetSingleton().SaveUserInfo();
                    GoldAndGemShow.m_pIns.DisplayGoldNum();
                    Invoke_RemoreAds();
                    InitAdRemove();
                    SomeTipsManager.m_pIns.RefreshData();
                }, (payItem) =>
                {
                    Debug.LogError("购买失败！");
                    panel_failed.SetActive(true);
                });
                break;
            case 2:
                //9.99
                PGIAPManager.m_pIns.BuyItemTrigger(index + 4, (payItem) =>
                {
                    SpentPopupFram.instance.curSpentPopupFram.SetActive(false);
                    Debug.LogError("GemIndex:" + index + ";刚刚购买了：" + payItem.others[0] + "个宝石");
                    GameRunningData.m_pIns.userInfo.gem += payItem.others[0];
                    SoundController.m_pIns.PlaySoundByName("GainGems");
                    ProfileManager.GetSingleton().SaveUserInfo();
                    GoldAndGemShow.m_pIns.DisplayGoldNum();
                    Invoke_RemoreAds();
                    InitAdRemove();
                    SomeTipsManager.m_pIns.RefreshData();
                }, (payItem) =>
                {
                    Debug.LogError("购买失败！");
                    panel_failed.SetActive(true);
                });
                break;
            case 5:
                // Case 5 never contacts the store: it spends 20 gems for 5 NBombNum. With fewer
                // than 20 gems it calls case 1 instead, opening that gem pack purchase, and
                // returns before changing anything. For example, 15 gems goes to case 1, while 35
                // gems leaves 15 gems and adds 5 bombs.
                if (GameRunningData.m_pIns.userInfo.gem < 20)
                {
                    Invoke_Purchase("1");
                    return;
                }
                //20
                GameRunningData.m_pIns.userInfo.NBombNum += 5;
                GameRunningData.m_pIns.userInfo.gem -= 20;

                SoundController.m_pIns.PlaySoundByName("GainGold");
                ProfileManager.GetSingleton().SaveUserInfo();
                SomeTipsManager.m_pIns.RefreshData();
                GoldAndGemShow.m_pIns.DisplayGoldNum();
                panel_Success.SetActive(true);

                // The analytics event is sent after the save and carries the player id and the new
                // bomb count.
                var dics = new Dictionary<string, string>();
                dics.Add("PlayerID", "" + GameRunningData.m_pIns.userInfo.userId);
                dics.Add("CurrentBombNum", "" + GameRunningData.m_pIns.userInfo.NBombNum);
                CollectInfoManager.onEvent("BuyNBombSuccess", dics);
                dics = null;
                break;

            case 3:
                //4.99
                PGIAPManager.m_pIns.BuyItemTrigger(index + 4, (payItem) =>
                {
                    SpentPopupFram.instance.curSpentPopupFram.SetActive(false);
                    GameRunningData.m_pIns.userInfo.gold += payItem.others[0];
                    Debug.LogError("GemIndex:" + index + ";刚刚购买了：" + payItem.others[0] + "个金币");
                    SoundController.m_pIns.PlaySoundByName("GainGold");
                    ProfileManager.GetSingleton().SaveUserInfo();
                    GoldAndGemShow.m_pIns.DisplayGoldNum();
                    Invoke_RemoreAds();
                    InitAdRemove();
                    SomeTipsManager.m_pIns.RefreshData();
                }, (payItem) =>
                {
                    Debug.LogError("购买失败！");
                    panel_failed.SetActive(true);
                });
                break;
            case 6:

                Debug.LogError("新手礼包");
                // For this gift, others holds gold, gem, DoubleReward and NBombNum in that order,
                // so the product must supply at least four values.
                PGIAPManager.m_pIns.BuyItemTrigger(index - 4, (payItem) =>
                {
                    GameRunningData.m_pIns.userInfo.gold += payItem.others[0];
                    GameRunningData.m_pIns.userInfo.gem += payItem.others[1];
                    GameRunningData.m_pIns.userInfo.DoubleReward += payItem.others[2];
                    GameRunningData.m_pIns.userInfo.NBombNum += payItem.others[3];

                    Debug.LogError("begain gift:gold"+payItem.others[0]+"gem" + payItem.others[1]+"double" + payItem.others[2]+"clear" + payItem.others[3]);
                    SoundController.m_pIns.PlaySoundByName("GainGold");
                    // isBugNewGift is set to 1 before InitGift, so the visible gift switches to
                    // the overflow one. The profile with this flag is saved by the later
                    // Invoke_RemoreAds call.
                    GameRunningData.m_pIns.userInfo.isBugNewGift = 1;
                    InitGift();
                    GoldAndGemShow.m_pIns.DisplayGoldNum();
                    Invoke_RemoreAds();
                    InitAdRemove();
                    StageEntryLogic.instance.map_NewGiftPanel.SetActive(false);
                    SomeTipsManager.m_pIns.RefreshData();
                }, (payItem) =>
                {
                    Debug.LogError("购买失败！");
                    panel_failed.SetActive(true);
                });
                break;
            case 7:
                // For the overflow gift, others holds gem, DoubleReward and NBombNum, one slot
                // fewer than the new-player gift.
                PGIAPManager.m_pIns.BuyItemTrigger(index - 4, (payItem) =>
                {
                    GameRunningData.m_pIns.userInfo.gem += payItem.others[0];
                    GameRunningData.m_pIns.userInfo.DoubleReward += payItem.others[1];
                    GameRunningData.m_pIns.userInfo.NBombNum += payItem.others[2];
                    Debug.LogError("super gift:gem" + payItem.others[0] + "double" + payItem.others[1] + "clear" + payItem.others[2]);
                    SoundController.m_pIns.PlaySoundByName("GainGold");
                    GameRunningData.m_pIns.userInfo.isBugNewGift = 1;
                    InitGift();
                    GoldAndGemShow.m_pIns.DisplayGoldNum();
                    Invoke_RemoreAds();
                    InitAdRemove();
                    StageEntryLogic.instance.map_OverFlowPanel.SetActive(false);
                    SomeTipsManager.m_pIns.RefreshData();
                }, (payItem) =>
                {
                    Debug.LogError("购买失败！");
                    panel_failed.SetActive(true);
                });
                break;
            case 8:
                // The remove-ads purchase sets both isSingleBuyReAds and isBuyRemoveAds;
                // Invoke_Restore checks isSingleBuyReAds to decide whether to query the store.
                PGIAPManager.m_pIns.BuyItemTrigger(index - 7, (payItem) =>
                {
                    Debug.Log("single Remove ads Success: true");
                    GameRunningData.m_pIns.userInfo.isSingleBuyReAds = 1;
                    GameRunningData.m_pIns.userInfo.isBuyRemoveAds = 1;
                    PlayerPrefs.SetInt("isBuyRemAds", 1);
                    AdMobAndroid.hideBanner(true);
                    ProfileManager.GetSingleton().SaveUserInfo();
                    InitAdRemove();
                }, (payItem) => { 
                    Debug.LogError("购买失败！");
                        panel_failed.SetActive(true);
                });
                break;
        }
    }

    /// <summary>
    /// 移除广告
    /// </summary>
    public void Invoke_RemoreAds()
    {
        AdMobAndroid.hideBanner(true);
        GameRunningData.m_pIns.userInfo.isBuyRemoveAds = 1;

        panel_Success.SetActive(true);

        PlayerPrefs.SetInt("isBuyRemAds", 1);

        ProfileManager.GetSingleton().SaveUserInfo();
    }

    /// <summary>
    /// 关闭
    /// </summary>
    public void Invoke_CloseBuyTipPanel()
    {
        SoundController.m_pIns.PlaySoundByName("Select");
        panel_failed.SetActive(false);
        panel_Success.SetActive(false);
    }

    /// <summary>
    /// 初始化广告对象的状态
    /// </summary>
    public void InitAdRemove()
    {
        if (GameRunningData.m_pIns.userInfo.isBuyRemoveAds == 1)
        {
            adButton.SetActive(false);
            adFrees.SetActive(false);
        }
        else
        {
            adButton.SetActive(true);
            adFrees.SetActive(true);
        }
    }

    /// <summary>
    /// 恢复购买
    /// </summary>
    public void Invoke_Restore()
    {
        SoundController.m_pIns.PlaySoundByName("Select");
        Debug.LogError("restore!");
        // When the single remove-ads purchase is already recorded, nothing is sent to the store
        // and the nothing-to-restore panel opens directly.
        if (GameRunningData.m_pIns.userInfo.isSingleBuyReAds == 1)
        {
            Panel_NothingRestore.SetActive(true);
        }
        else
        {
            // The mask raised here is lowered by CallBack_RestoreResult when PGIAPManager raises
            // OnRestoreFinished.
            Processing_Mask.SetActive(true);
            // On success this does the same as the case-8 purchase: it sets both flags and the
            // PlayerPrefs key, saves, then hides the ad objects and the banner.
            PGIAPManager.m_pIns.RestoreProduct((args) =>{ 
                Debug.Log("Remove ads Success: true");
                Panel_SuccessRestore.SetActive(true);
                GameRunningData.m_pIns.userInfo.isSingleBuyReAds = 1;
                GameRunningData.m_pIns.userInfo.isBuyRemoveAds = 1;
                PlayerPrefs.SetInt("isBuyRemAds", 1);
                ProfileManager.GetSingleton().SaveUserInfo();
                InitAdRemove();
                AdMobAndroid.hideBanner(true);
            }, (arg) =>{ 
                Panel_NothingRestore.SetActive(true);
            });
        }
    }

    public void CallBack_BillingStart(PayItem payItem, bool success)
    {
        Debug.Log("CallBack_BillingStart :" + success);
        Processing_Mask.SetActive(true);
    }
    public void CallBack_BillingFinished(PayItem payItem, bool success)
    {
        Debug.Log("CallBack_BillingFinished :, result:" + success);
        Processing_Mask.SetActive(false);
    }
    public void CallBack_CannotConnectStore()
    {
        Debug.Log("CallBack_CannotConnectStore");
        Panel_CannotConnectToStore.SetActive(true);
    }
    /// <summary>
    /// Expects at least one string, and strs[0] starting with "True" means the restore ran. If it
    /// ran but isSingleBuyReAds is still not 1, nothing was restored and the nothing-to-restore
    /// panel shows; any other text shows the same panel.
    /// </summary>
    public void CallBack_RestoreResult(params string[] strs)
    {
        Debug.Log("CallBack_RestoreResult :" + strs[0]);
        Processing_Mask.SetActive(false);
        if (strs[0].StartsWith("True"))
        {
            if (GameRunningData.m_pIns.userInfo.isSingleBuyReAds != 1)
            {
                Panel_NothingRestore.SetActive(true);
            }
        }
        else
        {
            Debug.Log("CallBack_RestoreResult : false");
            Panel_NothingRestore.SetActive(true);
        }
    }
    /// <summary>
    /// 侦听回调函数
    /// </summary>
    void OnEnable()
    {
        // The events are static, so handlers are added here and removed in OnDisable; a disabled
        // or destroyed shop then stops receiving callbacks.
        PGIAPManager.OnBillingStart += CallBack_BillingStart;
        PGIAPManager.OnBillingFinished += CallBack_BillingFinished;
        PGIAPManager.OnCannotConnectStore += CallBack_CannotConnectStore;
        PGIAPManager.OnRestoreFinished += CallBack_RestoreResult;
    }
    /// <summary>
    /// 取消回调函数
    /// </summary>
    private void OnDisable()
    {
        PGIAPManager.OnBillingStart -= CallBack_BillingStart;
        PGIAPManager.OnBillingFinished -= CallBack_BillingFinished;
        PGIAPManager.OnCannotConnectStore -= CallBack_CannotConnectStore;
        PGIAPManager.OnRestoreFinished -= CallBack_RestoreResult;
    }

    /// <summary>
    /// Closes the three store-status panels together, whichever one is open.
    /// </summary>
    public void Panel_Close()
    {
        SoundController.m_pIns.PlaySoundByName("Back");
        Panel_CannotConnectToStore.SetActive(false);
        Panel_SuccessRestore.SetActive(false);
        Panel_NothingRestore.SetActive(false);
    }
}
