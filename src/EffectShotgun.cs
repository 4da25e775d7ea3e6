/*
 * Plays a shotgun effect whose clip suffix follows the weapon color: Blue, Red, and Green for any
 * other color. It is drawn at depth zero.
 */
using UnityEngine;

public class EffectShotgun : EffectBase 
{

	private WEAPON_COLOR color;
	
	public EffectShotgun()
	{

	}

	public override void StartEffect()
	{
		spriteAnimation.StopAll();
		
		// SetColor must be called before StartEffect. If it is not, the color from an earlier call
		// or the field's default picks the clip.
		if(color == WEAPON_COLOR.BLUE)
		{
			spriteAnimation.Play(m_EffectName + "Blue");
		}
		else if(color == WEAPON_COLOR.RED)
		{
			spriteAnimation.Play(m_EffectName + "Red");
		}
		else
		{
			spriteAnimation.Play(m_EffectName + "Green");	
		}
		
		spriteRenderer.depth = 0;
	}
	
	public void SetColor(WEAPON_COLOR _color)
	{
		color = _color;	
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
