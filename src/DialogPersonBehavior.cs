/*
 * Stores start and target positions, speed and timing values for a dialog character's shake, along
 * with an on/off flag. TriggerBehavior sets the flag, StopBehavior clears it through Reset, and
 * ShakeBehavior returns at once while the flag is off.
 */
using UnityEngine;

public class DialogPersonBehavior : MonoBehaviour {

	private bool isBeginningShaking = false;
	private Vector3 currentPos;
	private Vector3 targetPos;

	private float moveSpeed;
	private float intervalTime;
	private float behaviorTime;
	
	private float tempPosX;
	private float tempPosY;
	private float tempTime;

	public DialogPersonBehavior(GameObject _obj, Vector3 _cur, Vector3 _target, float _speed, float _interval, float _time) {
		this.currentPos = _cur;
		this.targetPos = _target;
		
		this.moveSpeed = _speed;
		this.intervalTime = _interval;
		this.behaviorTime = _time;
	}

	public void ShakeBehavior() {
		if (this.isBeginningShaking == false) {
			return;
		}
	}

	public void TriggerBehavior() {
		this.isBeginningShaking = true;
	}
	
	public void StopBehavior() {
		this.Reset();
	}

	private void Reset() {
		this.isBeginningShaking = false;
	}
}
