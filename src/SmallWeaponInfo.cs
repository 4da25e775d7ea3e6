/*
 * Fills a weapon detail panel from a Weapon, or switches to an empty-state object when there is no
 * weapon. The two init methods set obj_WeaponParent and obj_NoneWeapon active in opposite ways, so
 * only one of the two views shows. All filling is handed to GameConstant helpers, each skipped
 * when its first field is unassigned, so one component can serve layouts without some sections.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
using EasyMotion2D;

public class SmallWeaponInfo : MonoBehaviour {
	public GameObject obj_WeaponParent;
	public GameObject obj_NoneWeapon;


	public SpriteText title_WeaponName;
	public GameObject obj_GoldFrame;
	public GameObject obj_SilverFrame;
	public GameObject obj_CopperFrame;

	public List<GameObject> obj_Stars;//武器星星显示  记录攻击  清晰度  瞄准器  弹匣
	public SpriteAnimation anim_Attribute;
	public GameObject anim_Weapon;
	public SpriteText title_WeaponLevel;
	public SpriteText title_Attack;
	public SpriteText title_Rate;
	public SpriteText title_Capacity;
	public SpriteText title_MaxLevel;

	public GameObject arrow_AdvanceAttack; //进阶箭头
	public GameObject arrow_AdvanceRate;
	public GameObject arrow_AdvanceCapacity;
	public GameObject arrow_AdvanceMaxLV;

	public SpriteText weaponSkill_SkillName;
	public SpriteText weaponSkill_SkillLevel;
	public SpriteText weaponSkill_Type;
	public SpriteText weaponSkill_Angry;
	public SpriteText weaponSkill_AngryBG;
	public SpriteText weaponSkill_CD;
	public SpriteText weaponSkill_CDBG;
	public SpriteText weaponSkill_Descript;

	public UIButton button_Info;

	public string str_1=string.Empty;
	public string str_2=string.Empty;
	public string str_3=string.Empty;
	/// <summary>
	/// 初始化武器具体信息
	/// </summary>
	/// <param name="_weapon">_weapon.</param>
	public void InitWeaponDetailInfo(Weapon _weapon)
	{
		obj_WeaponParent.SetActive(true);
		obj_NoneWeapon.SetActive(false);


		// The null check covers only anim_Attribute; the other arguments in each call are passed
		// as they are.
		if(anim_Attribute!=null){
			GameConstant.SettingWeaponInfo(_weapon,anim_Attribute,anim_Weapon,obj_Stars,title_WeaponLevel);
		}
		if(obj_GoldFrame!=null){
			GameConstant.SettingWeaponFrame(_weapon,obj_GoldFrame,obj_SilverFrame,obj_CopperFrame,title_WeaponName);
		}
		if(title_Attack!=null){
			GameConstant.SettingWeaponAttribute(_weapon,title_Attack,title_Rate,title_Capacity,title_MaxLevel);
		}



		// Unlike the sections above, the skill section has no null guard, so every weaponSkill
		// field is passed whether set or not.
		GameConstant.GenericWeaponSkillDescript(_weapon,weaponSkill_Type,weaponSkill_Descript,weaponSkill_SkillName,weaponSkill_SkillLevel,weaponSkill_Angry,weaponSkill_AngryBG,weaponSkill_CD,weaponSkill_CDBG);


	}

	/// <summary>
	/// 初始化  没有武器的情况下清空信息
	/// </summary>
	public void InitNullDetailInfo()
	{
		// Hiding the parent leaves earlier filled texts untouched; nothing is reset here.
		obj_WeaponParent.SetActive(false);
		obj_NoneWeapon.SetActive(true);
	}

}
