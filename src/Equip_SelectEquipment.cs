/*
 * The equipment panel of the equip menu (prefab Prefabs/Equip_Equipment): three weapon slots and the
 * player's leadership (CP). Init_EquipmentPlane shows the weapons of the three slots and recounts
 * GameRunningData.curLeaderShip as the sum of their CP, so a slot that was emptied or swapped is
 * counted afresh on every entry. Each slot's button opens the package to pick a weapon for that slot
 * (UIMenu_Equip.Invoke_EquipWeapon) and its info button the weapon's details
 * (UIMenu_Equip.Invole_WeaponInfo). The CP display obj_PlayerCP moves into the package's head bar
 * while a weapon is being picked (SettingCPPos) and comes back to the panel after.
 */
using UnityEngine;

public class Equip_SelectEquipment : MonoBehaviour {

	public SmallWeaponInfo[]		slotWeapons;		// 三个装备栏的武器 (1~3)
	public UIButton[]				button_Slots;		// 装备栏按钮, 选择武器
	public UIButton[]				button_SlotInfo;	// 装备栏的详细信息按钮

	public GameObject				obj_PlayerCP;		// 领导力
	public SpriteText				text_PlayerCP;		// 当前领导力/上限

	// Where obj_PlayerCP sits under the package's head bar while a weapon is picked.
	public Vector3					cpPosInPackage = new Vector3(250, 0, -1);

	private Transform				cpHomeParent;
	private Vector3					cpHomePos;

	public static Equip_SelectEquipment singleton = null;

	void Awake () {
		singleton = this;
		cpHomeParent = obj_PlayerCP.transform.parent;
		cpHomePos = obj_PlayerCP.transform.localPosition;
	}

	// 初始化装备界面
	public void Init_EquipmentPlane ()
	{
		int[] slots = new int[] {
			GameRunningData.m_pIns.curPriWeaponIndex,
			GameRunningData.m_pIns.curSecWeaponIndex,
			GameRunningData.m_pIns.curThiWeaponIndex
		};

		GameRunningData.m_pIns.curLeaderShip = 0;
		for (int i = 0; i < slots.Length; i++)
		{
			Weapon weapon = null;
			if (slots[i] != -1) {
				GameRunningData.m_pIns.package.weapons.TryGetValue(slots[i], out weapon);
			}

			// The slot number is passed as "1".."3", as UIMenu_Equip's handlers read it.
			button_Slots[i].scriptWithMethodToInvoke = UIMenu_Equip.singleton;
			button_Slots[i].methodWithParam = "Invoke_EquipWeapon(" + (i + 1) + ")";
			button_SlotInfo[i].scriptWithMethodToInvoke = UIMenu_Equip.singleton;
			button_SlotInfo[i].methodWithParam = "Invole_WeaponInfo(" + (i + 1) + ")";

			if (weapon != null) {
				GameRunningData.m_pIns.curLeaderShip += weapon.cp;
				slotWeapons[i].InitWeaponDetailInfo(weapon);
				button_SlotInfo[i].gameObject.SetActive(true);
			}
			else {
				slotWeapons[i].InitNullDetailInfo();
				button_SlotInfo[i].gameObject.SetActive(false);
			}
		}

		SettingCPPos(null);
		obj_PlayerCP.SetActive(true);
		RefreshEquipCP();
	}

	// 刷新领导力显示
	public void RefreshEquipCP ()
	{
		// E.g. 26 spent of a limit of 31 at level 10 shows "26/31".
		int limit = GameConstant.GetLeaderShip_UpperLimit(GameRunningData.m_pIns.userInfo.level);
		text_PlayerCP.Text = GameRunningData.m_pIns.curLeaderShip + "/" + limit;
	}

	// 领导力显示的位置: null 为装备界面的原位, 否则挂到该物体下(仓库的顶栏)
	public void SettingCPPos (GameObject _parent)
	{
		if (_parent == null) {
			obj_PlayerCP.transform.parent = cpHomeParent;
			obj_PlayerCP.transform.localPosition = cpHomePos;
			return;
		}
		obj_PlayerCP.transform.parent = _parent.transform;
		obj_PlayerCP.transform.localPosition = cpPosInPackage;
		obj_PlayerCP.SetActive(true);
		RefreshEquipCP();
	}
}
