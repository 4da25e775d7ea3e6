/*
 * Scripted steps that a boss runs from a queue. EndAction dequeues the current step through the
 * boss. Move and wait put the boss in the ACTION state when built and in MOVE when they start or
 * finish. Skill and callback actions act and end in a single BeginAction call.
 */
using UnityEngine;

public class BossAction  
{
	public BossBase boss;

	public virtual void BeginAction()
	{

	}

	public virtual void ProcessLogic()
	{

	}

	public virtual void EndAction()
	{
		boss.ActionsDequeue();
	}
}

public class BossActionMoveTo : BossAction
{
	#region 为了测试

	public static Vector2 ScreenCenter = new Vector2(100, 0);

	#endregion

	Vector2 destination;
	Vector2 direction;

	/// <summary>
	/// This is a multiplier on the boss's currentSpeed, not a speed of its own.
	/// </summary>
	int speed;

	public BossActionMoveTo(BossBase _boss)
	{
		boss = _boss;
		// The state changes at construction, before the action is queued or begun.
		_boss.ChangeState(BOSS_STATE.ACTION);
	}

	/// <summary>
	/// Call this before BeginAction, which reads the destination once to fix the direction.
	/// </summary>
	public void SetDestination(Vector2 _des,int _speed)
	{
		destination = _des;
		speed = _speed;
	}
	
	public override void BeginAction()
	{
		direction = (destination - (Vector2)boss.transform.position).normalized;
		// Only a rightward move mirrors the body and health bar. Using -Abs keeps them mirrored if
		// they already were.
		if (direction.x > 0) {
			boss.transform.localScale = new Vector3(-Mathf.Abs(boss.transform.localScale.x), boss.transform.localScale.y, boss.transform.localScale.z);
			boss.HpBar.gameObject.transform.localScale = new Vector3(-Mathf.Abs(boss.HpBar.gameObject.transform.localScale.x), boss.HpBar.gameObject.transform.localScale.y, boss.HpBar.gameObject.transform.localScale.z);
		}
	}
	
	public override void ProcessLogic()
	{
		// 接近目标之后直接停止移动
		if ((destination - (Vector2)boss.transform.position).magnitude <= 2*boss.currentSpeed* speed * Time.deltaTime)
		{
			boss.transform.localScale = new Vector3(Mathf.Abs(boss.transform.localScale.x), boss.transform.localScale.y, boss.transform.localScale.z);
			boss.HpBar.gameObject.transform.localScale = new Vector3(Mathf.Abs(boss.HpBar.gameObject.transform.localScale.x), boss.HpBar.gameObject.transform.localScale.y, boss.HpBar.gameObject.transform.localScale.z);
			boss.ChangeState(BOSS_STATE.MOVE);
			// Dequeuing comes last, after the scale and state are restored.
			EndAction();
		}
		else
		{
			boss.transform.Translate(direction * speed*boss.currentSpeed* Time.deltaTime);
            boss.RefreshDepth();
		}
	}
}

public class BossActionSkill : BossAction
{
	BossSkillBase skill;
	
	public BossActionSkill(BossBase _boss)
	{
		boss = _boss;
	}
	
	public void SetSkill(BossSkillBase _skill)
	{
		skill = _skill;
	}
	
	public override void BeginAction()
	{
		// The action hands the stored skill to the boss and dequeues at once, without waiting for
		// the skill to end.
		boss.SetSkill(skill);
		EndAction();
	}
}

public class BossActionWait : BossAction
{
	float waitTime;
	
	public BossActionWait(BossBase _boss)
	{
		boss = _boss;
		_boss.ChangeState(BOSS_STATE.ACTION);
	}
	
	public void SetWaitTime(float _time)
	{
		waitTime = _time;
	}
	
	public override void BeginAction()
	{
		boss.ChangeState(BOSS_STATE.MOVE);
		// The wait ends through the boss's own Invoke of ActionsDequeue, not through EndAction.
		// The boss stays in MOVE meanwhile.
		boss.Invoke("ActionsDequeue", waitTime);
	}
}

public class BossCallbackAction : BossAction
{
	EventCallBack callback;
	
	public BossCallbackAction(BossBase _boss,EventCallBack _callback)
	{
		boss = _boss;
		callback = _callback;
	}
	
	public override void BeginAction()
	{
		// The callback runs before the action is dequeued.
		callback.Invoke();
		EndAction();
	}
}
