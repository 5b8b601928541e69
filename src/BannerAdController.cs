/*
 * Drives a single banner from the ad library. Start initialises the library, StartBannerAd shows
 * the banner half a second later unless remove-ads has been purchased, and HideAd removes ads.
 * Listener events are hooked in OnEnable and unhooked in OnDisable, and most handlers record an
 * analytics event.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BannerAdController : MonoBehaviour {

	//holds the in game banner we control
	public AmazonAdListener AmazonAdListener;
	
	AnalyticsManager AnalyticsManager {
		get {
			return SharedAppData.Instance.AnalyticsManager;
		}
	}
	
	SettingsManager Settings {
		get {
			return SharedAppData.Instance.SettingsManager;
		}
	}
	
	ILicensingModel LicensingManager {
		get {
			return SharedAppData.Instance.LicensingManager;
		}
	}
	
	void Update() {
	}
	
	/// <summary>
	/// With remove-ads purchased, nothing is shown or tracked; otherwise the request goes through
	/// the delayed coroutine.
	/// </summary>
	public void StartBannerAd() {
		if(LicensingManager.HasPurchasedRemoveAds) {
			Debug.Log("BannerAdController.StartBannerAd() - ignored, user has purchased remove all ads");
			return;
		}
		
		//delay showing the banner, the api doesn't like to start up in the same
		//frame as calling to show a banner
		StartCoroutine(StartBannerAdAfterDelay());
	}
	
	// Use this for initialization
	void Start() {
		
		//init amazon ads
		AmazonAds.init("YOUR_AMAZON_APP_KEY", false, false, true);

	}
	
	IEnumerator StartBannerAdAfterDelay() {
		//init the banner
		
		yield return new WaitForSeconds(0.5f);
		
		AnalyticsManager.TrackEvent("Ads", "Ads.Banner.AdMob.AdRequested", 1);
		
		// Requests a 300x250 ad anchored at the bottom centre of the screen.
		AmazonAds.showBannerAd(AmazonAds.ADSIZE.Advertisement_300x250, AmazonAds.SCREENPOS.BOTTOM_CENTER, 10000);
	}
	
	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable keeps the handlers attached only while this
	/// component is enabled, so a disabled controller receives no listener events.
	/// </summary>
	void OnEnable() {
		AmazonAdListener.BannerAdLoaded += BannerAdLoaded;
        AmazonAdListener.BannerFailedToLoadAd += BannerFailedToLoadAd;
        AmazonAdListener.BannerAdExpanded += BannerAdExpanded;
        AmazonAdListener.BannerAdCollapsed += BannerAdCollapsed;
        AmazonAdListener.BannerAdResized += BannerAdResized;
	}
	
	void OnDisable() {
		AmazonAdListener.BannerAdLoaded -= BannerAdLoaded;
        AmazonAdListener.BannerFailedToLoadAd -= BannerFailedToLoadAd;
        AmazonAdListener.BannerAdExpanded -= BannerAdExpanded;
        AmazonAdListener.BannerAdCollapsed -= BannerAdCollapsed;
        AmazonAdListener.BannerAdResized -= BannerAdResized;
	}
	
	public void HideAd() {
		Debug.Log("BannerAdController.HideAd() called");
		AmazonAds.removeAds();
	}
	
	public void BannerAdLoaded(string message) {
		AnalyticsManager.TrackEvent("Ads", "Ads.Banner.AdMob.ReceivedAd", 1);
	}
	
	public void BannerFailedToLoadAd(string message) {
		AnalyticsManager.TrackEvent("Ads", "Ads.Banner.AdMob.FailedToReceiveAd", 1);
	}
	
	/// <summary>
	/// Expanding and collapsing both stamp the shared LastFullScreenAdShownTime with the current
	/// local time, so an opened banner is recorded the same way as a full-screen ad being shown.
	/// </summary>
	public void BannerAdExpanded(string message) {
		AnalyticsManager.TrackEvent("Ads", "Ads.Banner.AdMob.OnBannerAdOpened", 1);
		SharedAppData.Instance.LastFullScreenAdShownTime = System.DateTime.Now;
	}
	
	public void BannerAdCollapsed(string message) {
		SharedAppData.Instance.LastFullScreenAdShownTime = System.DateTime.Now;
	}
	
	public void BannerAdResized(string message) {
	}
	
}
