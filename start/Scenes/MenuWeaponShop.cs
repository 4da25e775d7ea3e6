/*
 * The menu's "social" tab, the weapon shop panel: the weapon, gem-and-gold shop, skill and
 * character sub-tabs (PanelUIController) and the classes behind them.
 */
using UnityEngine;
using static SceneKit;

public static partial class Scenes
{
	static partial void MenuWeaponShopPanel(MenuParts parts)
	{
		GameObject panel = Obj("Panel_WeaponShop", parts.uiRoot);
		parts.menu.Panel_WeaponShop = panel;
		Make<WeaponShopManager>("WeaponShopManager", panel.transform);
		PanelUIController tabs = Obj("PanelUIController", panel.transform).AddComponent<PanelUIController>();
		tabs.TopButtonList = new UIStateToggleBtn[4];
		tabs.Pic = new UIStateToggleBtn[4];
		string[] names = { "Weapons", "Shop", "Skills", "Characters" };
		string[] methods = { "Invoke_OpenWeaponPanel", "Invoke_OpenGemAndGoldShopPanel", "Invoke_OpenSkillPanel", "Invoke_OpenCharactShop" };
		for (int i = 0; i < 4; i++)
		{
			UIStateToggleBtn b = Obj("Tab_" + names[i], tabs.transform).AddComponent<UIStateToggleBtn>();
			b.scriptWithMethodToInvoke = tabs;
			b.methodToInvoke = methods[i];
			tabs.TopButtonList[i] = b;
			tabs.Pic[i] = Obj("Pic_" + names[i], tabs.transform).AddComponent<UIStateToggleBtn>();
		}
		Fill(tabs);
		Make<SingleWeaponPanel>("SingleWeaponPanel", tabs.Panel_Weapons.transform);
		Make<WeaponEquipedManager>("WeaponEquipedManager", tabs.Panel_Weapons.transform);
		Make<WeaponUpgradeManager>("WeaponUpgradeManager", tabs.Panel_Weapons.transform);
		Make<ShopUIManager>("ShopUIManager", tabs.panel_Shop.transform);
		Make<SkillViewManager>("SkillViewManager", tabs.Panel_Skill.transform);
		Make<SkillController>("SkillController", tabs.Panel_Skill.transform);
		Make<Character_Slider>("Character_Slider", tabs.panel_CharacterShop.transform);
		Make<Character_Upgrade>("Character_Upgrade", tabs.panel_CharacterShop.transform);
		Make<CharacterShop_View>("CharacterShop_View", tabs.panel_CharacterShop.transform);
		Make<UISlot>("UISlot", panel.transform);
		Make<SlotFreeLogic>("SlotFreeLogic", panel.transform);
	}
}
