/*
 * The menu's equip panel (Prefabs/Panel_Equip, built on first use): the job buttons, equipping
 * (Prefabs/Equip_Equipment), strengthening, evolution (UIMenu_Equip.Pre_Evolution), selling,
 * weapon and material details, and the weapon skill upgrade (UIMenu_Equip.Pre_SkillUp); the cards
 * of the package and material lists, the detail card (UIMenu_DetailWeaponInfo), the material looks
 * (MaterialManager) and the element skill screen of the weapon shop (SkillViewManager).
 * Package cards answer to "tap Weapon_<bag id>", material cards to "tap Material_<id>".
 */
using System.Collections.Generic;
using UnityEngine;
using EasyMotion2D;
using static SceneKit;

public static partial class Scenes
{
	[Prefab("Prefabs/Panel_Equip")]
	static GameObject PanelEquip()
	{
		GameObject panel = Obj("Panel_Equip");
		UIMenu_Equip equip = panel.AddComponent<UIMenu_Equip>();
		equip.obj_Root = panel;

		// The main panel: one button a job; skill-up and evolution carry their lock overlays.
		Transform main = Obj("Root_BtnEquip", panel.transform).transform;
		equip.Root_BtnEquip = main.gameObject;
		equip.anim_Equip = main.gameObject.AddComponent<Animation>();
		equip.button_Equipment = Button("button_Equipment", main, equip, "Invoke_Equipment").gameObject;
		equip.button_Strengthen = Button("button_Strengthen", main, equip, "Invoke_Strengthen").gameObject;
		equip.button_Evolution = Button("button_Evolution", main, equip, "Invoke_Evolution");
		equip.obj_LockEvolution = Art("obj_LockEvolution", equip.button_Evolution.transform);
		equip.lockEvolutionText = Text("lockEvolutionText", equip.button_Evolution.transform);
		Button("button_Sell", main, equip, "Invoke_Sell");
		Button("button_Package", main, equip, "Invoke_Package");
		equip.button_SkillUp = Button("button_SkillUp", main, equip, "Invoke_SkillUp");
		equip.obj_LockSkill = Art("obj_LockSkill", equip.button_SkillUp.transform);
		equip.lockSkillText = Text("lockSkillText", equip.button_SkillUp.transform);
		equip.lockSkillDesc = Text("lockSkillDesc", main);
		equip.anim_LockBtn = equip.lockSkillDesc.gameObject.AddComponent<Animation>();
		equip.text_PackageNewWeapon = Text("text_PackageNewWeapon", main);

		equip.Button_Back = Button("Button_Back", panel.transform, equip, "Invoke_Back").gameObject;
		// Switches the package and sell lists between weapons and materials.
		equip.obj_ItemChange = Button("button_ItemChange", panel.transform, equip, "Invoke_Material").gameObject;
		equip.changeItemText = Text("changeItemText", equip.obj_ItemChange.transform);
		equip.obj_PackageCount = Obj("obj_PackageCount", panel.transform);
		equip.text_PackageCounts = Text("text_PackageCounts", equip.obj_PackageCount.transform);

		// The package view; the cards are those of ScrollListManager.packageList and materialsList.
		Transform package = Obj("Root_Package", panel.transform).transform;
		equip.Root_Package = package.gameObject;
		equip.anim_Package_Head = Obj("anim_Package_Head", package).AddComponent<Animation>();
		equip.anim_Package_Main = Obj("anim_Package_Main", package).AddComponent<Animation>();

		equip.Root_Strengthen = Strengthen(equip, panel.transform);
		Transform select = Obj("Root_StrengthenSelect", panel.transform).transform;
		equip.Root_StrengthenSelect = select.gameObject;
		equip.anim_Strength_Item = select.gameObject.AddComponent<Animation>();
		equip.button_ConfirmItem = Button("button_ConfirmItems", select, equip, "Invoke_SelectItemWeaponConfirm").gameObject;

		equip.Root_Sell = Sell(panel.transform);
		equip.anim_Sell_Head = equip.Root_Sell.AddComponent<Animation>();
		equip.Root_DetailInfo = Obj("Root_DetailInfo", panel.transform);

		// Equipment, evolution and skill-up are built from their prefabs on first entry.
		equip.Pre_Evolution = Prefab(() => EvolutionPanel());
		equip.Pre_SkillUp = Prefab(() => WeaponSkillPanel());
		Fill(equip);
		equip.Root_Equipment = equip.Root_Evolution = equip.Root_SkillUp = null;
		return panel;
	}

	/// <summary>The strengthening panel: the base weapon, up to eight material weapons, cost and exp.</summary>
	static GameObject Strengthen(UIMenu_Equip equip, Transform parent)
	{
		GameObject root = Obj("Root_Strengthen", parent);
		StrengthenController strength = root.AddComponent<StrengthenController>();
		equip.anim_Strength_Head = Obj("anim_Strength_Head", root.transform).AddComponent<Animation>();
		equip.anim_Strength_Main = Obj("anim_Strength_Main", root.transform).AddComponent<Animation>();
		equip.obj_BaseSelect = Button("button_SelectBase", root.transform, equip, "Invoke_SelectBaseWeapon").gameObject;
		equip.obj_ItemSelect = Button("button_SelectItems", root.transform, equip, "Invoke_SelectItemWeapon").gameObject;
		equip.button_StartStrength = Button("button_StartStrength", root.transform, strength, "Invoke_Strengthen").gameObject;

		strength.Obj_BaseWeapon = Obj("Obj_BaseWeapon", root.transform);
		strength.baseWeapon = Border("baseWeapon", strength.Obj_BaseWeapon.transform);
		strength.Obj_ItemWeapon = Obj("Obj_ItemWeapon", root.transform);
		strength.itemWeaponList = new WeaponBorder[8];
		for (int i = 0; i < 8; i++) strength.itemWeaponList[i] = Border("itemWeapon" + (i + 1), strength.Obj_ItemWeapon.transform);
		// The black cloth over the result: a tap on it closes the result (UIMenu_Equip.Invoke_ChickMask).
		strength.mask = Button("StrengthMask", root.transform, equip, "Invoke_ChickMask").gameObject;
		strength.closeAnimation = Obj("closeAnimation", root.transform).AddComponent<SpriteAnimation>();
		Fill(strength);
		return root;
	}

	/// <summary>The sell panel: the price of the marked weapons and the material quantity frame.</summary>
	static GameObject Sell(Transform parent)
	{
		GameObject root = Obj("Root_Sell", parent);
		UIMenu_Sell sell = root.AddComponent<UIMenu_Sell>();
		Button("button_SellWeapons", root.transform, sell, "Invoke_SellWeapons");
		Transform frame = Obj("obj_MaterialParent", root.transform).transform;
		sell.obj_MaterialParent = frame.gameObject;
		sell.textFieldCount = Obj("textFieldCount", frame).AddComponent<UITextField>();
		sell.materialText = Text("materialText", frame);
		sell.materialPrices = Text("materialPrices", frame);
		Button("button_AddMaterial", frame, sell, "Invoke_AddSellMaterials");
		Button("button_MinusMaterial", frame, sell, "Invoke_MinusSellMaterials");
		Button("button_SellMaterial", frame, sell, "Invoke_SureToSellMaterials");
		Button("button_CancelMaterial", frame, sell, "Invoke_CancelSellMaterial");
		Fill(sell);
		return root;
	}

	/// <summary>The equipment panel: three slots and the leadership used of its limit.</summary>
	[Prefab("Prefabs/Equip_Equipment")]
	static GameObject EquipEquipment()
	{
		Equip_SelectEquipment equipment = Obj("Equip_Equipment").AddComponent<Equip_SelectEquipment>();
		equipment.slotWeapons = new SmallWeaponInfo[3];
		equipment.button_Slots = new UIButton[3];
		equipment.button_SlotInfo = new UIButton[3];
		for (int i = 0; i < 3; i++)
		{
			// The buttons get their targets from Init_EquipmentPlane.
			Transform slot = Obj("Slot" + (i + 1), equipment.transform).transform;
			equipment.button_Slots[i] = Obj("button_Slot" + (i + 1), slot).AddComponent<UIButton>();
			equipment.button_SlotInfo[i] = Obj("button_SlotInfo" + (i + 1), slot).AddComponent<UIButton>();
			equipment.slotWeapons[i] = SmallInfo("Slot" + (i + 1), slot);
		}
		equipment.obj_PlayerCP = Obj("obj_PlayerCP", equipment.transform);
		equipment.text_PlayerCP = Text("text_PlayerCP", equipment.obj_PlayerCP.transform);
		return equipment.gameObject;
	}

	/// <summary>The evolution panel: the chosen weapon and what it becomes, four material slots, the costs.</summary>
	static GameObject EvolutionPanel()
	{
		GameObject root = Obj("Root_Evolution");
		UIMenu_Evolution evolution = root.AddComponent<UIMenu_Evolution>();
		Evolution_SelectedWeapon selected = Obj("SelectedWeapon", root.transform).AddComponent<Evolution_SelectedWeapon>();
		selected.curWeaponInfo = SmallInfo("CurWeapon", selected.transform);
		selected.evolutionWeaponInfo = SmallInfo("EvolvedWeapon", selected.transform);
		selected.button_CurWeapon = Obj("button_CurWeapon", selected.transform).AddComponent<UIButton>();
		selected.button_EvolutionWeapon = Obj("button_EvolvedWeapon", selected.transform).AddComponent<UIButton>();
		evolution.SelectedWeaponScript = selected;

		Transform materials = Obj("obj_DIsplayMaterials", root.transform).transform;
		evolution.obj_DIsplayMaterials = materials.gameObject;
		evolution.materialItem = new UIStateToggleBtn[4];
		evolution.materialAnims = new SpriteAnimation[4];
		evolution.materialRender = new EasyMotion2D.SpriteRenderer[4];
		evolution.spriteTexts = new SpriteText[4];
		evolution.masks = new GameObject[4];
		evolution.arrows = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			// The slot's frame shows the material's rarity as its state; a tap shows the material.
			UIStateToggleBtn item = Obj("materialItem" + (i + 1), materials).AddComponent<UIStateToggleBtn>();
			item.stateNames = new string[] { "Legend", "Epic", "Rare" };
			evolution.materialItem[i] = item;
			Button("button_Material" + (i + 1), item.transform, evolution, "Invoke_CheckMaterialInfo", i.ToString());
			evolution.materialAnims[i] = Obj("materialAnim" + (i + 1), item.transform).AddComponent<SpriteAnimation>();
			evolution.materialRender[i] = evolution.materialAnims[i].gameObject.AddComponent<EasyMotion2D.SpriteRenderer>();
			evolution.spriteTexts[i] = Text("materialCount" + (i + 1), item.transform);
			evolution.masks[i] = Art("materialMask" + (i + 1), item.transform);
			evolution.arrows[i] = Art("arrow" + (i + 1), root.transform);
		}

		evolution.evolutionBtn = Button("button_Evolve", root.transform, evolution, "Invoke_Evolution");
		evolution.evolutionBtnText = Art("evolutionBtnText", evolution.evolutionBtn.transform);
		evolution.evolutionBtnText2 = Text("evolutionBtnText2", evolution.evolutionBtn.transform).gameObject;
		evolution.obj_SelectWeapon = Button("button_SelectEvolutionWeapon", root.transform, evolution, "Invoke_SelectedWeapon").gameObject;
		evolution.obj_QuickEvolutionBtn = Button("button_QuickEvolve", root.transform, evolution, "Invoke_Evolution_Gem").gameObject;
		evolution.obj_Back = Button("button_EvolutionBack", root.transform, evolution, "Invoke_Back").gameObject;
		evolution.obj_TutorialScreenMask = Button("EvolutionTutorialMask", root.transform, evolution, "Tutorial_CheckInfo").gameObject;

		// Quick evolution: the materials at hand and gems for the rest, or gems for all.
		Transform pay = Obj("selectPanel", root.transform).transform;
		evolution.selectPanel = pay.gameObject;
		Button("button_EvolveWithMaterials", pay, evolution, "Invoke_EvolutionWithMaterial");
		Button("button_EvolveWithGems", pay, evolution, "Invoke_EvoltionWithGem");
		Button("button_ClosePay", pay, evolution, "Invoke_ClosePanel");
		FieldsUnder(evolution, pay, "costText1", "costText2", "coinPic", "gemPic");
		Fill(evolution);
		return root;
	}

	/// <summary>The weapon skill upgrade panel (its buttons get their methods in UIMenu_WeaponSkill.Start).</summary>
	static GameObject WeaponSkillPanel()
	{
		GameObject root = Obj("Root_SkillUp");
		UIMenu_WeaponSkill skill = root.AddComponent<UIMenu_WeaponSkill>();
		skill.upgradeManager = root.AddComponent<WeaponUpgradeSkillManager>();
		Transform main = Obj("obj_Main", root.transform).transform;
		skill.obj_Main = main.gameObject;
		skill.button_SelectWeapon = Obj("button_SkillWeapon", main).AddComponent<UIButton>();
		skill.button_SelectItem = Obj("button_SkillItems", main).AddComponent<UIButton>();
		skill.button_ProUp = Obj("button_ProUp", main).AddComponent<UIButton>();
		skill.button_Upgrade = Obj("button_SkillUpgrade", main).AddComponent<UIButton>();
		skill.button_Back = Obj("button_SkillBack", root.transform).AddComponent<UIButton>();
		skill.baseWeapon = Border("skillBaseWeapon", main);
		skill.itemWeapons = new WeaponBorder[4];
		for (int i = 0; i < 4; i++) skill.itemWeapons[i] = Border("skillItemWeapon" + (i + 1), main);
		FieldsUnder(skill, main, "obj_SelectBase", "obj_SelectItem", "text_SkillName", "text_SkillLevel", "text_CostCoins", "text_CostGems", "text_Probability");
		return root;
	}

	/// <summary>A weapon card of the lists (and its experience-card face).</summary>
	public static WeaponSpirit WeaponCard(string name)
	{
		WeaponSpirit card = Obj(name).AddComponent<WeaponSpirit>();
		card.weaponTexture = Art("weaponTexture", card.transform);
		card.weaponTexture.AddComponent<SpriteAnimation>();
		card.weaponSprite = card.weaponTexture;
		card.mask = Obj("mask", card.transform).AddComponent<UIButton>();
		card.pre_ExpCard = Prefab(() => ExperienceCard("ExperienceCard"));
		// An experience card's face is made from pre_ExpCard on first use.
		Fill(card, "obj_ExperienceCard");
		card.gameObject.AddComponent<CardTapName>().button = card.mask.gameObject;
		return card;
	}

	/// <summary>A material card of the lists.</summary>
	public static MaterialSprite MaterialCard(string name)
	{
		MaterialSprite card = Obj(name).AddComponent<MaterialSprite>();
		card.mask = Obj("mask", card.transform).AddComponent<UIButton>();
		card.nameText = Text("materialName", card.transform);
		card.countText = Text("materialNum", card.transform);
		Fill(card);
		card.gameObject.AddComponent<CardTapName>().button = card.mask.gameObject;
		return card;
	}

	static GameObject ExperienceCard(string name)
	{
		ExperienceCardSprite card = Obj(name).AddComponent<ExperienceCardSprite>();
		card.obj_ExperienceCard = Obj("obj_ExperienceCard", card.transform);
		card.obj_ExperienceCard.AddComponent<SpriteAnimation>();
		Fill(card);
		return card.gameObject;
	}

	/// <summary>A small card of one weapon (frame, stars, level and its sprite).</summary>
	static WeaponBorder Border(string name, Transform parent)
	{
		WeaponBorder border = Obj(name, parent).AddComponent<WeaponBorder>();
		border.weaponSprite = Obj("weaponSprite", border.transform);
		border.weaponSprite.AddComponent<SpriteAnimation>();
		Fill(border);
		return border;
	}

	/// <summary>
	/// A weapon's short info (name, level, stats, skill) under prefix_Weapon, or the empty face
	/// prefix_Empty; the name and level texts are named after the prefix.
	/// </summary>
	static SmallWeaponInfo SmallInfo(string prefix, Transform parent)
	{
		GameObject weapon = Obj(prefix + "_Weapon", parent);
		SmallWeaponInfo info = weapon.AddComponent<SmallWeaponInfo>();
		info.obj_WeaponParent = weapon;
		info.obj_NoneWeapon = Art(prefix + "_Empty", parent);
		info.title_WeaponName = Text(prefix + "_Name", weapon.transform);
		info.title_WeaponLevel = Text(prefix + "_Level", weapon.transform);
		info.anim_Weapon = Obj("anim_Weapon", weapon.transform);
		info.anim_Weapon.AddComponent<SpriteAnimation>();
		info.obj_Stars = Arts("star", weapon.transform, 5);
		Fill(info);
		return info;
	}

	/// <summary>
	/// The detail card of weapons and materials. UIMenu_DetailWeaponInfo runs the card's coroutines
	/// (strengthen and evolution results), so it sits on an object that stays on; the card itself
	/// is its detailPanel, "WeaponInfoPlane", which the menu shows and hides (UIMenuControl.WeaponInfoPlane).
	/// </summary>
	public static UIMenu_DetailWeaponInfo DetailWeaponInfo(Transform parent)
	{
		UIMenu_DetailWeaponInfo detail = Obj("DetailWeaponInfo", parent).AddComponent<UIMenu_DetailWeaponInfo>();
		Transform plane = Obj("WeaponInfoPlane", detail.transform).transform;
		detail.detailPanel = plane.gameObject;
		detail.weaponSprite = Obj("weaponSprite", plane);
		detail.weaponSprite.AddComponent<SpriteAnimation>();
		// The weapon's stats and lock, its exp bar and its skill, which a material's card hides.
		detail.obj_WeaponCardInfo = Obj("obj_WeaponCardInfo", plane);
		Transform card = detail.obj_WeaponCardInfo.transform;
		FieldsUnder(detail, card, "text_rank", "text_attack", "text_rate", "text_Capacity", "text_CP", "pic_Strength_Attack", "pic_Strength_Rate",
			"pic_Strength_Capacity", "title_BG_Attack", "title_BG_Rate", "title_BG_Capacity");
		detail.expBar = Art("expBar", plane);
		FieldsUnder(detail, detail.expBar.transform, "progressBar", "ExpPercent");
		detail.obj_SkillParent = Obj("obj_SkillParent", plane);
		detail.text_NoneSkill = Text("text_NoneSkill", detail.obj_SkillParent.transform);
		detail.obj_SkillInfo = Obj("obj_SkillInfo", detail.obj_SkillParent.transform);
		FieldsUnder(detail, detail.obj_SkillInfo.transform, "text_SkillType", "obj_ActiveType", "text_Angry", "text_AngryBG", "text_CD", "text_CdBg",
			"text_SkillName", "text_SkillNameBG", "text_SkillLevel", "text_SkillIntroduce", "text_SkillBG");
		// The toggle's state is the weapon's lock (LOCK_STATE: 0 unlocked, 1 locked).
		detail.btn_lockWeapon = Control<UIStateToggleBtn>("button_LockWeapon", card, detail, "Invoke_LockWeapon");
		detail.btn_lockWeapon.stateNames = new string[] { "Unlocked", "Locked" };
		// The result's "touch the screen" mask; the screens that show a result set its method.
		detail.maskBtn = Obj("DetailMask", plane).AddComponent<UIButton>();
		detail.pic_TouchScreen = Obj("pic_TouchScreen", plane).AddComponent<PackedSprite>();
		detail.listRarity = Arts("rarity", plane, 5);
		detail.frameColor = Arts("frameColor", plane, 3);
		Fill(detail);
		foreach (Transform part in ChildrenOf(detail.transform))
			if (part != plane) part.parent = plane;
		return detail;
	}

	static List<Transform> ChildrenOf(Transform t)
	{
		List<Transform> children = new List<Transform>();
		foreach (Transform child in t) children.Add(child);
		return children;
	}

	/// <summary>The material looks: one master clip per MATERIAL_TYPE, which the material cards copy.</summary>
	public static MaterialManager MenuMaterialManager(Transform parent)
	{
		MaterialManager materials = Make<MaterialManager>("MaterialManager", parent);
		string[] types = System.Enum.GetNames(typeof(MATERIAL_TYPE));
		materials.masterClips = new SpriteAnimationClip[types.Length - 1];
		for (int i = 1; i < types.Length; i++) materials.masterClips[i - 1] = Clip(types[i], 1f);
		return materials;
	}

	/// <summary>
	/// The element skill screen of the weapon shop's skill tab: the twelve skills of XML/SkillInfo
	/// (fire 01-04, ice 05-08, wind 09-12) as buttons Skill_01…Skill_12 with their level and lock,
	/// the chosen skill's texts, and the upgrade and equip buttons (their methods are set in
	/// SkillViewManager.Start).
	/// </summary>
	public static SkillViewManager ElementSkills(Transform panelSkill)
	{
		Make<SkillController>("SkillController", panelSkill);
		SkillViewManager view = Obj("SkillViewManager", panelSkill).AddComponent<SkillViewManager>();
		view.button_Skills = new List<UIButton>();
		view.title_SkillLevel = new List<SpriteText>();
		view.obj_locked = new List<GameObject>();
		for (int i = 1; i <= 12; i++)
		{
			string id = i.ToString("00");
			UIButton skill = Obj("Skill_" + id, view.transform).AddComponent<UIButton>();
			view.button_Skills.Add(skill);
			view.title_SkillLevel.Add(Text("SkillLevel_" + id, skill.transform));
			view.obj_locked.Add(Art("SkillLocked_" + id, skill.transform));
		}
		view.button_Upgrade = Obj("button_UpgradeSkill", view.transform).AddComponent<UIButton>();
		view.Button_SkillUpgrade = view.button_Upgrade.gameObject;
		view.button_Equip = Obj("button_EquipSkill", view.transform).AddComponent<UIButton>();
		Fill(view);
		return view;
	}
}

/// <summary>
/// Names the tap target of a card in the package or material list after the card's key, so that a
/// console user can pick one card: "Weapon_3" (bag id 3), "Material_0112".
/// </summary>
public class CardTapName : MonoBehaviour
{
	public GameObject button;

	void LateUpdate()
	{
		DisplaySpirit card = GetComponent<DisplaySpirit>();
		Transform list = transform.parent;
		if (card == null || string.IsNullOrEmpty(card.index) || list == null) return;
		if (list.name == "PackageList") button.name = "Weapon_" + card.index;
		else if (list.name == "MaterialsList") button.name = "Material_" + card.index;
	}
}
