/*
 * Handles a weapon skill upgrade request started by a button press. ClickBtnEvent runs its checks
 * in order: a weapon is selected, its skill is below the max level, _pro is positive, and the
 * player has enough gold. The first check that fails shows a tip dialog and stops. If all pass, a
 * confirm dialog wraps the server request. The request's success callback deducts gold and gems,
 * saves the profile and plays the close animation, while its failure callback turns server codes
 * into dialogs.
 */
using UnityEngine;
using System.Collections.Generic;

public class WeaponUpgradeSkillManager : MonoBehaviour
{
    private static DialogConfirmCallback _logicFinishImmediateSucceedCallback;
    int maxItemCount = 4;

    /// <summary>
    /// 判断升级是否成功
    /// </summary>
    public bool IsSuccessUpgradeSkill(int _itemCounts)
    {
        return true;
    }

    /// <summary>
    /// _selectWeaponIndex of -1 means no weapon is selected; any other value indexes the package
    /// weapon list, and _pro, _clickCounts and the item indexes are sent to the server as strings.
    /// </summary>
    public void ClickBtnEvent(int _selectWeaponIndex, List<int> _itemIndex, float _pro, int _clickCounts)
    {
        //选中武器
        if (_selectWeaponIndex == -1)
        {
            DialogManager.instance.Init(GlobalText.Reward_TipHead, GlobalText.Equip_WeaponSkill_TipNoWeapons, null);
            return;
        }

        Weapon _weapon = GameRunningData.m_pIns.package.weapons[_selectWeaponIndex];
        // Taken before the request so that the later gold and gem deductions are priced at the
        // level the upgrade started from.
        int originLevel = _weapon.SkillLevel;//original skill level
        // A fresh weapon is built from the same identifier before the request and is later passed
        // to CloseDoorAnim with the result.
        Weapon oldWeapon = WeaponFactory.Instance().CreateWeapon(_weapon.GetWeaponIdentifier());
        if (_weapon.SkillLevel >= _weapon.maxSkilllevel)
        {
            DialogManager.instance.Init(GlobalText.Reward_TipHead, GlobalText.Equip_WeaponSkill_MaxSkillLevel, null);
            return;
        }

        string str = string.Empty;

        if (_pro <= 0)
        {
            DialogManager.instance.Init(GlobalText.Reward_TipHead, GlobalText.Equip_WeaponSkill_TipNoItemsOrGems, null);
            return;
        }

        // The gold cost depends on the current skill level; too little gold offers the coin shop
        // instead of the upgrade.
        if (GameRunningData.m_pIns.userInfo.gold < GameConstant.SkillUp_NeedCoins(_weapon.SkillLevel))
        {
            DialogManager.instance.Init(GlobalText.Reward_TipHead, GlobalText.Equip_WeaponSkill_TipNoEnoughCoins,
                    delegate()
                    {
                        CoinShopController.instance.ShowShopPanel();
                    },
                null);
            return;
        }

        str = GlobalText.Equip_WeaponSkill_SureToUpgrade;
        bool isSkillUpSuccess = false;

        DialogManager.instance.Init(
            GlobalText.Reward_TipHead, str, 
            delegate()
            {
                string itemIndexs = string.Empty;
                // Joins the indexes with ';' and drops the trailing separator, e.g. [2, 5, 7]
                // gives "2;5;7;" and then "2;5;7"; an empty list stays an empty string.
                if (_itemIndex.Count > 0)
                {
                    foreach (int i in _itemIndex)
                    {
                        itemIndexs = itemIndexs + i + ";";
                    }
                    itemIndexs = itemIndexs.Remove(itemIndexs.Length - 1, 1);
                }
                // Read once when the player confirms, and reused in the success callback to decide
                // whether to post the tutorial end node.
                int tutorialProgress = GameRunningData.m_pIns.userInfo.tutorialProgress;
                if (tutorialProgress == GameConstant.Tutorial_UpgradeSkill_BeginningTeachNode)
                {
                    UIMenu_Tutorial.singleton.Equip_WeaponSkill_RestoreGameObjects();
                }
                C2SManager.m_pIns.UpgradeSkill(_selectWeaponIndex.ToString(), _weapon.maxSkilllevel.ToString(),
                    itemIndexs, _pro.ToString(), _clickCounts.ToString(),
                    delegate(string[] strs)
                    {
                        if (tutorialProgress == GameConstant.Tutorial_UpgradeSkill_BeginningTeachNode)
                        {
                            C2SManager.m_pIns.PostTeachingNode(GameConstant.Tutorial_UpgradeSkill_EndTeachNode,
                                delegate(string[] a)
                                {
                                },
                                delegate(string[] a)
                                {
                                });
                            ScrollListManager.instance.packageList.RestoreScrollistMoving();
                        }
                        // "0" marks a successful upgrade and "1" a failed one; an empty response
                        // or any other code leaves the result false.
                        if (strs.Length > 0 && strs[0].Equals("0"))
                        {
                            isSkillUpSuccess = true;
                        }
                        else if (strs.Length > 0 && strs[0].Equals("1"))
                        {
                            isSkillUpSuccess = false;
                        }
                        int toolNum = 0;
                        // The costs are deducted whatever the upgrade result, because this
                        // callback means the request itself went through.
                        GameRunningData.m_pIns.userInfo.gold -= GameConstant.SkillUp_NeedCoins(originLevel);
                        // toolNum is passed by ref to the gem cost calculation; its value is not
                        // read afterwards.
                        GameRunningData.m_pIns.userInfo.gem -= GameConstant.SkillUp_NeedGems(originLevel, _clickCounts, ref toolNum);
                        UIMenuControl.singleton.RefreshUserInfoData();
                        ProfileManager.GetSingleton().SaveUserInfo();
                        UIMenu_WeaponSkill.singleton.CloseDoorAnim(isSkillUpSuccess, oldWeapon);
                    },
                    delegate(string[] strs)
                    {
                        // Server code "120" means too few gems and opens the gem shop, and "130"
                        // means too little gold and opens the coin shop; any other failure shows a
                        // connection error.
                        if (strs.Length > 0 && strs[0].Equals("120"))
                        {// The gem is not enough
                            DialogManager.instance.Init(GlobalText.Reward_TipHead,
                            GlobalText.Result_LackGem_Content,
                                delegate() { ShopController.instance.ShowShopPanel(); },
                            null);
                        }
                        else if (strs.Length > 0 && strs[0].Equals("130"))
                        {// The gold is not enough
                            DialogManager.instance.Init(GlobalText.Reward_TipHead,
                                GlobalText.Equip_WeaponSkill_TipNoEnoughCoins,
                                    delegate()
                                    {
                                        CoinShopController.instance.ShowShopPanel();
                                    },
                                null);
                        }
                        else
                        {
                            DialogManager.instance.Init(GlobalText.Reward_TipHead, GlobalText.Connect_Error, null);
                        }
                    });
            }, null);
    }
}
