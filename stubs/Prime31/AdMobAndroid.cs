/*
 * Stand-in for the Prime31 AdMob plug-in (Android): the banner keeps its shown/hidden state; no ad
 * is served.
 */
using UnityEngine;

public static class AdMobAndroid
{
	public static bool bannerHidden = true;

	public static void hideBanner(bool shouldHide)
	{
		bannerHidden = shouldHide;
		Debug.Log("AdMob banner " + (shouldHide ? "hidden" : "shown (no ad served)"));
	}
}
