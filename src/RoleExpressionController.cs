/*
 * Sits on each speaker portrait of the plot dialogue (the expression objects DialogViewController
 * lists). ShakePic shakes the portrait briefly where it stands, for lines whose speaker state is
 * State_Shake; the shake stops when the portrait is hidden.
 */
using UnityEngine;

public class RoleExpressionController : MonoBehaviour
{
	public float shakeTime = 0.5f;										// 抖动时长
	public float shakeInterval = 0.05f;									// 抖动间隔
	public Vector4 shakeBounds = new Vector4(-8, 8, 8, -8);				// 抖动范围

	private EffectBehavior picEffectBehavior;

	void Awake()
	{
		picEffectBehavior = new ShakeBehavior(gameObject, shakeTime, shakeInterval, shakeBounds);
	}

	void Update()
	{
		picEffectBehavior.BehaviorLogic();
	}

	void OnDisable()
	{
		if (picEffectBehavior != null)
		{
			picEffectBehavior.StopBehavior();
		}
	}

	/// <summary>
	/// 人物图片抖动
	/// </summary>
	public void ShakePic()
	{
		// 刚被激活的人物可能还没走过 Awake
		if (picEffectBehavior == null)
		{
			Awake();
		}
		picEffectBehavior.TriggerBehavior(transform.localPosition);
	}
}
