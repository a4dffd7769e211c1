// Stand-in for the AdMob plug-in for Android: an ad service, not rebuilt. It shows no ad; it prints the banner that
// it would show.
using UnityEngine;

public enum AdMobAndroidAd { Banner }

public static class AdMobAndroid {
	public static void init(string publisherId) {
		Debug.Log("AdMob: init for " + publisherId);
	}// end init

	public static void createBanner(AdMobAndroidAd ad, float x, float y) {
		Debug.Log("AdMob: " + ad + " at " + x + ", " + y);
	}// end createBanner
}
