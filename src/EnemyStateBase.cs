/*
 * Base for enemy states, whose hooks do nothing by default; m_Enemy is set only in subclass
 * BeginState, so that must run before ProcessMessage forwards messages.
 */
using UnityEngine;
using EasyMotion2D;

public class EnemyStateBase {
	protected EnemyBase m_Enemy;
	protected ENEMY_STATE m_EnemyState;
	
	public EnemyStateBase() { }
	public virtual void ProcessLogic () {}
	public virtual void ProcessCollision (Collider other){}
	public virtual void BeginState (EnemyBase InEnemy){}
	public virtual void EndState (){}
	public virtual void ProcessMessage(MessageBase msg) 
	{
		m_Enemy.ProcessMessage(msg);
	}
	public virtual void ProcessAnimEvent(SpriteAnimationEvent evt){}
}
