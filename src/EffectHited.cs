/*
 * Plays the hit animation named by the effect name plus "Start" and draws it at depth zero. It
 * does nothing on update, on end or on any animation event.
 */
using UnityEngine;

public class EffectHited : EffectBase 
{

	public EffectHited()
	{

	}

	public override void StartEffect()
	{
		spriteAnimation.StopAll();
		
		spriteAnimation.Play(m_EffectName + "Start");
		
		spriteRenderer.depth = 0;
	}
	
	public override void UpdateEffect()
	{
	}
	
	public override void EndEffect()
	{
	}
	
	public override void ProcessAnimEvent(EasyMotion2D.SpriteAnimationEvent evt)
	{
		if(evt.stringParameter == "Die")
		{
		}
	}
}
