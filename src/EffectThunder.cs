/*
 * Plays the thunder bomb animation and removes itself when the clip raises its Die event. When it
 * ends, it tells the object tagged SkillUIController that the skill is finished.
 */
using UnityEngine;

public class EffectThunder : EffectBase 
{

	public EffectThunder()
	{

	}

	public override void StartEffect()
	{
		// Type and name are overwritten here, so the clip is always EffectThunderStart, whatever
		// was set before.
		m_EffectType = EFFECT_TYPE.Effect_Bomb;
		m_EffectName = "EffectThunder";
		spriteAnimation.StopAll();
		
		spriteAnimation.Play(m_EffectName + "Start");
		
		FreshDepth();
	}
	
	public override void UpdateEffect()
	{
	}
	
	public override void EndEffect()
	{
		GameObject gameObject_ = GameObject.FindWithTag("SkillUIController");
		gameObject_.SendMessage("SkillFinish");
	}
	
	public override void ProcessAnimEvent(EasyMotion2D.SpriteAnimationEvent evt)
	{
		if(evt.stringParameter == "Die")
		{
			Remove();
		}
	}
	
	public void FreshDepth()
	{
		if(null != spriteRenderer)
		{
			// Depth rises with height. At y of 200 it is 200/10 + 90 = 110. The cast truncates
			// toward zero, so y of -15 gives -1 + 90 = 89.
			spriteRenderer.depth = (int)(transform.position.y/10 ) + 90;	
		}
	}
}
