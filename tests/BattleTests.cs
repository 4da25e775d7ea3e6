/*
 * The battle: shooting with each gun, reloads and weapon switches, enemies at the fence,
 * the damage model, the modes' win and loss rules, pause and speed, the combo bonus, and defeat
 * with the revive offer.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static BattleField;

public class BattleTests
{
	#region entering a battle

	/// <summary>
	/// Starts the game, logs in as the start button does and enters a stage as the stage menu does
	/// (BattleField.ChooseStage: no helper, entry 0 and the given mode), then loads the battle as the
	/// loading scene does; the player is past the tutorials. setup changes the player before the
	/// battle loads.
	/// </summary>
	static GameRun EnterStage(int chapter, int stage, CLEAR_MODE mode, Action<GameRunningData> setup = null)
	{
		GameRun game = new GameRun();
		GameRunningData data = LogIn();
		data.tutorial.SetChangeWeapon();
		ChooseStage(data, chapter, stage, 0, mode);
		if (setup != null)
		{
			setup(data);
		}
		return LoadBattle(game);
	}

	/// <summary>Puts these weapons (ids as WeaponFactory reads them) in the bag and equips them in order.</summary>
	static void Equip(GameRunningData data, params string[] ids)
	{
		data.package.currentEquips.Clear();
		foreach (string id in ids)
		{
			int bag = data.package.weapons.Keys.Max() + 1;
			data.package.weapons.Add(bag, WeaponFactory.Instance().CreateWeapon(id));
			data.package.currentEquips.Add(bag);
		}
	}

	static int Loss(EnemyBase enemy, int before) { return before - enemy.m_HP; }

	/// <summary>Zombies called up at the fence, where they strike at once.</summary>
	static void BreakTheFence(GameRun game)
	{
		for (int row = 1; row <= 7; row++)
		{
			Spawn(ENEMY_TYPE.ENEMY_ZOMBIE_01, row, Common.FENCE_X + 20, 100000, 40);
		}
		WaitUntil(game, () => Time.timeScale == 0 && BattleUIControler.m_pIns.resurgenPanel.activeSelf, 30);
	}

	#endregion

	#region shooting

	[Fact]
	public void TouchOnAnEnemysLaneShootsItDeadAndItsGoldIsAdded()
	{
		using (GameRun game = EnterStage(1, 1, CLEAR_MODE.Slaugther))
		{
			WaitUntil(game, () => Alive().Count > 0 && Alive()[0].transform.position.x < 350, 10);
			EnemyBase enemy = Alive()[0];
			int hp = enemy.m_HP;
			Assert.Contains("ModeProgress: 0/15", game.Screen());

			game.Do(Touch(enemy.transform.position + new Vector3(-30, 40, 0)));
			WaitUntil(game, () => enemy.m_HP < hp, 3);
			Assert.True(enemy.m_HP < hp);
			WaitUntil(game, () => enemy.m_bDead, 5);
			Assert.True(enemy.m_bDead);
			Assert.Contains("Damage: ", game.Screen());
			game.Do("release", "wait 2.5");

			// The body is gone (back in the pool) and the kill counted.
			Assert.False(enemy.gameObject.activeSelf);
			Assert.Equal(1, BattleRunningData.instance.EnemyKilled);
			// Stage 1's reward of 600 gives 8 to 15 coins a kill (twice that for a headshot), added when they land.
			int gold = GameRunningData.m_pIns.userInfo.gold;
			Assert.InRange(gold, 8, 30);
			string screen = game.Screen();
			Assert.Contains("ModeProgress: 1/15", screen);
			Assert.Contains("Gold: " + gold, screen);
			Assert.Empty(EngineLoop.Exceptions);
		}
	}

	/// <summary>Rifle: bullets that fly; gold AK with its skill: two gold bullets a shot; shotgun: no
	/// bullet, every target in the cone at once, less for the far; sniper: a ray through every target
	/// on the line, each later one less; laser: a beam on the first target that jumps to its neighbour.</summary>
	[Theory]
	[InlineData("0111")]
	[InlineData("0311")]
	[InlineData("0911")]
	[InlineData("0711")]
	[InlineData("1411")]
	public void EachGunFiresByItsOwnRules(string weaponId)
	{
		using (GameRun game = EnterStage(1, 1, CLEAR_MODE.Slaugther, d => Equip(d, weaponId)))
		{
			UnityEngine.Random.seed = 5;
			PlayerBase player = BattleLogicManager.instance.player;
			Assert.Equal(WeaponFactory.Instance().CreateWeapon(weaponId).WeaponName, player.currentWeapon.weapon.WeaponName);
			// Row 4 is level with the gun; row 6 is above it.
			EnemyBase near = Spawn(ENEMY_TYPE.ENEMY_ZOMBIE_01, 4, -100, 5000);
			EnemyBase far = Spawn(ENEMY_TYPE.ENEMY_ZOMBIE_01, weaponId == "1411" ? 6 : 4, weaponId == "1411" ? -50 : 200, 5000);
			game.Do("wait 0.1");
			Func<int> bullets = () => EngineLoop.SceneObjects().Count(o => o.activeInHierarchy && o.GetComponent<NormalBullet>() != null);

			switch (weaponId)
			{
			case "0111":
				game.Do(Touch(far.transform.position + new Vector3(0, 40, 0)), "wait 0.1");
				Assert.True(bullets() >= 1);
				game.Do("wait 1", "release");
				// Bullets stop at the first body on their line.
				Assert.True(near.m_HP < 5000);
				Assert.Equal(5000, far.m_HP);
				break;
			case "0311":
				((GAKBattle)player.currentWeapon).DoubleBullet = true;
				game.Do(Touch(far.transform.position + new Vector3(0, 40, 0)));
				Assert.Equal(2, EngineLoop.SceneObjects().Count(o => o.activeInHierarchy && o.name.StartsWith("Bullet_Glod")));
				game.Do("release");
				break;
			case "0911":
				game.Do(Touch(far.transform.position + new Vector3(0, 40, 0)));
				WaitUntil(game, () => near.m_HP < 5000, 2);
				game.Do("release");
				Assert.Equal(0, bullets());
				Assert.True(Loss(near, 5000) > Loss(far, 5000));
				Assert.True(Loss(far, 5000) > 0);
				break;
			case "0711":
				game.Do(Touch(far.transform.position + new Vector3(0, 40, 0)));
				WaitUntil(game, () => near.m_HP < 5000, 2);
				game.Do("release", "wait 0.3");
				Assert.True(Loss(near, 5000) > Loss(far, 5000));
				Assert.True(Loss(far, 5000) > 0);
				break;
			case "1411":
				game.Do(Touch(near.transform.position + new Vector3(0, 40, 0)), "wait 1");
				Assert.Equal(0, bullets());
				// The beam stops at the first body; its jumps (each 10% weaker) reach the one beside it.
				Assert.True(Loss(near, 5000) > 0);
				Assert.True(Loss(far, 5000) > 0);
				// A jump takes no enemy twice, so the neighbour loses less than the one the beam is on.
				Assert.True(Loss(far, 5000) < Loss(near, 5000));
				game.Do("release");
				break;
			}
			Assert.Empty(EngineLoop.Exceptions);
		}
	}

	[Fact]
	public void AnEmptyMagazineIsBoughtAgainOrTheReserveGunTakesOver()
	{
		// The laser's magazine (50 shots) costs 10 gold.
		using (GameRun game = EnterStage(1, 1, CLEAR_MODE.Slaugther, d => { Equip(d, "1411"); d.userInfo.gold = 15; }))
		{
			PlayerBase player = BattleLogicManager.instance.player;
			// Aimed low: no zombie crosses the beam before the second magazine is out.
			game.Do("touch 700 10");
			WaitUntil(game, () => GameRunningData.m_pIns.userInfo.gold < 15, 10);
			Assert.Equal(5, GameRunningData.m_pIns.userInfo.gold);
			Assert.Contains("BulletCost: -10", game.Screen());
			Assert.Equal(WEAPON_NAME.Laser, player.currentWeapon.weapon.WeaponName);

			WaitUntil(game, () => player.currentWeapon == player.reserveWapon, 10);
			game.Do("release");
			Assert.Equal(5, GameRunningData.m_pIns.userInfo.gold);
			Assert.Same(player.reserveWapon, player.currentWeapon);
		}
	}

	[Fact]
	public void TheWeaponButtonsSwitchGuns()
	{
		using (GameRun game = EnterStage(1, 1, CLEAR_MODE.Slaugther, d => Equip(d, "1111", "0111", "0911")))
		{
			PlayerBase player = BattleLogicManager.instance.player;
			Assert.Equal(WEAPON_NAME.Magnum, player.currentWeapon.weapon.WeaponName);
			game.Do("tap Weapon2");
			Assert.Equal(WEAPON_NAME.M4A1, player.currentWeapon.weapon.WeaponName);
			Assert.Contains("Capacity: /30", game.Screen());
			game.Do("tap NextWeapon");
			Assert.Equal(WEAPON_NAME.M870, player.currentWeapon.weapon.WeaponName);
			string screen = game.Screen();
			Assert.Contains("Icon_M870: M870", screen);
			Assert.DoesNotContain("Icon_M4A1: M4A1", screen.Replace("Icon_M4A1(Clone)", ""));
		}
	}

	#endregion

	#region enemies

	[Fact]
	public void ZombiesAtTheFenceAndThrownBonesLowerItsHp()
	{
		using (GameRun game = EnterStage(1, 1, CLEAR_MODE.Slaugther))
		{
			Fence fence = BattleLogicManager.instance.fence;
			EnemyBase zombie = Spawn(ENEMY_TYPE.ENEMY_ZOMBIE_01, 2, Common.FENCE_X + 60, 5000, 40);
			WaitUntil(game, () => fence.m_HP < fence.m_BaseHP, 5);
			Assert.Equal(Common.FENCE_X, zombie.transform.position.x);
			Assert.Equal(ENEMY_STATE.ENEMY_ATTACK, zombie.m_CurrentState);
			int hp = fence.m_HP;
			game.Do("wait 2");
			Assert.True(fence.m_HP < hp);
			Assert.Contains("FenceHPText: " + fence.m_HP, game.Screen());

			zombie.gameObject.SendMessage("MSG_Game", new MsgDamage { m_DirectHarm = 100000 });
			EnemyBase thrower = Spawn(ENEMY_TYPE.ENEMY_THROW, 5, 200, 5000, 60);
			game.Do("wait 1");
			hp = fence.m_HP;
			WaitUntil(game, () => fence.m_HP < hp, 10);
			Assert.True(fence.m_HP < hp);
			Assert.True(thrower.transform.position.x > Common.FENCE_X + 150);
			Assert.Empty(EngineLoop.Exceptions);
		}
	}

	/// <summary>The shield zombie's shield takes the shots until it breaks; the lane hopper leaves its
	/// row when badly hurt; the nurse heals the weakest.</summary>
	[Fact]
	public void SpecialZombiesShieldHopAndHeal()
	{
		using (GameRun game = EnterStage(1, 1, CLEAR_MODE.Slaugther))
		{
			UnityEngine.Random.seed = 3;
			EnemyBase shielded = Spawn(ENEMY_TYPE.ENEMY_ZOMBIE_03, 4, 0, 100);
			ZombieShield shield = ((EnemyZombie03)shielded).shield;
			game.Do(Touch(shielded.transform.position + new Vector3(0, 40, 0)));
			WaitUntil(game, () => !shield.gameObject.activeSelf, 5);
			Assert.False(shield.gameObject.activeSelf);
			Assert.Equal(100, shielded.m_HP);
			WaitUntil(game, () => shielded.m_bDead, 5);
			game.Do("release");
			Assert.True(shielded.m_bDead);

			EnemyBase hopper = Spawn(ENEMY_TYPE.ENEMY_ZOMBIE_02, 4, 200, 1000, 40);
			float y = hopper.transform.position.y;
			for (int i = 0; i < 20 && hopper.transform.position.y == y; i++)
			{
				hopper.gameObject.SendMessage("MSG_Game", new MsgDamage { m_DirectHarm = i == 0 ? 600 : 1 });
				game.Do("wait 0.5");
			}
			Assert.NotEqual(y, hopper.transform.position.y);

			// The nurse (within x 300) heals the enemy with the least HP if that is under half its own.
			hopper.gameObject.SendMessage("MSG_Game", new MsgDamage { m_DirectHarm = 100000 });
			EnemyBase nurse = Spawn(ENEMY_TYPE.ENEMY_NURSE, 3, 250, 1000);
			EnemyBase wounded = Spawn(ENEMY_TYPE.ENEMY_ZOMBIE_01, 2, 250, 1000);
			wounded.m_HP = 100;
			WaitUntil(game, () => wounded.m_HP > 100, 5);
			Assert.Equal(400, wounded.m_HP);
			Assert.Empty(EngineLoop.Exceptions);
		}
	}

	/// <summary>Gun hits: body, head (headshotDamage 2, the hero's x1.2), crit (x3), any colour alike,
	/// the hero's attack (x1.05); a body hit knocks the zombie back. Elements: fire burns on, ice
	/// halves the speed, thunder stuns; both wear off, also after a knockback or a laser shotgun's slow.</summary>
	[Fact]
	public void TheDamageModel()
	{
		using (GameRun game = EnterStage(1, 1, CLEAR_MODE.Slaugther))
		{
			EnemyBase zombie = Spawn(ENEMY_TYPE.ENEMY_ZOMBIE_01, 4, 100, 100000, 40);
			game.Do("wait 0.1");
			NormalBullet bullet = BulletManager.instance.CreateBullet(BULLET_TYPE.Normal_1);
			MsgBattle shot = new MsgBattle();
			shot.Attacker = bullet;

			float attackUp = BattleRunningData.instance.characterAttackUp;
			bullet.SetAttribute(0, WEAPON_COLOR.RED, 100, -1);
			int hp = zombie.m_HP;
			float x = zombie.transform.position.x;
			zombie.gameObject.SendMessage("MSG_Game", shot);
			Assert.Equal((int)(100 * 1f * 1f * attackUp), Loss(zombie, hp));
			game.Do("wait 0.1");
			Assert.True(zombie.transform.position.x > x);

			hp = zombie.m_HP;
			bullet.SetAttribute(0, WEAPON_COLOR.BLUE, 100, -1);
			bullet.isHeadShot = true;
			zombie.Head.SendMessage("MSG_Game", shot);
			Assert.Equal((int)(1f * (int)(2f * 100 * 1f * 1.2f) * 1f * attackUp), Loss(zombie, hp));

			hp = zombie.m_HP;
			bullet.SetAttribute(0, WEAPON_COLOR.GREEN, 100, 3000);
			zombie.gameObject.SendMessage("MSG_Game", shot);
			Assert.Equal((int)(1f * 300 * 1f * attackUp), Loss(zombie, hp));
			game.Do("wait 0.5");

			hp = zombie.m_HP;
			zombie.gameObject.SendMessage("MSG_Game", new MsgItemFireBomb());
			Assert.Equal(110, Loss(zombie, hp));
			game.Do("wait 3.5");
			Assert.Equal(110 + 3 * 13, Loss(zombie, hp));

			zombie.gameObject.SendMessage("MSG_Game", new MsgSkillIce());
			Assert.Equal(20f, zombie.m_MoveSpeed);
			game.Do("wait 3.2");
			Assert.Equal(40f, zombie.m_MoveSpeed);

			zombie.gameObject.SendMessage("MSG_Game", new MsgSkillThunder());
			Assert.Equal(0f, zombie.m_MoveSpeed);
			game.Do("wait 2.2");
			Assert.Equal(40f, zombie.m_MoveSpeed);

			// Ice that lands during a knockback still halves the speed when the knockback ends.
			EnemyBase iced = Spawn(ENEMY_TYPE.ENEMY_ZOMBIE_01, 2, 200, 100000, 40);
			bullet.SetAttribute(0, WEAPON_COLOR.RED, 100, -1);
			bullet.isHeadShot = false;
			iced.gameObject.SendMessage("MSG_Game", shot);
			iced.gameObject.SendMessage("MSG_Game", new MsgSkillIce());
			game.Do("wait 0.5");
			Assert.Equal(20f, iced.m_MoveSpeed);

			// A laser shotgun hit slows to 30 % for 5 s; a plain shotgun hit meanwhile does not make it last.
			EnemyBase lasered = Spawn(ENEMY_TYPE.ENEMY_ZOMBIE_01, 6, 200, 100000, 40);
			lasered.gameObject.SendMessage("MSG_Game", new MsgShotgun { damege = 1, isLaser = true, critRatio = -1 });
			game.Do("wait 0.5");
			Assert.Equal(12f, lasered.m_MoveSpeed);
			lasered.gameObject.SendMessage("MSG_Game", new MsgShotgun { damege = 1, isFar = true, critRatio = -1 });
			game.Do("wait 5");
			Assert.Equal(40f, lasered.m_MoveSpeed);
			Assert.Empty(EngineLoop.Exceptions);
		}
	}

	[Fact]
	public void KillStreaksPayTheComboBonus()
	{
		using (GameRun game = EnterStage(1, 1, CLEAR_MODE.Slaugther))
		{
			for (int i = 0; i < 5; i++)
			{
				Spawn(ENEMY_TYPE.ENEMY_ZOMBIE_01, 1 + i, 200, 100);
			}
			KillAll();
			game.Do("wait 0.1");
			Assert.Equal(10, ComboManager.m_Ins.totalBonusCOins);
			Assert.Equal(10, GameRunningData.m_pIns.userInfo.gold);
			Assert.Contains("ComboNumber: 5", game.Screen());

			// Three kills, a pause past the combo time, then two more: no streak of five.
			MsgDamage blast = new MsgDamage();
			blast.m_DirectHarm = 100000;
			game.Do("wait 4");
			for (int i = 0; i < 5; i++)
			{
				Spawn(ENEMY_TYPE.ENEMY_ZOMBIE_01, 1 + i, 200, 100).gameObject.SendMessage("MSG_Game", blast);
				if (i == 2) game.Do("wait 4");
			}
			game.Do("wait 0.1");
			Assert.Equal(10, ComboManager.m_Ins.totalBonusCOins);
		}
	}

	[Fact]
	public void ASlaughterStageEndsAtItsKillCount()
	{
		using (GameRun game = EnterStage(1, 1, CLEAR_MODE.Slaugther))
		{
			for (int i = 0; i < 14; i++)
			{
				Spawn(ENEMY_TYPE.ENEMY_ZOMBIE_01, 1 + i % 7, 100 + 20 * i, 100);
			}
			KillAll();
			game.Do("wait 1.5");
			Assert.Equal(14, BattleRunningData.instance.EnemyKilled);
			Assert.False(GameRunningData.m_pIns.isGameOver);
			Spawn(ENEMY_TYPE.ENEMY_ZOMBIE_01, 1, 100, 100);
			KillAll();
			game.Do("wait 1.5");
			Assert.True(GameRunningData.m_pIns.isGameOver);
			Assert.False(BattleLogicManager.instance.BattleUI.activeSelf);
		}
	}

	[Fact]
	public void ATimeLimitStageEndsWhenItsTimeIsUp()
	{
		using (GameRun game = EnterStage(1, 1, CLEAR_MODE.TimeLimit))
		{
			Assert.Contains("ModeProgress: 00:50", game.Screen());
			game.Do("wait 10.5");
			Assert.Contains("ModeProgress: 00:40", game.Screen());
			for (int i = 0; i < 45 && !GameRunningData.m_pIns.isGameOver; i++)
			{
				KillAll();
				game.Do("tap NextWave", "wait 1");
			}
			Assert.True(GameRunningData.m_pIns.isGameOver);
			Assert.Equal(50f, EnemyManager.m_pInstance.gameTime);
			// Its waves come round again, but each box of the stage's draw drops once.
			Assert.InRange(EnemyManager.m_pInstance.droplist.Count, 1, EnemyManager.m_pInstance.droplistStr.Length);
			game.Do("wait 1.5");
			Assert.False(BattleLogicManager.instance.BattleUI.activeSelf);
		}
	}

	[Fact]
	public void ADefenceStageIsLostWhenItsEnemiesGetThrough()
	{
		using (GameRun game = EnterStage(1, 1, CLEAR_MODE.Defence))
		{
			Assert.False(BattleLogicManager.instance.fence.transform.Find("Fence_1").gameObject.activeSelf);
			Assert.Contains("ModeProgress: 5/5", game.Screen());
			WaitUntil(game, () => BattleRunningData.instance.DefenceTime < 5, 20);
			Assert.Contains("ModeProgress: 4/5", game.Screen());
			WaitUntil(game, () => Time.timeScale == 0, 30);
			Assert.Equal(0, BattleRunningData.instance.DefenceTime);
			Assert.True(BattleUIControler.m_pIns.resurgenPanel.activeSelf);
		}
	}

	[Fact]
	public void ClearingTheLastWaveWinsAndNextWaveComesEarlyOnRequest()
	{
		using (GameRun game = EnterStage(1, 1, CLEAR_MODE.BossMode))
		{
			EnemyManager enemies = EnemyManager.m_pInstance;
			game.Do("wait 1");
			game.Do("tap NextWave");
			Assert.Equal(1, enemies.currentWave);
			for (int i = 0; i < 90 && !GameRunningData.m_pIns.isGameOver; i++)
			{
				KillAll();
				if (i % 5 == 4) game.Do("tap NextWave");
				game.Do("wait 1");
			}
			Assert.True(GameRunningData.m_pIns.isGameOver);
			Assert.Equal(3, enemies.currentWave);
			Assert.Empty(enemies.aliveEnemyList);
			game.Do("wait 1.5");
			Assert.False(BattleLogicManager.instance.BattleUI.activeSelf);
		}
	}

	#endregion

	#region pause, speed, leaving

	[Fact]
	public void PauseStopsTimeUntilResumed()
	{
		using (GameRun game = EnterStage(1, 1, CLEAR_MODE.Slaugther))
		{
			EnemyBase zombie = Spawn(ENEMY_TYPE.ENEMY_ZOMBIE_01, 3, 300, 1000, 40);
			game.Do("wait 0.2", "tap Pause");
			Assert.Equal(0f, Time.timeScale);
			float x = zombie.transform.position.x;
			game.Do("wait 1");
			Assert.Equal(x, zombie.transform.position.x);
			Assert.Contains("Resume", game.Screen());
			game.Do("tap Resume", "wait 1");
			Assert.True(zombie.transform.position.x < x - 30);

			game.Do("key escape");
			Assert.Equal(0f, Time.timeScale);
			game.Do("tap Resume");
			Assert.Equal(1f, Time.timeScale);
		}
	}

	[Fact]
	public void TheSpeedButtonDoublesTime()
	{
		using (GameRun game = EnterStage(1, 1, CLEAR_MODE.Slaugther))
		{
			EnemyBase zombie = Spawn(ENEMY_TYPE.ENEMY_ZOMBIE_01, 3, 300, 1000, 40);
			game.Do("wait 0.2");
			float x = zombie.transform.position.x;
			game.Do("wait 1");
			float normal = x - zombie.transform.position.x;
			game.Do("tap Speed1x");
			Assert.Equal(2f, Time.timeScale);
			Assert.Contains("Speed2x", game.Screen());
			x = zombie.transform.position.x;
			game.Do("wait 1");
			Assert.Equal(2 * normal, x - zombie.transform.position.x, 1);
			game.Do("tap Speed2x");
			Assert.Equal(1f, Time.timeScale);
		}
	}

	[Fact]
	public void LeavingFromThePausePanelGoesBackToTheMenu()
	{
		using (GameRun game = EnterStage(1, 1, CLEAR_MODE.Slaugther))
		{
			game.Do("tap Pause", "tap MainMenu", "wait 2");
			Assert.Contains("scene: NewMenu", game.Screen());
			Assert.Equal("Battle", GameRunningData.m_pIns.lastSceen);
		}
	}

	#endregion

	#region defeat and revive

	[Fact]
	public void ReviveWithEnoughGemsRefillsTheFenceAndTakesTheGemsAtADoublingPrice()
	{
		using (GameRun game = EnterStage(1, 1, CLEAR_MODE.Slaugther, d => d.userInfo.gem = 10))
		{
			Fence fence = BattleLogicManager.instance.fence;
			BreakTheFence(game);
			Assert.True(fence.m_HP <= 0);
			Assert.Contains("RebornGem: X2", game.Screen());

			game.Do("tap Revive", "wait 0.1");
			Assert.Equal(8, GameRunningData.m_pIns.userInfo.gem);
			Assert.Equal(fence.m_BaseHP, fence.m_HP);
			Assert.Equal(1f, Time.timeScale);
			Assert.False(BattleUIControler.m_pIns.resurgenPanel.activeSelf);
			// The fence takes no blows for 3 seconds after the revive.
			game.Do("wait 2.5");
			Assert.Equal(fence.m_BaseHP, fence.m_HP);

			BreakTheFence(game);
			Assert.Contains("RebornGem: X4", game.Screen());
			game.Do("tap Revive", "wait 0.1");
			Assert.Equal(4, GameRunningData.m_pIns.userInfo.gem);
		}
	}

	[Fact]
	public void ReviveWithTooFewGemsOpensThePurchaseWhichFailsIntoGameOver()
	{
		using (GameRun game = EnterStage(1, 1, CLEAR_MODE.Slaugther, d => d.userInfo.gem = 1))
		{
			BreakTheFence(game);
			game.Do("tap Revive");
			Assert.Contains("BuyGem", game.Screen());
			Assert.Equal(1, GameRunningData.m_pIns.userInfo.gem);

			game.Do("tap BuyGem", "wait 3");
			Assert.Equal(1, GameRunningData.m_pIns.userInfo.gem);
			Assert.True(GameRunningData.m_pIns.isGameOver);
			string screen = game.Screen();
			Assert.Contains("FailedText: Failed", screen);
			Assert.False(BattleUIControler.m_pIns.resurgenPanel.activeInHierarchy);
			// The offer to revive for money: the store answers unpaid, so it ends as refusing does,
			// out of the battle.
			game.Do("tap ConfirmRevive", "wait 1");
			Assert.Equal(GlobalText.Result_ConfirmEnd, GameRun.Line(game.Screen(), "Dialog_Text"));
			Assert.Equal(1, GameRunningData.m_pIns.userInfo.gem);
			game.Do("tap Dialog_Yes");
			Assert.Contains("Skip", game.Screen());
			game.Do("tap Skip", "wait 2");
			Assert.Contains("scene: NewMenu", game.Screen());
		}
	}

	#endregion
}
