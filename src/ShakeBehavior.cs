/*
 * Shakes an object's local position: for a given time it jumps, every interval, to a random offset
 * inside the bounds (x: left/right, y: top/bottom of the Vector4), then returns. Offsets are
 * applied on top of wherever the object is, so a move made by others during the shake (a portrait
 * parked off screen by DialogViewController.Reset) is kept. Runs on real time, because dialogue
 * often plays with Time.timeScale at 0.
 */
using UnityEngine;

public class ShakeBehavior : EffectBehavior
{
	private float shakeTime;			// 抖动总时长（秒）
	private float shakeInterval;		// 换一次偏移的间隔（秒）
	private Vector4 shakeBounds;		// 偏移范围：x 左, y 右, z 上, w 下

	private float beginTime;
	private float nextShakeTime;
	private Vector3 curOffset = Vector3.zero;

	public ShakeBehavior(GameObject _target, float _time, float _interval, Vector4 _bounds) : base(_target)
	{
		shakeTime = _time;
		shakeInterval = _interval;
		shakeBounds = _bounds;
	}

	public override void TriggerBehavior(Vector3 _restPos)
	{
		if (target == null)
		{
			return;
		}
		// 重新触发：从静止位置重新开始
		curOffset = Vector3.zero;
		target.transform.localPosition = _restPos;
		isPlaying = true;
		beginTime = Time.realtimeSinceStartup;
		nextShakeTime = beginTime;
		BehaviorLogic();
	}

	public override void BehaviorLogic()
	{
		if (!isPlaying)
		{
			return;
		}
		if (target == null)
		{
			isPlaying = false;
			return;
		}

		float now = Time.realtimeSinceStartup;
		if (now - beginTime >= shakeTime)
		{
			StopBehavior();
			return;
		}
		if (now >= nextShakeTime)
		{
			Vector3 offset = new Vector3(Random.Range(shakeBounds.x, shakeBounds.y), Random.Range(shakeBounds.w, shakeBounds.z), 0);
			target.transform.localPosition = target.transform.localPosition - curOffset + offset;
			curOffset = offset;
			nextShakeTime += shakeInterval;
		}
	}

	public override void StopBehavior()
	{
		if (!isPlaying)
		{
			return;
		}
		isPlaying = false;
		if (target != null)
		{
			target.transform.localPosition = target.transform.localPosition - curOffset;
		}
		curOffset = Vector3.zero;
	}
}
