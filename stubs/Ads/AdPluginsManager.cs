/*
 * Stand-in for the ad plug-in wrapper: ads are on unless turned off; a banner request is only
 * logged, no ad is served.
 */
using UnityEngine;

public class AdPluginsManager
{
	public static readonly AdPluginsManager instance = new AdPluginsManager();

	public bool isOpenAds = true;

	public void AdMobIOScreate()
	{
		Debug.Log("AdPluginsManager AdMobIOScreate: no ad served");
	}
}
