/*
 * Plays the stun clip, sets the depth, then calls End after the thunder stun time scaled by the
 * stun ratio.
 */
using UnityEngine;

public class EnemyDizziness : BossSkillCallEffect
{


	public EnemyDizziness()
	{

	}

	public override void StartEffect()
	{
		spriteAnimation.StopAll();
		
		spriteAnimation.Play(effectName);
		
		FreshDepth();
		
		Invoke("End",EnemyData.ThunderShunTime * GameRunningData.m_pIns.ThunderBombStunRatio);
	}
	
}
