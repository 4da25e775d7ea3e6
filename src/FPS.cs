/*
 * Counts frames over each one-second interval and, when the interval runs out, shows that count on
 * the text sprite and resets both counters.
 */
using UnityEngine;

public class FPS : MonoBehaviour {
	public SpriteText text;
	private int frames = 0; // frames since last update
 	private float timeleft; // Left time for current interval
 	private float updateInterval = 1.0f;
	
	void Start()
 	{
     	timeleft = updateInterval;  
	}
	
	void Update()
 	{
     	timeleft -= Time.deltaTime;
     	frames++;
		
     	if( timeleft <= 0.0 )
     	{          
			text.Text = frames.ToString();
			
        	timeleft = updateInterval;
        	frames = 0;
     	}
	}						
}
