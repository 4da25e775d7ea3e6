/*
 * Keeps the player's gold and gem amounts and their on-screen labels in step. The Add and Sub
 * methods change the amount stored in GameRunningData's user info, write the new value into the
 * labels of the main, shop, slot, skill and shop-buy screens, and save the profile. The gem
 * methods then also refresh SomeTipsManager. DisplayGoldNum only redraws labels from the stored
 * values; it runs once at Start.
 */
using UnityEngine;

//金币钻石的显示
public class GoldAndGemShow : MonoBehaviour
{
    #region Attr
    /// <summary>
    /// Awake sets this to the last instance that woke, so other scripts can reach the labels;
    /// reading it before any Awake gives null.
    /// </summary>
    public static GoldAndGemShow m_pIns;
    #endregion

    #region Unity method
    void Awake()
    {
        m_pIns = this;
    }

	/// <summary>
	/// Start runs after Awake, so the labels show the saved amounts before any Add or Sub call
	/// changes them.
	/// </summary>
	void Start()
    {
        DisplayGoldNum();
    }
    #endregion

    #region Other method
    /// <summary>
    /// These labels are Inspector references, and the methods below write to them without null
    /// checks, so each one must be assigned.
    /// </summary>
    public SpriteText GoldNum;
    public SpriteText GemNum;

    public SpriteText ShopGoldNum;
    public SpriteText ShopGemNum;

    public SpriteText SlotGoldNum;
    public SpriteText SlotGemNum;

    public SpriteText SkillGoldNum;
    public SpriteText SkillGemNum;

    public SpriteText shopBuyGoldNum;
    public SpriteText shopBuyGemNum;
    
    public SpriteText characterShopGoldNum;
    public SpriteText characterShopGemNum;

    /// <summary>
    /// A negative argument lowers the balance, and the result is not clamped. Example: a balance of
    /// 500 with AddGold(250) shows 750 on each updated gold label and is saved at once.
    /// </summary>
    public void AddGold(int Gold)
    {
        GameRunningData.m_pIns.userInfo.gold += Gold;
        GoldNum.Text = GameRunningData.m_pIns.userInfo.gold.ToString();

        ShopGoldNum.Text = GameRunningData.m_pIns.userInfo.gold.ToString();
        SlotGoldNum.Text = GameRunningData.m_pIns.userInfo.gold.ToString();
        SkillGoldNum.Text = GameRunningData.m_pIns.userInfo.gold.ToString();
        shopBuyGoldNum.Text = GameRunningData.m_pIns.userInfo.gold.ToString();
        // The save comes after the label writes, so an unassigned label throws before the profile
        // is saved.
        ProfileManager.GetSingleton().SaveUserInfo();
    }

    /// <summary>
    /// There is no balance check here, so a caller that must stay at zero or above has to test
    /// userInfo.gold first. Example: 300 minus 500 shows -200.
    /// </summary>
    public void SubGold(int Gold)
    {
        GameRunningData.m_pIns.userInfo.gold -= Gold;
        GoldNum.Text = GameRunningData.m_pIns.userInfo.gold.ToString();
        SlotGoldNum.Text = GameRunningData.m_pIns.userInfo.gold.ToString();

        ShopGoldNum.Text = GameRunningData.m_pIns.userInfo.gold.ToString();
        SkillGoldNum.Text = GameRunningData.m_pIns.userInfo.gold.ToString();
        shopBuyGoldNum.Text = GameRunningData.m_pIns.userInfo.gold.ToString();
        ProfileManager.GetSingleton().SaveUserInfo();
    }

    /// <summary>
    /// Follows the same order as SubGold for gems, then refreshes SomeTipsManager after the save.
    /// </summary>
    public void SubGem(int Gem)
    {
        GameRunningData.m_pIns.userInfo.gem -= Gem;
        SlotGemNum.Text = GameRunningData.m_pIns.userInfo.gem.ToString();

        ShopGemNum.Text = GameRunningData.m_pIns.userInfo.gem.ToString();
        GemNum.Text = GameRunningData.m_pIns.userInfo.gem.ToString();
        SkillGemNum.Text = GameRunningData.m_pIns.userInfo.gem.ToString();
        shopBuyGemNum.Text = GameRunningData.m_pIns.userInfo.gem.ToString();
        ProfileManager.GetSingleton().SaveUserInfo();
        SomeTipsManager.m_pIns.RefreshData();
    }

    public void AddGem(int Gem)
    {
        GameRunningData.m_pIns.userInfo.gem += Gem;
        SlotGemNum.Text = GameRunningData.m_pIns.userInfo.gem.ToString();
        GemNum.Text = GameRunningData.m_pIns.userInfo.gem.ToString();

        ShopGemNum.Text = GameRunningData.m_pIns.userInfo.gem.ToString();
        SkillGemNum.Text = GameRunningData.m_pIns.userInfo.gem.ToString();
        shopBuyGemNum.Text = GameRunningData.m_pIns.userInfo.gem.ToString();
        ProfileManager.GetSingleton().SaveUserInfo();
        SomeTipsManager.m_pIns.RefreshData();
    }

    /// <summary>
    /// Redraws all twelve labels from the stored amounts, including the character-shop pair,
    /// without changing or saving anything. Call it after the values have been changed elsewhere.
    /// </summary>
    public void DisplayGoldNum()
    {
        GoldNum.Text = GameRunningData.m_pIns.userInfo.gold.ToString();
        GemNum.Text = GameRunningData.m_pIns.userInfo.gem.ToString();

        ShopGoldNum.Text = GameRunningData.m_pIns.userInfo.gold.ToString();
        ShopGemNum.Text = GameRunningData.m_pIns.userInfo.gem.ToString();
        SlotGoldNum.Text = GameRunningData.m_pIns.userInfo.gold.ToString();
        SlotGemNum.Text = GameRunningData.m_pIns.userInfo.gem.ToString();
        SkillGoldNum.Text = GameRunningData.m_pIns.userInfo.gold.ToString();
        SkillGemNum.Text = GameRunningData.m_pIns.userInfo.gem.ToString();

        shopBuyGemNum.Text = GameRunningData.m_pIns.userInfo.gem.ToString();
        shopBuyGoldNum.Text = GameRunningData.m_pIns.userInfo.gold.ToString();
        characterShopGoldNum.Text = GameRunningData.m_pIns.userInfo.gold.ToString();
        characterShopGemNum.Text = GameRunningData.m_pIns.userInfo.gem.ToString();
    }
    #endregion
}
