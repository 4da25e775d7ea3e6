/*
 * Runs the enemy's attack loop: on entry and then every m_AttackRate seconds, unless stunned or
 * resting, it replays the attack clip and freezes it once the clip ends; clip events Begin, Attack
 * and End call the enemy's matching hooks.
 */
using UnityEngine;
using EasyMotion2D;

public class EnemyStateAttack:EnemyStateBase {	
	
	private float AttackConter;//攻击间隔计数器
	private bool bStop;
	
	//播放动作时间
	private float playTime;
	
	public EnemyStateAttack() {}
	
	public override void BeginState(EnemyBase InEnemy)
	{
		m_Enemy = InEnemy;
		m_EnemyState = ENEMY_STATE.ENEMY_ATTACK;	
		
		//如果进入攻击中状态 则马上发起一次攻击
		
		//允许设计检测
		m_Enemy.PrepareAttack();
		m_Enemy.spriteAnimation.StopAll();
		m_Enemy.spriteAnimation.Play(m_Enemy.EnemyName+"Attack");
		AttackConter = Time.time;
		bStop=false;
		
		// Clip length, counted from AttackConter, sets when ProcessLogic pauses the clip; e.g.
		// started at t=10 with endTime 0.8, it pauses after t=10.8.
		playTime =  m_Enemy.spriteAnimation.animationStates[m_Enemy.EnemyName+"Attack"].endTime;
	}
	
	public  override void ProcessLogic()
	{
		// bStop makes the pause happen once per swing, not every frame.
		if(!bStop&&Time.time > AttackConter + playTime)
		{
			m_Enemy.spriteAnimation.Pause(m_Enemy.EnemyName+"Attack");
			bStop=true;
		}
		// 如果敌人攻击状态并且没有被晕眩 计时大于Rate则发起一次攻击	
		if(!m_Enemy.bStun && Time.time > AttackConter + m_Enemy.m_AttackRate)
		{
			if(!m_Enemy.isRest)
			{
			//允许设计检测
			m_Enemy.PrepareAttack();
			// The clip is still paused from the last swing, so it is resumed before replaying.
			m_Enemy.spriteAnimation.Resume(m_Enemy.EnemyName+"Attack");
			m_Enemy.spriteAnimation.Play(m_Enemy.EnemyName+"Attack");
			AttackConter = Time.time;
			bStop=false;
			}
		}
	}
	
	public override void ProcessAnimEvent (SpriteAnimationEvent evt)
	{
		if(GameRunningData.m_pIns.isGameOver)
			return;
		
		if(evt.stringParameter == "Begin")
		{
			m_Enemy.AttackBegin();
		}
		else if(evt.stringParameter == "Attack")
		{
			m_Enemy.Attack();
		}
		else if(evt.stringParameter == "End")
		{
			m_Enemy.AttackEnd();
		}
		
	}

	
}
