using UnityEngine;
using System;
using UnityEngine.Advertisements;

/// <summary>
/// Unity Ads rewarded video for free hints. The caller's actions decide what a finished or failed
/// video gives; this class grants nothing itself.
/// </summary>
public class UnityAdsController : MonoBehaviour
{
	private AnalyticsManager Analytics { get { return SharedAppData.Instance.AnalyticsManager; } }

	public bool IsAdReadyToShow
	{
		get { return Advertisement.IsReady(Constants.ADS_UnityAds_HintsRewardPlacement); }
	}

	void Start()
	{
		if (!Advertisement.isInitialized)
		{
			Advertisement.Initialize(Constants.ADS_UnityAds_GameID, Constants.ADS_UnityAds_UseTestAds);
		}
	}

	public void ShowAd(Action onFinished, Action onFailed)
	{
		Analytics.TrackEvent(ConstantsAnalytics.CATEGORY_ADS, ConstantsAnalytics.UNITYADS_ShowAdRequested, 1);
		if (!IsAdReadyToShow)
		{
			Analytics.TrackEvent(ConstantsAnalytics.CATEGORY_ADS, ConstantsAnalytics.UNITYADS_AdNotReady, 1);
			if (onFailed != null) onFailed();
			return;
		}

		ShowOptions options = new ShowOptions();
		// Skipped counts as failed: only a video watched to the end is rewarded.
		options.resultCallback = result =>
		{
			Debug.Log("UnityAdsController.ShowAd() - result " + result);
			Action action = result == ShowResult.Finished ? onFinished : onFailed;
			if (action != null) action();
		};
		Advertisement.Show(Constants.ADS_UnityAds_HintsRewardPlacement, options);
	}
}
