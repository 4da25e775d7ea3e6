/*
 * The menu's tutorial overlays and the plot dialogue the menu opens.
 */
using UnityEngine;
using static SceneKit;

public static partial class Scenes
{
	static partial void MenuTutorial(MenuParts parts)
	{
		Make<UIMenu_Tutorial>("UIMenu_Tutorial", parts.uiRoot);
		Make<Tutorial_MenuUI>("Tutorial_MenuUI", parts.uiRoot);
		Make<Tutorial_MenuManager>("Tutorial_MenuManager", parts.uiRoot);
		Make<MenuTutorialLogic>("MenuTutorialLogic", parts.uiRoot);
		Make<Tutorial_PlotLoading>("Tutorial_PlotLoading", parts.uiRoot);
	}
}
