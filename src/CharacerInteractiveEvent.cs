/*
 * Button handlers for the character shop, called by name through the method strings
 * CharacterShop_View writes onto its buttons. Each one receives the bag index as a string and
 * parses it with int.Parse. Buying deducts currency, equips the character, marks it bought and
 * saves. Equipping records and saves the selection. Upgrading pauses the slider and hands the
 * index to the upgrade panel.
 */
using UnityEngine;

/// <summary>
/// 角色升级事件
/// </summary>
public class CharacerInteractiveEvent : MonoBehaviour {
	
	/// <summary>
	/// 打开升级面板	
	/// </summary>
	/// <param name="_bagid">日志背包中的编号</param>
	private void Invoke_OpenUpgrade(string _bagid)
	{
		Character_Slider.instance.SetUpgradeGoing (true);
		Character_Slider.instance.DisactiveAllCharacters ();
		SoundController.m_pIns.PlaySoundByName ("Select");
		Character_Upgrade.instance.OpenUpgradePanel (int.Parse(_bagid));
		State_ViewPanel.instance.SetStateTransition (Context.State_ShopTip);
        Tutorial_MenuManager.instance.CharacterShop_AfterOneBtn();
	}

	/// <summary>
	/// 购买角色
	/// </summary>
	/// <param name="_bagid">日志背包中的编号</param>
	private void Invoke_PurchaseCharacter(string _bagid)
	{
		SoundController.m_pIns.PlaySoundByName ("Select");
		Character t_character = GameRunningData.m_pIns.package.characters [int.Parse (_bagid)];
        if (t_character.purchaseType == COSTTYPE.RMB)
        {
            // Characters priced in RMB end here, with no deduction, no purchase flag and no save.
            return;
        }
        if (!GameConstant_StandAlone.DoesDeductCurrency(t_character.purchaseType, t_character.PurchasePrice))
        {
            return;
        }
        Invoke_EquipCharacter (_bagid);
		GameRunningData.m_pIns.package.characters [int.Parse (_bagid)].SetBuyingPlayer ();

		ProfileManager.GetSingleton ().SaveCharacterInfo ();
		StatisticsDialyAwardData.Calc_OwnCharacters ();

        SomeTipsManager.m_pIns.RefreshData();
		// The buttons are rebuilt a second time because the rebuild inside Invoke_EquipCharacter
		// ran before SetBuyingPlayer, so the purchase button would otherwise stay on screen.
		CharacterShop_View.instance.SetCharacterEvent (int.Parse (_bagid));
	}

	/// <summary>
	/// 装备角色
	/// </summary>
	/// <param name="_bagid">日志背包中的编号</param>
	private void Invoke_EquipCharacter(string _bagid)
	{
		SoundController.m_pIns.PlaySoundByName ("Select");
		GameRunningData.m_pIns.userInfo.character = int.Parse (_bagid);
		ProfileManager.GetSingleton ().SaveUserInfo ();
		CharacterShop_View.instance.SetCharacterEvent (int.Parse (_bagid));
        ManualSelectCharacters.instance.UpdateTickEquiped();
	}
}
