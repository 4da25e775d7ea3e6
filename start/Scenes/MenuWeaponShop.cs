/*
 * The menu's "social" tab, the weapon shop panel (WeaponShopManager): its home page holds the four
 * sub-tabs of PanelUIController (weapons, gem and gold shop, skills, characters) and the ways to the
 * shop's weapon carousel, gift packs, gem packs and the slot machines. The scripts that other parts
 * reach through singletons sit on objects that are active when the scene loads; the pages they
 * draw on are the sub-tab panels.
 */
using UnityEngine;
using EasyMotion2D;
using static SceneKit;

public static partial class Scenes
{
	/// <summary>The heroes of the character shop, one per CHARACTER value (bag ids 0..5).</summary>
	static readonly int CharacterCount = System.Enum.GetValues(typeof(CHARACTER)).Length;

	static partial void MenuWeaponShopPanel(MenuParts parts)
	{
		GameObject panel = Obj("Panel_WeaponShop", parts.uiRoot);
		parts.menu.Panel_WeaponShop = panel;

		WeaponShopManager shop = Obj("WeaponShopManager", panel.transform).AddComponent<WeaponShopManager>();
		shop.obj_ShopParent = panel;
		shop.obj_MainPanel = Obj("MainPanel", panel.transform).AddComponent<Animation>();
		shop.obj_Back = Button("Button_ShopBack", panel.transform, shop, "Invoke_Back").gameObject;
		shop.weaponPrice = Text("text_WeaponPrice", panel.transform);
		shop.anim_Head = Obj("anim_Head", panel.transform).AddComponent<Animation>();

		// The shop's weapon carousel (WeaponShopManager.Invoke_BuyWeaponBtn).
		shop.obj_ShopWeaponParent = Obj("ShopWeaponParent", panel.transform);
		shop.anim_List = shop.obj_ShopWeaponParent.AddComponent<Animation>();
		ShopWeaponManager carousel = Obj("ShopWeaponManager", shop.obj_ShopWeaponParent.transform).AddComponent<ShopWeaponManager>();
		carousel.Panel_weaponShop = Obj("WeaponCarousel", carousel.transform);
		Button("Button_WeaponPrev", carousel.transform, carousel, "Pre");
		Button("Button_WeaponNext", carousel.transform, carousel, "Next");
		Button("Button_BuyWeapon", carousel.transform, shop, "Invoke_BuyWeapon");
		shop.shopWeaponManager = carousel;
		shop.sprite = Prefab(ShopWeaponCard).GetComponent<WeaponShopSprite>();
		shop.pre_BagGift = Prefab(() => ShopCityPanel("Panel_GiftPacks", true));
		shop.pre_Gems = Prefab(() => ShopCityPanel("Panel_GemPacks", false));
		// The gift and gem panels are made from their prefabs on first use.
		Fill(shop, "obj_BagGiftPanel", "obj_GemsPanel");

		Transform home = shop.obj_MainPanel.transform;
		Button("Button_WeaponShop", home, shop, "Invoke_BuyWeaponBtn");
		Button("Button_GiftShop", home, shop, "Invoke_BuyGiftsBtn");
		Button("Button_GemPackShop", home, shop, "Invoke_BuyGemsBtn");
		Button("Button_Slot", home, parts.uiRoot.GetComponentInChildren<NewMenuUIController>(), "Invoke_Slot");
		ShopTabs(parts, home);
		SlotMachines(parts, panel.transform);
	}

	/// <summary>PanelUIController with its four sub-tabs; the weapon page shows first.</summary>
	static void ShopTabs(MenuParts parts, Transform home)
	{
		PanelUIController tabs = Obj("PanelUIController", home).AddComponent<PanelUIController>();
		tabs.TopButtonList = new UIStateToggleBtn[4];
		tabs.Pic = new UIStateToggleBtn[4];
		string[] names = { "Weapons", "Shop", "Skills", "Characters" };
		string[] methods = { "Invoke_OpenWeaponPanel", "Invoke_OpenGemAndGoldShopPanel", "Invoke_OpenSkillPanel", "Invoke_OpenCharactShop" };
		for (int i = 0; i < 4; i++)
		{
			UIStateToggleBtn b = Control<UIStateToggleBtn>("Tab_" + names[i], tabs.transform, tabs, methods[i]);
			tabs.TopButtonList[i] = b;
			// The tab's picture: a state sprite with no action of its own.
			tabs.Pic[i] = Obj("Pic_" + names[i], b.transform).AddComponent<UIStateToggleBtn>();
			tabs.Pic[i].enabled = false;
		}
		tabs.TopButtonList[0].SetState(1);
		tabs.Pic[0].SetState(1);
		tabs.Panel_Weapons = Obj("Panel_Weapons", tabs.transform);
		tabs.panel_Shop = Obj("panel_Shop", tabs.transform);
		// PanelUIController.Start hides the skill page; its scripts wake with the scene.
		tabs.Panel_Skill = Obj("Panel_Skill", tabs.transform);
		tabs.panel_CharacterShop = Obj("panel_CharacterShop", tabs.transform);

		WeaponsPage(tabs.transform, tabs.Panel_Weapons.transform);
		GemAndGoldPage(parts, tabs.transform, tabs.panel_Shop.transform);
		// The element skills (MenuEquip.cs).
		ElementSkills(tabs.Panel_Skill.transform);
		CharactersPage(tabs.transform, tabs.panel_CharacterShop.transform);
		tabs.panel_Shop.SetActive(false);
		tabs.panel_CharacterShop.SetActive(false);
	}

	#region weapons page
	/// <summary>The package's weapons with their unlock, purchase, upgrade and equip, and the three equipped slots.</summary>
	static void WeaponsPage(Transform managers, Transform page)
	{
		// The list starts before the equipped bar, which marks the list's items.
		WeaponListManager list = Obj("WeaponListManager", page).AddComponent<WeaponListManager>();
		list.weaponsList = Obj("WeaponsList", list.transform).AddComponent<UIScrollList>();
		list.pre_item = Prefab(ShopWeaponListItem);
		list.SelectFrame = Art("SelectFrame", list.transform);

		SingleWeaponPanel single = Obj("SingleWeaponPanel", page).AddComponent<SingleWeaponPanel>();
		single.button_Equip = Button("Button_EquipWeapon", single.transform, single, "");
		single.button_Upgrade = Button("Button_OpenWeaponUpgrade", single.transform, single, "");
		single.button_Purchase = Button("Button_PurchaseWeapon", single.transform, single, "");
		single.button_Unlock = Button("Button_UnlockWeapon", single.transform, single, "");
		Fill(single);

		WeaponEquipedManager equiped = Obj("WeaponEquipedManager", page).AddComponent<WeaponEquipedManager>();
		equiped.anim_Weapon = new System.Collections.Generic.List<SpriteAnimation>();
		for (int i = 0; i < 3; i++)
			equiped.anim_Weapon.Add(Obj("EquipedWeapon" + (i + 1), equiped.transform).AddComponent<SpriteAnimation>());
		equiped.WarningWeaponFull = Obj("WarningWeaponFull", equiped.transform);
		equiped.FullWarning1 = Text("FullWarning1", equiped.WarningWeaponFull.transform);
		Button("Button_CloseWeaponFull", equiped.WarningWeaponFull.transform, equiped, "Invoke_ClosePanel");

		WeaponUpgradeManager upgrade = Obj("WeaponUpgradeManager", page).AddComponent<WeaponUpgradeManager>();
		upgrade.obj_Parent = Obj("WeaponUpgradePanel", upgrade.transform);
		upgrade.button_UpgradeOne = Button("Button_WeaponUpgradeOne", upgrade.obj_Parent.transform, upgrade, "");
		upgrade.button_Close = Button("Button_WeaponUpgradeClose", upgrade.obj_Parent.transform, upgrade, "Invoke_Close");
		FieldsUnder(upgrade, upgrade.obj_Parent.transform, "title_Name", "title_CurLevel", "title_NextLevel", "title_Coin", "title_Gem");
		FieldsUnder(upgrade, upgrade.obj_Parent.transform, "bar_Attack", "bar_Rate", "bar_Crit");
		upgrade.obj_Parent.SetActive(false);
	}

	/// <summary>An entry of the weapon page's list: the list item is the button, the manager fills it.</summary>
	static GameObject ShopWeaponListItem()
	{
		GameObject go = Obj("ShopWeaponItem");
		UIListItem item = go.AddComponent<UIListItem>();
		ShopItemManager manager = go.AddComponent<ShopItemManager>();
		item.scriptWithMethodToInvoke = manager;
		manager.item = item;
		manager.anim_Weapon = Obj("anim_Weapon", go.transform).AddComponent<SpriteAnimation>();
		Fill(manager);
		return go;
	}

	/// <summary>A card of the shop's weapon carousel: the frame of its star count is the button.</summary>
	static GameObject ShopWeaponCard()
	{
		WeaponShopSprite card = Obj("WeaponShopCard").AddComponent<WeaponShopSprite>();
		foreach (string frame in new[] { "goldFrame", "silverFrame", "cooperFrame" })
			typeof(WeaponShopSprite).GetField(frame).SetValue(card, Obj(frame, card.transform).AddComponent<UIButton>().gameObject);
		card.weaponSprite = Obj("weaponSprite", card.transform);
		card.weaponSprite.AddComponent<SpriteAnimation>();
		Fill(card);
		return card.gameObject;
	}
	#endregion

	#region gem and gold shop page
	/// <summary>
	/// ShopUIManager: the store's gem and coin packs, the N-bomb pack for gems, the gift packs,
	/// remove ads and restore. Its popups (success, failure, no store, restore) sit over the whole
	/// menu, since a purchase can start from another page's shortfall popup.
	/// </summary>
	static void GemAndGoldPage(MenuParts parts, Transform managers, Transform page)
	{
		ShopUIManager shop = Obj("ShopUIManager", managers).AddComponent<ShopUIManager>();
		// The store's packs (PayGoogle): gems1-3 and coins1.
		shop.Num_ItemNums = new int[] { 20, 120, 400, 80000 };
		shop.Num_Prices = new float[] { 1.99f, 9.99f, 19.99f, 4.99f };
		string[] packs = { "Gems1", "Gems2", "Gems3", "Coins" };
		shop.Text_ItemNums = new SpriteText[packs.Length];
		shop.Text_Prices = new SpriteText[packs.Length];
		for (int i = 0; i < packs.Length; i++)
		{
			Transform pack = Button("Button_Buy" + packs[i], page, shop, "Invoke_Purchase", "" + i).transform;
			shop.Text_ItemNums[i] = Text("text_" + packs[i] + "Num", pack);
			shop.Text_Prices[i] = Text("text_" + packs[i] + "Price", pack);
		}
		Text("text_NBombPrice", Button("Button_BuyNBomb", page, shop, "Invoke_Purchase", "5").transform, "20");
		shop.newPlayGift = Obj("NewPlayerGift", page);
		Text("text_NewPlayerGiftPrice", Button("Button_BuyBeginnerGift", shop.newPlayGift.transform, shop, "Invoke_Purchase", "6").transform, "$1.99");
		shop.overFlowGift = Obj("SuperGift", page);
		Text("text_SuperGiftPrice", Button("Button_BuySuperGift", shop.overFlowGift.transform, shop, "Invoke_Purchase", "7").transform, "$19.99");
		shop.adButton = Button("Button_RemoveAds", page, shop, "Invoke_Purchase", "8").gameObject;
		Text("text_RemoveAdsPrice", shop.adButton.transform, "$0.99");
		shop.adFrees = Art("adFrees", page);
		Button("Button_Restore", page, shop, "Invoke_Restore");

		Transform popups = Obj("ShopPopups", parts.uiRoot).transform;
		shop.panel_Success = ShopPopup(popups, "panel_BuySuccess", "Thank you! Your purchase is complete.", "Button_CloseBuySuccess", shop, "Invoke_CloseBuyTipPanel");
		shop.panel_failed = ShopPopup(popups, "panel_BuyFailed", "The purchase failed: the store did not take the payment.", "Button_CloseBuyFailed", shop, "Invoke_CloseBuyTipPanel");
		shop.Processing_Mask = Art("Processing_Mask", popups);
		shop.Panel_CannotConnectToStore = ShopPopup(popups, "Panel_CannotConnectToStore", "Cannot connect to the store.", "Button_CloseNoStore", shop, "Panel_Close");
		shop.Panel_NothingRestore = ShopPopup(popups, "Panel_NothingRestore", "Nothing to restore.", "Button_CloseNothingRestore", shop, "Panel_Close");
		shop.Panel_SuccessRestore = ShopPopup(popups, "Panel_SuccessRestore", "Remove ads restored.", "Button_CloseRestored", shop, "Panel_Close");
		foreach (GameObject p in new[] { shop.panel_Success, shop.panel_failed, shop.Processing_Mask, shop.Panel_CannotConnectToStore, shop.Panel_NothingRestore, shop.Panel_SuccessRestore })
			p.SetActive(false);
		Fill(shop);
	}

	/// <summary>A popup of the store: the panel (panel_NAME or Panel_NAME), its message text_NAME and its close button.</summary>
	static GameObject ShopPopup(Transform parent, string name, string message, string close, ShopUIManager shop, string method)
	{
		GameObject popup = Obj(name, parent);
		Text("text_" + name.Substring(name.IndexOf('_') + 1), popup.transform, message);
		Button(close, popup.transform, shop, method);
		return popup;
	}
	#endregion

	#region characters page
	/// <summary>
	/// The character shop: the carousel of heroes (Character_Slider) with the browsed one's stats
	/// and its buy, equip and upgrade buttons (CharacterShop_View), the upgrade panel
	/// (Character_Upgrade) and the row of heads to pick one (ManualSelectCharacters).
	/// </summary>
	static void CharactersPage(Transform managers, Transform page)
	{
		CharacterShop_View view = Obj("CharacterShop_View", managers).AddComponent<CharacterShop_View>();
		view.button_Purchase = Button("Button_BuyCharacter", page, view, "");
		view.button_Equiped = Button("Button_EquipCharacter", page, view, "");
		view.button_Upgrade = Button("Button_UpgradeCharacter", page, view, "");
		view.obj_Money = Obj("obj_Money", page);
		FieldsUnder(view, view.obj_Money.transform, "title_CostGems", "title_CostCoins", "title_CostRMB", "title_OwnCoins", "title_OwnGems");
		FieldsUnder(view, page, "title_Name", "title_DescName", "title_Desc", "title_DescBG");
		view.pic_OwnEquiped = Art("pic_OwnEquiped", page);
		FieldsUnder(view, page, "bar_Attack", "bar_HP", "bar_Armor");

		Character_Slider slider = Obj("Character_Slider", managers).AddComponent<Character_Slider>();
		slider.info_Parent = Obj("CharacterInfo", page);
		slider.characterLists = new System.Collections.Generic.List<GameObject>();
		slider.anim_Characters = new System.Collections.Generic.List<CharacterAnim>();
		for (int i = 0; i < CharacterCount; i++)
		{
			CharacterAnim hero = Obj("Character" + (i + 1), page).AddComponent<CharacterAnim>();
			hero.anim_Character = hero.gameObject.AddComponent<Animator>();
			GameObject weapon = Obj("weaponSprite", hero.transform);
			weapon.AddComponent<SpriteAnimation>();
			hero.weaponSprites = new System.Collections.Generic.List<GameObject> { weapon };
			slider.characterLists.Add(hero.gameObject);
			slider.anim_Characters.Add(hero);
		}

		Character_Upgrade upgrade = Obj("Character_Upgrade", managers).AddComponent<Character_Upgrade>();
		upgrade.obj_Parent = Obj("CharacterUpgradePanel", page);
		Transform up = upgrade.obj_Parent.transform;
		upgrade.button_Upgrade = Button("Button_CharacterLevelUp", up, upgrade, "");
		upgrade.button_OneKey = Button("Button_CharacterMaxLevel", up, upgrade, "");
		upgrade.button_Close = Button("Button_CharacterUpgradeClose", up, upgrade, "Invoke_Close");
		FieldsUnder(upgrade, up, "title_Name", "title_Desc", "title_CurLevel", "title_Coin", "title_Gem");
		upgrade.head_Characters = Arts("UpgradeHead", up, CharacterCount);
		FieldsUnder(upgrade, up, "bar_Attack", "bar_HP", "bar_Armor");
		upgrade.anim_Parent = Obj("anim_Parent", up);
		FieldsUnder(upgrade, upgrade.anim_Parent.transform, "anim_Attack", "anim_HP", "anim_Armor");
		foreach (Animation anim in new[] { upgrade.anim_Attack, upgrade.anim_HP, upgrade.anim_Armor })
			anim.AddClip(new AnimationClip("LevelUp", 0.8f));
		Fill(upgrade);

		ManualSelectCharacters select = Obj("ManualSelectCharacters", managers).AddComponent<ManualSelectCharacters>();
		select.head_Characters = Arts("Head", page, CharacterCount);
		select.head_Frames = new System.Collections.Generic.List<UIButton>();
		for (int i = 0; i < CharacterCount; i++)
			select.head_Frames.Add(Button("Button_SelectCharacter" + (i + 1), select.head_Characters[i].transform, select, ""));
		select.pic_Equiped = Art("pic_Equiped", page);
		select.pic_Select = Art("pic_Select", page);
		Fill(select);
	}

	#endregion

	#region slot machines
	/// <summary>
	/// The three slot machines (UISlot, the callers' panel_Plot of State_ViewPanel): gold (1000
	/// gold a spin), gold-and-gem (2 gems) and gem (5 gems), each with one free spin that
	/// SlotFreeLogic gives back after its timer. Reels of 11 items, 83 units apart.
	/// </summary>
	static void SlotMachines(MenuParts parts, Transform parent)
	{
		GameObject panel = Obj("Panel_Slot", parent);
		UISlot slot = panel.AddComponent<UISlot>();
		slot.ItemHight = 83;
		slot.slotSpeed = -1000;
		// A reel's item (Item): the prizes' pictures and the gold or gem count it shows.
		slot.sprite = Prefab(() => Make<Item>("SlotItem").gameObject).GetComponent<Item>();
		slot.DialogPar = Obj("DialogPar", panel.transform);
		slot.Text_GirlDialog = Texts("Text_GirlDialog", slot.DialogPar.transform, 3);
		slot.SlotBar = new GameObject[3];
		string[] machines = { "Gold", "GoldAndGem", "Gem" };
		string[] spins = { "OpenGoldSlot", "OpenGoldAndGemSlot", "OpenGemSlot" };
		string[] prices = { "1000", "2", "5" };
		for (int i = 0; i < 3; i++)
		{
			Transform machine = Obj("Slot_" + machines[i], panel.transform).transform;
			// slot1..3 are the reels; a spin moves them in world space.
			typeof(UISlot).GetField("slot" + (i + 1)).SetValue(slot, Obj("Reel" + (i + 1), machine));
			Button("Button_Spin" + machines[i], machine, slot, spins[i]);
			typeof(UISlot).GetField("BtnMask" + (i + 1)).SetValue(slot, Art("BtnMask" + (i + 1), machine));
			typeof(UISlot).GetField("Pic_SlotFree" + (i + 1)).SetValue(slot, Art("Pic_SlotFree" + (i + 1), machine));
			GameObject price = Obj("slot" + (i + 1) + "Price", machine);
			Text("text_Slot" + (i + 1) + "Price", price.transform, prices[i]);
			typeof(UISlot).GetField("slot" + (i + 1) + "Price").SetValue(slot, price);
			slot.SlotBar[i] = Art("SlotBar" + (i + 1), machine);
			typeof(UISlot).GetField("SlotEffect" + (i + 1)).SetValue(slot, Obj("SlotEffect" + (i + 1), machine).AddComponent<Animation>());
		}
		Button("Button_SlotGirl", panel.transform, slot, "DialogShow");
		// State_ViewPanel opens and closes the machines as its panel_Plot.
		State_ManagerTransition view = parts.uiRoot.GetComponentInChildren<State_ManagerTransition>();
		Button("Button_SlotClose", panel.transform, view, "GoToMainMenu");
		slot.AK_GetPanel = Obj("AK_GetPanel", panel.transform);
		Button("Button_CloseAkGet", slot.AK_GetPanel.transform, slot, "Invoke_CloseAkGet");
		GameObject ak = Obj("Effect_AK1", Obj("Effect_AKPos", slot.AK_GetPanel.transform).transform);
		ak.AddComponent<Animation>().AddClip(new AnimationClip("AK_Get", 1f));
		slot.Effect_AK1 = ak.AddComponent<Animator>();
		Fill(slot);

		SlotFreeLogic free = panel.AddComponent<SlotFreeLogic>();
		for (int i = 1; i <= 3; i++)
			typeof(SlotFreeLogic).GetField("slot" + i + "LeftTime").SetValue(free, Text("slot" + i + "LeftTime", panel.transform, "00:00:00"));
		Fill(free);

		Object.DestroyImmediate(view.panel_Plot);
		view.panel_Plot = panel;
		panel.SetActive(false);
	}
	#endregion
}
