/*
 * Holds per-battle counters and flags on a MonoBehaviour reached through the static instance set
 * in Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleRunningData : MonoBehaviour {
	public static BattleRunningData instance;
	[HideInInspector]
	public List<GameObject> birdHurricanes;
	public int EnemyKilled;
	public int DefenceTime;
	public int DefenceRow;
	public bool IsChronoSphere;
	public bool HeadKillEnable;
	public float characterAttackUp;
	void Awake(){
		instance = this;
	}

	void Start () {
		// The list stays null until Start, so code reading it from another Awake sees null.
		birdHurricanes = new List<GameObject>();
	}
}
