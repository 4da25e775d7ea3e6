/*
 * Switches the main menu between four panels (weapons, gem and gold shop, skills, and character
 * shop) when their tab buttons are clicked. Each Invoke_Open method first returns early while the
 * skill tutorial is starting. It then sets the ad banner, plays the click sound, gives one entry
 * of TopButtonList and Pic state 1 and the other three state 0, and activates only its own panel.
 * The static m_pIns, set in Awake, lets other scripts reach this controller. Two query methods
 * report whether the character shop or the skill panel is active.
 */
using UnityEngine;

public class PanelUIController : MonoBehaviour
{


    /// <summary>
    /// Assigned in Awake, so other scripts can use it only once this component has awoken; a second
    /// instance would overwrite it.
    /// </summary>
    public static PanelUIController m_pIns;
    /// <summary>
    /// The open methods below index this as 0 weapons, 1 gem shop, 2 skills and 3 character shop,
    /// so it must hold at least four entries.
    /// </summary>
    public UIStateToggleBtn[] TopButtonList;
    /// <summary>
    /// Follows the same index order as TopButtonList; each open method sets exactly one entry to
    /// state 1 and the rest to 0.
    /// </summary>
    public UIStateToggleBtn[] Pic;

    public GameObject Panel_Skill;						//技能面板
    public GameObject Panel_Weapons;					//神器面板

    public GameObject panel_Shop;						//宝石商店面板
    public GameObject panel_CharacterShop;				//角色商店面板

    void Awake()
    {
        m_pIns = this;
    }

    void Start()
    {
        // Only the skill panel is hidden at start; the other three panels keep whatever active
        // state the scene gives them.
        Panel_Skill.SetActive(false);
    }

    void Update()
    {

    }

    /// <summary>
    /// 神杖按钮点击切换显示
    /// </summary>
    public void Invoke_OpenWeaponPanel()
    {
        // While the skill tutorial is starting, tab clicks are ignored and the current panel stays
        // in place.
        if (Tutorial_MenuUI.instance.IsSkillTutorialBeginning())
        {
            return;
        }

        #region 广告关闭
        AdMobAndroid.hideBanner(true);
        #endregion


        SoundController.m_pIns.PlaySoundByName("Select");

        SingleWeaponPanel.instance.ResetAnimMotion(false);

        TopButtonList[0].SetState(1);
        TopButtonList[1].SetState(0);
        TopButtonList[2].SetState(0);
        TopButtonList[3].SetState(0);

        Pic[0].SetState(1);
        Pic[1].SetState(0);
        Pic[2].SetState(0);
        Pic[3].SetState(0);
        //是否激活角色面板
        Character_Slider.instance.SetCurPanelActive(false);

        Panel_Skill.SetActive(false);
        Panel_Weapons.SetActive(true);
        panel_Shop.SetActive(false);
        panel_CharacterShop.SetActive(false);
    }
    /// <summary>
    /// 宝石按钮点击切换显示
    /// </summary>
    public void Invoke_OpenGemAndGoldShopPanel()
    {
        if (Tutorial_MenuUI.instance.IsSkillTutorialBeginning())
        {
            return;
        }
        #region 广告开启 OR 关闭

        // The banner is shown only when remove-ads has not been bought and AdPluginsManager
        // reports ads enabled; otherwise it is left in its current state.
        if (GameRunningData.m_pIns.userInfo.isBuyRemoveAds != 1)
        {
            if (AdPluginsManager.instance.isOpenAds)
            {
                AdMobAndroid.hideBanner(false);
                AdPluginsManager.instance.AdMobIOScreate();
            }
        }
        #endregion
        //升级面板的关闭
        WeaponUpgradeManager.instance.SettingUpgradePanel(false);
        //关闭文字提示
        SingleWeaponPanel.instance.ResetAnimMotion(false);
        SoundController.m_pIns.PlaySoundByName("Select");

        TopButtonList[0].SetState(0);
        TopButtonList[1].SetState(1);
        TopButtonList[2].SetState(0);
        TopButtonList[3].SetState(0);

        Pic[0].SetState(0);
        Pic[1].SetState(1);
        Pic[2].SetState(0);
        Pic[3].SetState(0);

        Character_Slider.instance.SetCurPanelActive(false);

        panel_Shop.SetActive(true);
        Panel_Weapons.SetActive(false);
        Panel_Skill.SetActive(false);
        panel_CharacterShop.SetActive(false);
    }

    /// <summary>
    /// 技能按钮点击切换显示
    /// </summary>
    public void Invoke_OpenSkillPanel()
    {
        if (Tutorial_MenuUI.instance.IsSkillTutorialBeginning())
        {
            return;
        }
        #region 免费广告关闭
        AdMobAndroid.hideBanner(true);
        #endregion

        WeaponUpgradeManager.instance.SettingUpgradePanel(false);
        SingleWeaponPanel.instance.ResetAnimMotion(false);
        SoundController.m_pIns.PlaySoundByName("Select");

        TopButtonList[0].SetState(0);
        TopButtonList[1].SetState(0);
        TopButtonList[2].SetState(1);
        TopButtonList[3].SetState(0);

        Pic[3].SetState(0);
        Pic[0].SetState(0);
        Pic[1].SetState(0);
        Pic[2].SetState(1);

        Character_Slider.instance.SetCurPanelActive(false);
        Panel_Skill.SetActive(true);
        Panel_Weapons.SetActive(false);
        panel_Shop.SetActive(false);
        panel_CharacterShop.SetActive(false);

        // Runs after Panel_Skill is activated, so the skill map is entered with its panel already
        // visible; the tutorial step follows it.
        SkillViewManager.instance.EnterSkillMap();
        Tutorial_MenuManager.instance.Skill_Upgrade();
    }

    /// <summary>
    /// 点击角色商店切换
    /// </summary>
    public void Invoke_OpenCharactShop()
    {
        if (Tutorial_MenuUI.instance.IsSkillTutorialBeginning())
        {
            return;
        }

        #region 广告关闭
        AdMobAndroid.hideBanner(true);
        #endregion

        SoundController.m_pIns.PlaySoundByName("Select");
        Character_Upgrade.instance.obj_Parent.SetActive(false);

        TopButtonList[0].SetState(0);
        TopButtonList[1].SetState(0);
        TopButtonList[2].SetState(0);
        TopButtonList[3].SetState(1);

        Pic[3].SetState(1);
        Pic[0].SetState(0);
        Pic[1].SetState(0);
        Pic[2].SetState(0);

        panel_CharacterShop.SetActive(true);
        Panel_Skill.SetActive(false);
        Panel_Weapons.SetActive(false);
        panel_Shop.SetActive(false);

        // Character_Slider is prepared for the shop before its panel is marked active, and the
        // character-shop tutorial step runs last.
        Character_Slider.instance.RestoreLayer_Characters();
        Character_Slider.instance.EnterCharacterShop();
        Character_Slider.instance.SetUpgradeGoing(false);

        //是否激活角色面板
        Character_Slider.instance.SetCurPanelActive(true);

        Tutorial_MenuManager.instance.CharacterShop_EnterMap();

    }

    /// <summary>
    /// 判断人物面板是否打开
    /// </summary>
    /// <returns></returns>
    public bool IsCharacterShopOpenning()
    {
        // Reads activeSelf, so it reflects this panel's own flag even when a parent object is
        // inactive.
        return panel_CharacterShop.activeSelf;
    }

    /// <summary>
    /// 判断技能商店是否打开
    /// </summary>
    /// <returns></returns>
    public bool IsSkillShopOpenning()
    {
        return Panel_Skill.activeSelf;
    }

}
