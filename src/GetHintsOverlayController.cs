/*
 * Drives an overlay that offers hints four ways: a video ad, a timed gift for playing, and two
 * purchases. ShowPanel starts two coroutines. One waits a frame and then writes the hint count.
 * The other refreshes button states and countdowns every half second until the player has
 * unlimited hints. Notifications from the default NotificationCenter refresh the count and the
 * timers between those ticks. HidePanel, reached from the back button, the Escape key or unlimited
 * hints arriving, stops both coroutines by the same string names they were started with.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class GetHintsOverlayController : MonoBehaviour
{
	/// <summary>
	/// Its IsAdReadyToShow gates the video button, and its ShowAd runs when that button is clicked.
	/// </summary>
	public UnityAdsController UnityAdsController = null;

	public CanvasGroup MainHelpPanel = null;
	public Button HintsForVideoButton = null;
	public Button HintsForPlayButton = null;
	public Button Buy50HintsButton = null;
	public Button BuyUnlimitedHintsButton = null;

	public Text HintsLeftText = null;
	public Text HintsForVideoText = null;
	public Text HintsForPlayingText = null;
	public Text Get50HintsText = null;
	public Text GetUnlimitedText = null;
	public Text VideoFreeHintsCountdownText = null;
	public Text PlayingFreeHintsCountdownText = null;

	/// <summary>
	/// Set by ShowPanel and cleared by HidePanel; UpdateHintsRemaining closes the panel only while
	/// this is true.
	/// </summary>
	private bool IsVisible = false;


	private SettingsManager Settings { get { return SharedAppData.Instance.SettingsManager; } }
	private AnalyticsManager Analytics { get { return SharedAppData.Instance.AnalyticsManager; } }
	private ILicensingModel LicensingManager { get { return SharedAppData.Instance.LicensingManager; } }

	#region State Accessors
	/// <summary>
	/// True only between ShowPanel and HidePanel, so Escape is ignored while the overlay is hidden.
	/// </summary>
	public bool IsHandlingBackButton { get; private set; }
	#endregion

	#region Events
	void Start()
	{
		// The notification names match the handler methods in the Notification Center Events
		// region.
		NotificationCenter.DefaultCenter.AddObserver(this, "OnHintsRemainingChanged");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnLastHintForPlayingTimeChanged");

		IsVisible = false;
		IsHandlingBackButton = false;

		HintsForVideoText.text = string.Format("Get {0} free hints", 5);
		HintsForPlayingText.text = string.Format("Get {0} free hints", 10);
		
		// When the licensing model has no local price string, the label is shown without a price.
		Get50HintsText.text = string.IsNullOrEmpty(LicensingManager.Hints50LocalPrice) 
			? "Get 50 hints"
			: string.Format("Get 50 hints ({0})", LicensingManager.Hints50LocalPrice);

		GetUnlimitedText.text = string.IsNullOrEmpty(LicensingManager.UnlimitedHintsLocalPrice)
			? "Get Unlimited hints"
			: string.Format("Get Unlimited hints ({0})", LicensingManager.UnlimitedHintsLocalPrice);
	}

	void Update()
	{
		// Because of short-circuiting, the throttling call is reached only when the panel is shown
		// and Escape went down this frame.
		if (IsHandlingBackButton && Input.GetKeyDown(KeyCode.Escape) && SharedAppData.Instance.DoBackButtonAfterThrottling())
		{
			HandleBackButton();
			return;
		}
	}
	private void HandleBackButton()
	{
		BackButtonPressed();
	}
	#endregion

	#region Panel Updates
	private IEnumerator UpdateHintsCounterDelayed()
	{
		// Wait a frame, because otherwise scenes may not have been loaded/started and their text will be null, leading to exception after exception!
		// May help performance as well
		yield return null;
		UpdateHintsRemaining();
	}

	/// <summary>
	/// After a tick that finds unlimited hints, the loop ends. From then on, every further tick
	/// would only hit the early return that disables the purchase buttons.
	/// </summary>
	private IEnumerator UpdateEnabledButtonsAndTimers()
	{
		while (true)
		{
			UpdateEnabledButtonsAndTimersImmediately();
			if (Settings != null && Settings.HasUnlimitedHints())
			{
				// No more need to update the UI
				break;
			}
			else
			{
				yield return new WaitForSeconds(0.5f);
			}
		}
	}

	private bool IsVideoAdSupported() 
	{
		return true;
	}
	private bool IsVideoAdReady()
	{
		return UnityAdsController.IsAdReadyToShow;
	}

	/// <summary>
	/// Scratch values shared by the video step and the gift step; each step overwrites them before
	/// reading.
	/// </summary>
	private System.TimeSpan __updateTimespan;
	private System.TimeSpan __timeRemaining;
	private bool __updateVideoTimeElapsed = false;
	private bool __updateGiftTimeElapsed = false;
	private void UpdateEnabledButtonsAndTimersImmediately()
	{
		if (Settings == null)
		{
			Debug.LogWarning("GetHintsOverlayController.UpdateEnabledButtonsAndTimersImmediately() - Settings is null, not updating!");
			return;
		}

		// Simplification: if the player has unlimited hints, all buttons are useless
		if (Settings.HasUnlimitedHints())
		{
			// The video and gift buttons keep whatever state the last full refresh gave them.
			Buy50HintsButton.interactable = false;
			BuyUnlimitedHintsButton.interactable = false;
			return;
		}

		#region Handle Video Stuff
		// Step 1: Determine video ad stuff first
		if (!IsVideoAdSupported() || !IsVideoAdReady())
		{
			HintsForVideoButton.gameObject.SetActive(false);
			HintsForVideoButton.interactable = false;
			HintsForVideoText.gameObject.SetActive(true);
			VideoFreeHintsCountdownText.gameObject.SetActive(false);
		}
		else
		{
			__updateTimespan = System.DateTime.Now - Settings.LastFreeHintsForVideoGiven;
			__updateVideoTimeElapsed = (__updateTimespan.TotalMinutes > 2.0);  // (Dev) MinutesToGetHintsFromVideo
			if (__updateVideoTimeElapsed)
			{
				VideoFreeHintsCountdownText.text = "00:00";
			}
			else
			{
				// Example: video hints given 1.5 minutes ago, so the span is not over 2 and the
				// remaining 0.5 minutes is shown as "00:30".
				__timeRemaining = (Settings.LastFreeHintsForVideoGiven + System.TimeSpan.FromMinutes(2.0)) - System.DateTime.Now;
				VideoFreeHintsCountdownText.text = string.Format("{0:00}:{1:00}",
				                                          __timeRemaining.Minutes,
				                                          __timeRemaining.Seconds);
			}
			
			HintsForVideoButton.interactable = __updateVideoTimeElapsed;
			HintsForVideoText.gameObject.SetActive(__updateVideoTimeElapsed);
			VideoFreeHintsCountdownText.gameObject.SetActive(!__updateVideoTimeElapsed);
		}
		#endregion

		#region Handle Gift Stuff
		// Step 2: Get the gift hints ready now
		__updateTimespan = System.DateTime.Now - Settings.LastFreeHintsForPlayingGiven;
		// Unlike the video step, this runs whether or not an ad is available.
		__updateGiftTimeElapsed = (__updateTimespan.TotalMinutes > 90.0); // (Dev) MinutesToGetHintsFromPlaying
		if (__updateGiftTimeElapsed)
		{
			PlayingFreeHintsCountdownText.text = "00:00";
		}
		else
		{
			// Hours are included because the wait can exceed an hour. Example: given 60 minutes
			// ago leaves 30 minutes, shown as "00:30:00".
			__timeRemaining = (Settings.LastFreeHintsForPlayingGiven + System.TimeSpan.FromMinutes(90.0)) - System.DateTime.Now;
			PlayingFreeHintsCountdownText.text = string.Format("{0:00}:{1:00}:{2:00}",
				__timeRemaining.Hours,
				__timeRemaining.Minutes,
				__timeRemaining.Seconds);
		}

		HintsForPlayButton.interactable = __updateGiftTimeElapsed;
		HintsForPlayingText.gameObject.SetActive(__updateGiftTimeElapsed);
		PlayingFreeHintsCountdownText.gameObject.SetActive(!__updateGiftTimeElapsed);
		#endregion

		#region Handle Purchase Stuff
		// Step 3: Buy Buttons
		Buy50HintsButton.interactable = !Settings.HasUnlimitedHints() && (Settings.HintsRemaining + 50 <= 99);
		#endregion
	}
	#endregion

	#region Panel Actions
	public void ShowPanel()
	{
		IsVisible = true;
		IsHandlingBackButton = true;

		// Started by name so that HidePanel's StopCoroutine calls with the same strings can stop
		// them.
		StartCoroutine("UpdateHintsCounterDelayed");
		StartCoroutine("UpdateEnabledButtonsAndTimers");
		MainHelpPanel.gameObject.SetActive(true);
		MainHelpPanel.alpha = 1.0f;
	}

	public IEnumerator HidePanel(bool setInactive)
	{
		IsVisible = false;
		IsHandlingBackButton = false;

		// Alpha goes to zero first, so the panel is invisible even when setInactive is false.
		MainHelpPanel.alpha = 0.0f;
		StopCoroutine("UpdateHintsCounterDelayed");
		StopCoroutine("UpdateEnabledButtonsAndTimers");
		if (setInactive)
		{
			MainHelpPanel.gameObject.SetActive(false);
		}
		// Return null to force a frame step, to make blocking a frame longer
		yield return null;
	}

	public void BackButtonPressed()
	{
		StartCoroutine(HidePanel(true));
	}

	private void UpdateHintsRemaining()
	{
		if (Settings.HasUnlimitedHints())
		{
			// With unlimited hints nothing is left to offer, so an open panel closes itself.
			HintsLeftText.text = "∞";
			if (IsVisible)
			{
				StartCoroutine(HidePanel(true));
			}
		}
		else
		{
			HintsLeftText.text = Settings.HintsRemaining.ToString();
		}
	}
	#endregion

	#region Notification Center Events
	void OnHintsRemainingChanged()
	{
		UpdateHintsRemaining();
	}

	void OnLastHintForPlayingTimeChanged()
	{
		// Refreshes the gift timer at once instead of waiting for the next half-second tick; this
		// also runs while the panel is hidden.
		UpdateEnabledButtonsAndTimersImmediately();
	}
	#endregion
	
	#region Overlay Button Events
	public void GetHintsFromWatchingVideoClicked()
	{
		// The first callback runs on success: it tracks the event and grants the video hints. The
		// second callback only tracks the failure.
		UnityAdsController.ShowAd(
			() =>
			{
				Analytics.TrackEvent("Ads", "Ads.UnityAds.WatchedVideoSuccessfully", 1);
				Settings.GiveUserHintsForWatchingVideo();
			},
			() =>
			{
				Analytics.TrackEvent("Ads", "Ads.UnityAds.WatchVideoFailed", 1);
			});
	}
	
	/// <summary>
	/// No check is made here; the only limit is the interactable state set from the 90-minute
	/// timer.
	/// </summary>
	public void GetHintsForFrequentPlaying()
	{
		Analytics.TrackEvent("Hints", "Hints.GivenFreeHintsForPlaying", 1);
		Settings.GiveUserHintsGiftForPlaying();
	}

	public void Buy50Hints()
	{
		Analytics.TrackEvent("Hints", "Hints.Purchase50Pressed", 1);
		LicensingManager.Purchase50Hints();
	}

	public void BuyUnlimitedHints()
	{
		Analytics.TrackEvent("Hints", "Hints.PurchaseUnlimitedPressed", 1);
		LicensingManager.PurchaseUnlimitedHints();
	}
	#endregion
}
