/*
 * Animation event callbacks that clear the shared menu animation and first-button scaling flags.
 */
using UnityEngine;

public class StageAnimEvent : MonoBehaviour {
	
	public void ChangeNormalAndActivityAnim()
	{
		GameRunningData.m_pIns.isAnimMoving = false;
	}
	
	public void OverFirstBtnAnim()
	{
		GameRunningData.m_pIns.isFirstBtnScaling = false;
	}
}
