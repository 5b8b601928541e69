/*
 * Shows full-screen interstitial ads between games through the Chartboost SDK and hands control
 * back to the caller through one stored completion action. Startup must run first: it subscribes
 * the four SDK event handlers and asks for the first ad to be cached. A caller can check
 * ShouldBeThrottled and IsInterstitialReady before calling ShowInterstitial, which stores the
 * action and records the show time in SharedAppData. The close and load-failure events both run
 * that action through RunCompletedAction, and a close also asks for the next ad.
 */
using UnityEngine;
using System;
using ChartboostSDK;

/// <summary>
/// Chartboost interstitials between games. The completed action runs once, when the ad closes or
/// fails to show; a closed ad caches the next one.
/// </summary>
public class InterstitialAdController : MonoBehaviour
{
	/// <summary>
	/// Set only by ShowInterstitial; null means no caller is waiting, and ClearCompletedAction lets
	/// a caller drop the wait.
	/// </summary>
	private Action _onCompleted;

	private AnalyticsManager Analytics { get { return SharedAppData.Instance.AnalyticsManager; } }

	#region Public API
	public void Startup()
	{
		Debug.Log("InterstitialAdController.Startup() - starting Chartboost");
		Chartboost.didCacheInterstitial += DidCacheInterstitial;
		Chartboost.didFailToLoadInterstitial += DidFailToLoadInterstitial;
		Chartboost.didDisplayInterstitial += DidDisplayInterstitial;
		Chartboost.didCloseInterstitial += DidCloseInterstitial;

		Chartboost.cacheInterstitial(CBLocation.Default);
	}

	public bool ShouldBeThrottled()
	{
		// The time is stamped in ShowInterstitial, so a show that later fails still starts the
		// throttle window.
		return (DateTime.Now - SharedAppData.Instance.LastFullScreenAdShownTime).TotalSeconds < Constants.ADS_Interstitials_MinSecondsBetween;
	}

	public bool IsInterstitialReady(bool cacheIfNotReady)
	{
		// Reports the state at the moment of the call; a cache request started here can only help
		// a later call.
		bool ready = Chartboost.hasInterstitial(CBLocation.Default);
		if (!ready && cacheIfNotReady)
		{
			Chartboost.cacheInterstitial(CBLocation.Default);
		}
		return ready;
	}

	public void ShowInterstitial(Action onCompleted)
	{
		_onCompleted = onCompleted;
		SharedAppData.Instance.LastFullScreenAdShownTime = DateTime.Now;
		Analytics.TrackEvent(ConstantsAnalytics.CATEGORY_ADS, ConstantsAnalytics.ADS_Interstitial_CB_ShowingInterstitial, 1);
		Chartboost.showInterstitial(CBLocation.Default);
	}

	public void ClearCompletedAction()
	{
		_onCompleted = null;
	}
	#endregion

	#region Chartboost Events
	void DidCacheInterstitial(CBLocation location)
	{
		Analytics.TrackEvent(ConstantsAnalytics.CATEGORY_ADS, ConstantsAnalytics.ADS_Interstitial_CB_CachedInterstitial, location.ToString(), 1);
	}

	void DidFailToLoadInterstitial(CBLocation location, CBImpressionError error)
	{
		Analytics.TrackEvent(ConstantsAnalytics.CATEGORY_ADS, ConstantsAnalytics.ADS_Interstitial_CB_FailedToLoad, error.ToString(), 1);
		RunCompletedAction();
	}

	void DidDisplayInterstitial(CBLocation location)
	{
		Analytics.TrackEvent(ConstantsAnalytics.CATEGORY_ADS, ConstantsAnalytics.ADS_Interstitial_CB_ShowedAd, location.ToString(), 1);
	}

	void DidCloseInterstitial(CBLocation location)
	{
		Analytics.TrackEvent(ConstantsAnalytics.CATEGORY_ADS, ConstantsAnalytics.ADS_Interstitial_CB_ClosedAd, location.ToString(), 1);
		RunCompletedAction();
		Chartboost.cacheInterstitial(location);
	}
	#endregion

	private void RunCompletedAction()
	{
		// Cleared first so a later close or failure cannot run it again.
		Action action = _onCompleted;
		_onCompleted = null;
		if (action != null)
		{
			action();
		}
	}
}
