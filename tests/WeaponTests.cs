/*
 * Drives the equip tab and the skills tab from a menu entered past the tutorials and the shop
 * prompt. The setup callback adds weapons under chosen bag ids and materials with chosen counts,
 * then the test taps through the screens and checks gold, gems, levels, stars and package keys.
 * Most tests then restart the run and check that the same values come back from the save. The
 * starting package holds weapons under bag ids 0, 1 and 2, and equips 0 and 2.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static GameRun;

/// <summary>The equip tab's jobs: equipping, strengthening, evolution, selling weapons and materials.</summary>
public class WeaponTests
{
	/// <summary>
	/// The singleton is read again on each access, so inside a restarted run this returns that
	/// run's package.
	/// </summary>
	static Package Bag { get { return GameRunningData.m_pIns.package; } }

	/// <summary>A weapon in the package under a bag id, as the code adds them.</summary>
	static void AddWeapon(GameRunningData data, int bag, string id)
	{
		// Dictionary.Add throws on a bag id already in use, so tests choose ids from 3 up, past
		// the starting 0 to 2.
		data.package.weapons.Add(bag, WeaponFactory.Instance().CreateWeapon(id));
	}

	static void AddMaterial(string id, int num)
	{
		MaterialBase material = MaterialReader.Instance().GetMaterialById(id);
		material.Num = num;
		// The count is set on the material before it is added to the profile, so the package
		// starts with exactly num of it.
		ProfileManager.GetSingleton().AddMaterialInfo(material);
	}

	[Fact]
	public void EquippingIntoSlotTwoShowsItWithTheLeadershipAndOnePastTheLimitIsRefused()
	{
		using (GameRun game = new GameRun())
		{
			// Level 1: leadership limit 22; the starting Magnum (2) is equipped.
			game.EnterMenuPastShopPrompt(data =>
			{
				// Equipping it gives 2 (the Magnum) + 8 = 10 of the 22 leadership.
				AddWeapon(data, 3, "0113");	// M4A1, 3 stars: 8
				// Adding this one to slot 3 would make 10 + 16 = 26, which is over 22.
				AddWeapon(data, 4, "0715");	// Barrett, 5 stars: 16
			});
			game.Do("tap Button_Equip_Dark", "wait 1", "tap button_Equipment", "wait 1", "tap button_Slot2", "wait 1", "tap Weapon_3", "wait 1");
			string screen = game.Screen();
			Assert.Contains("M4A1", Line(screen, "Slot2_Name"));
			Assert.Equal("10/22", Line(screen, "text_PlayerCP"));

			// 10 + 16 is past 22: the card is refused and slot 3 stays empty.
			game.Do("tap button_Slot3", "wait 1", "tap Weapon_4", "wait 1", "tap Button_Back", "wait 1");
			screen = game.Screen();
			// -1 means no weapon is in the third slot.
			Assert.Equal(-1, GameRunningData.m_pIns.curThiWeaponIndex);
			Assert.Null(Line(screen, "Slot3_Name"));
			Assert.Equal("10/22", Line(screen, "text_PlayerCP"));
			game.Do("tap Button_Back", "wait 1");

			Assert.Empty(EngineLoop.Exceptions);
			using (GameRun again = game.Restart())
			{
				again.EnterMenu().Do("tap Button_Equip_Dark", "wait 1", "tap button_Equipment", "wait 1");
				// Slot 1 keeps bag 0, and slot 2 now holds bag 3, the M4A1.
				Assert.Equal(new[] { 0, 3 }, Bag.currentEquips);
				Assert.Contains("M4A1", Line(again.Screen(), "Slot2_Name"));
				Assert.Empty(EngineLoop.Exceptions);
			}
		}
	}

	[Fact]
	public void StrengtheningTakesTheGoldRaisesTheBaseAndUsesUpTheTwoOthers()
	{
		using (GameRun game = new GameRun())
		{
			game.EnterMenuPastShopPrompt(data =>
			{
				data.userInfo.gold = 5000;
				AddWeapon(data, 3, "0113");	// M4A1, needs 40 exp for level 2, 80 for level 3
				AddWeapon(data, 4, "0411");	// MP5 and UMP of the same colour: 75 exp each
				// Two materials at 75 exp each give 150 exp; 40 + 80 = 120 is enough for level 3,
				// so a super success (225) also stops at level 3 here.
				AddWeapon(data, 5, "0511");
			});
			game.Do("tap Button_Equip_Dark", "wait 1", "tap button_Strengthen", "wait 1",
				"tap button_SelectBase", "wait 1", "tap Weapon_3", "wait 1",
				"tap button_SelectItems", "wait 1", "tap Weapon_4", "tap Weapon_5", "tap button_ConfirmItems", "wait 1");
			Assert.Equal("150", Line(game.Screen(), "consumeCoin_txt"));
			int gold = GameRunningData.m_pIns.userInfo.gold;
			// Twelve seconds let the strengthening animation and result card finish.
			game.Do("tap button_StartStrength", "wait 12");

			// 75 gold a material at level 1; 150 exp (225 on a super success) make level 3.
			Assert.Equal(gold - 150, GameRunningData.m_pIns.userInfo.gold);
			Weapon strengthened = Bag.weapons[3];
			Assert.Equal(3, strengthened.Level);
			// Both materials leave the package, so only bag ids 0 to 3 remain.
			Assert.False(Bag.weapons.ContainsKey(4) || Bag.weapons.ContainsKey(5));
			string screen = game.Screen();
			Assert.Equal("3", Line(screen, "text_rank"));
			Assert.DoesNotContain("Weapon_4", Buttons(screen));
			game.Do("tap StrengthMask", "wait 1");

			Assert.Empty(EngineLoop.Exceptions);
			using (GameRun again = game.Restart())
			{
				again.EnterMenu();
				Assert.Equal(3, Bag.weapons[3].Level);
				// The exp past level 3 is saved too, not just the level.
				Assert.Equal(strengthened.exp, Bag.weapons[3].exp);
				Assert.Equal(new[] { 0, 1, 2, 3 }, Bag.weapons.Keys.OrderBy(k => k));
				Assert.Equal(gold - 150, GameRunningData.m_pIns.userInfo.gold);
				Assert.Empty(EngineLoop.Exceptions);
			}
		}
	}

	[Fact]
	public void EvolutionWithTooFewMaterialsIsRefusedWithThemOrGemsItGivesTheEvolvedWeapon()
	{
		using (GameRun game = new GameRun())
		{
			game.EnterMenuPastShopPrompt(data =>
			{
				// Level 5 and the tutorial node are set, with gold and gems, before the menu is
				// entered.
				data.userInfo.level = 5;
				data.userInfo.tutorialProgress = GameConstant.Tutorial_UpgradeSkill_EndTeachNode;
				data.userInfo.gold = 5000;
				data.userInfo.gem = 100;
				AddWeapon(data, 3, "011120");	// M4A1, 1 star at its top level 20: needs 0112 and 0312
				AddWeapon(data, 4, "041120");	// MP5, 1 star, level 20: needs 0212 and 0312
				AddMaterial("0112", 1);
				AddMaterial("0312", 1);
			});
			int gold = GameRunningData.m_pIns.userInfo.gold;
			game.Do("tap Button_Equip_Dark", "wait 1", "tap button_Evolution", "wait 1",
				"tap button_CurWeapon", "wait 1", "tap Weapon_4", "wait 1", "tap button_Evolve", "wait 1");
			// The MP5 needs 0212, which is not owned, so the count reads 0/1 and nothing changes:
			// it stays at 1 star and no gold is taken.
			Assert.Equal("0/1", Line(game.Screen(), "materialCount1"));
			Assert.Equal(1, Bag.weapons[4].star);
			Assert.Equal(gold, GameRunningData.m_pIns.userInfo.gold);

			game.Do("tap button_SelectEvolutionWeapon", "wait 1", "tap Weapon_3", "wait 1", "tap button_Evolve", "wait 5");
			// The M4A1 has both its materials, so it evolves to 2 stars, restarts at level 1,
			// costs 1000 gold and uses up both materials.
			Assert.Equal(2, Bag.weapons[3].star);
			Assert.Equal(1, Bag.weapons[3].Level);
			Assert.Equal(gold - 1000, GameRunningData.m_pIns.userInfo.gold);
			Assert.Empty(Bag.materials);
			game.Do("tap DetailMask", "wait 1");

			// All its materials paid with gems: 40 a material for a one-star weapon.
			game.Do("tap button_Evolution", "wait 1", "tap button_CurWeapon", "wait 1", "tap Weapon_4", "wait 1",
				"tap button_QuickEvolve", "tap button_EvolveWithGems", "wait 5", "tap DetailMask", "wait 1");
			Assert.Equal(2, Bag.weapons[4].star);
			// Two materials at 40 gems each take 100 down to 20; the gold is not touched.
			Assert.Equal(20, GameRunningData.m_pIns.userInfo.gem);

			Assert.Empty(EngineLoop.Exceptions);
			using (GameRun again = game.Restart())
			{
				again.EnterMenu();
				Assert.Equal(2, Bag.weapons[3].star);
				Assert.Equal(2, Bag.weapons[4].star);
				Assert.Empty(Bag.materials);
				Assert.Equal(gold - 1000, GameRunningData.m_pIns.userInfo.gold);
				Assert.Empty(EngineLoop.Exceptions);
			}
		}
	}

	[Fact]
	public void SellingTwoWeaponsAddsTheirPriceAndRemovesThemButALockedOneIsNotOffered()
	{
		using (GameRun game = new GameRun())
		{
			game.EnterMenuPastShopPrompt(data =>
			{
				AddWeapon(data, 3, "0411");	// 100 gold each
				AddWeapon(data, 4, "0511");
				// This one is locked below, so only the two others can be sold.
				AddWeapon(data, 5, "0921");
			});
			int gold = GameRunningData.m_pIns.userInfo.gold;
			// Locked on its detail card in the package.
			game.Do("tap Button_Equip_Dark", "wait 1", "tap button_Package", "wait 1", "tap Weapon_5", "wait 1",
				"tap button_LockWeapon", "tap Button_Back", "wait 1", "tap Button_Back", "wait 1");
			// The lock is stored as the integer 1.
			Assert.Equal(1, Bag.weapons[5].locked);

			game.Do("tap button_Sell", "wait 1");
			// A locked weapon has no card on the sell screen at all.
			Assert.DoesNotContain("Weapon_5", Buttons(game.Screen()));
			game.Do("tap Weapon_3", "tap Weapon_4");
			// Two weapons at 100 gold each are 200.
			Assert.Equal("200", Line(game.Screen(), "text_Money"));
			game.Do("tap button_SellWeapons", "wait 1", "tap Dialog_Yes", "wait 1");
			Assert.Equal(gold + 200, GameRunningData.m_pIns.userInfo.gold);
			Assert.Equal(new[] { 0, 1, 2, 5 }, Bag.weapons.Keys.OrderBy(k => k));

			Assert.Empty(EngineLoop.Exceptions);
			using (GameRun again = game.Restart())
			{
				again.EnterMenu();
				// After the restart the locked weapon's card is still listed and the sold ones are
				// gone.
				string[] cards = Buttons(again.Screen());
				Assert.Contains("Weapon_5", cards);
				Assert.DoesNotContain("Weapon_3", cards);
				Assert.Equal(1, Bag.weapons[5].locked);
				Assert.Equal(gold + 200, GameRunningData.m_pIns.userInfo.gold);
				Assert.Empty(EngineLoop.Exceptions);
			}
		}
	}

	[Fact]
	public void AMaterialsDetailCardShowsItsDescriptionWithoutAWeaponsLockOrStats()
	{
		using (GameRun game = new GameRun())
		{
			game.EnterMenuPastShopPrompt(data => AddMaterial("0112", 1));
			game.Do("tap Button_Equip_Dark", "wait 1", "tap button_Package", "wait 1", "tap Weapon_0", "wait 1", "tap Button_Back", "wait 1",
				"tap button_ItemChange", "wait 1", "tap Material_0112", "wait 1");
			string screen = game.Screen();
			// The description line shows the package's own text for the material.
			Assert.Equal(Bag.materials["0112"].describe, Line(screen, "material_Descripe"));
			Assert.DoesNotContain("button_LockWeapon", Buttons(screen));
			// Line returns null for a missing element, so the card shows no rank.
			Assert.Null(Line(screen, "text_rank"));
		}
	}

	[Fact]
	public void AMaterialSoldInAQuantityOfNoneOrMoreThanOwnedIsRefused()
	{
		using (GameRun game = new GameRun())
		{
			game.EnterMenuPastShopPrompt(data => AddMaterial("0112", 3));	// 500 gold each
			int gold = GameRunningData.m_pIns.userInfo.gold;
			// A quantity of 0 is refused and the count stays at 3.
			game.Do("tap Button_Equip_Dark", "wait 1", "tap button_Sell", "wait 1", "tap button_ItemChange", "wait 1",
				"tap Material_0112", "wait 1", "type textFieldCount 0", "tap button_SellMaterial", "tap Dialog_Yes");
			Assert.Equal(3, Bag.materials["0112"].Num);
			// 4 is more than the 3 owned, so it is refused too.
			game.Do("type textFieldCount 4", "tap button_SellMaterial", "tap Dialog_Yes");
			Assert.Equal(3, Bag.materials["0112"].Num);
			// 99999999999 is past int.MaxValue (2147483647); it is refused and no gold is paid.
			game.Do("type textFieldCount 99999999999", "tap button_SellMaterial", "tap Dialog_Yes");
			Assert.Equal(3, Bag.materials["0112"].Num);
			Assert.Equal(gold, GameRunningData.m_pIns.userInfo.gold);

			game.Do("type textFieldCount 2", "tap button_SellMaterial", "wait 1");
			// Selling 2 of the 3 at 500 each leaves 1 and adds 1000 gold.
			Assert.Equal(1, Bag.materials["0112"].Num);
			Assert.Equal(gold + 1000, GameRunningData.m_pIns.userInfo.gold);

			Assert.Empty(EngineLoop.Exceptions);
			using (GameRun again = game.Restart())
			{
				again.EnterMenu();
				Assert.Equal(1, Bag.materials["0112"].Num);
				// The package card shows the count that remains after the restart.
				Assert.Equal("x1", Line(again.Screen(), "materialNum"));
				Assert.Empty(EngineLoop.Exceptions);
			}
		}
	}

	[Fact]
	public void AWeaponSkillUpgradeWithTwoSameSkillWeaponsRaisesTheSkillAndUsesThemUp()
	{
		using (GameRun game = new GameRun())
		{
			game.EnterMenuPastShopPrompt(data =>
			{
				data.userInfo.level = 5;
				data.userInfo.tutorialProgress = GameConstant.Tutorial_UpgradeSkill_EndTeachNode;
				data.userInfo.gold = 5000;
				AddWeapon(data, 3, "0112");	// M4A1 and ACR, 2 stars, both with skill 01:
				AddWeapon(data, 4, "0212");	// 80 % a material at skill level 1
				// Two materials at 80 % each are enough for one level, from 1 to 2.
				AddWeapon(data, 5, "0212");
			});
			int gold = GameRunningData.m_pIns.userInfo.gold;
			game.Do("tap Button_Equip_Dark", "wait 1", "tap button_SkillUp", "wait 1", "tap button_SkillWeapon", "wait 1", "tap Weapon_3", "wait 1",
				"tap button_SkillItems", "wait 1", "tap Weapon_4", "tap Weapon_5", "tap button_SkillBack", "wait 1");
			// The preview shows the level the chosen materials will reach before any gold is
			// spent.
			Assert.Equal("1 -> 2", Line(game.Screen(), "text_SkillLevel"));
			game.Do("tap button_SkillUpgrade", "tap Dialog_Yes", "wait 2");

			Assert.Equal(2, Bag.weapons[3].SkillLevel);
			// The upgrade costs 100 gold, and bags 4 and 5 are used up.
			Assert.Equal(gold - 100, GameRunningData.m_pIns.userInfo.gold);
			Assert.Equal(new[] { 0, 1, 2, 3 }, Bag.weapons.Keys.OrderBy(k => k));
			Assert.Equal("1 -> 2", Line(game.Screen(), "result_OneLine"));
			game.Do("tap DetailMask", "wait 1");
			// With the materials gone, the screen now previews the next level, from 2 to 3.
			Assert.Equal("2 -> 3", Line(game.Screen(), "text_SkillLevel"));

			Assert.Empty(EngineLoop.Exceptions);
			using (GameRun again = game.Restart())
			{
				again.EnterMenu();
				Assert.Equal(2, Bag.weapons[3].SkillLevel);
				Assert.Equal(new[] { 0, 1, 2, 3 }, Bag.weapons.Keys.OrderBy(k => k));
			}
		}
	}

	[Fact]
	public void UpgradingAnElementSkillPaysItsPriceAndEquipsItInItsSeries()
	{
		using (GameRun game = new GameRun())
		{
			game.EnterMenuPastShopPrompt(data => data.userInfo.gold = 5000);
			int gold = GameRunningData.m_pIns.userInfo.gold;
			game.Do("tap Button_Social_Dark", "wait 1", "tap Tab_Skills", "wait 1", "tap Skill_05", "tap button_UpgradeSkill", "wait 1");

			// Skill 05 (ice) from level 0: 500 gold, and at level 1 it goes into the ice slot.
			string screen = game.Screen();
			Assert.Equal("1", Line(screen, "title_Level"));
			Assert.Equal("1", Line(screen, "SkillLevel_05"));
			Assert.Equal(gold - 500, GameRunningData.m_pIns.userInfo.gold);
			// The ice slot holds the skill's id as a number, 5 for "05".
			Assert.Equal(5, GameRunningData.m_pIns.userInfo.iceSkill);
			// A new player starts with no skill equipped: the other series' slots stay empty.
			Assert.Equal(0, GameRunningData.m_pIns.userInfo.fireSkill);
			Assert.Equal(0, GameRunningData.m_pIns.userInfo.windSkill);

			Assert.Empty(EngineLoop.Exceptions);
			using (GameRun again = game.Restart())
			{
				again.EnterMenu();
				// The skill's level is kept under its string id "05" in the package.
				Assert.Equal(1, Bag.skills["05"].Level);
				Assert.Equal(5, GameRunningData.m_pIns.userInfo.iceSkill);
			}
		}
	}
}
