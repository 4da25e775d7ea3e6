/*
 * The menu's shops: the gem shop and gift packs (ShopController, which keeps itself across scenes),
 * the coin shop (gems to gold), the gift popups (GiftManager), the shortfall popup that offers a
 * store pack (SpentPopupFram), and the shop city's gift and gem pages (ShopCity_Gift prefabs).
 */
using UnityEngine;
using static SceneKit;

public static partial class Scenes
{
	static partial void MenuShops(MenuParts parts)
	{
		// ShopController keeps itself across scene loads (DontDestroyOnLoad), so a menu loaded again
		// finds the one from before.
		if (Object.FindObjectOfType(typeof(ShopController)) == null)
			GemShop();
		CoinShop(parts);
		GiftPopups(parts);
		SpentPopup(parts);
	}

	/// <summary>
	/// The gem shop: six gem items (the gem list shows 4-6), the new-player and generic gift packs,
	/// the N-bomb item and the persistent tip lines; a root object of its own.
	/// </summary>
	static void GemShop()
	{
		ShopController shop = Obj("ShopController").AddComponent<ShopController>();
		shop.ShopPanel = Obj("GemShopPanel", shop.transform);
		Transform panel = shop.ShopPanel.transform;
		shop.showAnim = shop.ShopPanel.AddComponent<Animation>();
		shop.obj_GemItemsParent = Obj("GemItems", panel);
		shop.Items = new GameObject[6];
		for (int i = 0; i < 6; i++)
			shop.Items[i] = Button("Button_GemItem" + (i + 1), shop.obj_GemItemsParent.transform, shop, "Invoke_Purchase", "" + (i + 1)).gameObject;
		shop.GemNums = new GameObject[6];
		shop.Moneys = new GameObject[6];
		shop.Discounts = new GameObject[6];
		shop.givePics = new GameObject[6];
		shop.giveGems = new SpriteText[6];
		for (int i = 0; i < 6; i++)
		{
			Transform item = shop.Items[i].transform;
			shop.GemNums[i] = Text("GemNum" + (i + 1), item).gameObject;
			shop.Moneys[i] = Text("Money" + (i + 1), item).gameObject;
			shop.Discounts[i] = Text("Discount" + (i + 1), item).gameObject;
			shop.givePics[i] = Art("givePic" + (i + 1), item);
			shop.giveGems[i] = Text("giveGems" + (i + 1), item);
		}
		shop.Dis = Arts("Dis", shop.obj_GemItemsParent.transform, 7).ToArray();
		shop.obj_NewPlayerParent = Obj("NewPlayerGift", panel);
		FieldsUnder(shop, shop.obj_NewPlayerParent.transform, "newGift_Gems", "newGift_Coins", "newGift_AwardD");
		shop.obj_GenericGiftPar = Obj("GenericGift", panel);
		FieldsUnder(shop, shop.obj_GenericGiftPar.transform, "gift_Gems", "gift_AwardD", "gift_Cards", "gift_ScreenItems");
		FieldsUnder(shop, panel, "SomeGift_RMB");
		shop.buyBtn = Button("Button_BuyGiftPack", panel, shop, "");
		shop.NBombItem = Obj("NBombItem", panel);
		Button("Button_BuyClearScreenItem", shop.NBombItem.transform, shop, "INvoke_SimpleClearScreenItem");
		shop.itemCounts = Text("itemCounts", shop.NBombItem.transform);
		shop.itemPrice = Text("itemPrice", shop.NBombItem.transform);
		shop.obj_PersistTipsParent = Obj("PersistTips", panel);
		FieldsUnder(shop, shop.obj_PersistTipsParent.transform, "title_Line_1", "title_Line_2", "title_Line_3");
		shop.obj_BGParent = Art("BG", panel);
		Button("Button_CloseGemShop", panel, shop, "Invoke_CloseShopPanel");
		Fill(shop);
	}

	/// <summary>The coin shop: six packs of gold for gems, with their bonus gold.</summary>
	static void CoinShop(MenuParts parts)
	{
		CoinShopController coins = Obj("CoinShopController", parts.uiRoot).AddComponent<CoinShopController>();
		coins.cost_gem = new int[] { 10, 30, 60, 120, 300, 600 };
		coins.coin_num = new int[] { 10000, 30000, 60000, 120000, 300000, 600000 };
		coins.dis_num = new int[] { 0, 1500, 5000, 12000, 40000, 100000 };
		coins.ShopPanel = Obj("CoinShopPanel", coins.transform);
		coins.disCount = new GameObject[6];
		coins.disCountText = new SpriteText[6];
		coins.coinText = new SpriteText[6];
		coins.gemText = new SpriteText[6];
		for (int i = 0; i < 6; i++)
		{
			Transform pack = Button("Button_BuyCoins" + (i + 1), coins.ShopPanel.transform, coins, "Invoke_PurchaseCoin", "" + (i + 1)).transform;
			coins.disCount[i] = Art("disCount" + (i + 1), pack);
			coins.disCountText[i] = Text("disCountText" + (i + 1), coins.disCount[i].transform);
			coins.coinText[i] = Text("coinText" + (i + 1), pack);
			coins.gemText[i] = Text("gemText" + (i + 1), pack);
		}
		Button("Button_CloseCoinShop", coins.ShopPanel.transform, coins, "ClosePanel");
		coins.ShopPanel.SetActive(false);
	}

	/// <summary>
	/// The gift popups: free packs 1-3 (gold, gems, N-bombs) and the store's beginner (4) and super
	/// (5) packs, with the amounts their texts name.
	/// </summary>
	static void GiftPopups(MenuParts parts)
	{
		GiftManager gifts = Obj("GiftManager", parts.uiRoot).AddComponent<GiftManager>();
		gifts.GiftOne1_Nums = new int[] { 1000, 5, 1 };
		gifts.GiftOne2_Nums = new int[] { 2000, 8, 1 };
		gifts.GiftOne3_Nums = new int[] { 5000, 10, 1 };
		gifts.GiftTwo_Nums = new int[] { 20, 5000, 10 };
		gifts.GiftThree_Nums = new int[] { 100, 5, 20 };
		gifts.giftPanel = Obj("GiftPanel", gifts.transform);
		Transform panel = gifts.giftPanel.transform;
		// Three amounts, then the seven lines of a pack's description.
		gifts.freeGift_TextNums = Texts("freeGift_Text", panel, 3 + GlobalText_StandAlone.GiftOne1_Describe.Length);
		gifts.ItemBorders = Arts("ItemBorder", panel, 3).ToArray();
		gifts.ItemBase = Obj("ItemBase", panel, false);
		gifts.Items = new GameObject[4];
		string[] items = { "Gold", "Gem", "DoubleReward", "NBomb" };
		for (int i = 0; i < 4; i++) gifts.Items[i] = Art("Item_" + items[i], gifts.ItemBase.transform);
		Button("Button_GainGift", panel, gifts, "Invoke_Click");
		Button("Button_CloseGiftPopup", panel, gifts, "Invoke_Close");
		Fill(gifts);
	}

	/// <summary>The shortfall popup: the store pack that covers a missing price.</summary>
	static void SpentPopup(MenuParts parts)
	{
		SpentPopupFram spent = Obj("SpentPopupFram", parts.uiRoot).AddComponent<SpentPopupFram>();
		spent.curSpentPopupFram = Obj("SpentPopup", spent.transform);
		Transform popup = spent.curSpentPopupFram.transform;
		spent.Text_dec = Text("Text_dec", popup);
		spent.Text_cost = Text("Text_cost", popup);
		spent.gem = Art("gem", popup);
		spent.Text_GemNums = Text("Text_GemNums", spent.gem.transform);
		spent.gold = Art("gold", popup);
		spent.Text_CoinNums = Text("Text_CoinNums", spent.gold.transform);
		Button("Button_SpentConfirm", popup, spent, "Invoke_Confirm");
		Button("Button_SpentClose", popup, spent, "Invoke_ClosePOP");
	}

	/// <summary>
	/// A page of the weapon shop (ShopCity_Gift prefab): the gift packs (new-player, generic, the
	/// clear-screen item) or the gem packs, bought through ShopController.
	/// </summary>
	static GameObject ShopCityPanel(string name, bool gifts)
	{
		ShopCity_Gift page = Obj(name).AddComponent<ShopCity_Gift>();
		Transform t = page.transform;
		page.obj_NewPlayerGift = Obj("NewPlayerGift", t, gifts);
		page.obj_GenericGift = Obj("GenericGift", t, gifts);
		page.obj_ScreenItem = Obj("ScreenItem", t, gifts);
		page.bagGiftPrices = new System.Collections.Generic.List<SpriteText>();
		page.gemCountsText = new System.Collections.Generic.List<SpriteText>();
		page.gemPricesText = new System.Collections.Generic.List<SpriteText>();
		page.button_NewPlayerText = Text("button_NewPlayerText", page.obj_NewPlayerGift.transform);
		page.screenItemCounts = Text("screenItemCounts", page.obj_ScreenItem.transform);
		GameObject[] packs = { page.obj_NewPlayerGift, page.obj_GenericGift, page.obj_ScreenItem };
		for (int i = 0; i < 3; i++) page.bagGiftPrices.Add(Text("bagGiftPrice", packs[i].transform));
		if (gifts)
		{
			Button("Button_BuyNewPlayerGift", page.obj_NewPlayerGift.transform, page, "Invoke_BuyNewPlayerGift");
			Button("Button_NewPlayerGiftInfo", page.obj_NewPlayerGift.transform, page, "Invoke_Shop_NewGift");
			Button("Button_BuyGenericGift", page.obj_GenericGift.transform, page, "Invoke_BuyGenericGift");
			Button("Button_GenericGiftInfo", page.obj_GenericGift.transform, page, "Invoke_Shop_NormalGift");
			Button("Button_BuyScreenItem", page.obj_ScreenItem.transform, page, "Invoke_BuyGemsGift");
		}
		else
		{
			// EnterGemsShop shows the gem packs from the last: label i holds pack 6 - i.
			for (int i = 0; i < 6; i++)
			{
				Transform pack = Button("Button_BuyGemPack" + (i + 1), t, page, "Invoke_BuyGems", "" + (6 - i)).transform;
				page.gemCountsText.Add(Text("gemCount", pack));
				page.gemPricesText.Add(Text("gemPrice", pack));
			}
			Button("Button_ToGemShop", t, page, "GoToShop");
		}
		return page.gameObject;
	}
}
