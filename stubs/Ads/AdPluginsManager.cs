/*
 * Stand-in for the ad plug-in wrapper: ads are on unless turned off; a banner request is only
 * counted and logged, no ad is served.
 */
using UnityEngine;

public class AdPluginsManager
{
	public static readonly AdPluginsManager instance = new AdPluginsManager();

	public bool isOpenAds = true;
	public int bannerRequests;

	public void AdMobIOScreate()
	{
		bannerRequests++;
		Debug.Log("AdPluginsManager AdMobIOScreate: no ad served");
	}
}
