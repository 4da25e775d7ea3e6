/*
 * Base of the small effects the plot dialogue drives on an object it does not own (the camera's
 * shake, a portrait's shake): TriggerBehavior starts the effect from a rest position,
 * BehaviorLogic advances it once a frame from its owner's Update, StopBehavior ends it and puts
 * the object back. DialogViewController holds one as EffectBehavior and builds a ShakeBehavior.
 */
using UnityEngine;

public abstract class EffectBehavior
{
	/// <summary>
	/// 效果作用的物体
	/// </summary>
	protected GameObject target;

	/// <summary>
	/// 效果是否正在进行
	/// </summary>
	protected bool isPlaying = false;

	protected EffectBehavior(GameObject _target)
	{
		target = _target;
	}

	/// <summary>
	/// 每帧推进效果（由持有者的 Update 调用）
	/// </summary>
	public abstract void BehaviorLogic();

	/// <summary>
	/// 从 _restPos 开始效果
	/// </summary>
	public abstract void TriggerBehavior(Vector3 _restPos);

	/// <summary>
	/// 停止效果，物体回到原处
	/// </summary>
	public abstract void StopBehavior();
}
