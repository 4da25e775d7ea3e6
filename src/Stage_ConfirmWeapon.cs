/*
 * The confirm panel before a stage (UIMenu_Stage's Pre_Confirming prefab): it shows the weapons
 * going into the battle, the three equipped ones in slots 1-3 and the hired helper's in slot 4.
 * A slot button asks UIMenu_Stage.Confirm_InquireWeapon(slot) for the weapon's details; empty
 * slots are hidden.
 */
using System.Collections.Generic;
using UnityEngine;

public class Stage_ConfirmWeapon : MonoBehaviour
{
	public static Stage_ConfirmWeapon singleton;

	/// <summary>
	/// 武器栏位 1-4 (第4个是佣兵的武器)
	/// </summary>
	public List<UIButton> btn_Weapons;
	public List<SpriteText> text_WeaponName;
	public List<SpriteText> text_WeaponLevel;
	public SpriteText text_FriendName;

	void Awake()
	{
		singleton = this;
	}

	public void Init_ConfirmingPanel()
	{
		Package package = GameRunningData.m_pIns.package;
		for (int i = 0; i < btn_Weapons.Count; i++)
		{
			Weapon weapon = null;
			if (i < 3 && i < package.currentEquips.Count)
			{
				weapon = package.weapons[package.currentEquips[i]];
			}
			else if (i == 3 && GameRunningData.m_pIns.selectFriend != null)
			{
				FriendInfo friend = GameRunningData.m_pIns.selectFriend;
				if (friend.weapon == null)
				{
					friend.weapon = WeaponFactory.Instance().CreateWeapon(friend.weaponId);
				}
				weapon = friend.weapon;
			}
			SetSlot(i, weapon);
		}

		if (text_FriendName != null)
		{
			text_FriendName.Text = GameRunningData.m_pIns.selectFriend != null ? GameRunningData.m_pIns.selectFriend.name : string.Empty;
		}
	}

	private void SetSlot(int _index, Weapon _weapon)
	{
		btn_Weapons[_index].gameObject.SetActive(_weapon != null);
		if (_weapon == null)
		{
			return;
		}
		btn_Weapons[_index].scriptWithMethodToInvoke = UIMenu_Stage.singleton;
		btn_Weapons[_index].methodWithParam = "Confirm_InquireWeapon(" + (_index + 1) + ")";
		if (_index < text_WeaponName.Count)
		{
			text_WeaponName[_index].Text = _weapon.name;
		}
		if (_index < text_WeaponLevel.Count)
		{
			text_WeaponLevel[_index].Text = "Lv" + _weapon.Level;
		}
	}
}
