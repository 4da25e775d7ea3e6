/*
 * The menu's reward panel (Panel_Reward): the daily-task and achievement tabs with their lists,
 * the popup of a claimed reward and the back button; RewardManager and RewardController beside it
 * (they live for the whole menu, the panel is opened by the menu's Button_Reward); and the daily
 * login award (DailyAward) with its three popups.
 */
using UnityEngine;
using static SceneKit;

public static partial class Scenes
{
	static partial void MenuRewardPanel(MenuParts parts)
	{
		RewardManager manager = Obj("RewardManager", parts.uiRoot).AddComponent<RewardManager>();
		RewardController controller = Obj("RewardController", parts.uiRoot).AddComponent<RewardController>();

		GameObject panel = Obj("Panel_Reward", parts.uiRoot);
		parts.menu.Panel_Reward = panel;
		manager.Panel_DailyAward = panel;
		controller.obj_RewardParent = panel;

		// The two tabs: each (re)builds its list as it opens.
		UIRadioBtn daily = Control<UIRadioBtn>("Button_DailyAward", panel.transform, manager, "Invoke_DailyEntrance");
		UIRadioBtn achievement = Control<UIRadioBtn>("Button_AchievementAward", panel.transform, manager, "Invoke_AchieveementEntrance");
		controller.btn_DailyAward = daily;
		controller.btn_SuccessAward = achievement;
		manager.button_Daily = daily.gameObject;
		manager.button_Achievement = achievement.gameObject;
		FieldsUnder(controller, daily.transform, "colorName_Daily", "dailyComCounts");
		FieldsUnder(controller, achievement.transform, "colorName_Success", "achievementComCounts");
		// The counts of completed tasks on the menu's reward button.
		FieldsUnder(controller, parts.menu.transform.Find("Button_Reward"), "menu_DailyTaskCount", "menu_AchievementCount");

		controller.dailyRewardScrollist = Obj("DailyRewardList", panel.transform).AddComponent<UIScrollList>();
		controller.achievementRewardScrollist = Obj("AchievementRewardList", panel.transform).AddComponent<UIScrollList>();
		controller.systemRewardScrollist = Obj("SystemRewardList", panel.transform).AddComponent<UIScrollList>();
		controller.activityRewardScrollist = Obj("ActivityRewardList", panel.transform).AddComponent<UIScrollList>();
		// The panel opens on the daily tab; the other lists show when their tab is chosen.
		controller.achievementRewardScrollist.gameObject.SetActive(false);
		controller.systemRewardScrollist.gameObject.SetActive(false);
		controller.activityRewardScrollist.gameObject.SetActive(false);
		controller.obj_RewardItemPrefab = Prefab(RewardItemPrefab);
		FieldsUnder(controller, panel.transform, "smallTip", "DailyAward_NoneTips", "AchievementAward_NoneTips");

		// The popup of a claimed reward: one picture and count per kind of reward.
		controller.popDialogPanel = Obj("popDialogPanel", panel.transform);
		Transform pop = controller.popDialogPanel.transform;
		FieldsUnder(controller, pop, "obj_Gem", "obj_Coin", "obj_FriendPoint", "obj_EnergyCard", "obj_Weapons", "title_LimitStageTimes");
		FieldsUnder(controller, controller.obj_Gem.transform, "title_Gem");
		FieldsUnder(controller, controller.obj_Coin.transform, "title_Coin");
		FieldsUnder(controller, controller.obj_FriendPoint.transform, "title_FriendPoint");
		FieldsUnder(controller, controller.obj_EnergyCard.transform, "title_EnergyCards");
		FieldsUnder(controller, controller.obj_Weapons.transform, "title_Weapons");
		Button("Button_CloseReward", pop, controller, "Invoke_CloseReward");
		controller.popDialogPanel.SetActive(false);

		Button("Button_RewardBack", panel.transform, manager, "Invoke_Back");
		manager.temp = Obj("temp", panel.transform, false);

		DailyLoginAward(parts.uiRoot);
	}

	/// <summary>One line of a reward list: name, task, progress or the claim button, and the reward.</summary>
	static GameObject RewardItemPrefab()
	{
		GameObject go = Obj("RewardItem");
		go.AddComponent<UIListItem>();
		RewardItem item = go.AddComponent<RewardItem>();
		FieldsUnder(item, go.transform, "text_Name", "text_TaskDescript", "obj_Progress", "title_Coin", "title_Gem", "awardTypeParent");
		FieldsUnder(item, item.obj_Progress.transform, "progress_com", "progress_require");
		// The claim button; the item sets its parameter (Invoke_GetReward(1) for daily tasks).
		item.btn_Item = Button("Button_GetReward", go.transform, item, "Invoke_GetReward", "1");
		item.pre_Gem = Prefab(() => Art("Pic_Gem"));
		item.pre_Coin = Prefab(() => Art("Pic_Coin"));
		return go;
	}

	/// <summary>The daily login award and the helper and server gift popups, all hidden until shown.</summary>
	static void DailyLoginAward(Transform parent)
	{
		DailyAward award = Obj("DailyAward", parent).AddComponent<DailyAward>();

		award.obj_DailyLogin = Obj("obj_DailyLogin", award.transform);
		FieldsUnder(award, award.obj_DailyLogin.transform, "text_Head", "text_TotalLoginDays", "text_DurationLoginDays",
			"text_GetGoldCoins_BG", "text_GetGoldCoins_1", "text_GetGoldCoins_2", "text_GetGems_1", "text_GetGems_2",
			"text_MonthLoginDays", "pic_GoldCoin", "pic_Gem", "pic_FriendValue");
		Button("Button_ConfirmReward", award.obj_DailyLogin.transform, award, "Invoke_ConfirmReward");
		award.obj_DailyLogin.SetActive(false);

		award.obj_HelpReward = Obj("obj_HelpReward", award.transform);
		FieldsUnder(award, award.obj_HelpReward.transform, "text_HelpReward_Head", "text_HelpFriend_Text", "text_HelpFriend_Content",
			"text_HelpStranger_Text", "text_HelpStranger_Content", "text_HelpFriendValue_Text", "text_HelpFriendValue_Content");
		Button("Button_CloseHelpReward", award.obj_HelpReward.transform, award, "Invoke_CloseHelpRewardPanel");
		award.obj_HelpReward.SetActive(false);

		award.obj_ServerActivityParent = Obj("obj_ServerActivityParent", award.transform);
		FieldsUnder(award, award.obj_ServerActivityParent.transform, "serverActivity_Head", "serveerActivity_Content", "serverActivity_GemCount");
		Button("Button_CloseServerActivity", award.obj_ServerActivityParent.transform, award, "Invoke_CloseServerActivity");
		award.obj_ServerActivityParent.SetActive(false);
	}
}
