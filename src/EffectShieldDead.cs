/*
 * The pieces of a broken zombie shield (EffectFactory.PlayShieldDead). Its clip holds the pieces of
 * every shield look, one sub-component index per look, like the shield's own clips
 * (ZombieShield.ChangeShieldState); only the look of the broken shield is shown: its colour 1-3, or
 * 4 for the iron shields of the ENEMY_ZOMBIE_07 and ENEMY_ZOMBIE_11 kinds.
 */
using UnityEngine;
using EasyMotion2D;

public class EffectShieldDead : EffectBase
{
	private int state;
	private int depth;

	public void SetShield(int _state, int _depth)
	{
		state = _state;
		depth = _depth;
	}

	public override void StartEffect()
	{
		spriteAnimation.StopAll();
		for (int i = 0, n = spriteAnimation.animations.Length; i < n; ++i)
		{
			SpriteAnimationClip clip = SpriteAnimationClip.Duplicate(spriteAnimation.animations[i], true);
			foreach (SpriteAnimationComponent item in clip.subComponents)
			{
				if (item != null)
				{
					item.visible = item.index == state;
				}
			}
			clip.Init(true);
			spriteAnimation.animations[i] = clip;
		}
		spriteAnimation.resetClip();
		spriteAnimation.Play(m_EffectName + "Start");
		spriteRenderer.depth = depth;
	}

	public override void UpdateEffect()
	{
	}

	public override void EndEffect()
	{
	}

	public override void ProcessAnimEvent(SpriteAnimationEvent evt)
	{
	}
}
