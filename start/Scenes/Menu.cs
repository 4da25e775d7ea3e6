/*
 * The menu scene "NewMenu": the header (level, exp, gold, gems, AP), the five tab buttons with
 * their bright and dark states, the panels the tabs open (built in the Menu*.cs files beside this
 * one), the scroll lists, dialogs and the managers the menu code reaches through singletons.
 */
using UnityEngine;
using static SceneKit;

public static partial class Scenes
{
	/// <summary>What the menu's parts share while the scene is built.</summary>
	public class MenuParts
	{
		public Transform uiRoot;
		public UIMenuControl menu;
	}

	static partial void MenuStagePanel(MenuParts parts);
	static partial void MenuWeaponShopPanel(MenuParts parts);
	static partial void MenuRewardPanel(MenuParts parts);
	static partial void MenuShops(MenuParts parts);
	static partial void MenuTutorial(MenuParts parts);

	[Scene("NewMenu")]
	static void NewMenu()
	{
		MainCamera();
		Audio(null, "Music");
		MenuParts parts = new MenuParts();
		parts.uiRoot = Obj("UIRoot").transform;
		// The shops come first: ShopController publishes itself in Start, and the menu's first
		// frame may already open the gift shop.
		MenuShops(parts);

		UIMenuControl menu = Obj("UIMenuControl", parts.uiRoot).AddComponent<UIMenuControl>();
		parts.menu = menu;
		menu.obj_UIRoot = parts.uiRoot.gameObject;
		// The tab buttons: the dark one opens the tab, the bright one (the open tab) re-enters it.
		TabButtons(menu, "Stage", "Invoke_StagePanel", "Invoke_Stage_Bright");
		TabButtons(menu, "Equip", "Invoke_EquipPanel", "Invoke_Equip_Bright");
		TabButtons(menu, "Lottery", "Invoke_LotteryPanel", "Invoke_Lottery_Bright");
		TabButtons(menu, "Social", "Invoke_SocialPanel", "Invoke_Social_Bright");
		TabButtons(menu, "Others", "Invoke_OthersPanel", "Invoke_Other_Bright");
		// The friend-request badge holds its count.
		menu.obj_RequestCount = Art("obj_RequestCount", menu.transform);
		menu.text_RequestCounts = Text("text_RequestCounts", menu.obj_RequestCount.transform);
		// The equip, lottery and other panels are built from their prefabs on first use.
		Fill(menu, "Panel_Equip", "Panel_Lottery", "Panel_Others");
		Button("Button_Reward", menu.transform, menu, "Invoke_RewardSystem");
		Button("Button_GemShop", menu.transform, menu, "Invoke_DisplayShop");
		Button("Button_CoinShop", menu.transform, menu, "Invoke_DisplayCoinShop");
		Button("Button_Comment5Star", menu.comment5StarPoppup.transform, menu, "Invoke_Comment5Star");
		Button("Button_Refuse5Star", menu.comment5StarPoppup.transform, menu, "Invoke_Refuse5Star");
		menu.comment5StarPoppup.SetActive(false);

		ScrollListManager lists = Obj("ScrollListManager", parts.uiRoot).AddComponent<ScrollListManager>();
		menu.normalWeaponSrollList = lists.packageList = WeaponList("PackageList", lists.transform);
		menu.LotteryWeaponScrolllist = lists.lotteryList = WeaponList("LotteryList", lists.transform);
		menu.MyFriendWeaponScrollList = lists.friendList = WeaponList("FriendList", lists.transform);
		menu.FriendRequestWeaponScrollList = lists.friendRequestList = WeaponList("FriendRequestList", lists.transform);
		menu.friendHelpWeaponScrollList = lists.helpPartnerList = WeaponList("HelpPartnerList", lists.transform);
		menu.MaterialsScrollist = lists.materialsList = WeaponList("MaterialsList", lists.transform);
		lists.displayItem = Prefab(() => WeaponCard("WeaponSpirit").gameObject);
		lists.Pre_WeaponInfo_Lansquenet = Prefab(() => WeaponCard("WeaponSpirit_Lansquenet").gameObject);
		lists.materialSprite = Prefab(() => MaterialCard("MaterialSprite").gameObject).GetComponent<MaterialSprite>();
		lists.materialSprite2 = lists.materialSprite;
		Fill(lists);

		menu.WeaponInfoPlane = DetailWeaponInfo(parts.uiRoot).detailPanel;
		MenuMaterialManager(parts.uiRoot);

		MenuWeaponManager(parts.uiRoot);
		Dialog(parts.uiRoot);
		Make<State_ManagerTransition>("State_ViewPanel", parts.uiRoot);
		Make<GoldAndGemShow>("GoldAndGemShow", parts.uiRoot);
		Make<SomeTipsManager>("SomeTipsManager", parts.uiRoot);
		Make<NewMenuUIController>("NewMenuUIController", parts.uiRoot);
		PlotDialogs(parts.uiRoot);

		MenuStagePanel(parts);
		MenuWeaponShopPanel(parts);
		MenuRewardPanel(parts);
		MenuTutorial(parts);
	}

	/// <summary>A scrolling grid of cards: two rows of 120x150 cards in a 700x320 window.</summary>
	static ScrollList WeaponList(string name, Transform parent)
	{
		ScrollList list = Obj(name, parent).AddComponent<ScrollList>();
		list.row = 2;
		list.ItemWidth = 120;
		list.ItemHeight = 150;
		list.width = 700;
		list.height = 320;
		list.margin_horizontal = 10;
		list.margin_vertical = 10;
		list.dragSpeed = 1;
		Fill(list);
		return list;
	}

	/// <summary>The message dialog (DialogManager): title, text and its yes/no/OK or three buttons, under one panel.</summary>
	public static DialogManager Dialog(Transform parent)
	{
		DialogManager dialog = Obj("DialogManager", parent).AddComponent<DialogManager>();
		Transform panel = Art("dialogPanel", dialog.transform).transform;
		dialog.dialogPanel = panel.gameObject;
		dialog.obj_HeadTex = Art("obj_HeadTex", panel);
		dialog.text_Head = Text("Dialog_Title", panel);
		dialog.text_Content = Text("Dialog_Text", panel);
		dialog.text_Content_English = Text("Dialog_Text_English", panel);
		dialog.obj_OldBtnParent = Obj("obj_OldBtnParent", panel);
		dialog.confirmBtn = Button("Dialog_Confirm", dialog.obj_OldBtnParent.transform, dialog, "Invoke_Confirm").gameObject;
		dialog.middleBtn = Button("Dialog_Middle", dialog.obj_OldBtnParent.transform, dialog, "Invoke_Middle").gameObject;
		dialog.refuseBtn = Button("Dialog_Refuse", dialog.obj_OldBtnParent.transform, dialog, "Invoke_Refuse").gameObject;
		dialog.text_Confirm = Text("text_Confirm", dialog.confirmBtn.transform);
		dialog.text_Middle = Text("text_Middle", dialog.middleBtn.transform);
		dialog.text_Refuse = Text("text_Refuse", dialog.refuseBtn.transform);
		dialog.obj_NewBtnParent = Obj("obj_NewBtnParent", panel);
		dialog.button_NewYes = Button("Dialog_Yes", dialog.obj_NewBtnParent.transform, dialog, "Invoke_Confirm").gameObject;
		dialog.button_NewNo = Button("Dialog_No", dialog.obj_NewBtnParent.transform, dialog, "Invoke_Refuse").gameObject;
		dialog.button_NewOK = Button("Dialog_OK", dialog.obj_NewBtnParent.transform, dialog, "Invoke_Confirm").gameObject;
		dialog.obj_OneLineShader = Art("obj_OneLineShader", panel);
		dialog.obj_TwoLineShader = Art("obj_TwoLineShader", panel);
		dialog.obj_ThreeLineShader = Art("obj_ThreeLineShader", panel);
		dialog.anim_Dialog = panel.GetComponent<Animation>();
		return dialog;
	}

	/// <summary>The weapon look manager: one base sprite clip per weapon name, which the cards copy and tint.</summary>
	static WeaponManager MenuWeaponManager(Transform parent)
	{
		WeaponManager weapons = Make<WeaponManager>("WeaponManager", parent);
		weapons.AnimationClips = WeaponClips();
		return weapons;
	}

	static void TabButtons(UIMenuControl menu, string tab, string open, string reenter)
	{
		System.Type t = typeof(UIMenuControl);
		GameObject dark = Button("Button_" + tab + "_Dark", menu.transform, menu, open).gameObject;
		GameObject bright = Button("Button_" + tab + "_Bright", menu.transform, menu, reenter).gameObject;
		t.GetField("Button_" + tab + "_Dark").SetValue(menu, dark);
		t.GetField("Button_" + tab + "_Bright").SetValue(menu, bright);
	}
}
