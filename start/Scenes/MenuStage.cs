/*
 * The menu's stage panel: the chapter map, the sub-stages, the helper choice and the confirm
 * step (UIMenu_Stage, UIMenu_SelectChapter, MenuStageManager and their parts).
 */
using System.Collections.Generic;
using UnityEngine;
using static SceneKit;

public static partial class Scenes
{
	static partial void MenuStagePanel(MenuParts parts)
	{
		GameObject panel = Obj("Panel_Stage", parts.uiRoot);
		parts.menu.Panel_Stage = panel;
		UIMenu_Stage stage = Obj("UIMenu_Stage", panel.transform).AddComponent<UIMenu_Stage>();
		stage.menuStageManager = Make<MenuStageManager>("MenuStageManager", panel.transform);
		stage.Area1_Stage_UnlockObj = new List<GameObject>();
		stage.Area1_Stage_LockedObj = new List<GameObject>();
		stage.totalSubStages = new List<GameObject>();
		stage.SubStage_UnlockObj = new List<GameObject>();
		stage.SubStage_LockedObj = new List<GameObject>();
		stage.SubStage_AP = new List<SpriteText>();
		stage.text_MonsterLevel = new List<SpriteText>();
		stage.monsterColor = new List<PackedSprite>();
		for (int i = 0; i < 6; i++)
		{
			stage.totalSubStages.Add(Art("SubStage" + (i + 1), stage.transform));
			stage.SubStage_UnlockObj.Add(Art("SubStage" + (i + 1) + "_Unlock", stage.transform));
			stage.SubStage_LockedObj.Add(Art("SubStage" + (i + 1) + "_Locked", stage.transform));
			stage.SubStage_AP.Add(Text("SubStage" + (i + 1) + "_AP", stage.transform));
			stage.text_MonsterLevel.Add(Text("SubStage" + (i + 1) + "_MonsterLevel", stage.transform));
			stage.monsterColor.Add(Obj("SubStage" + (i + 1) + "_Color", stage.transform).AddComponent<PackedSprite>());
		}
		stage.normalStageActivityController = Make<UIMenu_ChapterActivity>("NormalStageActivity", stage.transform);
		stage.eventStageSmallActivityController = Make<UIMenu_ChapterActivity>("EventStageActivity", stage.transform);
		stage.activityStageEventController = Make<Stage_ActivityEvent>("Stage_ActivityEvent", stage.transform);
		Fill(stage);
		UIMenu_SelectChapter chapters = Obj("UIMenu_SelectChapter", stage.transform).AddComponent<UIMenu_SelectChapter>();
		chapters.obj_Chapters = new List<GameObject>();
		chapters.area_Chapter_UnlockObj = new List<GameObject>();
		chapters.area_Chapter_LockedObj = new List<GameObject>();
		for (int i = 1; i <= chapters.maxChapterCounts; i++)
		{
			GameObject chapter = Art("Chapter" + i, chapters.transform);
			chapters.obj_Chapters.Add(chapter);
			chapters.area_Chapter_UnlockObj.Add(Art("Chapter" + i + "_Unlock", chapter.transform));
			chapters.area_Chapter_LockedObj.Add(Art("Chapter" + i + "_Locked", chapter.transform));
		}
		chapters.pre_SimpleMap = new List<GameObject>();
		for (int i = 1; i <= 4; i++) chapters.pre_SimpleMap.Add(Prefab(() => Art("SimpleMap")));
		Fill(chapters);
		Make<StageEntryLogic>("StageEntryLogic", stage.transform);
		Make<StagePopupFram>("StagePopupFram", stage.transform);
		Make<Stage_ConfirmWeapon>("Stage_ConfirmWeapon", stage.transform);
	}
}
