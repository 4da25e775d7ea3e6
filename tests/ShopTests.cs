/*
 * Characters, gashapon, slot machines and shops: the character shop (buy, equip, upgrade),
 * the draws and their items in the package, the slot machines' odds and free spins, the store's
 * packs (billing answers unpaid; one test answers the game's request paid itself) and the coin shop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static GameRun;

public class ShopTests
{
	static UserInfo User { get { return GameRunningData.m_pIns.userInfo; } }
	static Package Bag { get { return GameRunningData.m_pIns.package; } }

	/// <summary>
	/// Enters the menu as a player past the tutorials, with setup's changes, and closes the daily
	/// login bonus (100 gold) and today's shop prompt.
	/// </summary>
	static void Enter(GameRun game, Action<GameRunningData> setup)
	{
		game.EnterMenuPastShopPrompt(setup).Do("tap Button_ConfirmReward");
	}

	static bool HasButton(string screen, string name)
	{
		return Buttons(screen).Contains(name);
	}

	#region characters

	[Fact]
	public void BuyingACharacterTakesItsCoinsAndKeepsItOwnedTooFewCoinsShowTheShortfallPopup()
	{
		using (GameRun game = new GameRun())
		{
			Enter(game, data => data.userInfo.gold = 20000);
			int gold = User.gold;
			// Simon costs 8000 coins: bought, owned and put to use.
			game.Do("tap Button_Social_Dark", "wait 1", "tap Tab_Characters", "wait 1", "tap Button_SelectCharacter2", "tap Button_BuyCharacter", "wait 1");
			Assert.Equal(gold - 8000, User.gold);
			Assert.True(Bag.characters[1].IsBuyingPlayer());
			Assert.Equal(1, User.character);
			Assert.Equal(1, GameRunningData.m_pIns.achieveProgress.OwnCharacters);
			Assert.True(HasButton(game.Screen(), "Button_UpgradeCharacter"));

			// Ace costs 15000: the popup offers the store's coin pack and nothing changes.
			game.Do("tap Button_SelectCharacter3", "tap Button_BuyCharacter", "wait 1");
			string screen = game.Screen();
			Assert.True(HasButton(screen, "Button_SpentConfirm"));
			Assert.Equal("80000", Line(screen, "Text_CoinNums"));
			Assert.Equal(gold - 8000, User.gold);
			Assert.False(Bag.characters[2].IsBuyingPlayer());
			Assert.Empty(EngineLoop.Exceptions);

			using (GameRun again = game.Restart())
			{
				again.EnterMenu();
				Assert.True(Bag.characters[1].IsBuyingPlayer());
				Assert.Equal(1, User.character);
				Assert.Equal(gold - 8000, User.gold);
			}
		}
	}

	[Fact]
	public void EquippingAnOwnedCharacterMakesItTheHeroOfTheBattle()
	{
		using (GameRun game = new GameRun())
		{
			Enter(game, data => data.package.characters[4].SetBuyingPlayer());
			game.Do("tap Button_Social_Dark", "wait 1", "tap Tab_Characters", "wait 1", "tap Button_SelectCharacter5", "tap Button_EquipCharacter", "wait 1");
			Assert.Equal(4, User.character);
			Assert.False(HasButton(game.Screen(), "Button_EquipCharacter"));

			// Loraine (4) is a girl: the battle takes the girl's body.
			GameRunningData data = GameRunningData.m_pIns;
			data.currentStage = 1;
			data.currentSubStage = 1;
			data.GameMode = CLEAR_MODE.Slaugther;
			data.lastSceen = "Menu";
			EngineLoop.LoadSceneNow("Battle");
			game.Do("wait 0.1");
			Assert.Same(BattleLogicManager.instance.Girl_Player, BattleLogicManager.instance.player);
		}
	}

	[Fact]
	public void UpgradingACharacterRaisesItsLevelAndTakesLevelTimesItsPrice()
	{
		using (GameRun game = new GameRun())
		{
			Enter(game, data => data.userInfo.gold = 1200);
			int gold = User.gold;
			// The hero's upgrade costs 500 coins times its level.
			game.Do("tap Button_Social_Dark", "wait 1", "tap Tab_Characters", "wait 1", "tap Button_UpgradeCharacter", "wait 1");
			Assert.Equal("500", Line(game.Screen(), "title_Coin"));
			game.Do("tap Button_CharacterLevelUp", "wait 1");
			Assert.Equal(2, Bag.characters[0].Level);
			Assert.Equal(gold - 500, User.gold);
			Assert.Equal("2", Line(game.Screen(), "title_CurLevel"));

			// Level 2 costs 1000, more than is left: the shortfall popup, no level.
			game.Do("tap Button_CharacterLevelUp", "wait 1");
			Assert.Equal(2, Bag.characters[0].Level);
			Assert.True(HasButton(game.Screen(), "Button_SpentConfirm"));
			Assert.Empty(EngineLoop.Exceptions);

			using (GameRun again = game.Restart())
			{
				again.EnterMenu();
				Assert.Equal(2, Bag.characters[0].Level);
			}
		}
	}

	#endregion

	#region gashapon

	/// <summary>Taps a pool's draw button (paging to the pool) and confirms, then runs the reveal to the list.</summary>
	static void Draw(GameRun game, string pool, string button)
	{
		game.Do("tap Button_Lottery_Dark", "wait 1", "tap " + pool, "wait 1", "tap " + button, "wait 1", "tap Button_ConfirmDraw", "wait 3",
			"tap Button_OpenBox", "wait 3");
	}

	/// <summary>Each drawn item is in the package: weapons by their identifier, materials by id.</summary>
	static void AssertDrawnItemsInPackage(List<LotteryItemInfo> drawn, ICollection<string> weaponsBefore)
	{
		List<string> newWeapons = Bag.weapons.Values.Select(w => w.GetWeaponIdentifier()).ToList();
		foreach (string id in weaponsBefore) newWeapons.Remove(id);
		Assert.Equal(drawn.Where(i => i.type == 0).Select(i => i.itemId).OrderBy(s => s), newWeapons.OrderBy(s => s));
		foreach (LotteryItemInfo material in drawn.Where(i => i.type == 1))
			Assert.True(Bag.materials[material.itemId].Num >= drawn.Count(i => i.itemId == material.itemId));
	}

	[Fact]
	public void AGoldDrawTakes300GoldAndItsItemIsInThePackage()
	{
		using (GameRun game = new GameRun())
		{
			Enter(game, data => data.userInfo.gold = 1000);
			int gold = User.gold;
			List<string> before = Bag.weapons.Values.Select(w => w.GetWeaponIdentifier()).ToList();
			// The pools open on the exclusive weapon; to its right are gold, then gems.
			Draw(game, "Button_PoolRight", "Button_GoldDrawOne");
			Assert.Equal(gold - 300, User.gold);
			List<LotteryItemInfo> drawn = GashaponManager.singleton.lotteryWeaponsList.ToList();
			Assert.Single(drawn);
			AssertDrawnItemsInPackage(drawn, before);
			Assert.Empty(EngineLoop.Exceptions);
		}
	}

	[Fact]
	public void AGemTenDrawTakes1000GemsAndGivesElevenItemsAllInThePackageAfterARestart()
	{
		using (GameRun game = new GameRun())
		{
			Enter(game, data => data.userInfo.gem = 1000);
			List<string> before = Bag.weapons.Values.Select(w => w.GetWeaponIdentifier()).ToList();
			Draw(game, "Button_PoolLeft", "Button_GemDrawTen");
			List<LotteryItemInfo> drawn = GashaponManager.singleton.lotteryWeaponsList.ToList();
			Assert.Equal(11, drawn.Count);
			Assert.Equal(0, User.gem);
			// The reveal shows each item in turn; skipping goes to the list of all of them.
			Assert.True(HasButton(game.Screen(), "Button_SkipReveal"));
			game.Do("tap Button_SkipReveal", "wait 1");
			Assert.True(HasButton(game.Screen(), "Button_LotteryResultBack"));
			AssertDrawnItemsInPackage(drawn, before);
			// Each weapon that entered the bag counts toward the "own N weapons" achievement.
			Assert.Equal(drawn.Count(i => i.type == 0), GameRunningData.m_pIns.achieveProgress.OwnWeapons);
			Assert.Empty(EngineLoop.Exceptions);

			using (GameRun again = game.Restart())
			{
				again.EnterMenu();
				AssertDrawnItemsInPackage(drawn, before);
			}
		}
	}

	[Fact]
	public void ADrawWithAFullBagIsRefused()
	{
		using (GameRun game = new GameRun())
		{
			// Level 1 holds 20 weapons and materials.
			Enter(game, data =>
			{
				data.userInfo.gold = 1000;
				for (int bag = 3; bag < 20; bag++) data.package.weapons.Add(bag, WeaponFactory.Instance().CreateWeapon("0111"));
			});
			int gold = User.gold;
			game.Do("tap Button_Lottery_Dark", "wait 1", "tap Button_PoolRight", "wait 1", "tap Button_GoldDrawOne", "wait 1");
			string screen = game.Screen();
			Assert.Equal(GlobalText.Package_UpperLimit_Head, Line(screen, "Dialog_Title"));
			Assert.False(HasButton(screen, "Button_ConfirmDraw"));
			Assert.Equal(gold, User.gold);
			Assert.Equal(20, Bag.weapons.Count);
		}
	}

	#endregion

	#region slot machines

	[Fact]
	public void TheGoldSlotSpinsFreeOnceThenCosts1000AndPaysByItsOddsWhileItsTimerRuns()
	{
		using (GameRun game = new GameRun())
		{
			Enter(game, data => data.userInfo.gold = 5000);
			int gold = User.gold;
			game.Do("tap Button_Social_Dark", "wait 1", "tap Button_Slot", "wait 1", "tap Button_SpinGold", "wait 6");
			// The first spins stop on rows 3, 4 or 8: 1200, 1500 or 2000 gold.
			int prize = User.gold - gold;
			Assert.Contains(prize, new[] { 1200, 1500, 2000 });
			Assert.Contains("text_GoldNum: " + prize, game.Screen());
			Assert.Equal(1, ProfileManager.GetSingleton().GetInt("isSlot1Free"));
			string timer = Line(game.Screen(), "slot1LeftTime");
			Assert.NotEqual("00:00:00", timer);

			gold = User.gold;
			game.Do("tap Button_SpinGold", "wait 6");
			Assert.Contains(User.gold - gold, new[] { 200, 500, 1000 });
			Assert.Empty(EngineLoop.Exceptions);

			// The free spin waits its timer after a restart too.
			using (GameRun again = game.Restart())
			{
				again.EnterMenu().Do("tap Button_ConfirmReward", "tap Button_Social_Dark", "wait 1", "tap Button_Slot", "wait 2");
				Assert.Equal(1, ProfileManager.GetSingleton().GetInt("isSlot1Free"));
				Assert.NotEqual("00:00:00", Line(again.Screen(), "slot1LeftTime"));
			}
		}
	}

	#endregion

	#region store and coin shop

	[Fact]
	public void BuyingGemsEndsInTheStoresFailureMessageWithNoGemsAdded()
	{
		using (GameRun game = new GameRun())
		{
			Enter(game, data => data.userInfo.gem = 5);
			game.Do("tap Button_Social_Dark", "wait 1", "tap Tab_Shop", "wait 1", "tap Button_BuyGems1", "wait 1");
			Assert.NotNull(Line(game.Screen(), "text_BuyFailed"));
			Assert.Equal(5, User.gem);
			// Restore finds nothing bought.
			game.Do("tap Button_CloseBuyFailed", "tap Button_Restore", "wait 1");
			Assert.NotNull(Line(game.Screen(), "text_NothingRestore"));
			Assert.Equal(0, User.isBuyRemoveAds);
		}
	}

	[Fact]
	public void TheGemShopsPacksAndGiftsReachTheStoreAndEndInItsFailureDialogWithNothingAdded()
	{
		using (GameRun game = new GameRun())
		{
			Enter(game, data => data.userInfo.gem = 5);
			int gold = User.gold;
			game.Do("tap Button_GemShop", "wait 1", "tap Button_GemItem4", "wait 1");
			Assert.Equal(GlobalText.Shop_Dialog_BuyFailed, Line(game.Screen(), "Dialog_Text"));
			game.Do("tap Dialog_Yes", "tap Button_GemShop", "wait 1", "tap Button_BuyGiftPack", "wait 1");
			Assert.Equal(GlobalText.BoughtGame_Failed, Line(game.Screen(), "Dialog_Text"));
			Assert.Equal(5, User.gem);
			Assert.Equal(gold, User.gold);
			Assert.Equal(0, User.isBugNewGift);
			Assert.Empty(EngineLoop.Exceptions);
		}
	}

	[Fact]
	public void APaidStorePurchaseGrantsItsPack()
	{
		using (GameRun game = new GameRun())
		{
			Enter(game, data => data.userInfo.gem = 5);
			// The store answers the product the game asks for as paid, through the plug-in's success hook.
			Action<string> failed = GoogleIAB.PurchaseFailed;
			GoogleIAB.PurchaseFailed = sku => GoogleIAB.PurchaseSucceeded(new GooglePurchase { productId = sku });
			try
			{
				game.Do("tap Button_Social_Dark", "wait 1", "tap Tab_Shop", "wait 1", "tap Button_BuyGems1", "wait 1");
			}
			finally
			{
				GoogleIAB.PurchaseFailed = failed;
			}
			// gems1: 20 gems; any purchase also removes the ads.
			Assert.Equal(25, User.gem);
			Assert.Equal(1, User.isBuyRemoveAds);
			Assert.NotNull(Line(game.Screen(), "text_BuySuccess"));
		}
	}

	[Fact]
	public void TheCoinShopTurnsGemsIntoGoldAndWithoutGemsOffersTheGemShop()
	{
		using (GameRun game = new GameRun())
		{
			Enter(game, data => data.userInfo.gem = 40);
			int gold = User.gold;
			// Pack 2: 30 gems for 30000 gold and 1500 more.
			game.Do("tap Button_CoinShop", "wait 1", "tap Button_BuyCoins2", "wait 1", "tap Dialog_Yes", "wait 1");
			Assert.Equal(gold + 31500, User.gold);
			Assert.Equal(10, User.gem);

			game.Do("tap Dialog_Yes", "tap Button_BuyCoins2", "wait 1");
			Assert.Equal(GlobalText.ShopBuyed_200, Line(game.Screen(), "Dialog_Text"));
			Assert.Equal(gold + 31500, User.gold);
			Assert.Equal(10, User.gem);
			Assert.Empty(EngineLoop.Exceptions);

			using (GameRun again = game.Restart())
			{
				again.EnterMenu();
				Assert.Equal(gold + 31500, User.gold);
				Assert.Equal(10, User.gem);
			}
		}
	}

	[Fact]
	public void AWeaponOfTheShopsCarouselIsNotGivenForItsRealMoneyPrice()
	{
		using (GameRun game = new GameRun())
		{
			Enter(game, data => { });
			game.Do("tap Button_Social_Dark", "wait 1", "tap Button_WeaponShop", "wait 1", "tap Button_BuyWeapon", "wait 1");
			Assert.Equal(GlobalText.BoughtGame_Failed, Line(game.Screen(), "Dialog_Text"));
			Assert.Equal(3, Bag.weapons.Count);
			Assert.Empty(EngineLoop.Exceptions);
		}
	}

	#endregion
}
