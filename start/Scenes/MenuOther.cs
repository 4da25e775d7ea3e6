/*
 * The menu's other panel (Prefabs/Panel_Other, built on first use): settings, account and the
 * social screen.
 */
using UnityEngine;
using static SceneKit;

public static partial class Scenes
{
	[Prefab("Prefabs/Panel_Other")]
	static GameObject PanelOther()
	{
		GameObject panel = Obj("Panel_Other");
		Make<UIMenu_Other>("UIMenu_Other", panel.transform);
		Make<UIMenu_Social>("UIMenu_Social", panel.transform);
		Make<SocialManager>("SocialManager", panel.transform);
		return panel;
	}
}
