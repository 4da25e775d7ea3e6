/*
 * Runs a popup for five gift packs. OpenGiftPanel stores the pack index and a callback, fills
 * three count labels and the description labels, and moves three item icons into the display
 * frames. Invoke_Click then grants the stored pack: packs 1 to 3 add their contents at once, while
 * packs 4 and 5 go through an in-app purchase and grant only in its success callback. Every close
 * through a grant or Invoke_Close runs the stored callback, so OpenGiftPanel must come first.
 * Grants are saved to the profile and pushed to the battle UI.
 */
using UnityEngine;

public class GiftManager : MonoBehaviour
{
    /// <summary>
    /// Set in Start rather than Awake, so it stays null until this component's Start has run.
    /// </summary>
    public static GiftManager instance;
    public GameObject giftPanel;
    public SpriteText[] freeGift_TextNums;
    public GameObject[] ItemBorders;
    public GameObject ItemBase;
    public GameObject[] Items;
    //对应礼包1的数据
    public int[] GiftOne1_Nums;
    /// <summary>
    /// The count arrays are read by slot. Packs 1 to 3 use slot 0 for gold, 1 for gem and 2 for
    /// NBombNum. Pack 4 uses 0 for gem, 1 for gold and 2 for DoubleReward. Pack 5 uses 0 for gem, 1
    /// for NBombNum and 2 for DoubleReward.
    /// </summary>
    public int[] GiftOne2_Nums;
    public int[] GiftOne3_Nums;
    public int[] GiftTwo_Nums;
    public int[] GiftThree_Nums;
    //本地化文字显示
    private string[] GiftOne1_Describe;
    /// <summary>
    /// Filled from GlobalText_StandAlone in Start. InitGiftUI reads them starting from label 3.
    /// </summary>
    private string[] GiftOne2_Describe;
    private string[] GiftOne3_Describe;
    private string[] GiftTwo_Describe;
    private string[] GiftThree_Describe;

    //从外面传递过去的方法
    private EventCallBack clickEvent;
    //开启当前的索引值
    private int currentIndex;

    //礼包四和礼包五牵扯的粒子效果
    public GameObject par_Begain;
    public GameObject par_Super;

    //initialize the array using different method
    void Start()
    {
        instance = this;
        giftPanel.SetActive(false);
        //初始化描述文字
        GiftOne1_Describe = GlobalText_StandAlone.GiftOne1_Describe;
        GiftOne2_Describe = GlobalText_StandAlone.GiftOne2_Describe;
        GiftOne3_Describe = GlobalText_StandAlone.GiftOne3_Describe;
        GiftTwo_Describe = GlobalText_StandAlone.GiftTwo_Describe;
        GiftThree_Describe = GlobalText_StandAlone.GiftThree_Describe;
    }

    #region Manager the popup fun gift
    public void OpenGiftPanel(int _index, EventCallBack _event)
    {
        clickEvent = _event;
        currentIndex = _index;
        giftPanel.SetActive(true);
        par_Begain.SetActive(false);
        par_Super.SetActive(false);
        // Any index other than 1 to 5 shows the panel with no labels or icons refilled, and
        // Invoke_Click then grants nothing.
        switch (_index)
        {
            case 1:
                InitGiftUI(GiftOne1_Nums, GiftOne1_Describe);
                InitGiftItem(0, 1, 2);
                break;
            case 2:
                InitGiftUI(GiftOne2_Nums, GiftOne2_Describe);
                InitGiftItem(0, 1, 2);
                break;
            case 3:
                InitGiftUI(GiftOne3_Nums, GiftOne3_Describe);
                InitGiftItem(0, 1, 2);
                break;
            case 4:
                // Once isBugNewGift is nonzero, index 4 opens pack 5 instead. currentIndex becomes
                // 5, so Invoke_Click buys and grants pack 5. Only this route switches on
                // par_Super; opening index 5 directly does not.
                if (GameRunningData.m_pIns.userInfo.isBugNewGift == 0)
                {
                    InitGiftUI(GiftTwo_Nums, GiftTwo_Describe);
                    InitGiftItem(1, 0, 3);
                    // The particle objects are switched on here and switched off each time a
                    // gift panel opens.
                    par_Begain.SetActive(true);
                }
                else
                {
                    this.currentIndex = 5;
                    InitGiftUI(GiftThree_Nums, GiftThree_Describe);
                    InitGiftItem(1, 2, 3);
                    par_Super.SetActive(true);
                }
                break;
            case 5:
                InitGiftUI(GiftThree_Nums, GiftThree_Describe);
                InitGiftItem(1, 2, 3);
                break;
        }
    }
    //init the gift ui(number and describe)
    void InitGiftUI(int[] _nums, string[] _strs)
    {
        // The first three labels show counts as "x" plus the number, so 500 becomes x500. Each
        // later label i takes description i - 3. Each count array therefore needs three entries,
        // and each description array needs freeGift_TextNums.Length - 3.
        for (int i = 0; i < 3; i++)
        {
            freeGift_TextNums[i].Text = "x" + _nums[i];
        }
        for (int i = 3; i < freeGift_TextNums.Length; i++)
        {
            freeGift_TextNums[i].Text = _strs[i - 3];
        }
    }

    /*
     决定要打开哪张图片
    _first ， _second ， _third
     */
    void InitGiftItem(int _first, int _second, int _third)
    {
        // Every icon first goes back to ItemBase at its origin, which clears icons left from an
        // earlier opening. Then the three chosen icons go into frames 0, 1 and 2 at z -1. Items
        // needs at least four entries, since index 3 is used.
        for (int i = 0; i < Items.Length; i++)
        {
            Items[i].transform.parent = this.ItemBase.transform;
            Items[i].transform.localPosition = Vector3.zero;
        }
        Items[_first].transform.parent = this.ItemBorders[0].transform;
        Items[_first].transform.localPosition = new Vector3(0, 0, -1);

        Items[_second].transform.parent = this.ItemBorders[1].transform;
        Items[_second].transform.localPosition = new Vector3(0, 0, -1);

        Items[_third].transform.parent = this.ItemBorders[2].transform;
        Items[_third].transform.localPosition = new Vector3(0, 0, -1);
    }
    #region 点击购买触发获得道具方法
    //礼包1触发物品
    void Invoke_GainGiftOne1()
    {
        // Adds slots 0 to 2, sets the pack's taken flag, plays a sound, saves and refreshes the
        // battle UI. Packs 2 and 3 repeat these steps with their own arrays and flags.
        GameRunningData.m_pIns.userInfo.gold += GiftOne1_Nums[0];
        GameRunningData.m_pIns.userInfo.gem += GiftOne1_Nums[1];
        GameRunningData.m_pIns.userInfo.NBombNum += GiftOne1_Nums[2];
        GameRunningData.m_pIns.userInfo.isGetFirstGift = 1;
        SoundController.m_pIns.PlaySoundByName("GainGold");
        ProfileManager.GetSingleton().SaveUserInfo();
        BattleUIControler.m_pIns.RefreshUIData();
    }
    //礼包2触发物品
    void Invoke_GainGiftOne2()
    {
        GameRunningData.m_pIns.userInfo.gold += GiftOne2_Nums[0];
        GameRunningData.m_pIns.userInfo.gem += GiftOne2_Nums[1];
        GameRunningData.m_pIns.userInfo.NBombNum += GiftOne2_Nums[2];
        GameRunningData.m_pIns.userInfo.isGetSecondGift = 1;
        SoundController.m_pIns.PlaySoundByName("GainGold");
        ProfileManager.GetSingleton().SaveUserInfo();
        BattleUIControler.m_pIns.RefreshUIData();
    }
    //礼包3触发物品
    void Invoke_GainGiftOne3()
    {
        GameRunningData.m_pIns.userInfo.gold += GiftOne3_Nums[0];
        GameRunningData.m_pIns.userInfo.gem += GiftOne3_Nums[1];
        GameRunningData.m_pIns.userInfo.NBombNum += GiftOne3_Nums[2];
        GameRunningData.m_pIns.userInfo.isGetThirdGift = 1;
        SoundController.m_pIns.PlaySoundByName("GainGold");
        // Only pack 3 also rewrites the NBomb skill's counter label directly, as "x" plus the new
        // total.
        SkillManager.instance.NBomb.numText.Text ="x"+ GameRunningData.m_pIns.userInfo.NBombNum;
        ProfileManager.GetSingleton().SaveUserInfo();
        BattleUIControler.m_pIns.RefreshUIData();
    }

    //礼包4触发物品
    void Invoke_GainGiftTwo()
    {
        GameRunningData.m_pIns.userInfo.gem += GiftTwo_Nums[0];
        GameRunningData.m_pIns.userInfo.gold += GiftTwo_Nums[1];
        GameRunningData.m_pIns.userInfo.DoubleReward += GiftTwo_Nums[2];
        // Pack 4 adds a fixed 3 to NBombNum on top of its three array values.
        GameRunningData.m_pIns.userInfo.NBombNum += 3;
        SoundController.m_pIns.PlaySoundByName("GainGold");       
        ProfileManager.GetSingleton().SaveUserInfo();
        BattleUIControler.m_pIns.RefreshUIData();
    }
    //礼包5触发物品
    void Invoke_GainGiftThree()
    {
        GameRunningData.m_pIns.userInfo.gem += GiftThree_Nums[0];
        GameRunningData.m_pIns.userInfo.NBombNum += GiftThree_Nums[1];
        GameRunningData.m_pIns.userInfo.DoubleReward += GiftThree_Nums[2];
        SoundController.m_pIns.PlaySoundByName("GainGold");
        ProfileManager.GetSingleton().SaveUserInfo();
        BattleUIControler.m_pIns.RefreshUIData();
    }
    #endregion
    #endregion

    #region Normal fun
    //click this btn will obtain some items
    void Invoke_Click()
    {
        switch (currentIndex)
        {
            case 1:
                Invoke_GainGiftOne1();
                giftPanel.SetActive(false);
                clickEvent.Invoke();
                break;
            case 2:
                Invoke_GainGiftOne2();
                giftPanel.SetActive(false);
                clickEvent.Invoke();
                break;
            case 3:
                Invoke_GainGiftOne3();
                giftPanel.SetActive(false);
                clickEvent.Invoke();
                break;
            case 4:
                // Pack 4 is purchase item 2. On success it sets isBugNewGift and isBuyRemoveAds,
                // grants the pack, closes and runs the callback. The failure callback is empty, so
                // the panel stays open and the stored callback does not run.
                PGIAPManager.m_pIns.BuyItemTrigger(2, new EventResultWithPayItem((PayItem payItem) =>
                {
                    GameRunningData.m_pIns.userInfo.isBugNewGift = 1;
                    GameRunningData.m_pIns.userInfo.isBuyRemoveAds = 1;
                    Invoke_GainGiftTwo();
                    giftPanel.SetActive(false);
                    clickEvent.Invoke();
                }), new EventResultWithPayItem((PayItem payItem) =>
                {
                    //失败的回调
                }));
                break;
            case 5:
                // Pack 5 is purchase item 3. Its success sets isBuyRemoveAds but leaves
                // isBugNewGift unchanged.
                PGIAPManager.m_pIns.BuyItemTrigger(3, new EventResultWithPayItem((PayItem payItem) =>
                {
                    GameRunningData.m_pIns.userInfo.isBuyRemoveAds = 1;
                    Invoke_GainGiftThree();
                    giftPanel.SetActive(false);
                    clickEvent.Invoke();
                }), new EventResultWithPayItem((PayItem payItem) =>
                {

                }));
                break;
        }
    }
    #endregion
    //close the popup fun gift

    void Invoke_Close()
    {
        // Closing without buying still runs the stored callback, so clickEvent must already be set
        // by OpenGiftPanel.
        giftPanel.SetActive(false);
        clickEvent.Invoke();
    }
}
