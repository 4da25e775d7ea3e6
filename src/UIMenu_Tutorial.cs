/*
 * The menu's tutorial overlay for the steps MenuTutorialLogic and GameTutorialManager run by
 * userInfo.tutorialProgress: a dark general mask (obj_Tutorial) with a pointer, one button at a
 * time lifted in front of it (the "bright" button, found through the menu panels' own singletons),
 * and a shield over the bottom bar's buttons. Each step names the button it brightens; the next
 * step, or the close, puts the previous one back at its depth.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIMenu_Tutorial : MonoBehaviour
{
	public static UIMenu_Tutorial singleton = null;

	/// <summary>
	/// 引导遮罩（暗箱）根节点，关闭时整个引导隐藏
	/// </summary>
	public GameObject obj_Tutorial;

	/// <summary>
	/// 通用遮罩（obj_Tutorial 的子物体），可临时移开
	/// </summary>
	public GameObject obj_GeneralMask;

	/// <summary>
	/// 指示箭头
	/// </summary>
	public GameObject obj_Arrow;

	/// <summary>
	/// 底部按钮屏蔽层
	/// </summary>
	public GameObject obj_ShieldBottom;

	/// <summary>
	/// 高亮按钮提到遮罩前面的Z坐标；箭头在按钮上方的距离
	/// </summary>
	public float brightPosZ = -150;
	public float arrowOffsetY = 60;

	/// <summary>
	/// 当前高亮的按钮
	/// </summary>
	[HideInInspector]
	public GameObject obj_CurBright;

	private float oldBrightPosZ;
	private Vector3 generalMaskPos;

	#region Mono
	void Awake()
	{
		singleton = this;
		if (obj_GeneralMask != null)
		{
			generalMaskPos = obj_GeneralMask.transform.localPosition;
		}
		if (obj_ShieldBottom != null)
		{
			obj_ShieldBottom.SetActive(false);
		}
		obj_Tutorial.SetActive(false);
	}
	#endregion

	#region 通用
	/// <summary>
	/// 打开遮罩，把按钮提到遮罩前面，箭头指向它；上一个高亮先还原
	/// </summary>
	private void BrightObject(GameObject _obj)
	{
		RestoreBrightObject();
		obj_Tutorial.SetActive(true);
		if (_obj == null)
		{
			Debug.LogError("Tutorial: no button to bright!");
			return;
		}

		obj_CurBright = _obj;
		Vector3 pos = _obj.transform.localPosition;
		oldBrightPosZ = pos.z;
		_obj.transform.localPosition = new Vector3(pos.x, pos.y, brightPosZ);

		if (obj_Arrow != null)
		{
			obj_Arrow.SetActive(true);
			Vector3 target = _obj.transform.position;
			obj_Arrow.transform.position = new Vector3(target.x, target.y + arrowOffsetY, target.z - 1);
		}
	}

	/// <summary>
	/// 高亮的按钮回到原来的Z坐标，箭头收起
	/// </summary>
	private void RestoreBrightObject()
	{
		if (obj_CurBright != null)
		{
			Vector3 pos = obj_CurBright.transform.localPosition;
			obj_CurBright.transform.localPosition = new Vector3(pos.x, pos.y, oldBrightPosZ);
		}
		obj_CurBright = null;
		if (obj_Arrow != null)
		{
			obj_Arrow.SetActive(false);
		}
	}

	/// <summary>
	/// 显示中的那一个（亮/暗两种底部按钮）
	/// </summary>
	private GameObject ShownBtn(GameObject _bright, GameObject _dark)
	{
		if (_bright != null && _bright.activeSelf)
		{
			return _bright;
		}
		return _dark;
	}

	private GameObject ItemOf(List<GameObject> _list, int _index)
	{
		if (_list == null || _index >= _list.Count)
		{
			return null;
		}
		return _list[_index];
	}

	/// <summary>
	/// _root 下调用 _method 的按钮（methodToInvoke 或 methodWithParam）
	/// </summary>
	private GameObject FindBtnByMethod(GameObject _root, string _method)
	{
		if (_root == null)
		{
			return null;
		}
		foreach (UIButton btn in _root.GetComponentsInChildren<UIButton>(true))
		{
			if (btn.methodToInvoke == _method || btn.methodWithParam == _method)
			{
				return btn.gameObject;
			}
		}
		return null;
	}

	/// <summary>
	/// _root 下名字或方法含 _key 的按钮
	/// </summary>
	private GameObject FindBtnByKey(GameObject _root, string _key)
	{
		if (_root == null)
		{
			return null;
		}
		foreach (UIButton btn in _root.GetComponentsInChildren<UIButton>(true))
		{
			if (btn.gameObject.name.Contains(_key) || (btn.methodToInvoke != null && btn.methodToInvoke.Contains(_key)))
			{
				return btn.gameObject;
			}
		}
		return null;
	}

	/// <summary>
	/// 列表中第一个符合条件的卡片
	/// </summary>
	private GameObject FirstSpirit(ScrollList _list, System.Predicate<DisplaySpirit> _match)
	{
		foreach (DisplaySpirit spirit in _list.spirits)
		{
			if (spirit != null && (_match == null || _match(spirit)))
			{
				return spirit.gameObject;
			}
		}
		return null;
	}

	/// <summary>
	/// 帮手列表中指定兵团的卡片，没有就取第一个
	/// </summary>
	private GameObject HelperCard(LansquenetType _type)
	{
		ScrollList list = ScrollListManager.instance.helpPartnerList;
		GameObject card = FirstSpirit(list, delegate(DisplaySpirit _spirit)
		{
			FriendInfo info;
			return GameRunningData.m_pIns.helpPartnerDic.TryGetValue(_spirit.index, out info) && info.lansquenetType == _type;
		});
		return card != null ? card : FirstSpirit(list, null);
	}

	/// <summary>
	/// 关闭引导（关卡二级菜单）：还原高亮按钮，隐藏遮罩
	/// </summary>
	public void CloseTutorial_Stage2()
	{
		RestoreBrightObject();
		obj_Tutorial.SetActive(false);
	}

	/// <summary>
	/// 关闭引导：还原高亮按钮、底部按钮与通用遮罩，隐藏遮罩
	/// </summary>
	public void CloseTutorial()
	{
		CloseTutorial_Stage2();
		RestoreBottomBtns();
		RestoreGeneralMaskPos();
	}

	/// <summary>
	/// 屏蔽底部按钮
	/// </summary>
	public void ShieldBottomBtns()
	{
		if (obj_ShieldBottom != null)
		{
			obj_ShieldBottom.SetActive(true);
		}
	}

	/// <summary>
	/// 还原底部按钮
	/// </summary>
	public void RestoreBottomBtns()
	{
		if (obj_ShieldBottom != null)
		{
			obj_ShieldBottom.SetActive(false);
		}
	}

	/// <summary>
	/// 移动通用遮罩（如查看帮手详情时移开）
	/// </summary>
	public void SetGeneralMaskPos(Vector3 _pos)
	{
		if (obj_GeneralMask != null)
		{
			obj_GeneralMask.transform.localPosition = _pos;
		}
	}

	public void RestoreGeneralMaskPos()
	{
		SetGeneralMaskPos(generalMaskPos);
	}
	#endregion

	#region 底部按钮
	/// <summary>
	/// 装备按钮
	/// </summary>
	public void BrightEquipBtn()
	{
		UIMenuControl menu = UIMenuControl.singleton;
		BrightObject(ShownBtn(menu.Button_Equip_Bright, menu.Button_Equip_Dark));
	}

	/// <summary>
	/// 战斗按钮
	/// </summary>
	public void BrightBattleBtn()
	{
		UIMenuControl menu = UIMenuControl.singleton;
		BrightObject(ShownBtn(menu.Button_Stage_Bright, menu.Button_Stage_Dark));
	}

	/// <summary>
	/// 回到战斗界面后还原战斗按钮，引导结束
	/// </summary>
	public void ResetBattleBtn()
	{
		CloseTutorial();
	}

	/// <summary>
	/// 扭蛋按钮
	/// </summary>
	public void Lottery_BrightGashaponBtn()
	{
		UIMenuControl menu = UIMenuControl.singleton;
		BrightObject(ShownBtn(menu.Button_Lottery_Bright, menu.Button_Lottery_Dark));
	}
	#endregion

	#region 关卡
	/// <summary>
	/// 第一章
	/// </summary>
	public void Battle_BrightFirstChapterBtn()
	{
		BrightObject(ItemOf(UIMenu_SelectChapter.singleton.area_Chapter_UnlockObj, 0));
	}

	/// <summary>
	/// 第二章
	/// </summary>
	public void Battle_BrightSecondChapterBtn()
	{
		BrightObject(ItemOf(UIMenu_SelectChapter.singleton.area_Chapter_UnlockObj, 1));
	}

	/// <summary>
	/// 第1关（第一章第1小关）
	/// </summary>
	public void Battle_BrightFirstStage()
	{
		BrightObject(ItemOf(UIMenu_Stage.singleton.SubStage_UnlockObj, 0));
	}

	/// <summary>
	/// 第2关（第一章第2小关）
	/// </summary>
	public void Battle_BrightSecondStage()
	{
		BrightObject(ItemOf(UIMenu_Stage.singleton.SubStage_UnlockObj, 1));
	}

	/// <summary>
	/// 第3关（第一章第3小关）
	/// </summary>
	public void Battle_BrightThirdStage()
	{
		BrightObject(ItemOf(UIMenu_Stage.singleton.SubStage_UnlockObj, 2));
	}

	/// <summary>
	/// 第4关（第二章第1小关）
	/// </summary>
	public void Battle_BrightFouthStage()
	{
		BrightObject(ItemOf(UIMenu_Stage.singleton.SubStage_UnlockObj, 0));
	}

	/// <summary>
	/// 选关之后，关卡按钮回到原来的Z坐标
	/// </summary>
	public void Battle_ResetBtnPosZ()
	{
		RestoreBrightObject();
	}

	/// <summary>
	/// 确认面板的开始战斗按钮
	/// </summary>
	public void Bright_StartGameBtn()
	{
		BrightObject(FindBtnByMethod(UIMenu_Stage.singleton.Root_Confirming, "Invoke_Start"));
	}

	/// <summary>
	/// 第3关：特种兵团帮手（引导送了钻石）
	/// </summary>
	public void Bright_FriendWeapon()
	{
		BrightObject(HelperCard(LansquenetType.SpecialTroop));
	}

	/// <summary>
	/// 第4关：三星老兵帮手（引导送了金币）
	/// </summary>
	public void Bright_FriendWeapon_FourStage()
	{
		BrightObject(HelperCard(LansquenetType.Veteran_3Star));
	}
	#endregion

	#region 扭蛋
	/// <summary>
	/// 友情点扭蛋一次
	/// </summary>
	public void LotteryFriendValue_BrightOneTimeBtn()
	{
		BrightObject(UIMenu_Gashapon.singleton.button_FriendValueGashapon);
	}

	/// <summary>
	/// 扭蛋确认按钮
	/// </summary>
	public void LotteryFriendValue_BrightSureBtn()
	{
		BrightObject(UIMenu_Gashapon.singleton.button_ConfirmLottery);
	}

	/// <summary>
	/// 钻石扭蛋一次
	/// </summary>
	public void LotteryGem_BrightOneTime()
	{
		BrightObject(UIMenu_Gashapon.singleton.button_GemGashapon);
	}
	#endregion

	#region 装备
	/// <summary>
	/// 装备界面的装备按钮
	/// </summary>
	public void Equip_BrightEquipmentBtn()
	{
		BrightObject(UIMenu_Equip.singleton.button_Equipment);
	}

	/// <summary>
	/// 副武器栏（第2格）
	/// </summary>
	public void Equip_BrightSubWeaponColumn()
	{
		BrightObject(FindBtnByMethod(UIMenu_Equip.singleton.Root_Equipment, "Invoke_EquipWeapon(2)"));
	}

	/// <summary>
	/// 仓库中第一把未装备的武器
	/// </summary>
	public void Equip_BrightOneWeapon()
	{
		BrightObject(FirstSpirit(ScrollListManager.instance.packageList, delegate(DisplaySpirit _spirit)
		{
			WeaponSpirit weapon = _spirit as WeaponSpirit;
			return weapon == null || !weapon.isEquip;
		}));
	}

	/// <summary>
	/// 仓库中第一把武器
	/// </summary>
	public void Bright_FIrstWeapon_Package()
	{
		BrightObject(FirstSpirit(ScrollListManager.instance.packageList, null));
	}
	#endregion

	#region 进化
	/// <summary>
	/// 进化按钮
	/// </summary>
	public void Equip_EvolutionBtn()
	{
		BrightObject(UIMenu_Equip.singleton.button_Evolution.gameObject);
	}

	/// <summary>
	/// 选择进化武器
	/// </summary>
	public void Equip_Evolution_SelectWeapon()
	{
		BrightObject(UIMenu_Evolution.singleton.obj_SelectWeapon);
	}

	/// <summary>
	/// 进化材料，点屏幕继续（Tutorial_CheckInfo）
	/// </summary>
	public void Equip_Evolution_Material()
	{
		BrightObject(UIMenu_Evolution.singleton.obj_DIsplayMaterials);
		if (UIMenu_Evolution.singleton.obj_TutorialScreenMask != null)
		{
			UIMenu_Evolution.singleton.obj_TutorialScreenMask.SetActive(true);
		}
	}

	/// <summary>
	/// 材料还原，指向一键进化
	/// </summary>
	public void Equip_Evolution_RestoreMaterial()
	{
		BrightObject(UIMenu_Evolution.singleton.obj_QuickEvolutionBtn);
	}

	/// <summary>
	/// 一键进化还原，指向开始进化
	/// </summary>
	public void Equip_Evolution_RestoreOneKey()
	{
		BrightObject(UIMenu_Evolution.singleton.obj_StartingEvolutionBtn);
	}

	/// <summary>
	/// 进化完成，引导结束
	/// </summary>
	public void Equip_Evolution_End()
	{
		CloseTutorial();
	}
	#endregion

	#region 武器技能
	/// <summary>
	/// 武器技能按钮（引导入口不做解锁检查）
	/// </summary>
	public void Equip_WeaponSkill_UpgradeBtn()
	{
		UIButton button = UIMenu_Equip.singleton.button_SkillUp;
		button.methodToInvoke = "Invoke_SkillUP_Tutorial";
		BrightObject(button.gameObject);
	}

	/// <summary>
	/// 提升成功率按钮
	/// </summary>
	public void Equip_WeaponSkill_ClickProUp()
	{
		BrightObject(FindBtnByKey(UIMenu_Equip.singleton.Root_SkillUp, "ProUp"));
	}

	/// <summary>
	/// 确认升级，引导结束
	/// </summary>
	public void Equip_WeaponSkill_RestoreGameObjects()
	{
		CloseTutorial();
	}
	#endregion

	#region 强化
	/// <summary>
	/// 装备界面的强化按钮
	/// </summary>
	public void Strength_BrightStrengthenBtn()
	{
		BrightObject(UIMenu_Equip.singleton.button_Strengthen);
	}

	/// <summary>
	/// 仓库中第一把武器作为母体
	/// </summary>
	public void Strength_SelectBaseWeapon()
	{
		BrightObject(FirstSpirit(ScrollListManager.instance.packageList, null));
	}

	/// <summary>
	/// 选择强化材料按钮
	/// </summary>
	public void Strength_BrightItemSelectBtn()
	{
		BrightObject(UIMenu_Equip.singleton.obj_ItemSelect);
	}

	/// <summary>
	/// 仓库中第一把不是母体的武器作为材料
	/// </summary>
	public void Strength_SelectItemWeapon()
	{
		string baseIndex = StrengthenController.instance.index.ToString();
		BrightObject(FirstSpirit(ScrollListManager.instance.packageList, delegate(DisplaySpirit _spirit)
		{
			return _spirit.index != baseIndex;
		}));
	}

	/// <summary>
	/// 确认材料按钮
	/// </summary>
	public void Strength_ConfirmItemWeapon()
	{
		BrightObject(UIMenu_Equip.singleton.button_ConfirmItem);
	}

	/// <summary>
	/// 开始强化按钮
	/// </summary>
	public void Strength_StartStrengthening()
	{
		BrightObject(UIMenu_Equip.singleton.button_StartStrength);
	}

	/// <summary>
	/// 强化开始，收起强化按钮的引导
	/// </summary>
	public void HideStrengthBtn()
	{
		CloseTutorial_Stage2();
	}
	#endregion
}
