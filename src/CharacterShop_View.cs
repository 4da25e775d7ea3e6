/*
 * Shows the character at a given bag index: its name, its description, three stat bars scaled from
 * the growth table, the player's gold and gems, and whichever of the purchase, upgrade and equip
 * actions apply. Awake publishes the instance that buttons and other scripts call into. Start
 * reads the growth table and shows the equipped character. Buttons are bound to the inherited
 * Invoke_ handlers through a target script and a method string that carries the bag index, so
 * every refresh of the buttons goes through SetCharacterEvent.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 角色商城View
/// </summary>
public class CharacterShop_View : CharacerInteractiveEvent {

	public static CharacterShop_View instance = null;

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// 角色名
	/// </summary>
	public SpriteText title_Name;
	
	/// <summary>
	/// 攻击进度bar
	/// </summary>
	public UIProgressBar bar_Attack;
	
	/// <summary>
	/// 生命进度bar
	/// </summary>
	public UIProgressBar bar_HP;
	
	/// <summary>
	/// 防御进度bar
	/// </summary>
	public UIProgressBar bar_Armor;

	/// <summary>
	/// 角色描述标题
	/// </summary>
	public SpriteText title_DescName;

	/// <summary>
	/// 角色描述
	/// </summary>
	public SpriteText title_Desc;
    /// <summary>
    /// 角色描述+数值（半透明）
    /// </summary>
    public SpriteText title_DescBG;

	/// <summary>
	/// 升级按钮
	/// </summary>
	public UIButton button_Upgrade;

	/// <summary>
	/// 装备按钮
	/// </summary>
	public UIButton button_Equiped;
	
	/// <summary>
	/// 购买按钮
	/// </summary>
	public UIButton button_Purchase;

	/// <summary>
	/// 已拥有中的装备图片标志
	/// </summary>
	public GameObject pic_OwnEquiped;

	/// <summary>
	/// 钻石价格
	/// </summary>
	public SpriteText title_CostGems;
	
	/// <summary>
	/// 金币价格
	/// </summary>
	public SpriteText title_CostCoins;
	
	/// <summary>
	/// RMB价格
	/// </summary>
	public SpriteText title_CostRMB;

	/// <summary>
	/// 钱
	/// </summary>
	public GameObject obj_Money;
	
	/// <summary>
	/// 拥有金币
	/// </summary>
	public SpriteText title_OwnCoins;
	
	/// <summary>
	/// 拥有钻石
	/// </summary>
	public SpriteText title_OwnGems;

	/// <summary>
	/// 各角色的属性列表（在各升级按钮上说明）
	/// </summary>
	public Dictionary<string, CharacterGrid> grids;

	/// <summary>
	/// 当前显示编号
	/// </summary>
	private int bagID;
	
	
	// Use this for initialization
	void Start () {
		// The grids must be loaded before Update_CharacterAttributes runs, because it indexes them
		// to size the bars.
		grids = CharacterXmlInfo.GetInstance().GetGrids();
		int t_bagid = GameRunningData.m_pIns.userInfo.character;
		Update_CharacterAttributes (t_bagid);
		RefreshOwnMoney ();
	}

	/// <summary>
	/// 更新当前角色信息
	/// </summary>
	/// <param name="_bagid">日志背包编号.</param>
	public void Update_CharacterAttributes(int _bagid)
	{
		Character t_character = GameRunningData.m_pIns.package.characters [_bagid];
		title_Name.Text = t_character.name;
		title_Desc.Text = t_character.desc;

		title_DescName.Text = t_character.descName;
		// The description text shows each X as three spaces, while the background text carries the
		// same sentence with desc_value in place of X.
		title_Desc.Text = t_character.desc.Replace ("X", "   ");
        title_DescBG.Text = t_character.desc.Replace("X", t_character.desc_value);

		///ATTENTION:无数值章的数据
		try{
			// Each bar is (base + (Level - 1) × per-level) / Character_MaxGrid. For example, base
			// 2 and per-level 0.5 at level 3 give 3 / Character_MaxGrid. If the character's id is
			// missing from the growth table, the lookup throws and the catch sets all three bars
			// to zero.
			bar_Attack.Value = (grids [t_character.id].grid_BaseAttack + (t_character.Level - 1) * grids [t_character.id].grid_AttackAdd) / GameConstant_StandAlone.Character_MaxGrid;
			bar_HP.Value = (grids [t_character.id].grid_BaseHP + (t_character.Level - 1) * grids [t_character.id].grid_HPAdd) / GameConstant_StandAlone.Character_MaxGrid;
			bar_Armor.Value = (grids [t_character.id].grid_BaseArmor + (t_character.Level - 1) * grids [t_character.id].grid_ArmorAdd) / GameConstant_StandAlone.Character_MaxGrid;
		}catch{
				bar_Attack.Value = 0f;
				bar_HP.Value = 0f;
				bar_Armor.Value = 0f;
		}
		SetCharacterEvent (_bagid);
	}

	/// <summary>
	/// 据实调控各按钮
	/// </summary>
	public void SetCharacterEvent(int _bagid)
	{
		// Everything is hidden first, so only the controls for the character's current state end
		// up visible.
		button_Upgrade.gameObject.SetActive (false);
		button_Equiped.gameObject.SetActive (false);
		button_Purchase.gameObject.SetActive (false);
		pic_OwnEquiped.SetActive (false);


		Character t_character = GameRunningData.m_pIns.package.characters [_bagid];
		// A character not yet bought gets only the purchase button and its price. The early return
		// also skips RefreshOwnMoney.
		if (!t_character.IsBuyingPlayer ()) {//购买1次后
			button_Purchase.gameObject.SetActive (true);
			button_Purchase.scriptWithMethodToInvoke = instance;
			// Builds a call string such as "Invoke_PurchaseCharacter(4)", which the button
			// resolves on the static instance.
			button_Purchase.methodWithParam = "Invoke_PurchaseCharacter(" + _bagid + ")";
			SettingPurchaseInfo (t_character);
			return;
		}
		if (!t_character.IsMaxLevel ()) {
			button_Upgrade.gameObject.SetActive (true);
			button_Upgrade.scriptWithMethodToInvoke = instance;
			button_Upgrade.methodWithParam = "Invoke_OpenUpgrade(" + _bagid + ")";
		}
		// The equip button appears only for a character other than the equipped one; for the
		// equipped one, the equipped marker shows instead.
		if(GameRunningData.m_pIns.userInfo.character != _bagid)
		{
			button_Equiped.gameObject.SetActive (true);
			button_Equiped.scriptWithMethodToInvoke = instance;
			button_Equiped.methodWithParam = "Invoke_EquipCharacter(" + _bagid + ")";
		}else
		{
			pic_OwnEquiped.SetActive (true);
		}
		RefreshOwnMoney ();
	}

	/// <summary>
	/// Settings the purchase info.
	/// </summary>
	/// <param name="_character">Character.</param>
	private void SettingPurchaseInfo(Character _character)
	{
		title_CostCoins.gameObject.SetActive (false);
		title_CostGems.gameObject.SetActive (false);
		title_CostRMB.gameObject.SetActive (false);
		
		// Shows only the price label for the character's currency. NONE and any unlisted type
		// leave all three labels hidden.
		switch (_character.purchaseType)
		{
		case COSTTYPE.NONE: break;
		case COSTTYPE.COINS:
			title_CostCoins.gameObject.SetActive(true);
			title_CostCoins.Text = _character.PurchasePrice.ToString ();
			break;
		case COSTTYPE.GEMS:
			title_CostGems.gameObject.SetActive(true);
			title_CostGems.Text = _character.PurchasePrice.ToString ();
			break;
		case COSTTYPE.RMB:
			title_CostRMB.gameObject.SetActive(true);
			title_CostRMB.Text = _character.PurchasePrice.ToString ();
			break;
		default: break;
		}
	}

	/// <summary>
	/// 刷新金钱界面
	/// ATTENTION：请于调用该脚本时，调用该函数
	/// </summary>
	public void RefreshOwnMoney()
	{
        UserInfo t_user = GameRunningData.m_pIns.userInfo;
		title_OwnCoins.Text = t_user.gold.ToString();
		title_OwnGems.Text = t_user.gem.ToString();
	}

	/// <summary>
	/// 获得升级按钮
	/// </summary>
	/// <returns>升级按钮.</returns>
	public GameObject GetUpgradeBtn()
	{
		return button_Upgrade.gameObject;
	}

	/// <summary>
	/// 将调控金钱的图层设置级别
	/// </summary>
	/// <param name="_restore">If set to <c>true</c> restore.</param>
	public void SettingMoneyPosZ(bool _restore)
	{
		// The money layer ends at z = -270 when _restore is true and at z = 0 otherwise.
		obj_Money.transform.localPosition = new Vector3 (obj_Money.transform.localPosition.x, obj_Money.transform.localPosition.y,
		                                                 -270f);
		//保持图层感应
		if (!_restore) {
			obj_Money.transform.localPosition = new Vector3 (obj_Money.transform.localPosition.x, obj_Money.transform.localPosition.y,
		                                                 0f); 
		}
	}
}
