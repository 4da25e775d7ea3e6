/*
 * Runs the gacha screen. Awake loads two weighted weapon tables from XML resources.
 * GashaponPromptDialog works out how many draws the player can afford and fills the confirmation
 * dialog. Invoke_Confirm then either sends the request through GashaponLogic or points the player
 * to a purchase. Certain tutorialProgress values reroute the request through teaching-node posts
 * whose callbacks continue or end the flow. curSelectEggType and curGashaponTime carry the pending
 * choice from the prompt (or DisplayLotteryPopupDialog) to Invoke_Confirm and LotteryConsume, so
 * one of those must run first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml;

public class GashaponManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so that other screens and the server callbacks can reach this instance.
    /// </summary>
    public static GashaponManager singleton;

    public GameObject obj_TipDialog;
    public Animation anim_DetailLotteryInfo;
    public SpriteText text_Head;
    public SpriteText text_FirstLine;
    public SpriteText text_SeconsLine;
    public SpriteText text_ThirdLine;
    public SpriteText text_Coins;
    public SpriteText text_LotteryCounts;
    public SpriteText text_TwoLine;
    public SpriteText text_ThreeLine;

    public List<string> totalWeaponSerialNums;
    /// <summary>
    /// Items of the latest draw result; DesignGashaponList replaces it with the list it receives.
    /// </summary>
    public List<LotteryItemInfo> lotteryWeaponsList;

    public int totalWeaponCounts = 0;
    public int totalGashaponCounts;

    private Dictionary<string, float> weaponProDic_FriendValue;
    private Dictionary<string, float> materialProDic_FriendValue;
    /// <summary>
    /// Maps each weapon id to its [low, high] slice of the cumulative probability line; the slices
    /// are adjacent and disjoint, so a roll matches at most one.
    /// </summary>
    private Dictionary<string, List<float>> weaponDropRangeDic_FriendValue;
    private Dictionary<string, float> weaponProDic_Gem;
    private Dictionary<string, List<float>> weaponDropRangeDic_Gem;

    /// <summary>
    /// Sum of the table's probabilities, equal to the high end of the last range; rolls are drawn
    /// from 0 up to this value.
    /// </summary>
    private float weapon_Friendvalue_TotalProbability;
    private float weapon_Gem_TotalProbability;
    /// <summary>
    /// Draws the player can afford with each currency, as reported by UIMenuControl; refreshed
    /// before each prompt and after each consume.
    /// </summary>
    public int lottery_friendValueTime;
    public int lottery_GemTime;
    /// <summary>
    /// Number of draws the pending confirmation will request; 0 makes Invoke_Confirm offer a
    /// purchase instead of drawing.
    /// </summary>
    public int curGashaponTime = 0;
    private EggType curSelectEggType;
    /// <summary>
    /// Lottery type and count, held while the tutorial-ending teaching node is posted and then sent
    /// by PostGemLottery_Success.
    /// </summary>
    int tempeggtype;
    int tempCount;

    /// <summary>
    /// The containers must exist before ReadGashaponXml adds into them; a repeated id in either
    /// table makes Dictionary.Add throw.
    /// </summary>
    void Awake()
    {
        singleton = this;
        totalWeaponSerialNums = new List<string>();
        totalWeaponCounts = 0;
        weaponProDic_FriendValue = new Dictionary<string, float>();
        materialProDic_FriendValue = new Dictionary<string, float>();
        weaponDropRangeDic_FriendValue = new Dictionary<string, List<float>>();
        weaponProDic_Gem = new Dictionary<string, float>();
        weaponDropRangeDic_Gem = new Dictionary<string, List<float>>();
        lotteryWeaponsList = new List<LotteryItemInfo>();
        this.ReadGashaponXml("Gashapon_FriendValue", EggWay.FriendValue);
        this.ReadGashaponXml("Gashapon_Gem", EggWay.Gem);
    }
    void Start()
    {
        RefreshLotteryCounts();
    }
    public void SetCurGashaponTimes(int _count)
    {
        curGashaponTime = _count;
    }

    public EggType GetCurSelectType()
    {
        return curSelectEggType;
    }

    /// <summary>
    /// Refresh the gashapon playtimes.
    /// </summary>
    public void RefreshLotteryCounts()
    {
        this.lottery_friendValueTime = UIMenuControl.singleton.GetGashaponCounts(EggWay.FriendValue);
        this.lottery_GemTime = UIMenuControl.singleton.GetGashaponCounts(EggWay.Gem);
    }

    /// <summary>
    /// Sets curGashaponTime for the chosen egg, then fills and shows the dialog. A ten-draw
    /// friend-value egg falls back to however many draws remain, while a ten-draw gem egg needs all
    /// ten or gets 0. With 7 affordable draws, for example, friend value gives 7 and gems give 0.
    /// </summary>
    public void GashaponPromptDialog(EggType _type)
    {
        RefreshLotteryCounts();
        // When this returns true the dialog stays closed and curSelectEggType keeps the previous
        // selection.
        if (UIMenu_Stage.singleton.HandlePackageUpperLimit())
            return;

        curSelectEggType = _type;
        switch (_type)
        {
            case EggType.FriendValues_One:
                {
                    if (this.lottery_friendValueTime >= 1)
                        curGashaponTime = 1;
                    else
                        this.curGashaponTime = 0;
                }
                break;
            case EggType.FriendValues_Ten:
                {
                    if (this.lottery_friendValueTime >= 10)
                        curGashaponTime = 10;
                    else if (this.lottery_friendValueTime >= 1)
                        curGashaponTime = this.lottery_friendValueTime;
                    else
                        this.curGashaponTime = 0;
                }
                break;
            case EggType.Gems_One:
                {
                    if (this.lottery_GemTime >= 1)
                        curGashaponTime = 1;
                    else
                        this.curGashaponTime = 0;
                }
                break;
            case EggType.Gems_Ten:
                {
                    if (this.lottery_GemTime >= 10)
                        this.curGashaponTime = 10;
                    else
                        this.curGashaponTime = 0;
                }
                break;
            default:
                break;
        }

        obj_TipDialog.SetActive(true);
        anim_DetailLotteryInfo.Play();

        text_Head.Text = GlobalText.Gashapon_HeadTitle;

        // Only the special-egg and not-enough layouts use these two lines, so they are cleared
        // before the normal text is filled.
        text_TwoLine.Text = string.Empty;
        text_ThreeLine.Text = string.Empty;
        //如果是用友情点数
        switch (_type)
        {
            case EggType.FriendValues_One:
            case EggType.FriendValues_Ten:
                {
                    text_FirstLine.Text = GlobalText.Gashapon_FriendValue_Content_Line1;

                    // Shows userInfo.gold as the balance, the same field that LotteryConsume
                    // deducts for friend-value draws.
                    text_Coins.Text = GlobalText.Gashapon_FriendValue_Content_Line2_1+GameRunningData.m_pIns.userInfo.gold;

                    text_SeconsLine.Text = GlobalText.Gashapon_FriendValue_Content_Line2_2;

                    text_LotteryCounts.Text = this.lottery_friendValueTime+GlobalText.Gashapon_FriendValue_Content_Line3_1;

                    text_ThirdLine.Text = GlobalText.Gashapon_FriendValue_Content_Line3_2;
                    break;
                }
            //如果使用付費代幣
            case EggType.Gems_One:
                {
                    this.GetLineContent();
                    // The normal gem lines are filled first; NotEnoughGems then swaps the count
                    // lines for a purchase message when fewer than one (or ten) draws are
                    // affordable.
                    if (lottery_GemTime <= 0)
                    {
                        this.NotEnoughGems(EggType.Gems_One);
                    }
                    break;
                }
            case EggType.Gems_Ten:
                {
                    this.GetLineContent();

                    if (this.lottery_GemTime < 10)
                    {
                        this.NotEnoughGems(EggType.Gems_Ten);
                    }
                    break;
                }
            default:
                break;
        }
        // 隱藏確定扭蛋
        UIMenu_Gashapon.singleton.HideLotteryTipBtn_OK();
        MenuTutorialLogic.singleton.Tutorial_AtLotterySureBtn();
    }

    void GetLineContent()
    {
        text_FirstLine.Text = GlobalText.Gashapon_Gem_Content_Line1;
        text_SeconsLine.Text = GlobalText.Gashapon_Gem_Content_Line2_1;
        text_Coins.Text = GlobalText.Gashapon_Gem_Content_Line2_2 + GameRunningData.m_pIns.userInfo.gem;
        text_LotteryCounts.Text = this.lottery_GemTime + GlobalText.Gashapon_Gem_Content_Line3_1;
        text_ThirdLine.Text = GlobalText.Gashapon_Gem_Content_Line3_2;
    }

    /// <summary>
    /// Picks the purchase message by one or ten draws; any other type leaves text_ThreeLine as it
    /// was.
    /// </summary>
    void NotEnoughGems(EggType _type)
    {
        text_LotteryCounts.Text = string.Empty;
        text_ThirdLine.Text = string.Empty;
        if (_type == EggType.Gems_One)
        {
            text_ThreeLine.Text = GlobalText.ShopBuyed_200_1;
        }
        else if (_type == EggType.Gems_Ten)
        {
            text_ThreeLine.Text = GlobalText.ShopBuyed_1000_1;
        }
    }

    public void DisplayLotteryPopupDialog(EggType _type, int _progress, int _totalTimes, Weapon _weapon)
    {
        ResetSomePoppupDialog();
        curSelectEggType = _type;

        #region 计算According到的物件名称
        string line1 = GlobalText.Gashapon_Unique_Content_Line1 + _weapon.name;
        string line2 = GlobalText.Gashapon_Unique_Content_Line2.Replace("x",(_totalTimes-GameRunningData.m_pIns.userInfo.UniqueOne_Times) + string.Empty);

        string line3 = GlobalText.Gashapon_Unique_Content_Line3.Replace("x", GameRunningData.m_pIns.userInfo.UniqueOne_Times + string.Empty);
        if(curGashaponTime<=0)
        {
            line3 = GlobalText.ShopBuyed_200_1;
        }
        #endregion

        SettingPopListContent(line1, line2, line3);
    }

    /// <summary>
    /// Opens the dialog with the confirm button hidden and blanks the balance and count lines,
    /// leaving the three free lines for SettingPopListContent.
    /// </summary>
    void ResetSomePoppupDialog()
    {
        obj_TipDialog.SetActive(true);
        // 隐藏扭蛋对话框上的确定扭蛋按钮
        UIMenu_Gashapon.singleton.HideLotteryTipBtn_OK();
        anim_DetailLotteryInfo.Play();
        text_Head.Text = GlobalText.Gashapon_HeadTitle;

        this.text_Coins.Text = string.Empty;
        text_SeconsLine.Text = string.Empty;
        text_LotteryCounts.Text = string.Empty;
        text_ThirdLine.Text = string.Empty;
    }

    void SettingPopListContent(string _line1, string _line2, string _line3)
    {
        this.text_FirstLine.Text = _line1;
        text_TwoLine.Text = _line2;
        text_ThreeLine.Text = _line3;
    }

    public void RefushDataDisplay()
    {
        UIMenuControl.singleton.RefreshUserInfoData();
        UIMenu_Gashapon.singleton.RefreshLotteryCount();
    }

    /// <summary>
    /// Cost is count times the per-draw constant, cast to int. Ten friend-value draws, for example,
    /// take 10 times Gashapon_costFriendVlaue from userInfo.gold. Other egg types deduct nothing
    /// but still refresh the counts and the user bar.
    /// </summary>
    public void LotteryConsume()
    {
        // 总消费发的金额
        float costTotalCoins = 0;
        int _counts = curGashaponTime;
        switch (curSelectEggType)
        {
            case EggType.FriendValues_One:
            case EggType.FriendValues_Ten:
                // 计算总扣除掉的友情值
                costTotalCoins = _counts * GameConstant.Gashapon_costFriendVlaue;
                GameRunningData.m_pIns.userInfo.gold -= (int)costTotalCoins;
                break;
            case EggType.Gems_One:
            case EggType.Gems_Ten:
                costTotalCoins = _counts * GameConstant.Gashapon_costGem;
                GameRunningData.m_pIns.userInfo.gem -= (int)costTotalCoins;
                break;
            default:
                break;
        }
        RefreshLotteryCounts();
        UIMenuControl.singleton.RefreshUserInfoData();
    }

    /// <summary>
    /// Gashapon game logic begin here.
    /// </summary>
    /// <param name="_type">
    /// 0 is friendvalues
    /// 1 is friendvalues_ten
    /// 2 is gems
    /// 3 is gems_ten 
    /// </param>
    /// <param name="_counts">1 or 10</param>
    public void GashaponLogic(EggType _type, int _counts)
    {
        // 1: friend value   2:money coin   3:tutorial coin
        int _lotterytype = 0;

        // After mapping the egg to a lottery type, tutorialProgress picks the path. At 6, teaching
        // node 7 is posted and its success handler hands on a fixed weapon instead of drawing. At
        // 14, the request is stored and the tutorial is ended first. Any other value calls the
        // lottery directly.
        int tutorialstate = GameRunningData.m_pIns.userInfo.tutorialProgress;
        switch (_type)
        {
            case EggType.FriendValues_One:
                _lotterytype = 1;
                break;
            case EggType.FriendValues_Ten:
                _lotterytype = 1;
                break;
            case EggType.Gems_One:
                if(tutorialstate==14)
                {
                    _lotterytype = 3;
                }
                else
                {
                    _lotterytype = 2;
                }
                break;
            case EggType.Gems_Ten:
                _lotterytype = 2;

                // A ten-gem draw sends one more than requested, so a count of 10 reaches the
                // server as 11.
                _counts++;
                break;
        }

        if (tutorialstate == 6)
        {
			ServerLoading.instance.Show();
            C2SManager.m_pIns.PostTeachingNode(7, UploadTutorialFriendValueSuccess, UploadTutorialFriendValueFailed);
        }
        else
        {
            ServerLoading.instance.Show();
            if (tutorialstate == 14)
            {
                // The teaching-node post answers through a callback, so the arguments wait in
                // fields until PostGemLottery_Success sends them.
                this.tempCount = _counts;
                this.tempeggtype = _lotterytype;
                this.UploadGemLottery();
            }
            else
                C2SManager.m_pIns.lottery(_counts, _lotterytype);
        }
    }

    void UploadTutorialFriendValueSuccess(params string[] str)
    {
		ServerLoading.instance.Hidden();
        UIMenu_Gashapon.singleton.text_CurFriendValue.Text = GameRunningData.m_pIns.userInfo.friendPoint + string.Empty;
        string id_MST = "12220100000001";
        // The tutorial's draw is this weapon in a new bag slot, handed on as a lottery's answer is.
        int bagID = GameConstant.GetMaxBagID(GameRunningData.m_pIns.package.weapons) + 1;
        AnalyseData.getSingleton().AnalyseLottery(new List<BagIDWeaponID> { new BagIDWeaponID(bagID.ToString(), id_MST) });
    }

    /// <summary>
    /// Offers a retry of the same post, or quitting the application.
    /// </summary>
    void UploadTutorialFriendValueFailed(params string[] str)
    {
		ServerLoading.instance.Hidden();
        DialogManager.instance.Init(GlobalText.Dialog_Network_ConnectError, GlobalText.Connect_Error,
                                        new DialogConfirmCallback(UploadTutorialFriendValueAgain), new DialogRefuseCallback(ExitGame));
    }

    void UploadTutorialFriendValueAgain()
    {
		ServerLoading.instance.Show();
        C2SManager.m_pIns.PostTeachingNode(7, UploadTutorialFriendValueSuccess, UploadTutorialFriendValueFailed);
    }

    void ExitGame()
    {
        Application.Quit();
    }

    void UploadGemLottery()
    {
        C2SManager.m_pIns.PostTeachingNode(-1, PostGemLottery_Success, PostGemLottery_Failed);
    }
    /// <summary>
    /// Setting progress to -10000 before the lottery call means a later GashaponLogic matches
    /// neither 6 nor 14 and skips the tutorial paths.
    /// </summary>
    void PostGemLottery_Success(params string[] str)
    {
        GameRunningData.m_pIns.isEndGemTutorial = true;
        UIMenu_Tutorial.singleton.CloseTutorial();
        GameRunningData.m_pIns.userInfo.tutorialProgress = -10000;
        C2SManager.m_pIns.lottery(tempCount, tempeggtype); 
    }
    /// <summary>
    /// Offers only a retry; tempCount and tempeggtype stay set, so the retry's success sends the
    /// same request.
    /// </summary>
    void PostGemLottery_Failed(params string[] str)
    {
		ServerLoading.instance.Hidden();
        DialogManager.instance.Init(GlobalText.Dialog_Network_ConnectError, GlobalText.Connect_Error, new DialogConfirmCallback(PostGemLottery_Again));
    }
    void PostGemLottery_Again()
    {
		ServerLoading.instance.Show();
        C2SManager.m_pIns.PostTeachingNode(-1, PostGemLottery_Success, PostGemLottery_Failed);
    }

    /// <summary>
    /// Post teaching node to end  tutorial .
    /// </summary>
    public void Invoke_UploadEndTeachNode()
    {
		ServerLoading.instance.Show();
        C2SManager.m_pIns.PostTeachingNode(-1, EndTeachNode_Success, EndTeachNode_Fail);
    }
    /// <summary>
    /// Sets progress to -1 and closes the dialog and the tutorial. The gem button's local z is
    /// reset to 0 while x and y are kept. It then logs in again with the name and password stored
    /// in PlayerPrefs, passing null callbacks.
    /// </summary>
    void EndTeachNode_Success(params string[] str)
    {
        GameRunningData.m_pIns.userInfo.tutorialProgress = -1;
        obj_TipDialog.SetActive(false);
        UIMenu_Gashapon.singleton.button_GemGashapon.transform.localPosition = new Vector3(UIMenu_Gashapon.singleton.button_GemGashapon.transform.localPosition.x, UIMenu_Gashapon.singleton.button_GemGashapon.transform.localPosition.y, 0f);
        UIMenu_Tutorial.singleton.CloseTutorial();

        //刷新session
        GameRunningData.m_pIns.lastSceen = "menu";
        C2SManager.m_pIns.LoginWithName(PlayerPrefs.GetString("UserName"), PlayerPrefs.GetString("Password"), 0, null, null);
    }
    void EndTeachNode_Fail(params string[] str)
    {
        DialogManager.instance.Init(GlobalText.Dialog_Network_ConnectError, GlobalText.Connect_Error,
                                        new DialogConfirmCallback(EndTeachNode_Again));
    }
    void EndTeachNode_Again()
    {
		ServerLoading.instance.Show();
        C2SManager.m_pIns.PostTeachingNode(-1, EndTeachNode_Success, EndTeachNode_Fail);
    }

    /// <summary>
    /// Gashapon Result.
    /// </summary>
    string GashaponResult_FriendValues()
    {
        string serialNum = string.Empty;
        string friendValues_SN;

        //武器、材料//本機产生随机数    new
        Guid _guid = Guid.NewGuid();
        // Reseeds Unity's shared generator from a new Guid hash, so later UnityEngine.Random calls
        // anywhere continue from this seed.
        UnityEngine.Random.seed = _guid.GetHashCode();
        // The float overload includes both ends, so the roll lies in [0, total].
        float roll = UnityEngine.Random.Range(0, this.weapon_Friendvalue_TotalProbability);

        //由道具池依照随机数计算抽到的物件
        foreach (KeyValuePair<string, List<float>> kvpSN in this.weaponDropRangeDic_FriendValue)
        {
            // Ranges are open at the low end. With probabilities 0.2, 0.5 and 0.3, a roll of 0.45
            // falls in the second id's (0.2, 0.7]. A roll of exactly 0 matches nothing, and the
            // empty string is returned.
            if ((roll > kvpSN.Value[0]) && (roll <= kvpSN.Value[1]))
            {
                //抽到的物件的ID
                friendValues_SN = kvpSN.Key;
                serialNum = friendValues_SN;
                break;
            }
        }
        return serialNum;
    }

    /// <summary>
    /// Gashapon Result.
    /// </summary>
    string GashaponResult_Gems()
    {
        string serialNum = string.Empty;
        string gashaponSN;

        //武器、材料//本機产生随机数    new
        Guid _guid = Guid.NewGuid();
        UnityEngine.Random.seed = _guid.GetHashCode();
        float roll = UnityEngine.Random.Range(0, this.weapon_Gem_TotalProbability);

        //由道具池依照随机数计算抽到的物件
        foreach (KeyValuePair<string, List<float>> kvpSN in this.weaponDropRangeDic_Gem)
        {
            if ((roll > kvpSN.Value[0]) && (roll <= kvpSN.Value[1]))
            {//抽到的物件的ID
                gashaponSN = kvpSN.Key;
                serialNum = gashaponSN;
                break;
            }
        }
        return serialNum;
    }

    /// <summary>
    /// 下发扭蛋武器
    /// </summary>
    void SetWeaponToPackage()
    {
        LotteryToPackage(totalWeaponSerialNums);
    }

    /// <summary>
    /// 保存下载的扭蛋内容
    /// </summary>
    /// <param name="_info"></param>
    public void LotteryToPackage(List<string> _info)
    {
        Debug.Log("111Package Weapons: " + GameRunningData.m_pIns.package.weapons.Count);
        // Each ID becomes a Weapon passed to the scroll list with index 0. The package is saved
        // once after the loop, so an empty list still triggers a save.
        for (int i = 0; i < _info.Count; i++)
        {
            Weapon _weapon = WeaponFactory.Instance().CreateWeapon(_info[i]);
            // add to package
            int addtoindex = 0;
            ScrollListManager.instance.AddWeapon(addtoindex, _weapon);
        }
        Debug.Log("222Package Weapons: " + GameRunningData.m_pIns.package.weapons.Count);
        ProfileManager.GetSingleton().SavePackageInfo();
    }

    /// <summary>
    /// 展示抽到的物件差别
    /// </summary>
    /// <param name="_serialNums"></param>
    public void DesignGashaponList(List<LotteryItemInfo> _serialNums)
    {
        // curGashaponTime becomes the number of items received, and the lottery list is rebuilt
        // from scratch with them.
        this.lotteryWeaponsList.Clear();
        this.curGashaponTime = _serialNums.Count;

        this.lotteryWeaponsList = _serialNums;

        ScrollListManager.instance.lotteryList.RemoveAll();
        ScrollListManager.instance.AddLotteryWeapon(_serialNums);
    }

    /// <summary>
    /// Turns each child of Gashapon/Weapons into a cumulative range. Probabilities 0.2, 0.5 and 0.3
    /// give [0, 0.2], [0.2, 0.7] and [0.7, 1.0], with a total of 1.0. _way picks which dictionaries
    /// and which total receive them.
    /// </summary>
    void ReadGashaponXml(string _str, EggWay _way)
    {
        TextAsset textAsset = (TextAsset)Resources.Load("Gashapon/" + _str);
        XmlDocument xmldoc = new XmlDocument();
        // A null resolver stops the parser from fetching external resources named in the XML.
        xmldoc.XmlResolver = null;
        xmldoc.LoadXml(textAsset.text);

        //抽奖的武器机率
        XmlNode xmlnodeWeapon = xmldoc.SelectSingleNode("Gashapon/Weapons");
        //抽取的材料機率
        XmlNode xmlnodeMaterial = xmldoc.SelectSingleNode("Gashapon/Items");

        string _id;
        float _p = 0;
        float _carryp = 0;
        List<float> _range = new List<float>();

        foreach (XmlNode xn in xmlnodeWeapon.ChildNodes)
        {
            _id = ((XmlElement)xn).GetAttribute("id");
            // The invariant culture keeps '.' as the decimal mark whatever the device locale.
            _p = float.Parse(((XmlElement)xn).GetAttribute(@"probability"), System.Globalization.CultureInfo.InvariantCulture);

            _range = new List<float>();
            _range.Add(_carryp);
            _range.Add(_carryp + _p);

            if (_way == EggWay.FriendValue)
            {
                this.weaponProDic_FriendValue.Add(_id, _p);
                this.weaponDropRangeDic_FriendValue.Add(_id, _range);
                this.weapon_Friendvalue_TotalProbability += _p;
            }
            else
            {
                this.weaponProDic_Gem.Add(_id, _p);
                this.weaponDropRangeDic_Gem.Add(_id, _range);
                this.weapon_Gem_TotalProbability += _p;
            }
            _carryp += _p;
        }
    }
    /// <summary>
    /// Closes the prompt, then acts on the last selection. With at least one draw, special eggs go
    /// to NewGashapon_Data and the rest go to GashaponLogic. With none, it opens a gem purchase tip
    /// or a coin-shop dialog.
    /// </summary>
    void Invoke_Confirm()
    {
        SoundController.m_pIns.PlaySoundByName("Select");
        // hide tutorial dialog
        if (UIMenu_Tutorial.singleton.obj_Tutorial.activeSelf)
            UIMenu_Tutorial.singleton.obj_Tutorial.SetActive(false);
        obj_TipDialog.SetActive(false);

        if (this.curGashaponTime >= 1)
        {
            if (curSelectEggType == EggType.UniqueOne || curSelectEggType == EggType.ProbabilityUp)
            {
                // popup window dont go to shop 
                NewGashapon_Data.UploadNewGashaponInfoToServer(curSelectEggType);
            }
            else
                GoToGasahpon();
        }
        else
        {
            // && binds tighter than ||, so this reads: Gems_One with no gem draws, or UniqueOne,
            // or ProbabilityUp.
            if (curSelectEggType == EggType.Gems_One && this.lottery_GemTime < 1
                || curSelectEggType == EggType.UniqueOne || curSelectEggType == EggType.ProbabilityUp)
            {
                GameConstant.DirectToBuyGemTips(100, true);
            }
            else if (curSelectEggType == EggType.Gems_Ten && lottery_GemTime < 10)
            {
                // Asks for the shortfall against 1000, so a balance of 350 gems asks for 650.
                GameConstant.DirectToBuyGemTips(1000 - GameRunningData.m_pIns.userInfo.gem, true);
            }
            else
            {
                // Friend-value eggs with no affordable draw end here.
                DialogManager.instance.Init(GlobalText.User_Coin_NotEnough,GlobalText.Equip_WeaponSkill_TipNoEnoughCoins,
                                                new DialogConfirmCallback(GoToCoin), null);
            }
        }
    }


    void GoToGasahpon()
    {
        GashaponLogic(this.curSelectEggType, this.curGashaponTime);
    }

    void GoToShop()
    {
        ShopController.instance.ShowShopPanel();
    }

    void GoToCoin()
    {
        CoinShopController.instance.ShowShopPanel();
    }

    void Invoke_Cancel()
    {
        SoundController.m_pIns.PlaySoundByName("Back");
        this.obj_TipDialog.SetActive(false);
    }
}
    /// <summary>
    /// A numeric item type paired with an item id; the element of the draw-result lists.
    /// </summary>
    public class LotteryItemInfo
    {
        public int type;
        public string itemId;

        public LotteryItemInfo() { }

        public LotteryItemInfo(int _type, string _itemId)
        {
            type = _type;
            itemId = _itemId;
        }
    }
