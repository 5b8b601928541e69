// Stand-in for the Amazon Mobile Ads plug-in (AmazonAds, AmazonAdListener): banners never load.
using System;
using UnityEngine;

public static class AmazonAds {

	public enum ADSIZE { Advertisement_300x250 }

	public enum SCREENPOS { BOTTOM_CENTER }

	public static void init(string appKey, bool enableTesting, bool enableLogging, bool enableGeoLocation) {
		Debug.Log("AmazonAds.init() - " + appKey);
	}

	public static void showBannerAd(ADSIZE size, SCREENPOS position, int timeout) {
		Debug.Log("AmazonAds.showBannerAd() - " + size + " at " + position + ": no ad to show");
		// Every banner request fails at once here, so BannerAdLoaded is never raised; the Amazon
		// plug-in fetches a banner and reports later.
		AmazonAdListener.RaiseBannerFailedToLoadAd("No ad available");
	}

	public static void removeAds() {
		Debug.Log("AmazonAds.removeAds()");
	}
}

#pragma warning disable 0414 // only the failure is ever raised
public class AmazonAdListener : MonoBehaviour {

	public static event Action<string> BannerAdLoaded;
	public static event Action<string> BannerFailedToLoadAd;
	public static event Action<string> BannerAdExpanded;
	public static event Action<string> BannerAdCollapsed;
	public static event Action<string> BannerAdResized;

	static AmazonAdListener() {
		Host.Resetting += () => {
			BannerAdLoaded = null;
			BannerFailedToLoadAd = null;
			BannerAdExpanded = null;
			BannerAdCollapsed = null;
			BannerAdResized = null;
		};
	}

	internal static void RaiseBannerFailedToLoadAd(string message) {
		BannerFailedToLoadAd?.Invoke(message);
	}
}
