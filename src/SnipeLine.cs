/*
 * Draws a red trail from a start point to the bullet's latest position. It then fades out over
 * about a quarter second and deactivates itself for the pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SnipeLine : MonoBehaviour 
{
	public LineRenderer		line = new LineRenderer();
	private bool			isFadeOut = false;
	private Color			startColor;
	
	public void SetPosition(Vector3 _position, WEAPON_COLOR _color)
	{
		line.SetPosition(0,_position);
		line.SetPosition(1,_position);
		
		startColor = new Color(1,0,0,1);
		line.SetColors(startColor,startColor);
	}
	
	public void DrawLine(Vector3 _position)
	{
		// The check uses the line object's own x position, not the bullet's. Once it is 450 or
		// more, or a fade is running, the end point stops following the bullet.
		if (isFadeOut || transform.position.x >= 450) { return; } // 處理瞬間射入浪費掉的線段렌더
		
		line.SetPosition(1,_position);
	}
	
	public void FadeLine()
	{
		if (isFadeOut) { return; }
		
		StartCoroutine(LineFadeOut());
	}
	
	private IEnumerator LineFadeOut()
	{
		isFadeOut = true;
		startColor.a = 1f;
		
		// With a 0.02 s step, this runs 12 steps (0.25/0.02 truncated), lowering alpha by 0.08
		// each to 0.04 before the line is hidden.
		for (int i = 0, iMax = (int)(0.25 / Time.fixedDeltaTime); i < iMax; ++i)
		{
			startColor.a -= 4 *  Time.fixedDeltaTime;
			line.SetColors(startColor,startColor);
			
			yield return new WaitForFixedUpdate();
		}
		
		line.gameObject.transform.position = new Vector3(-1000, -1000, 0);
		line.gameObject.SetActive(false);
		
		// Cleared only after deactivation, so a FadeLine call during the fade does nothing.
		isFadeOut = false;
	}
}
