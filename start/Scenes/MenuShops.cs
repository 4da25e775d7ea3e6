/*
 * The menu's shops: the gem shop and gift packs (ShopController), the coin shop, the gift and
 * spend popups.
 */
using UnityEngine;
using static SceneKit;

public static partial class Scenes
{
	static GameObject[] Texts(string name, Transform parent, int count)
	{
		GameObject[] texts = new GameObject[count];
		for (int i = 0; i < count; i++) texts[i] = Text(name + (i + 1), parent).gameObject;
		return texts;
	}

	static partial void MenuShops(MenuParts parts)
	{
		ShopController shop = Obj("ShopController", parts.uiRoot).AddComponent<ShopController>();
		shop.GemNums = Texts("GemNum", shop.transform, 6);
		shop.Moneys = Texts("Money", shop.transform, 6);
		shop.Dis = Texts("Dis", shop.transform, 7);
		shop.Discounts = Texts("Discount", shop.transform, 6);
		Fill(shop);
		Make<CoinShopController>("CoinShopController", parts.uiRoot);
		Make<GiftManager>("GiftManager", parts.uiRoot);
		Make<SpentPopupFram>("SpentPopupFram", parts.uiRoot);
	}
}
