/*
 * Helpers of the battle tests (BattleTests, BossResultTests): a stage entered as the stage menu
 * hands it on, enemies called up and cleared, waiting on a condition, a touch on a world point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class BattleField
{
	/// <summary>
	/// Logs in as the start button does (the saved player, or a new one), as a player past the
	/// tutorials; the caller marks which tutorials are over.
	/// </summary>
	public static GameRunningData LogIn()
	{
		ProfileManager.GetSingleton().GetUserData();
		GameRunningData.m_pIns.Init();
		GameRunningData data = GameRunningData.m_pIns;
		data.userInfo.tutorialProgress = -1;
		return data;
	}

	/// <summary>
	/// The stage as the stage menu hands it on (MenuStageManager.GoToBattle/GoToNextScene and
	/// StageEntryLogic: chapter, stage, the entry and mode the map gave it, no helper, no plot, from
	/// the menu), with the stage popup the menu showed: the battle's coin drops are scaled by its stage.
	/// </summary>
	public static void ChooseStage(GameRunningData data, int chapter, int stage, int entry, CLEAR_MODE mode)
	{
		data.currentStage = chapter;
		data.currentSubStage = stage;
		data.entryIndex = entry;
		data.GameMode = mode;
		data.isSurviveMode = false;
		data.selectFriend = null;
		data.curFriendWeaponIndex = string.Empty;
		data.isNeedStoryPlot = false;
		data.lastSceen = "Menu";
		new GameObject("StagePopupFram").AddComponent<StagePopupFram>().stage = stage;
	}

	/// <summary>Loads the battle as the loading scene does and runs it a moment.</summary>
	public static GameRun LoadBattle(GameRun game)
	{
		EngineLoop.LoadSceneNow("Battle");
		game.Do("wait 0.1");
		return game;
	}

	/// <summary>
	/// An enemy called up at a place (as a summon: outside the wave count), standing (speed 0),
	/// walking, or at its prefab's speed (-1).
	/// </summary>
	public static EnemyBase Spawn(ENEMY_TYPE type, int row, float x, int hp, float speed = 0f, bool elite = false)
	{
		EnemyInfomation info = new EnemyInfomation(type, WEAPON_COLOR.RED, row, 0f);
		info.postionX = x;
		info.hp = hp;
		info.speed = speed;
		info.isSummon = true;
		info.isElite = elite;
		EnemyManager.m_pInstance.CreateEnemy(info);
		EnemyBase enemy = EnemyManager.m_pInstance.aliveEnemyList.Last();
		// Its Start (the move state) runs on the next frame.
		EngineLoop.Frame();
		return enemy;
	}

	public static List<EnemyBase> Alive() { return EnemyManager.m_pInstance.aliveEnemyList.ToList(); }

	/// <summary>Kills every common enemy standing on the field at once (as the N-bomb's blast does); bosses stay.</summary>
	public static void KillAll()
	{
		MsgDamage blast = new MsgDamage();
		blast.m_DirectHarm = 100000;
		foreach (EnemyBase enemy in Alive())
		{
			enemy.gameObject.SendMessage("MSG_Game", blast);
		}
	}

	/// <summary>Runs the game until done, at most seconds; clearField kills the common enemies on the way.</summary>
	public static void WaitUntil(GameRun game, Func<bool> done, float seconds, bool clearField = false)
	{
		for (float t = 0; t < seconds && !done(); t += 0.1f)
		{
			if (clearField) KillAll();
			game.Do("wait 0.1");
		}
	}

	/// <summary>The console's touch at the screen point of a world point.</summary>
	public static string Touch(Vector3 world)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(world);
		return "touch " + (int)p.x + " " + (int)p.y;
	}
}
