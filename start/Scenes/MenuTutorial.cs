/*
 * The menu's tutorials. Two stand side by side, as the code has them:
 * - by userInfo.tutorialProgress: MenuTutorialLogic picks the step, UIMenu_Tutorial lifts the
 *   button to press in front of its dark mask (TutorialMask, with GeneralMask and TutorialArrow)
 *   and shields the bottom tabs (ShieldBottom), GameTutorialManager opens the step's lines;
 * - by the Tutorial flags: Tutorial_MenuManager starts the first-day steps, Tutorial_MenuUI points
 *   at the stage doors, the weapon shop's tabs and its top bar, Tutorial_PlotLoading opens the lines.
 * Both speak through the plot dialogue (Plot.cs) of the menu's PlotDialogManager.
 */
using UnityEngine;
using static SceneKit;

public static partial class Scenes
{
	static partial void MenuTutorial(MenuParts parts)
	{
		UIMenu_Tutorial tutorial = Obj("UIMenu_Tutorial", parts.uiRoot).AddComponent<UIMenu_Tutorial>();
		tutorial.obj_Tutorial = Obj("TutorialMask", tutorial.transform, new Vector3(0, 0, -100));
		tutorial.obj_GeneralMask = Art("GeneralMask", tutorial.obj_Tutorial.transform);
		tutorial.obj_Arrow = Art("TutorialArrow", tutorial.obj_Tutorial.transform);
		tutorial.obj_ShieldBottom = Art("ShieldBottom", tutorial.transform);

		Tutorial_MenuUI menuUI = Obj("Tutorial_MenuUI", parts.uiRoot).AddComponent<Tutorial_MenuUI>();
		menuUI.obj_Tutorial = Obj("MenuTutorialMask", menuUI.transform, new Vector3(0, 0, -50));
		menuUI.obj_Arrow = Art("MenuTutorialArrow", menuUI.obj_Tutorial.transform);
		menuUI.button_StageConfirm = Named(parts.uiRoot, "Button_Start");
		// The way into the weapon shop and its sub-tabs under the shop's top bar.
		menuUI.button_Shop = parts.menu.Button_Social_Dark;
		PanelUIController shopTabs = parts.uiRoot.GetComponentsInChildren<PanelUIController>(true)[0];
		menuUI.obj_TopBar = shopTabs.gameObject;
		menuUI.button_Skill = shopTabs.TopButtonList[2].gameObject;
		menuUI.button_Character = shopTabs.TopButtonList[3].gameObject;

		Make<Tutorial_MenuManager>("Tutorial_MenuManager", parts.uiRoot);
		Make<MenuTutorialLogic>("MenuTutorialLogic", parts.uiRoot);
		Make<Tutorial_PlotLoading>("Tutorial_PlotLoading", parts.uiRoot);
		Make<GameTutorialManager>("GameTutorialManager", parts.uiRoot);
	}

	/// <summary>The object of that name under root (active or not).</summary>
	static GameObject Named(Transform root, string name)
	{
		foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
			if (t.name == name) return t.gameObject;
		Debug.LogError("Menu tutorial: no " + name + " in the menu");
		return Obj(name, root);
	}
}
