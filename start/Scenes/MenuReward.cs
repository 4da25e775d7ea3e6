/*
 * The menu's reward panel: daily tasks, achievements, activity and system awards.
 */
using UnityEngine;
using static SceneKit;

public static partial class Scenes
{
	static partial void MenuRewardPanel(MenuParts parts)
	{
		GameObject panel = Obj("Panel_Reward", parts.uiRoot);
		parts.menu.Panel_Reward = panel;
		Make<RewardManager>("RewardManager", panel.transform);
		Make<RewardController>("RewardController", panel.transform);
	}
}
