/*
 * The menu's gashapon panel (Prefabs/Panel_Lottery, built on first use): the draw pools that
 * NewGashapon_Manager pages through (gems, gold, the exclusive weapon; the probability-up pool has
 * no draw of its own here, so the panel leaves it out), the draw's tip dialog (GashaponManager),
 * and the reveal (UIMenu_Gashapon): the door closes, the box lands, a tap opens it, each drawn item
 * is shown and a tap goes on to the next, then the list of all of them.
 */
using UnityEngine;
using EasyMotion2D;
using static SceneKit;

public static partial class Scenes
{
	[Prefab("Prefabs/Panel_Lottery")]
	static GameObject PanelLottery()
	{
		GameObject panel = Obj("Panel_Lottery");
		UIMenu_Gashapon menu = Obj("UIMenu_Gashapon", panel.transform).AddComponent<UIMenu_Gashapon>();
		GashaponManager draws = Obj("GashaponManager", panel.transform).AddComponent<GashaponManager>();
		Transform t = menu.transform;

		// The pools and the player's gold and gems.
		menu.root_MainPanel = Obj("LotteryMain", t);
		Transform main = menu.root_MainPanel.transform;
		FieldsUnder(menu, main, "text_FriendValueBtn", "text_CurFriendValue", "text_CurGem", "text_FriendLotteryTimes", "text_GemLotteryTimes");
		LotteryPools(menu, main);

		// The reveal.
		menu.door = Art("door", t);
		menu.obj_ShieldLayer = Art("obj_ShieldLayer", t);
		menu.root_BeforeOpening = Obj("BeforeOpening", t);
		menu.shakeText_1 = Obj("shakeText_1", menu.root_BeforeOpening.transform).AddComponent<PackedSprite>();
		menu.screenBtn = Button("Button_OpenBox", menu.root_BeforeOpening.transform, menu, "Invoke_StartClickBox").gameObject;
		menu.root_AfterOpening = Obj("AfterOpening", t);
		menu.shakeText_2 = Obj("shakeText_2", menu.root_AfterOpening.transform).AddComponent<PackedSprite>();
		Button("Button_NextItem", menu.root_AfterOpening.transform, menu, "Invoke_WeaponPanel");
		menu.skipBtn = Button("Button_SkipReveal", t, menu, "Invoke_SkipWeaponDisplay").gameObject;
		menu.root_WeaponsDisplay = Obj("WeaponsDisplay", t);
		Button("Button_LotteryResultBack", menu.root_WeaponsDisplay.transform, menu, "Invoke_Back");
		menu.root_LastSingleWeaponInfo = Obj("LastSingleWeaponInfo", t);
		Button("Button_LotteryDetailBack", menu.root_LastSingleWeaponInfo.transform, menu, "Invoke_BackToTotalWeapons");
		// The box's sprite clips, as long as the reveal waits on them.
		string[] clips = { "anim_CloseDoor", "anim_BoxOpened", "anim_BoxClosed", "anim_BoxLanding", "anim_BoxStaticClosed",
			"anim_BoxOpening", "anim_BoxBase", "anim_BigBolt", "anim_LeftSmallBolt", "anim_RightSmallBolt", "anim_MidSmallBolt",
			"anim_MeteorShower", "anim_ScreenWhite", "anim_CloseWeaponFrame", "anim_OpenWeaponFrame", "anim_StarWeapon" };
		float[] lengths = { 0.6f, 1f, 1f, 1f, 1f, 1.6f, 1f, 0.5f, 0.5f, 0.5f, 0.5f, 1f, 0.5f, 0.3f, 0.3f, 0.5f };
		for (int i = 0; i < clips.Length; i++)
			typeof(UIMenu_Gashapon).GetField(clips[i]).SetValue(menu, SpriteClip(clips[i], t, Clip(clips[i], lengths[i])));
		menu.anim_NewWeapon = SpriteClip("anim_NewWeapon", t, Clip("New Weapon Chinese", 1f));
		Fill(menu);

		// The tip dialog of a draw: what it costs and what the player has.
		draws.obj_TipDialog = Obj("LotteryTipDialog", draws.transform);
		Transform tip = draws.obj_TipDialog.transform;
		draws.anim_DetailLotteryInfo = draws.obj_TipDialog.AddComponent<Animation>();
		FieldsUnder(draws, tip, "text_Head", "text_FirstLine", "text_SeconsLine", "text_ThirdLine", "text_Coins", "text_LotteryCounts", "text_TwoLine", "text_ThreeLine");
		menu.button_ConfirmLottery = Button("Button_ConfirmDraw", tip, draws, "Invoke_Confirm").gameObject;
		menu.button_CancelLottery = Button("Button_CancelDraw", tip, draws, "Invoke_Cancel").gameObject;
		menu.button_OKLottery = Button("Button_OKDraw", tip, draws, "Invoke_UploadEndTeachNode").gameObject;
		draws.obj_TipDialog.SetActive(false);
		return panel;
	}

	/// <summary>
	/// The pools NewGashapon_Manager pages through, each holding its draw buttons: gems (one, ten
	/// plus one), gold (one, ten) and the exclusive weapon; and the preview of the pool's prize.
	/// </summary>
	static void LotteryPools(UIMenu_Gashapon menu, Transform main)
	{
		NewGashapon_Manager pools = Obj("NewGashapon_Manager", main).AddComponent<NewGashapon_Manager>();
		Transform p = pools.transform;
		pools.obj_NormalGem = Pool("Pool_Gem", p);
		menu.button_GemGashapon = Button("Button_GemDrawOne", pools.obj_NormalGem.transform, menu, "Invoke_SelectGashaponWay", "" + (int)EggType.Gems_One).gameObject;
		Button("Button_GemDrawTen", pools.obj_NormalGem.transform, menu, "Invoke_SelectGashaponWay", "" + (int)EggType.Gems_Ten);
		pools.obj_NormalFriendValue = Pool("Pool_Gold", p);
		menu.button_FriendValueGashapon = Button("Button_GoldDrawOne", pools.obj_NormalFriendValue.transform, menu, "Invoke_SelectGashaponWay", "" + (int)EggType.FriendValues_One).gameObject;
		Button("Button_GoldDrawTen", pools.obj_NormalFriendValue.transform, menu, "Invoke_SelectGashaponWay", "" + (int)EggType.FriendValues_Ten);
		pools.obj_ProbabilityUp = null;
		pools.obj_UniqueOne = Pool("Pool_Unique", p);

		NewGashapon_UIControl ui = Obj("NewGashapon_UIControl", p).AddComponent<NewGashapon_UIControl>();
		ui.obj_UniqueParent = pools.obj_UniqueOne.gameObject;
		FieldsUnder(ui, ui.obj_UniqueParent.transform, "one_TitleCounts", "one_MaxTimes", "one_CostGems", "one_TitleTimes", "one_TitleTimesBG");
		Button("Button_UniqueDraw", ui.obj_UniqueParent.transform, ui, "Invoke_UniqueBtn");
		Fill(ui);
		pools.Script_NewGashaponUIControl = ui;
		Button("Button_PoolLeft", p, pools, "MovingLeftDirection");
		Button("Button_PoolRight", p, pools, "MovingRightDirection");

		SimpleWeaponInfo prize = Obj("PoolPrize", p).AddComponent<SimpleWeaponInfo>();
		prize.sprite = Obj("sprite", prize.transform).AddComponent<SpriteAnimation>();
		prize.attribute = Obj("attribute", prize.transform).AddComponent<SpriteAnimation>();
		prize.obj_Stars = Arts("Star", prize.transform, 6);
		FieldsUnder(prize, prize.transform, "nameParent", "name", "attack", "rate", "capacity", "maxLevel", "weaponLevel",
			"monopolize_Deac_1", "monopolize_Deac_2", "normalGems_Deac_1", "material_Descript", "material_Deac_1");
		Fill(prize);
		pools.Script_WebWeaponInfo = prize;
	}

	/// <summary>A pool page; paging plays its slide clips and waits their length.</summary>
	static Animation Pool(string name, Transform parent)
	{
		return Anim(Obj(name, parent), 0.4f, null, "Anim_MoveLeft", "Anim_MoveRight", "anim_GemLottery", "anim_FriendLottery");
	}

	static SpriteAnimation SpriteClip(string name, Transform parent, SpriteAnimationClip clip)
	{
		SpriteAnimation anim = Obj(name, parent).AddComponent<SpriteAnimation>();
		anim.AddClip(clip);
		anim.clip = clip;
		return anim;
	}
}
