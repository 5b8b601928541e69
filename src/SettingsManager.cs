/*
 * Keeps the player's hint count, the hint and share reward times, the unlocked and rewarded book
 * lists and a help-seen flag in PlayerPrefs, and flushes after every write. Hint changes go
 * through SaveHintsRemaining, which posts OnHintsRemainingChanged so displays refresh; book
 * unlocks post OnBooksUnlockedChanged. Dates are stored as round-trip text and read back by
 * GetDate, which treats a missing or unreadable value as the earliest date. Book lists are
 * comma-separated strings converted through StringArrayHelpers.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using PreviewLabs;

/// <summary>
/// Player settings kept in PlayerPrefs beside the progress values, so resetting all progress also
/// brings these back to their defaults.
/// </summary>
public class SettingsManager : MonoBehaviour {

	private const string HINTS_REMAINING_KEY = "HintsRemaining";
	private const string LAST_VIDEO_HINTS_KEY = "LastFreeHintsForVideoGiven";
	private const string LAST_PLAYING_HINTS_KEY = "LastFreeHintsForPlayingGiven";
	private const string LAST_SHARE_BOOK_KEY = "LastFreeBookForSharingGiven";
	private const string BOOKS_UNLOCKED_KEY = "BookIDsUnlocked";
	private const string BOOKS_REWARDED_KEY = "BookIDsAlreadyRewarded";
	private const string SEEN_HELP_KEY = "HasAlreadySeenHelp";

	private AnalyticsManager Analytics { get { return SharedAppData.Instance.AnalyticsManager; } }

	#region Hints
	public int HintsRemaining {
		// A player with no saved count starts at the configured starting count, not at zero.
		get { return PlayerPrefs.GetInt(HINTS_REMAINING_KEY, Constants.HINTS_StartingHintCount); }
	}

	public bool HasUnlimitedHints() {
		ILicensingModel licensing = SharedAppData.Instance.LicensingManager;
		// A null licensing manager, as before LoadRealData has set it, reads as no unlimited
		// hints.
		return licensing != null && licensing.HasPurchasedUnlimitedHints;
	}

	public bool HasAHintToUse() {
		return HasUnlimitedHints() || HintsRemaining > 0;
	}

	public void IncrementHintCounter(int count, bool showToast) {
		IncrementHintCounter(count, showToast, null);
	}

	public void IncrementHintCounter(int count, bool showToast, string toastFormat) {
		// Clamped to 0..HINTS_HintsMaximum, so gifts above the cap are cut off and a negative
		// count cannot go below zero; for example, 3 left plus -5 saves 0.
		int hints = Mathf.Clamp(HintsRemaining + count, 0, Constants.HINTS_HintsMaximum);
		Debug.Log("SettingsManager.IncrementHintCounter() - adding " + count + ", now " + hints);
		SaveHintsRemaining(hints);

		if (showToast) {
			// toastFormat, when given, replaces the default text and receives count as {0}.
			ShowToast(string.Format(toastFormat ?? Constants.STRING_Toast_HintsGiven, count));
		}
	}

	public void DecrementHintCounter() {
		int hints = Mathf.Max(HintsRemaining - 1, 0);
		Debug.Log("SettingsManager.DecrementHintCounter() - now " + hints);
		SaveHintsRemaining(hints);
	}

	public void UserPurchased50Hints() {
		IncrementHintCounter(Constants.HINTS_HintsFor50Purchase, true);
	}

	public void GiveUserHintsForWatchingVideo() {
		SetDate(LAST_VIDEO_HINTS_KEY, DateTime.Now);
		IncrementHintCounter(Constants.HINTS_HintsForWatchVideo, true);
	}

	public void GiveUserHintsGiftForPlaying() {
		SetDate(LAST_PLAYING_HINTS_KEY, DateTime.Now);
		IncrementHintCounter(Constants.HINTS_HintsForFrequentPlaying, true);
		// Posted after the hints are saved, so observers that read LastFreeHintsForPlayingGiven
		// see the new time.
		NotificationCenter.DefaultCenter.PostNotification(this, "OnLastHintForPlayingTimeChanged");
	}

	public DateTime LastFreeHintsForVideoGiven {
		get { return GetDate(LAST_VIDEO_HINTS_KEY); }
	}

	public DateTime LastFreeHintsForPlayingGiven {
		get { return GetDate(LAST_PLAYING_HINTS_KEY); }
	}

	private void SaveHintsRemaining(int hints) {
		PlayerPrefs.SetInt(HINTS_REMAINING_KEY, hints);
		// Every hint change goes through here, so the count is flushed before listeners are told.
		PlayerPrefs.Flush();
		FireHintsRemainingChanged();
	}
	#endregion

	#region Books
	public List<string> BookIDsUnlocked {
		get { return StringArrayHelpers.TurnCommaSeperatedStringToStringArray(PlayerPrefs.GetString(BOOKS_UNLOCKED_KEY)); }
	}

	public void GiveUserBookForBeatingBook(ScrambleBookDefinition book) {
		Debug.Log("SettingsManager.GiveUserBookForBeatingBook() - " + book.UniqueBookID);
		AddBookID(BOOKS_UNLOCKED_KEY, book);
		FireBooksUnlockedChanged();
	}

	public bool CanGetFreeBookForSharing() {
		// A player who has never shared reads DateTime.MinValue from GetDate, so the elapsed time
		// is huge and the check passes.
		return (DateTime.Now - GetDate(LAST_SHARE_BOOK_KEY)).TotalSeconds >= Constants.BOOKS_FreeBookForShareCooldownTime;
	}

	public void GiveUserBookForSharing(ScrambleBookDefinition book) {
		Debug.Log("SettingsManager.GiveUserBookForSharing() - " + book.UniqueBookID);
		SetDate(LAST_SHARE_BOOK_KEY, DateTime.Now);
		AddBookID(BOOKS_UNLOCKED_KEY, book);
		FireBooksUnlockedChanged();
	}

	public bool WasAlreadyRewardedForBook(ScrambleBookDefinition book) {
		return StringArrayHelpers.TurnCommaSeperatedStringToStringArray(PlayerPrefs.GetString(BOOKS_REWARDED_KEY)).Contains(book.UniqueBookID);
	}

	public void AddAlreadyRewardedBook(ScrambleBookDefinition book) {
		AddBookID(BOOKS_REWARDED_KEY, book);
	}

	private void AddBookID(string key, ScrambleBookDefinition book) {
		List<string> ids = StringArrayHelpers.TurnCommaSeperatedStringToStringArray(PlayerPrefs.GetString(key));
		// Adding an ID that is already stored leaves the list unchanged, though it is still
		// written back.
		if (!ids.Contains(book.UniqueBookID)) {
			ids.Add(book.UniqueBookID);
		}
		PlayerPrefs.SetString(key, StringArrayHelpers.TurnStringArrayToCommaSeperatedString(ids));
		PlayerPrefs.Flush();
	}
	#endregion

	#region Help
	public bool HasAlreadySeenHelp {
		get { return PlayerPrefs.GetInt(SEEN_HELP_KEY, 0) == 1; }
	}

	public void SetAlreadySeenHelp(bool seen) {
		PlayerPrefs.SetInt(SEEN_HELP_KEY, seen ? 1 : 0);
		PlayerPrefs.Flush();
	}
	#endregion

	#region Dates
	/// <summary>
	/// Missing or unreadable dates read as long ago, so nothing waits on them.
	/// </summary>
	private DateTime GetDate(string key) {
		if (!PlayerPrefs.HasKey(key)) {
			return DateTime.MinValue;
		}

		string text = PlayerPrefs.GetString(key);
		DateTime date;
		// RoundtripKind matches the "o" format that SetDate writes, so the stored kind of the time
		// is kept.
		if (DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out date)) {
			return date;
		}

		Debug.LogWarning("SettingsManager.GetDate() - could not parse " + key + ": " + text);
		// Analytics can be null before loading finishes, and the failure is then only logged.
		if (Analytics != null) {
			Analytics.TrackEvent(ConstantsAnalytics.CATEGORY_ERRORS, ConstantsAnalytics.ERRORS_FailedToParseDate, key, 1);
		}
		return DateTime.MinValue;
	}

	private void SetDate(string key, DateTime date) {
		PlayerPrefs.SetString(key, date.ToString("o", CultureInfo.InvariantCulture));
		PlayerPrefs.Flush();
	}
	#endregion

	#region Notifications
	public void FireBooksUnlockedChanged() {
		NotificationCenter.DefaultCenter.PostNotification(this, "OnBooksUnlockedChanged");
	}

	public void FireHintsRemainingChanged() {
		NotificationCenter.DefaultCenter.PostNotification(this, "OnHintsRemainingChanged");
	}

	private void ShowToast(string text) {
		// The text is wrapped in a hash table so it can travel as the notification's data.
		NotificationCenter.DefaultCenter.PostNotification(this, "OnShowToast", NotificationUtilities.GetSimpleHashTableWrapper(text));
	}
	#endregion
}
