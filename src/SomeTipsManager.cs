/*
 * Counts how many things the player can afford right now and shows each count on a badge for
 * weapons, characters, gem-shop bombs and skills. Each Refresh method recomputes one counter from
 * GameRunningData's package and userInfo and writes it to its SpriteText. RefreshData runs all
 * four, sums them into allSumTips, asks NewMenuUIController to refresh its shop tip and hides each
 * badge whose count is zero. Start does the same work once, and the shop's purchase callbacks call
 * RefreshData after changing currency.
 */
using UnityEngine;

public class SomeTipsManager : MonoBehaviour
{
    public static SomeTipsManager m_pIns;
    public GameObject weaponTips;
    public SpriteText weaponNum;

    public GameObject characterTips;
    public SpriteText characterNum;

    public GameObject gemTips;
    public SpriteText gemNum;

    public GameObject skillTips;
    public SpriteText skillNum;

    //要显示的数字
    public int weaponTipNum;
    public int characterTipNum;
    public int gemTipsNum;
    public int skillTipsNum;

    /// <summary>
    /// The sum of the four counters, recomputed only by Start and RefreshData.
    /// </summary>
    public int allSumTips;

    void Awake()
    {
        m_pIns = this;
    }
	void Start () 
    {
        RefreshWeaponNum();
        RefrehsCharacterNum();
        RefreshGemNum();
        RefreshSkillNum();
        allSumTips = weaponTipNum + characterTipNum + gemTipsNum + skillTipsNum;
        // Called only after allSumTips has been updated with the new counts.
        NewMenuUIController.m_pIns.RefreshShopTipNum();
        if (weaponTipNum == 0)
        {
            weaponTips.SetActive(false);
        }
        else
        {
            weaponTips.SetActive(true);
        }
        if (characterTipNum == 0)
        {
            characterTips.SetActive(false);
        }
        else
        {
            characterTips.SetActive(true);
        }
        if (gemTipsNum == 0)
        {
            gemTips.SetActive(false);
        }
        else
        {
            gemTips.SetActive(true);
        }
        if (skillTipsNum == 0)
        {
            skillTips.SetActive(false);
        }
        else
        {
            skillTips.SetActive(true);
        }
	}


    public void RefreshWeaponNum()
    {
        weaponTipNum = 0;
        UserInfo userInfo = GameRunningData.m_pIns.userInfo;
 
        foreach (var item in GameRunningData.m_pIns.package.weapons)
        {
            // A weapon counts when it is unlocked for userInfo.Days, not yet purchased and not
            // priced in RMB, and the matching currency covers PurchasePrice (gold for COINS, gems
            // for GEMS). For example, a 500-coin weapon counts with 600 gold but not with 400.
            if (GameRunningData.m_pIns.package.weapons[item.Key].DoesTheWeaponUnlocked(userInfo.Days)
                && !GameRunningData.m_pIns.package.weapons[item.Key].IsWeaponPurchased() && !GameRunningData.m_pIns.package.weapons[item.Key].purchaseSpendType.Equals(COSTTYPE.RMB)
                )
            {
                if (GameRunningData.m_pIns.package.weapons[item.Key].purchaseSpendType.Equals(COSTTYPE.COINS) && GameRunningData.m_pIns.userInfo.gold >= GameRunningData.m_pIns.package.weapons[item.Key].PurchasePrice)
                {
                    weaponTipNum ++;
                }
                if (GameRunningData.m_pIns.package.weapons[item.Key].purchaseSpendType.Equals(COSTTYPE.GEMS) && GameRunningData.m_pIns.userInfo.gem >= GameRunningData.m_pIns.package.weapons[item.Key].PurchasePrice)
                {
                    weaponTipNum++;
                }
            }
        }
        weaponNum.Text = weaponTipNum.ToString();
    }
    public void RefrehsCharacterNum()
    {
        characterTipNum = 0;
        foreach (var item in GameRunningData.m_pIns.package.characters)
        {
            // A character counts if it is not yet bought and not priced in RMB, and the comparison
            // always uses the gem balance, whatever its purchaseType.
            if (!GameRunningData.m_pIns.package.characters[item.Key].IsBuyingPlayer() && !GameRunningData.m_pIns.package.characters[item.Key].purchaseType.Equals(COSTTYPE.RMB))
            {
                if (GameRunningData.m_pIns.userInfo.gem >= GameRunningData.m_pIns.package.characters[item.Key].PurchasePrice)
                {
                    characterTipNum++;
                    // The label is written only when the count goes up, so with a zero count it
                    // keeps its earlier text; the badge itself is then hidden by Start or
                    // RefreshData.
                    characterNum.Text = characterTipNum.ToString();
                } 
            }
        }
    }

    public void RefreshGemNum()
    {
        gemTipsNum = 0;
        // Integer division gives how many 20-gem bomb purchases the balance covers: 45 gems gives
        // 2, and 19 gives 0.
        gemTipsNum = GameRunningData.m_pIns.userInfo.gem / 20;
        gemNum.Text = gemTipsNum.ToString();
    }
    public void RefreshSkillNum()
    {
        skillTipsNum = 0;
        foreach (var item in GameRunningData.m_pIns.package.skills)
        {
            // A skill counts when it is unlocked, below max level, and the currency named by its
            // currency field covers GetUpgradeCost().
            if (GameRunningData.m_pIns.package.skills[item.Key].DoesSkillUnlock() && !GameRunningData.m_pIns.package.skills[item.Key].IsMaxLv())
            {
                if (GameRunningData.m_pIns.package.skills[item.Key].currency.Equals(COSTTYPE.COINS) && GameRunningData.m_pIns.userInfo.gold >= GameRunningData.m_pIns.package.skills[item.Key].GetUpgradeCost())
                {
                    skillTipsNum++;
                }
                if (GameRunningData.m_pIns.package.skills[item.Key].currency.Equals(COSTTYPE.GEMS) && GameRunningData.m_pIns.userInfo.gem >= GameRunningData.m_pIns.package.skills[item.Key].GetUpgradeCost())
                {
                    skillTipsNum++;
                }

            }
        }
        skillNum.Text = skillTipsNum.ToString();
    }

    public void RefreshData()
    {
        RefreshWeaponNum();
        RefrehsCharacterNum();
        RefreshGemNum();
        RefreshSkillNum();
        allSumTips = weaponTipNum + characterTipNum + gemTipsNum + skillTipsNum;
        NewMenuUIController.m_pIns.RefreshShopTipNum();
        // Each badge is shown when its count is non-zero and hidden when it is zero.
        if (weaponTipNum == 0)
        {
            weaponTips.SetActive(false);
        }
        else
        {
            weaponTips.SetActive(true);
        }
        if (characterTipNum == 0)
        {
            characterTips.SetActive(false);
        }
        else
        {
            characterTips.SetActive(true);
        }
        if (gemTipsNum == 0)
        {
            gemTips.SetActive(false);
        }
        else
        {
            gemTips.SetActive(true);
        }
        if (skillTipsNum == 0)
        {
            skillTips.SetActive(false);
        }
        else
        {
            skillTips.SetActive(true);
        }
    }
}
