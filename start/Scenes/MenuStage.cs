/*
 * The menu's stage panel: the chapter map (UIMenu_SelectChapter: four areas of chapters, locked or
 * open by chapter progress, event markers from UIMenu_ChapterActivity), the event map and its
 * stages (Stage_ActivityEvent), a chapter's sub-stages, the helper list (the mercenaries of
 * LansquenetSystem in the package lists' helper list), the confirm panel (Stage_ConfirmWeapon with
 * the stage popup StagePopupFram: entry, mode, goal and rewards) and the entry doors of
 * StageEntryLogic; UIMenu_Stage and MenuStageManager drive them.
 *
 * Buttons a player taps: Chapter1..Chapter19 (ChapterN_Locked when locked), Button_NextArea,
 * Button_LastArea, Button_Event (normal/event map), Button_DailyChapter, Button_DefenceChapter,
 * Button_WeaponChapter, SubStage1..SubStage6 (SubStageN_Locked), EventStage1..EventStage3,
 * Button_RefreshHelper, Button_SkipHelper, Button_Start, Weapon1..Weapon4 (confirm panel),
 * Button_Back, Button_Notice.
 */
using System.Collections.Generic;
using UnityEngine;
using static SceneKit;

public static partial class Scenes
{
	/// <summary>
	/// Stages whose first clear plays a plot before the battle (Chapter_Stage<n>, ending by leaving the scene; Chapter_Stage1-5 hold tutorial
	/// lines). None is 9 or 106, where the plot's skip ends a tutorial story instead (DialogViewController.Invoke_SkipPlot).
	/// </summary>
	static readonly int[] StoryPlotStages = { 6, 105 };

	/// <summary>The scene of the story plot (StoryPlotSceneLogic), as the loading scene and the stage menu name it.</summary>
	public const string StoryPlotSceneName = "StoryPlot";

	static partial void MenuStagePanel(MenuParts parts)
	{
		GameObject panel = Obj("Panel_Stage", parts.uiRoot);
		parts.menu.Panel_Stage = panel;
		UIMenu_Stage stage = Obj("UIMenu_Stage", panel.transform).AddComponent<UIMenu_Stage>();
		Transform root = stage.transform;
		stage.obj_Root = stage.gameObject;
		stage.NextScene = "Loading";
		stage.storyPlotScene = StoryPlotSceneName;

		MenuStageManager manager = Make<MenuStageManager>("MenuStageManager", panel.transform);
		manager.LoadingScene = "Loading";
		manager.StoryPlotScene = StoryPlotSceneName;
		manager.storyPlotStagesList = new List<int>(StoryPlotStages);
		stage.menuStageManager = manager;

		stage.Root_Stage = Obj("Root_Stage", root);
		stage.Root_StageEvent = Obj("Root_StageEvent", root);
		stage.Root_StageSub = Obj("Root_StageSub", root);
		stage.Root_StageSub_Event = Obj("Root_StageSub_Event", root);
		stage.Root_FriendSelect = Obj("Root_FriendSelect", root);

		// The head of the map: back, the normal/event switch, the notice board.
		stage.Button_Back = Button("Button_Back", root, stage, "Invoke_Back").gameObject;
		stage.Button_Event = Control<UIStateToggleBtn>("Button_Event", root, stage, "ChangeActivityStage");
		stage.anim_ActivityBtn = Obj("anim_ActivityBtn", stage.Button_Event.transform).AddComponent<EasyMotion2D.SpriteAnimation>();
		stage.noticeBtnChange = Button("Button_Notice", root, stage, null);
		stage.obj_DailyTexture = Art("obj_DailyTexture", stage.noticeBtnChange.transform);
		stage.Title_Event = Text("Title_Event", root);
		stage.Title_Normal = Text("Title_Normal", root);

		ChapterMap(stage);
		SubStages(stage);
		EventMap(stage);
		FriendSelect(stage);
		Confirming(stage);
		EntryDoors(stage);
		Fill(stage, "pre_TipStage");
	}

	/// <summary>The chapter map: areas of chapters (1-3, 4-7, 8-13, 14-19), each area with its map.</summary>
	static void ChapterMap(UIMenu_Stage stage)
	{
		// The chapter map's driver stays active on the sub-screens (it shows the area's map behind them);
		// what it drives lies under Root_Stage.
		Transform map = stage.Root_Stage.transform;
		UIMenu_SelectChapter chapters = Obj("UIMenu_SelectChapter", stage.transform).AddComponent<UIMenu_SelectChapter>();
		stage.anim_Stage = SlideAnimation(map.gameObject);
		stage.anim_Stage_Zombie = Art("anim_Stage_Zombie", map).GetComponent<Animation>();
		stage.obj_GiftBag = Art("obj_GiftBag", map);
		stage.obj_AwardBtn = Art("obj_AwardBtn", map);
		stage.obj_Zombie_Activity = Art("obj_Zombie_Activity", map);

		chapters.obj_Area = Obj("Areas", map);
		chapters.areas = new List<GameObject>();
		chapters.maps = new List<GameObject>();
		chapters.pre_SimpleMap = new List<GameObject>();
		int[] lastChapterOfArea = { 3, 7, 13, 19 };
		for (int i = 0; i < 4; i++)
		{
			GameObject area = Obj("Area" + (i + 1), chapters.obj_Area.transform, new Vector3(i * 800, 0, 0));
			chapters.areas.Add(area);
			chapters.maps.Add(Obj("Map" + (i + 1), area.transform));
			chapters.pre_SimpleMap.Add(Prefab(() => Art("SimpleMap")));
		}
		chapters.anim_Area_1 = Anim(chapters.areas[0], 0.5f, null, "anim_Area");
		chapters.anim_Area_2 = Anim(chapters.areas[1], 0.5f, null, "anim_Area");
		chapters.anim_Area_3 = Anim(chapters.areas[2], 0.5f, null, "anim_Area");
		chapters.anim_Area_4 = Anim(chapters.areas[3], 0.5f, null, "anim_Area");

		chapters.obj_Chapters = new List<GameObject>();
		chapters.area_Chapter_UnlockObj = new List<GameObject>();
		chapters.area_Chapter_LockedObj = new List<GameObject>();
		int areaIndex = 0;
		for (int i = 1; i <= chapters.maxChapterCounts; i++)
		{
			if (i > lastChapterOfArea[areaIndex]) areaIndex++;
			GameObject pin = Obj("ChapterPin" + i, chapters.areas[areaIndex].transform, new Vector3(-300 + 120 * (i % 6), 0, 0));
			chapters.obj_Chapters.Add(pin);
			chapters.area_Chapter_UnlockObj.Add(Button("Chapter" + i, pin.transform, stage, "Invoke_StageNormal", i.ToString()).gameObject);
			chapters.area_Chapter_LockedObj.Add(Button("Chapter" + i + "_Locked", pin.transform, stage, "Invoke_LockBtn").gameObject);
		}
		chapters.btn_Right = Button("Button_NextArea", map, chapters, "Invoke_NextArea").gameObject;
		chapters.btn_Left = Button("Button_LastArea", map, chapters, "Invoke_LastArea").gameObject;
		chapters.text_Area = Text("text_Area", map);
		chapters.obj_StageProgress = Art("obj_StageProgress", map);
		chapters.activityPrefab = Prefab(() => ChapterActivity("ChapterActivity").gameObject);
		Fill(chapters);
	}

	/// <summary>The slide of the normal and event maps; its end lets the map switch again (StageAnimEvent).</summary>
	static Animation SlideAnimation(GameObject map)
	{
		Animation anim = Anim(map, 0.5f, "ChangeNormalAndActivityAnim", "anim_UpToDown", "anim_DownToBottom");
		map.AddComponent<StageAnimEvent>();
		return anim;
	}

	/// <summary>A chapter's event marker: the bonus icons, the time left and its unit.</summary>
	static UIMenu_ChapterActivity ChapterActivity(string name, Transform parent = null)
	{
		UIMenu_ChapterActivity activity = Obj(name, parent).AddComponent<UIMenu_ChapterActivity>();
		activity.obj_Parent = Obj("obj_Parent", activity.transform);
		Transform p = activity.obj_Parent.transform;
		FieldsUnder(activity, p, "obj_AP", "obj_AP_1", "obj_Box", "obj_Coin", "pic_BG_1", "pic_BG_2");
		activity.text_Time = Text("text_ActivityTime", p);
		activity.text_BG_1 = Text("text_ActivityUnit", p);
		activity.text_BG_2 = Text("text_ActivityName", p, GlobalText.User_Activity);
		activity.text_Content = Text("text_ActivityReward", p);
		activity.obj_BG = activity.obj_Parent;
		return activity;
	}

	/// <summary>A chapter's sub-stages: six slots (chapters 1-3 use three), each with its AP, monster level and colour.</summary>
	static void SubStages(UIMenu_Stage stage)
	{
		Transform sub = stage.Root_StageSub.transform;
		stage.obj_substage = Obj("obj_substage", sub);
		FieldsUnder(stage, sub, "Tittle_CurStage", "Tittle_CurStageSub", "obj_StageProgress", "obj_GemTip_Three", "Pic_GemTip_Six");
		stage.anim_NormalStage_Head = Art("anim_NormalStage_Head", sub).GetComponent<Animation>();
		stage.anim_NormalStage_Main = Art("anim_NormalStage_Main", sub).GetComponent<Animation>();
		stage.normalStageActivityController = ChapterActivity("NormalStageActivity", sub);

		stage.Area1_Stage_UnlockObj = new List<GameObject>();
		stage.Area1_Stage_LockedObj = new List<GameObject>();
		stage.totalSubStages = new List<GameObject>();
		stage.SubStage_UnlockObj = new List<GameObject>();
		stage.SubStage_LockedObj = new List<GameObject>();
		stage.SubStage_AP = new List<SpriteText>();
		stage.text_MonsterLevel = new List<SpriteText>();
		stage.monsterColor = new List<PackedSprite>();
		for (int i = 1; i <= 6; i++)
		{
			GameObject slot = Obj("SubStageSlot" + i, stage.obj_substage.transform, new Vector3(-300 + 120 * i, 0, 0));
			stage.totalSubStages.Add(slot);
			stage.SubStage_UnlockObj.Add(Button("SubStage" + i, slot.transform, stage, "Invoke_StageSub", i.ToString()).gameObject);
			stage.SubStage_LockedObj.Add(Button("SubStage" + i + "_Locked", slot.transform, stage, "Invoke_LockBtn").gameObject);
			stage.SubStage_AP.Add(Text("SubStage" + i + "_AP", slot.transform));
			stage.text_MonsterLevel.Add(Text("SubStage" + i + "_MonsterLevel", slot.transform));
			stage.monsterColor.Add(Obj("SubStage" + i + "_Color", slot.transform).AddComponent<PackedSprite>());
		}
	}

	/// <summary>The event map (today's daily chapter, base defence, weapon hunt) and an event chapter's stages.</summary>
	static void EventMap(UIMenu_Stage stage)
	{
		Transform map = stage.Root_StageEvent.transform;
		Transform sub = stage.Root_StageSub_Event.transform;
		stage.anim_Activity = SlideAnimation(map.gameObject);
		stage.anim_Activity_Stage = Art("anim_Activity_Stage", map).GetComponent<Animation>();
		stage.anim_Activity_Zombie = Art("anim_Activity_Zombie", map).GetComponent<Animation>();
		stage.anim_ActivityStage_Head = Art("anim_ActivityStage_Head", sub).GetComponent<Animation>();
		stage.anim_ActivityStage_Main = Art("anim_ActivityStage_Main", sub).GetComponent<Animation>();
		stage.eventStageSmallActivityController = ChapterActivity("EventStageActivity", sub);

		Stage_ActivityEvent events = Obj("Stage_ActivityEvent", stage.transform).AddComponent<Stage_ActivityEvent>();
		stage.activityStageEventController = events;
		events.obj_EventMap = Obj("EventMap", map);
		Transform eventMap = events.obj_EventMap.transform;
		events.btn_DailyChapter = Button("Button_DailyChapter", eventMap, stage, null);
		events.btn_DefenceChapter = Button("Button_DefenceChapter", eventMap, stage, null);
		events.btn_WeaponChapter = Button("Button_WeaponChapter", eventMap, stage, null);
		events.text_DailyDay = Text("text_DailyDay", eventMap);
		events.text_DailyContent = Text("text_DailyContent", eventMap);
		events.text_Notice = Text("text_Notice", stage.noticeBtnChange.transform);

		events.map_Backgrounds = new List<GameObject> { Art("Map_Daily", sub), Art("Map_Defence", sub), Art("Map_Weapon", sub) };
		events.text_ChapterName = Text("text_EventChapterName", sub);
		events.btn_SubStages = new List<UIButton>();
		events.text_SubStageAP = new List<SpriteText>();
		events.text_LeftTimes = new List<SpriteText>();
		for (int i = 1; i <= Stage_ActivityEvent.SubStageCounts; i++)
		{
			UIButton b = Button("EventStage" + i, sub, stage, null);
			events.btn_SubStages.Add(b);
			events.text_SubStageAP.Add(Text("EventStage" + i + "_AP", b.transform));
			events.text_LeftTimes.Add(Text("EventStage" + i + "_LeftTimes", b.transform));
		}
	}

	/// <summary>The helper choice: the helper cards come from the package lists' helper list.</summary>
	static void FriendSelect(UIMenu_Stage stage)
	{
		Transform friends = stage.Root_FriendSelect.transform;
		stage.anim_HelpPartner_Head = Art("anim_HelpPartner_Head", friends).GetComponent<Animation>();
		stage.anim_HelpPartner_Main = Art("anim_HelpPartner_Main", friends).GetComponent<Animation>();
		UIButton refresh = Button("Button_RefreshHelper", friends, stage, "RefreshHelpFriendList");
		stage.text_RefreshFriend = Text("text_RefreshFriend", refresh.transform);
		stage.obj_SkipFriendSelect = Button("Button_SkipHelper", friends, stage, "Invoke_SkipInvite").gameObject;
		stage.obj_GetFriendValue = Art("obj_GetFriendValue", friends);
	}

	/// <summary>
	/// The confirm panel before the battle: the stage popup (entry, mode, goal, rewards), the weapons
	/// going in (three equipped, the helper's fourth) and the start button.
	/// </summary>
	static void Confirming(UIMenu_Stage stage)
	{
		GameObject confirm = Obj("Root_Confirming", stage.transform);
		stage.Root_Confirming = confirm;
		stage.Pre_Confirming = null;
		stage.anim_Confirm_Head = Art("anim_Confirm_Head", confirm.transform).GetComponent<Animation>();
		stage.anim_Confirm_Main = Art("anim_Confirm_Main", confirm.transform).GetComponent<Animation>();

		StagePopupFram popup = confirm.AddComponent<StagePopupFram>();
		popup.obj_SubStageMenuPar = Obj("StagePopup", confirm.transform);
		Transform p = popup.obj_SubStageMenuPar.transform;
		popup.stage_Name = Text("StageEntry", p);
		popup.stage_Name1 = Text("StageMode", p);
		popup.stage_Describe = Text("StageGoal", p);
		popup.stage_MonsterLevel = Text("StageMonsterLevel", p);
		popup.stage_Exp = Text("RewardExp", p);
		popup.stage_Coin = Text("RewardCoin", p);
		popup.stage_Gem = Text("RewardGem", p);

		Stage_ConfirmWeapon weapons = confirm.AddComponent<Stage_ConfirmWeapon>();
		weapons.btn_Weapons = new List<UIButton>();
		weapons.text_WeaponName = new List<SpriteText>();
		weapons.text_WeaponLevel = new List<SpriteText>();
		for (int i = 1; i <= 4; i++)
		{
			UIButton b = Button("Weapon" + i, confirm.transform, stage, "Confirm_InquireWeapon", i.ToString());
			weapons.btn_Weapons.Add(b);
			weapons.text_WeaponName.Add(Text("Weapon" + i + "_Name", b.transform));
			weapons.text_WeaponLevel.Add(Text("Weapon" + i + "_Level", b.transform));
		}
		weapons.text_FriendName = Text("text_HelperName", confirm.transform);
		Button("Button_Start", confirm.transform, stage, "Invoke_Start");
		stage.obj_LoadingTexture = Art("obj_LoadingTexture", stage.transform);
	}

	/// <summary>
	/// The entry doors of the map (StageEntryLogic): six doors, each showing the stage offered there
	/// (GameRunningData.stageConfigs) with its mode icon; the gift door and its panels.
	/// </summary>
	static void EntryDoors(UIMenu_Stage stage)
	{
		StageEntryLogic doors = Obj("StageEntryLogic", stage.transform).AddComponent<StageEntryLogic>();
		doors.FightEntry = new UIButton[6];
		doors.FightEnterPar = new GameObject[6];
		doors.Icon_Entry = new List<GameObject>();
		for (int i = 0; i < 6; i++)
		{
			doors.FightEnterPar[i] = Obj("EntryDoor" + (i + 1), doors.transform);
			doors.FightEntry[i] = Button("Entry" + (i + 1), doors.FightEnterPar[i].transform, doors, null);
			doors.Icon_Entry.Add(Art("Icon_Entry" + (i + 1), stage.Root_Confirming.transform));
		}
		doors.pic_Modes = new List<GameObject>();
		foreach (string mode in new[] { "Mode_Boss", "Mode_Defence", "Mode_Slaughter", "Mode_TimeLimit" })
			doors.pic_Modes.Add(Art(mode, doors.transform));
		doors.icon_giftEntery = Art("icon_giftEntery", doors.transform);
		doors.map_NewGiftPanel = Art("map_NewGiftPanel", doors.transform);
		doors.map_OverFlowPanel = Art("map_OverFlowPanel", doors.transform);
		Button("Button_CloseGift", doors.map_NewGiftPanel.transform, doors, "Invoke_PanelClose");
		Button("Button_CloseOverFlow", doors.map_OverFlowPanel.transform, doors, "Invoke_PanelClose");
		doors.anim_Stage = doors.gameObject.AddComponent<Animation>();
	}
}
