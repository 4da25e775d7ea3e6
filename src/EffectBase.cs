/*
 * Base of the battle effects that EffectFactory hands out (EffectHited, EffectShotgun,
 * EffectThunder, ...). The factory sets the type, then Play starts the effect: StartEffect picks
 * and plays the clip, UpdateEffect runs every frame while it shows, and the clip's events reach
 * ProcessAnimEvent through the sprite animation's OnAnimEventTrigger message. An effect whose
 * clip has run out is removed; Remove parks the object inactive, so the factory can hand it out
 * again, and calls EndEffect.
 */
using UnityEngine;
using EasyMotion2D;

public abstract class EffectBase : MonoBehaviour
{
	public SpriteAnimation spriteAnimation;
	public EasyMotion2D.SpriteRenderer spriteRenderer;

	/// <summary>
	/// 特效名，动画名的前缀(如 m_EffectName + "Start")；为空时取预制件的名字
	/// </summary>
	public string m_EffectName;
	public EFFECT_TYPE m_EffectType;

	/// <summary>
	/// 正在播放(Play 之后, Remove 之前)
	/// </summary>
	private bool isShowing;

	protected virtual void Awake()
	{
		if (spriteAnimation == null)
		{
			spriteAnimation = GetComponent<SpriteAnimation>();
			if (spriteAnimation == null)
			{
				spriteAnimation = gameObject.AddComponent<SpriteAnimation>();
			}
		}
		if (spriteRenderer == null)
		{
			spriteRenderer = GetComponent<EasyMotion2D.SpriteRenderer>();
			if (spriteRenderer == null)
			{
				spriteRenderer = gameObject.AddComponent<EasyMotion2D.SpriteRenderer>();
			}
		}
		if (string.IsNullOrEmpty(m_EffectName))
		{
			m_EffectName = name.Replace("(Clone)", string.Empty);
		}
	}

	public bool IsShowing
	{
		get { return isShowing; }
	}

	/// <summary>
	/// Effects that end on their own (a flight, an event) keep showing after their clip stops.
	/// </summary>
	protected virtual bool EndsWithClip
	{
		get { return true; }
	}

	public void Play()
	{
		isShowing = true;
		StartEffect();
	}

	void Update()
	{
		if (!isShowing)
		{
			return;
		}
		UpdateEffect();
		if (isShowing && EndsWithClip && !spriteAnimation.isPlaying)
		{
			Remove();
		}
	}

	//动画事件
	public void OnAnimEventTrigger(SpriteAnimationEvent evt)
	{
		if (isShowing)
		{
			ProcessAnimEvent(evt);
		}
	}

	/// <summary>
	/// Ends the effect once: the object is parked for reuse, then EndEffect runs.
	/// </summary>
	public void Remove()
	{
		if (!isShowing)
		{
			return;
		}
		Park();
		EndEffect();
	}

	/// <summary>
	/// Stops showing at once, without EndEffect (the battle is over).
	/// </summary>
	public void Park()
	{
		isShowing = false;
		spriteAnimation.StopAll();
		gameObject.SetActive(false);
	}

	public abstract void StartEffect();

	public abstract void UpdateEffect();

	public abstract void EndEffect();

	public abstract void ProcessAnimEvent(SpriteAnimationEvent evt);
}
