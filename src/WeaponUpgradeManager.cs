/*
 * The weapon upgrade panel of the shop's weapon tab, opened by SingleWeaponPanel's upgrade button.
 * It shows the weapon's level, its bars and the price of the next level (Weapon.GetUpgradeCost, in
 * the weapon's upgradeSpendType); the upgrade-one button pays through
 * GameConstant_StandAlone.DoesDeductCurrency, raises the level by one and saves the package. Not
 * the equip menu's weapon skill upgrade (WeaponUpgradeSkillManager), which raises a skill level by
 * chance with material weapons.
 */
using UnityEngine;

public class WeaponUpgradeManager : MonoBehaviour
{
    /// <summary>
    /// 父物体
    /// </summary>
    public GameObject obj_Parent;

    public SpriteText title_Name;
    public SpriteText title_CurLevel;
    public SpriteText title_NextLevel;

    /// <summary>
    /// 攻击，射速，暴击
    /// </summary>
    public UIProgressBar bar_Attack;
    public UIProgressBar bar_Rate;
    public UIProgressBar bar_Crit;

    /// <summary>
    /// 不同货币文字
    /// </summary>
    public SpriteText title_Coin;
    public SpriteText title_Gem;

    /// <summary>
    /// 升一级
    /// </summary>
    public UIButton button_UpgradeOne;
    public UIButton button_Close;

    /// <summary>
    /// Bag id of the weapon on the panel, -1 before the first opening.
    /// </summary>
    private int bagId = -1;

    public static WeaponUpgradeManager instance = null;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        button_UpgradeOne.scriptWithMethodToInvoke = this;
        button_Close.scriptWithMethodToInvoke = this;
        button_Close.methodToInvoke = "Invoke_Close";
    }

    /// <summary>
    /// 打开/关闭升级面板
    /// </summary>
    public void SettingUpgradePanel(bool _open)
    {
        obj_Parent.SetActive(_open);
        if (_open && bagId != -1)
        {
            RefreshUpgradeInfo();
        }
    }

    /// <summary>
    /// 打开某把武器的升级面板
    /// </summary>
    public void OpenUpgradePanel(int _bagId)
    {
        bagId = _bagId;
        SettingUpgradePanel(true);
        Tutorial_MenuManager.instance.Weapon_UpgradePanel();
    }

    /// <summary>
    /// The tutorial points at this button.
    /// </summary>
    public GameObject GetUpgradeBtn_One()
    {
        return button_UpgradeOne.gameObject;
    }

    void RefreshUpgradeInfo()
    {
        Weapon weapon = GameRunningData.m_pIns.package.weapons[bagId];
        title_Name.Text = weapon.name;
        title_CurLevel.Text = weapon.Level.ToString();

        // Same bars as SingleWeaponPanel: (base + addition * level) / MaxUpgradeGrid.
        ConfigUpgradeCoefficient grid = UpgradeStaticData.Instance().GetWeaponGridInfo(weapon.id);
        bar_Attack.Value = (grid.grid_baseAttack + grid.grid_attackAddition * weapon.Level) / GameConstant_StandAlone.MaxUpgradeGrid;
        bar_Rate.Value = (grid.grid_baseRate + grid.grid_rateAddition * weapon.Level) / GameConstant_StandAlone.MaxUpgradeGrid;
        bar_Crit.Value = (grid.grid_basecrit + grid.grid_critAddition * weapon.Level) / GameConstant_StandAlone.MaxUpgradeGrid;

        title_Coin.gameObject.SetActive(false);
        title_Gem.gameObject.SetActive(false);
        button_UpgradeOne.gameObject.SetActive(false);

        // At the top level no price and no button are shown.
        if (weapon.IsMaxLV())
        {
            title_NextLevel.Text = string.Empty;
            return;
        }
        title_NextLevel.Text = (weapon.Level + 1).ToString();
        switch (weapon.upgradeSpendType)
        {
            case COSTTYPE.COINS:
                title_Coin.gameObject.SetActive(true);
                title_Coin.Text = weapon.GetUpgradeCost().ToString();
                break;
            case COSTTYPE.GEMS:
                title_Gem.gameObject.SetActive(true);
                title_Gem.Text = weapon.GetUpgradeCost().ToString();
                break;
        }
        button_UpgradeOne.gameObject.SetActive(true);
        button_UpgradeOne.methodWithParam = "Invoke_UpgradeOne(" + bagId + ")";
    }

    /// <summary>
    /// 升一级
    /// </summary>
    void Invoke_UpgradeOne(string _bagId)
    {
        int index = int.Parse(_bagId);
        Weapon weapon = GameRunningData.m_pIns.package.weapons[index];
        if (weapon.IsMaxLV())
        {
            return;
        }
        // The price is that of the current level, e.g. 150 per level costs 450 at level 3. On a
        // shortfall DoesDeductCurrency opens the shop tip and nothing changes.
        if (!GameConstant_StandAlone.DoesDeductCurrency(weapon.upgradeSpendType, weapon.GetUpgradeCost()))
        {
            return;
        }
        weapon.Update();
        weapon.UpdateDamage();
        ProfileManager.GetSingleton().SavePackageInfo();

        SoundController.m_pIns.PlaySoundByName("LevelUp");
        RefreshUpgradeInfo();
        SingleWeaponPanel.instance.Init(index, weapon);
        WeaponListManager.instance.RefreshListItem(index);

        Tutorial_MenuManager.instance.Weapon_AfterUp();
    }

    /// <summary>
    /// 关闭面板
    /// </summary>
    void Invoke_Close()
    {
        SoundController.m_pIns.PlaySoundByName("Back");
        SettingUpgradePanel(false);
    }
}
