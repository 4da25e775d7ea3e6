using UnityEngine;

/// <summary>
/// Only hides the banner when this object starts.
/// </summary>
public class AdManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		//隐藏广告
		AdMobAndroid.hideBanner (true);
	}
}
