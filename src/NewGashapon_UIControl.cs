/*
 * Fills the labels of the special gashapon panels and handles their buttons.
 * RefreshDifferLotteryType receives the carousel's current lottery type and passes only the
 * probability-up and unique-one types to their refresh methods. The unique-one button first checks
 * the package limit, then has GashaponManager show the draw popup with the current count, the
 * maximum and the unique-one weapon.
 */
using UnityEngine;

/// <summary>
/// 扭蛋UI相关的逻辑操作
/// </summary>
public class NewGashapon_UIControl : MonoBehaviour {

    // 概率up
    public GameObject obj_ProbabilityParent;                // 整个容器
    public SpriteText pro_TitleStage;                       // YYYY年MM月第XX阶段
    public SpriteText pro_TitleStageBG;                     // 白边
    public SpriteText pro_TitleRate;                        // 本阶段概率为XX%提升哦
    public SpriteText pro_CostGems;                         // 花费的魔力
    public SpriteText pro_TitleTimes;                       // 试一次
    public SpriteText pro_TitleTimesBG;                     // 白边

    // 独一件
    public GameObject obj_UniqueParent;                    // 整个独一件容器
    public SpriteText one_TitleCounts;                     // 扭蛋直到金技件数出现 
    public SpriteText one_MaxTimes;                        // 剩余XX次
    public SpriteText one_CostGems;                        // XX
    public SpriteText one_TitleTimes;                      // 試一次
    public SpriteText one_TitleTimesBG;                    // 背后白边


    /// <summary>
    /// 刷新不同类型扭蛋信息
    /// </summary>
    public void RefreshDifferLotteryType(NewGashapon_LotteryType _type)
    {
        // The normal gem and friend-value types match no case and change nothing.
        switch(_type)
        {
            case NewGashapon_LotteryType.ProbabilityUp:
                Refresh_ProbabilityUpData();
                break;
            case NewGashapon_LotteryType.UniqueOne:
                Refresh_UniqueOneData();
                break;
        }
    }

    #region 扭蛋UI显示
    /// <summary>
    /// 刷新概率Up剩余时间倒计时
    /// </summary>
    public void Refresh_ProbabilityUpData()
    {
       
    }

    /// <summary>
    /// 刷新独一件POPUI信息
    /// </summary>
    public void Refresh_UniqueOneData()
    {
        UserInfo info = GameRunningData.m_pIns.userInfo;

        one_TitleCounts.Text = info.UniqueOne_Times + GlobalText.Gahsapon_Unique_Time;             
        // Remaining draws are the maximum minus the draws done: with a maximum of 10 and 3 done,
        // the label shows 7.
        one_MaxTimes.Text = (GameConstant.MonopolizeMaxTimes - info.UniqueOne_Times) + "";    
        one_CostGems.Text = GameConstant.Gashapon_UniqueOne_CostGemOneTime + "" ;              
    }
    
    #endregion

    #region 按钮  调用tips(猜你喜欢)
    /// <summary>
    /// 概率Up按钮 
    /// </summary>
    void Invoke_ProbabilityUpBtn()
    {
    }

    /// <summary>
    /// 独一件按钮
    /// </summary>
    void Invoke_UniqueBtn()
    {
        // A full package stops the action before any gem check.
        if (DistributePackageLimit())
        {
            return;
        }
        int uniqueTimes = GameRunningData.m_pIns.userInfo.UniqueOne_Times;
        // 1 when the gem balance covers one unique-one draw, otherwise 0; this is passed on as the
        // allowed draw count.
        int welfareResult = NewGashapon_Data.GetLotteryTimes_ProbabilityUp(GameRunningData.m_pIns.userInfo.gem, GameConstant.Gashapon_UniqueOne_CostGemOneTime);
        GashaponManager.singleton.SetCurGashaponTimes(welfareResult);
        GashaponManager.singleton.DisplayLotteryPopupDialog(EggType.UniqueOne,uniqueTimes, GameConstant.MonopolizeMaxTimes, WeaponFactory.Instance().CreateWeapon(GameConstant.GetMonopolizeWeapon()));
    }

    bool DistributePackageLimit()
    {
        // The select sound plays whether or not the limit blocks the action.
        SoundController.m_pIns.PlaySoundByName("Select");
        if (UIMenu_Stage.singleton.HandlePackageUpperLimit())
        {
            return true;
        }
        return false;
    }
    #endregion
}
