/*
 * Enters death: stops every clip, hides the HP bar, plays the enemy's Dead_1 clip and a solo
 * HeadShot sound.
 */
using UnityEngine;
using EasyMotion2D;

public class EnemyStateDie:EnemyStateBase {
	
	public EnemyStateDie() { }
		
	public override void BeginState(EnemyBase InEnemy)
	{
		m_Enemy = InEnemy;
		m_EnemyState = ENEMY_STATE.ENEMY_DIE;
		
		m_Enemy.spriteAnimation.StopAll();
		
		m_Enemy.HiddenHPbar();
		m_Enemy.spriteAnimation.Play(m_Enemy.EnemyName+"Dead_1");
		
		SoundController.m_pIns.PlaySoundByNameSolo("HeadShot");
	}

}
