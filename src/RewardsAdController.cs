using UnityEngine;

/// <summary>
/// Kiip reward moments after a page or book is beaten. Rewards are only shown; nothing is granted
/// here.
/// </summary>
public class RewardsAdController : MonoBehaviour
{
	private bool _sessionStarted;

	void Start()
	{
		Kiip.onStartSessionFinished += OnStartSessionFinished;
		Kiip.onSaveMomentFinished += OnSaveMomentFinished;
		Kiip.onDismissPoptart += OnDismissPoptart;

		Kiip.startSession();
	}

	public void ShowRewardInterstitial(string momentId)
	{
		Track(ConstantsAnalytics.KIIP_ShowRewardInterstitialRequest, momentId);
		if (!_sessionStarted)
		{
			Debug.Log("RewardsAdController.ShowRewardInterstitial() - Kiip session not started, nothing shown");
			Track(ConstantsAnalytics.KIIP_ShowRewardInterstitialRequestFailed_DidntStart, momentId);
			return;
		}
		Kiip.saveMoment(momentId);
	}

	#region Kiip Events
	void OnStartSessionFinished()
	{
		_sessionStarted = true;
		Track(ConstantsAnalytics.KIIP_SessionStarted, null);
	}

	void OnSaveMomentFinished(string momentId)
	{
		Track(ConstantsAnalytics.KIIP_SaveMomentFinished, momentId);
		Track(ConstantsAnalytics.KIIP_ShowRewardInterstitialSuccess, momentId);
	}

	void OnDismissPoptart()
	{
		Track(ConstantsAnalytics.KIIP_DismissedPoptart, null);
	}
	#endregion

	private void Track(string eventName, string label)
	{
		// The session starts before the loading scene has created the analytics manager.
		if (SharedAppData.Instance.AnalyticsManager != null)
		{
			SharedAppData.Instance.AnalyticsManager.TrackEvent(ConstantsAnalytics.CATEGORY_ADS, eventName, label, 1);
		}
	}
}
