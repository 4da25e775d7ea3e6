/*
 * Fades the renderer's material alpha down to zero and back up to one over and over, so the object
 * blinks.
 */
using UnityEngine;

public class TouchScreen : MonoBehaviour 
{
	
	/// <summary>
	/// Alpha change per second; at 1.2, a full fade from 1 to 0 takes about 0.83 seconds.
	/// </summary>
	public float Rate = 1.2f;
	private bool TurnDown;
		
	void Start () 
	{
		TurnDown = true;
	}
			

	void Update () 
	{
		if(TurnDown)
		{
			renderer.material.color = new Color(renderer.material.color.r,
			                                    renderer.material.color.g,
			                                    renderer.material.color.b,
			                                    renderer.material.color.a-Time.deltaTime*Rate);
			// The direction flips on the first frame that alpha reaches the bound, so the next
			// frame starts moving back.
			if(renderer.material.color.a <= 0)
			{
				TurnDown = false;
			}
		}	
		else
		{
			renderer.material.color = new Color(renderer.material.color.r,
			                                    renderer.material.color.g,
			                                    renderer.material.color.b,
			                                    renderer.material.color.a+Time.deltaTime*Rate);
			if(renderer.material.color.a >= 1)
			{
				TurnDown = true;
			}
		}
	}
}
