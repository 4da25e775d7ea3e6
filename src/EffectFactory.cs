/*
 * Hands out the battle effects. It sits in the battle scene with one prefab per EFFECT_TYPE
 * (effects[(int)type]) and one for the broken shield. Each Create call takes a parked copy of
 * that prefab, or makes a new one, places it and starts it (EffectBase.Play); an effect parks
 * itself again when it has run, so the copies are reused. A prefab without an EffectBase is shown
 * for OneShotTime seconds and destroyed. DestoryAll stops every effect at the end of a battle;
 * DestoryAllEffect destroys every copy.
 */
using System.Collections.Generic;
using UnityEngine;

public class EffectFactory : MonoBehaviour
{
	public static EffectFactory m_pInstance;

	/// <summary>
	/// 特效预制件，下标为 EFFECT_TYPE
	/// </summary>
	public GameObject[] effects;
	/// <summary>
	/// 盾牌碎裂的预制件(EffectShieldDead)
	/// </summary>
	public GameObject pre_ShieldDead;

	/// <summary>
	/// 没有特效脚本的预制件显示的时间(秒)
	/// </summary>
	public const float OneShotTime = 1.0f;

	private Dictionary<EFFECT_TYPE, List<EffectBase>> effectPool;
	private List<EffectBase> shieldDeadPool;

	void Awake()
	{
		m_pInstance = this;
		effectPool = new Dictionary<EFFECT_TYPE, List<EffectBase>>();
		shieldDeadPool = new List<EffectBase>();
	}

	public GameObject CreateEffect(EFFECT_TYPE _type)
	{
		EffectBase effect;
		GameObject go = Take(_type, out effect);
		if (effect != null)
		{
			effect.Play();
		}
		return go;
	}

	public GameObject CreateEffect(EFFECT_TYPE _type, Vector3 _position, Vector3 _scale)
	{
		EffectBase effect;
		GameObject go = Take(_type, out effect);
		go.transform.position = _position;
		go.transform.localScale = _scale;
		if (effect != null)
		{
			effect.Play();
		}
		return go;
	}

	/// <summary>
	/// 带武器颜色的特效(散弹)
	/// </summary>
	public GameObject CreateEffect(EFFECT_TYPE _type, Vector3 _position, WEAPON_COLOR _color)
	{
		EffectBase effect;
		GameObject go = Take(_type, out effect);
		go.transform.position = _position;
		EffectShotgun shotgun = effect as EffectShotgun;
		if (shotgun != null)
		{
			shotgun.SetColor(_color);
		}
		if (effect != null)
		{
			effect.Play();
		}
		return go;
	}

	/// <summary>
	/// 在指定位置播放的特效；位置先于播放设置，深度随高度而定的特效才画得对
	/// </summary>
	public GameObject CreateBossEffect(EFFECT_TYPE _type, Vector3 _position)
	{
		EffectBase effect;
		GameObject go = Take(_type, out effect);
		go.transform.position = _position;
		if (effect != null)
		{
			effect.Play();
		}
		return go;
	}

	/// <summary>
	/// 盾牌碎裂：_color 选碎片的样子(1-3 颜色, 4 铁盾)，_depth 为绘制深度
	/// </summary>
	public void PlayShieldDead(Vector3 _position, Vector3 _scale, int _color, int _depth)
	{
		EffectBase effect = TakeFrom(shieldDeadPool, pre_ShieldDead, EFFECT_TYPE.Effect_Base);
		if (effect == null)
		{
			return;
		}
		effect.transform.position = _position;
		effect.transform.localScale = _scale;
		EffectShieldDead shieldDead = effect as EffectShieldDead;
		if (shieldDead != null)
		{
			shieldDead.SetShield(_color, _depth);
		}
		effect.Play();
	}

	/// <summary>
	/// 战斗结束：停掉所有正在显示的特效
	/// </summary>
	public void DestoryAll()
	{
		foreach (KeyValuePair<EFFECT_TYPE, List<EffectBase>> pair in effectPool)
		{
			ParkAll(pair.Value);
		}
		ParkAll(shieldDeadPool);
	}

	/// <summary>
	/// 销毁所有特效对象
	/// </summary>
	public void DestoryAllEffect()
	{
		foreach (KeyValuePair<EFFECT_TYPE, List<EffectBase>> pair in effectPool)
		{
			DestroyAll(pair.Value);
		}
		DestroyAll(shieldDeadPool);
	}

	private GameObject Take(EFFECT_TYPE _type, out EffectBase _effect)
	{
		GameObject prefab = null;
		if (effects != null && (int)_type < effects.Length)
		{
			prefab = effects[(int)_type];
		}
		if (prefab == null)
		{
			Debug.LogError("EffectFactory: no prefab for " + _type);
			_effect = null;
			GameObject empty = new GameObject(_type.ToString());
			Destroy(empty, OneShotTime);
			return empty;
		}
		if (prefab.GetComponent<EffectBase>() == null)
		{
			_effect = null;
			GameObject oneShot = (GameObject)Instantiate(prefab);
			Destroy(oneShot, OneShotTime);
			return oneShot;
		}

		List<EffectBase> pool;
		if (!effectPool.TryGetValue(_type, out pool))
		{
			pool = new List<EffectBase>();
			effectPool.Add(_type, pool);
		}
		_effect = TakeFrom(pool, prefab, _type);
		return _effect.gameObject;
	}

	/// <summary>
	/// A parked copy from the pool, or a new one; it is active and not yet started.
	/// </summary>
	private EffectBase TakeFrom(List<EffectBase> _pool, GameObject _prefab, EFFECT_TYPE _type)
	{
		_pool.RemoveAll(delegate(EffectBase e) { return e == null; });
		foreach (EffectBase e in _pool)
		{
			if (!e.IsShowing && !e.gameObject.activeSelf)
			{
				e.gameObject.SetActive(true);
				e.m_EffectType = _type;
				return e;
			}
		}
		if (_prefab == null)
		{
			Debug.LogError("EffectFactory: no prefab for the broken shield");
			return null;
		}
		GameObject go = (GameObject)Instantiate(_prefab);
		go.SetActive(true);
		EffectBase effect = go.GetComponent<EffectBase>();
		if (effect == null)
		{
			Destroy(go);
			return null;
		}
		effect.m_EffectType = _type;
		_pool.Add(effect);
		return effect;
	}

	private void ParkAll(List<EffectBase> _pool)
	{
		foreach (EffectBase e in _pool)
		{
			if (e != null && e.gameObject.activeSelf)
			{
				e.Park();
			}
		}
	}

	private void DestroyAll(List<EffectBase> _pool)
	{
		foreach (EffectBase e in _pool)
		{
			if (e != null)
			{
				Destroy(e.gameObject);
			}
		}
		_pool.Clear();
	}
}
