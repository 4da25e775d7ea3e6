/*
 * The menu's gashapon panel (Prefabs/Panel_Lottery, built on first use).
 */
using UnityEngine;
using static SceneKit;

public static partial class Scenes
{
	[Prefab("Prefabs/Panel_Lottery")]
	static GameObject PanelLottery()
	{
		GameObject panel = Obj("Panel_Lottery");
		Make<UIMenu_Gashapon>("UIMenu_Gashapon", panel.transform);
		Make<GashaponManager>("GashaponManager", panel.transform);
		return panel;
	}
}
