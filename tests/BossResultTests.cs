/*
 * Bosses, skills and victory: a boss stage's boss coming in, using its skill and dying
 * with its drop; a boss killed by a skill ending the stage; the N-bomb; an element skill and its
 * cooldown; and the result screen back to the menu, kept after a restart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static BattleField;

public class BossResultTests
{
	#region entering a battle

	/// <summary>
	/// Enters a stage as the stage menu does (BattleField.ChooseStage) for a player past the
	/// tutorials: the stage's chapter, and the entry and mode its level's configuration gives it.
	/// setup changes the saved player before the battle loads.
	/// </summary>
	static GameRun EnterStage(int stage, Action<GameRunningData> setup = null)
	{
		GameRun game = new GameRun();
		GameRunningData data = LogIn();
		data.tutorial.SetAllTutorialOver();
		foreach (KeyValuePair<int, List<int>> level in data.StageLevelConfig)
		{
			if (level.Value.Contains(stage)) GameConstant_StandAlone.ConfigStageinfo(level.Key);
		}
		StageConfig config = data.stageConfigs.Find(c => c.stageId == stage);
		// Today's login bonus and gift prompt are behind him.
		data.userInfo.lastLoginTime = DateTime.Now.ToString();
		ProfileManager.GetSingleton().SetString("TodayFirstLoginTime", DateTime.Now.ToString());
		ChooseStage(data, GameConstant.GetChapterByStage(stage), stage, config.enteryIndex, (CLEAR_MODE)config.gameMode);
		if (setup != null) setup(data);
		ProfileManager.GetSingleton().SaveAll();
		return LoadBattle(game);
	}

	/// <summary>Calls the waves early, clearing each, until the stage's boss has come.</summary>
	static BossBase CallTheBoss(GameRun game)
	{
		EnemyManager enemies = EnemyManager.m_pInstance;
		for (int i = 0; i < 30 && enemies.bossList.Count == 0; i++)
		{
			KillAll();
			game.Do("tap NextWave", "wait 1");
		}
		return Assert.Single(enemies.bossList);
	}

	/// <summary>Holds the finger on the boss's body until its HP is down to the given share.</summary>
	static void ShootDown(GameRun game, BossBase boss, float share)
	{
		for (int i = 0; i < 600 && boss.HP > boss.baseHP * share; i++)
		{
			KillAll();
			game.Do(Touch(boss.transform.position + new Vector3(0, 60, 0)), "wait 0.1");
		}
		game.Do("release");
	}

	/// <summary>Zombies of 1000 HP called up where the player sees them, at their prefab's speed (as summons, outside the wave count).</summary>
	static EnemyBase Spawn(int row, float x, bool elite = false)
	{
		return BattleField.Spawn(ENEMY_TYPE.ENEMY_ZOMBIE_01, row, x, 1000, -1f, elite);
	}

	#endregion

	#region bosses

	[Fact]
	public void TheBirdOfABossStageComesInRaisesHurricanesAndDiesToShotsDroppingItsBox()
	{
		// On this seed the stage's box draw (EnemyManager.DecideDrop) gives its boss the last box, a gem, and
		// no other.
		using (GameRun game = EnterStage(12, d => UnityEngine.Random.seed = 4))
		{
			// Every sixth stage is a boss stage.
			Assert.Equal(CLEAR_MODE.BossMode, GameRunningData.m_pIns.GameMode);
			EnemyManager enemies = EnemyManager.m_pInstance;
			Assert.Equal("4;1", enemies.stageInfo.bosslist[0].dropItemId);

			BossBase boss = CallTheBoss(game);
			Assert.IsType<BirdZombie>(boss);
			Assert.Equal(enemies.stageInfo.waves.Count - 1, enemies.currentWave);
			Assert.True(boss.transform.position.x > 400);
			Assert.Contains("BossHpBar = 1", game.Screen());
			Assert.Contains("ModeDescribe: Kill Boss", game.Screen());

			WaitUntil(game, () => BattleRunningData.instance.birdHurricanes.Count > 0, 60, true);
			Assert.Equal(BOSS_STATE.SKILL, boss.bossState.state);
			Assert.True(boss.transform.position.x < 300);
			WaitUntil(game, () => boss.bossState.state == BOSS_STATE.MOVE, 5, true);
			Assert.Equal(BOSS_STATE.MOVE, boss.bossState.state);

			ShootDown(game, boss, 0f);
			Assert.Equal(BOSS_STATE.DIE, boss.bossState.state);
			Assert.True(GameRunningData.m_pIns.isGameOver);
			game.Do("wait 2");
			string screen = game.Screen();
			Assert.Contains("DropBox: Gold box", screen);
			Assert.Contains("VictoryText: Victory", screen);
			Assert.Equal("4;1", Assert.Single(enemies.droplist).dropItemId);
			game.Do("wait 3");
			Assert.Empty(enemies.bossList);
			Assert.True(boss == null);
			Assert.Contains("BoxLabel: Gold box", game.Screen());
			Assert.Empty(EngineLoop.Exceptions);
		}
	}

	[Fact]
	public void TheBirdSwoopsOnceThreeHurricanesStand()
	{
		using (GameRun game = EnterStage(12))
		{
			BirdZombie bird = (BirdZombie)CallTheBoss(game);
			List<GameObject> hurricanes = BattleRunningData.instance.birdHurricanes;
			Func<BossSkillBase> cast = () => { bird.ReleaseSkill(); bird.ChangeState(BOSS_STATE.SKILL); return ((BossStateSkill)bird.bossState).skill; };
			// Its think picks the skill at chance times; cast() picks it at once. Below three standing
			// hurricanes it raises more (two a cast on this stage); at three it swoops.
			Assert.IsType<BirdSkillHurricane>(cast());
			WaitUntil(game, () => hurricanes.Count == 2, 60, true);
			Assert.IsType<BirdSkillHurricane>(cast());
			WaitUntil(game, () => hurricanes.Count >= 3, 60, true);
			Assert.IsType<BirdSkillSubduction>(cast());
		}
	}

	[Fact]
	public void ABossKeepsItsElementAndTakesTheCharactersAttackOnce()
	{
		using (GameRun game = EnterStage(12))
		{
			BossBase boss = CallTheBoss(game);
			WEAPON_COLOR element = EnemyManager.m_pInstance.stageInfo.bosslist[0].color;
			Assert.NotEqual(WEAPON_COLOR.NONE, element);
			Assert.Equal(element, boss.color);

			// A shotgun pellet of 100 that can't crit: the character's attack multiplies it once.
			float attack = WeaponSkillConstant.CharacterAttackRatio * BattleRunningData.instance.characterAttackUp;
			Assert.True(attack > 1);
			int hp = boss.HP;
			boss.SendMessage("MSG_Game", new MsgShotgun { damege = 100 });
			Assert.Equal(hp - (int)(100 * attack), boss.HP);
		}
	}

	[Fact]
	public void ABossKilledByTheNBombDiesAndEndsTheStage()
	{
		using (GameRun game = EnterStage(6, d => d.userInfo.NBombNum = 1))
		{
			BossBase boss = CallTheBoss(game);
			Assert.IsType<UncleZombie>(boss);
			// The bomb takes a fifth of a boss's HP; a kill by a skill ends the boss as a shot does.
			ShootDown(game, boss, 0.15f);
			Assert.True(boss.HP > 0);
			game.Do("tap NBomb");
			WaitUntil(game, () => GameRunningData.m_pIns.isGameOver, 5);
			Assert.Equal(BOSS_STATE.DIE, boss.bossState.state);
			// The result follows (slower: the blast's slow motion outlasts the battle HUD that ran it).
			WaitUntil(game, () => game.Screen().Contains("Text_GainCoins: "), 10);
			Assert.True(boss == null);
		}
	}

	#endregion

	#region skills

	[Fact]
	public void TheNBombKillsTheCommonEnemiesOnScreenAndWithNoneLeftOffersToBuyMore()
	{
		using (GameRun game = EnterStage(1, d => d.userInfo.NBombNum = 1))
		{
			EnemyBase common = Spawn(2, 200);
			EnemyBase other = Spawn(5, 300);
			EnemyBase elite = Spawn(4, 250, true);
			Assert.Contains("NBombNum: x1", game.Screen());

			game.Do("tap NBomb", "wait 4");
			Assert.True(common.m_bDead);
			Assert.True(other.m_bDead);
			// An elite takes 30% of its HP.
			Assert.False(elite.m_bDead);
			Assert.True(elite.m_HP <= 700);
			Assert.Equal(0, GameRunningData.m_pIns.userInfo.NBombNum);
			Assert.Contains("NBombNum: x0", game.Screen());
			Assert.Equal(1f, Time.timeScale);

			// After its cooldown, a tap with no bomb left opens the offer of five for 20 gems instead.
			game.Do("wait 5");
			EnemyBase next = Spawn(2, 200);
			game.Do("tap NBomb", "wait 4");
			Assert.Equal(0f, Time.timeScale);
			Assert.Contains("BuyNBomb", game.Screen());
			Assert.False(next.m_bDead);
			game.Do("tap CloseNBomb", "wait 1");
			Assert.Equal(1f, Time.timeScale);
			Assert.Equal(0, GameRunningData.m_pIns.userInfo.NBombNum);
		}
	}

	[Fact]
	public void AnElementSkillFiresAndItsButtonCoolsDownAndComesBack()
	{
		// A boss stage lasts as long as its boss, however long the skill takes to cool down.
		using (GameRun game = EnterStage(6, d =>
		{
			d.userInfo.fireSkill = 1;
			d.package.skills["01"].Level = 1;
		}))
		{
			WeaponSkillUI slot = SkillManager.instance.skillUIs[0];
			Assert.Contains("Skill_01_Name: " + GameRunningData.m_pIns.package.skills["01"].name, game.Screen());
			// The slot cools down from the battle's start (skill 01: 20 s).
			Assert.True(slot.isCd);
			WaitUntil(game, () => !slot.isCd, 30, true);
			Assert.False(slot.isCd);
			Assert.Contains("Skill_01_CD = 1", game.Screen());

			EnemyBase zombie = Spawn(3, 100);
			game.Do("tap Skill_01", "wait 1.5");
			Assert.True(zombie.m_HP < 1000);
			Assert.True(slot.isCd);
			Assert.Contains("Skill_01_CD = 0.", game.Screen());
			WaitUntil(game, () => !slot.isCd, 30, true);
			Assert.False(slot.isCd);
			Assert.Contains("Skill_01_CD = 1", game.Screen());
		}
	}

	#endregion

	#region victory

	[Fact]
	public void WinningCountsTheRewardsOpensTheBoxesIntoThePackageAndGoesBackToTheMenu()
	{
		// On this seed the stage's box draw (EnemyManager.DecideDrop) gives a zombie of the first wave
		// (which a time-limit stage does not bring back) its first box, 110 coins.
		GameRun game = EnterStage(2, d =>
		{
			d.userInfo.stageProgress = 2;
			d.userInfo.level = 1;
			d.userInfo.exp = d.userLevelUPExp[1] - 10;
			UnityEngine.Random.seed = 10;
		});
		try
		{
			GameRunningData data = GameRunningData.m_pIns;
			EnemyManager enemies = EnemyManager.m_pInstance;
			Assert.Equal(new[] { "2;110" }, enemies.stageInfo.waves.SelectMany(w => w).Where(e => e.drop != 0).Select(e => e.dropItemId));

			for (int i = 0; i < 90 && !data.isGameOver; i++)
			{
				KillAll();
				game.Do("tap NextWave", "wait 1");
			}
			Assert.True(data.isGameOver);
			// The battle's minutes count toward the fight-time achievement.
			Assert.Equal(enemies.gameTime / 60f, data.achieveProgress.FightTimes, 3);
			WaitUntil(game, () => game.Screen().Contains("Text_GainCoins"), 5);
			string screen = game.Screen();
			Assert.Contains("Text_GainCoins: 120", screen);
			Assert.Contains("Text_GetExp: +140", screen);
			Assert.Contains("BoxLabel: Normal box", screen);
			// The stage's coins and its combo bonus are in the bag at once; the box is opened later.
			int credited = data.userInfo.gold;

			// The exp passes the level: the level-up panel waits for a touch.
			WaitUntil(game, () => game.Screen().Contains("Text_levelup"), 10);
			Assert.Contains("Text_levelup: LV.1 -> 2", game.Screen());
			game.Do("wait 1.5", "tap TouchScreen");
			WaitUntil(game, () => game.Screen().Contains("TouchToContinue"), 20);
			screen = game.Screen();
			Assert.Contains("Text_GainCoins: 0", screen);
			Assert.Contains("Text_ComboBonus: 0", screen);
			Assert.Contains("Text_PackageCoins: " + data.userInfo.gold, screen);
			Assert.Equal(credited + 110, data.userInfo.gold);

			game.Do("tap TouchScreen", "wait 3");
			screen = game.Screen();
			Assert.Contains("scene: NewMenu", screen);
			Assert.Contains("Player_Rank: 2", screen);
			Assert.Contains("Player_GoldCoins: " + data.userInfo.gold, screen);
			Assert.Equal(3, data.userInfo.stageProgress);
			int gold = data.userInfo.gold;

			game = game.Restart().EnterMenu();
			screen = game.Do("tap Button_Equip_Dark").Screen();
			Assert.Contains("Player_Rank: 2", screen);
			Assert.Contains("Player_GoldCoins: " + gold, screen);
			game.Do("tap Button_Stage_Dark", "tap Chapter1");
			screen = game.Screen();
			Assert.Contains("SubStage3", screen);
			Assert.DoesNotContain("SubStage3_Locked", screen);
			Assert.DoesNotContain("SubStage4", screen);
		}
		finally
		{
			game.Dispose();
		}
	}

	[Fact]
	public void ATapDuringTheExpCountStillShowsTheLevelUp()
	{
		// Stage 2's 140 exp passes level 1's 155 only near the end of the count.
		using (GameRun game = EnterStage(2, d => { d.userInfo.level = 1; d.userInfo.exp = 20; UnityEngine.Random.seed = 10; }))
		{
			Win(game);
			WaitUntil(game, () => game.Screen().Contains("Text_GainCoins"), 5);
			game.Do("touch 400 240", "release");
			WaitUntil(game, () => game.Screen().Contains("Text_levelup"), 5);
			Assert.Contains("Text_levelup: LV.1 -> 2", game.Screen());
		}
	}

	[Fact]
	public void AFriendshipBoxAddsFriendPointsNotCoins()
	{
		using (GameRun game = EnterStage(2, d => UnityEngine.Random.seed = 10))
		{
			GameRunningData data = GameRunningData.m_pIns;
			// A zombie carrying a box of 430 friend points, as chapter 15's stages give.
			EnemyInfomation carrier = new EnemyInfomation(ENEMY_TYPE.ENEMY_ZOMBIE_01, WEAPON_COLOR.RED, 3, 0f);
			carrier.postionX = 200;
			carrier.hp = 10;
			carrier.isSummon = true;
			carrier.drop = 1;
			carrier.dropItemId = "3;430";
			EnemyManager.m_pInstance.CreateEnemy(carrier);
			game.Do("wait 0.1");
			int points = data.userInfo.friendPoint;
			Win(game);
			// Taps skip the counts up to the boxes, which open at once.
			for (int i = 0; i < 100 && data.userInfo.friendPoint == points; i++)
			{
				game.Do("touch 400 240", "release", "wait 0.1");
			}
			game.Do("wait 1.5");
			Assert.Equal(points + 430, data.userInfo.friendPoint);
			string screen = game.Screen();
			Assert.Contains("BoxFriendValue: 430", screen);
			Assert.DoesNotContain("BoxCoins: 430", screen);
		}
	}

	/// <summary>Clears each wave and calls the next until the stage is won.</summary>
	static void Win(GameRun game)
	{
		for (int i = 0; i < 90 && !GameRunningData.m_pIns.isGameOver; i++)
		{
			KillAll();
			game.Do("tap NextWave", "wait 1");
		}
	}

	#endregion
}
