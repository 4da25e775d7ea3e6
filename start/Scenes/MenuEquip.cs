/*
 * The menu's equip panel (Prefabs/Panel_Equip, built on first use): the package, equipping,
 * strengthening, evolution, selling, weapon detail and skill upgrade, and the weapon cards.
 */
using UnityEngine;
using static SceneKit;

public static partial class Scenes
{
	[Prefab("Prefabs/Panel_Equip")]
	static GameObject PanelEquip()
	{
		GameObject panel = Obj("Panel_Equip");
		Make<UIMenu_Equip>("UIMenu_Equip", panel.transform);
		Make<UIMenu_Sell>("UIMenu_Sell", panel.transform);
		Make<UIMenu_Evolution>("UIMenu_Evolution", panel.transform);
		Make<StrengthenController>("StrengthenController", panel.transform);
		Make<UIMenu_WeaponSkill>("UIMenu_WeaponSkill", panel.transform);
		return panel;
	}

	/// <summary>A weapon card of the package lists (and its experience-card face).</summary>
	public static WeaponSpirit WeaponCard(string name)
	{
		WeaponSpirit card = Obj(name).AddComponent<WeaponSpirit>();
		card.weaponTexture = Art("weaponTexture", card.transform);
		card.weaponTexture.AddComponent<EasyMotion2D.SpriteAnimation>();
		card.weaponSprite = card.weaponTexture;
		card.pre_ExpCard = Prefab(() => Make<ExperienceCardSprite>("ExperienceCard").gameObject);
		Fill(card);
		return card;
	}
}
