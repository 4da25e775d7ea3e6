/*
 * The fire bomb's falling ball (EFFECT_TYPE.Effect_FireBall). WeaponSkillFactory.FireBomb sends it
 * SetDestination and then places it above and to the left of the target; the ball flies straight
 * to the target at flySpeed and, on arrival, hands the point to WeaponSkillFactory.BombFinish,
 * which plays the blast and hurts the enemies around it.
 */
using UnityEngine;
using EasyMotion2D;

public class EffectFireBall : EffectBase
{
	/// <summary>
	/// 飞行速度(每秒)
	/// </summary>
	public float flySpeed = 900f;

	private Vector3 destination;

	protected override bool EndsWithClip
	{
		get { return false; }
	}

	public void SetDestination(Vector3 _destination)
	{
		destination = new Vector3(_destination.x, _destination.y, 0);
	}

	public override void StartEffect()
	{
		spriteAnimation.StopAll();
		spriteAnimation.Play(m_EffectName + "Start");
		spriteRenderer.depth = 0;
	}

	public override void UpdateEffect()
	{
		Vector3 position = new Vector3(transform.position.x, transform.position.y, 0);
		float step = flySpeed * Time.deltaTime;
		if (Vector3.Distance(position, destination) <= step)
		{
			transform.position = destination;
			Remove();
			return;
		}
		transform.position = position + (destination - position).normalized * step;
	}

	public override void EndEffect()
	{
		WeaponSkillFactory.instance.BombFinish(destination);
	}

	public override void ProcessAnimEvent(SpriteAnimationEvent evt)
	{
	}
}
