/*
 * Boss scripted-action state. BossActionMoveTo and BossActionWait put the boss here when they are
 * built; while the action queue is not empty BossBase runs the head action instead of the state,
 * so the state itself only shows the walk and keeps the boss from thinking (think rolls only in
 * MOVE).
 */
using UnityEngine;

public class BossStateAction : BossStateBase
{
	public BossStateAction(BossBase _boss)
	{
		boss = _boss;
		state = BOSS_STATE.ACTION;
	}

	public override void BeginState()
	{
		boss.AnimationPlay("Walk");
		boss.RefreshDepth();
	}
}
