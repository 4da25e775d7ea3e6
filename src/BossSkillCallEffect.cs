/*
 * Base of an effect a skill calls up on a body (EnemyDizziness, the stun stars). StartEffect plays
 * the clip named effectName and schedules End; End stops the clip and removes the effect object.
 * FreshDepth draws the effect just above what stands at its height.
 */
using UnityEngine;
using EasyMotion2D;

public class BossSkillCallEffect : MonoBehaviour
{
	public SpriteAnimation spriteAnimation;
	public string effectName;

	void Awake()
	{
		if (spriteAnimation == null)
		{
			spriteAnimation = gameObject.GetComponent<SpriteAnimation>();
		}
	}

	public virtual void StartEffect()
	{
		spriteAnimation.StopAll();
		spriteAnimation.Play(effectName);
		FreshDepth();
	}

	public void FreshDepth()
	{
		EasyMotion2D.SpriteRenderer spriteRenderer = gameObject.GetComponent<EasyMotion2D.SpriteRenderer>();
		if (null != spriteRenderer)
		{
			// Same rule as the other effects: y 200 gives 200/10 + 90 = 110.
			spriteRenderer.depth = (int)(transform.position.y / 10) + 90;
		}
	}

	public void End()
	{
		spriteAnimation.StopAll();
		Destroy(gameObject);
	}
}
