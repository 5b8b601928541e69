/// <summary>
/// Holds compile-time string constants: ten category names and many dotted event keys. Each key
/// begins with one of those category values and a dot. Some keys add more segments for sub-areas,
/// such as "Ads.Interstitial.Chartboost." or "IAP.Purchase.". The class is static and has no
/// behavior, so callers only read the values. Because these are const fields, their values are
/// copied into referencing code at compile time, so changing a value means rebuilding every
/// assembly that refers to it.
/// </summary>
public static class ConstantsAnalytics
{
	/// <summary>
	/// The ten CATEGORY_ values each match the first segment of the keys below; for example,
	/// CATEGORY_IAP "IAP" starts "IAP.Init.Success".
	/// </summary>
	public const string CATEGORY_APP = "App";

	public const string CATEGORY_SETTINGS = "Settings";

	public const string CATEGORY_GAMEOVER = "GameOver";

	public const string CATEGORY_SHARE = "Share";

	public const string CATEGORY_INTERNAL_ADS = "InternalAds";

	/// <summary>
	/// "Ads" is the first segment of the interstitial, Kiip, UnityAds and Banner keys alike, not
	/// just the ones whose names begin with ADS_.
	/// </summary>
	public const string CATEGORY_ADS = "Ads";

	public const string CATEGORY_IAP = "IAP";

	public const string CATEGORY_ERRORS = "Errors";

	public const string CATEGORY_BOOKS = "Books";

	public const string CATEGORY_HINTS = "Hints";

	public const string APP_STARTUP = "App.Startup";

	public const string SETTINGS_ResetAllDialogShown = "Settings.ResetAllDialogShown";

	public const string SETTINGS_ResetAllConfirmed = "Settings.ResetAllConfirmed";

	public const string SETTINGS_ResetAllCanceled = "Settings.ResetAllCanceled";

	public const string GAMEOVER_LeaveGameplaySolved = "GameOver.LeaveGameplay.Solved";

	public const string GAMEOVER_LeaveGameplayUnsolved = "GameOver.LeaveGameplay.Unsolved";

	public const string GAMEOVER_BookCompleted = "GameOver.BookCompleted";

	public const string GAMEOVER_PageCompleted = "GameOver.PageCompleted";

	public const string GAMEOVER_PuzzleCompleted = "GameOver.PuzzleCompleted";

	public const string INTERNALADS_MatchingoBannerClicked = "InternalAds.MatchingoBannerClicked";

	public const string INTERNALADS_WSLBBannerClicked = "InternalAds.WSLBBannerClicked";

	/// <summary>
	/// The interstitial keys share the four-segment prefix "Ads.Interstitial.Chartboost." and
	/// differ only in the last segment.
	/// </summary>
	public const string ADS_Interstitial_CB_CachedInterstitial = "Ads.Interstitial.Chartboost.CachedInterstitial";

	public const string ADS_Interstitial_CB_FailedToLoad = "Ads.Interstitial.Chartboost.FailedToLoad";

	public const string ADS_Interstitial_CB_ShowedAd = "Ads.Interstitial.Chartboost.ShowedAd";

	public const string ADS_Interstitial_CB_ClickedAd = "Ads.Interstitial.Chartboost.ClickedAd";

	public const string ADS_Interstitial_CB_ClosedAd = "Ads.Interstitial.Chartboost.ClosedAd";

	public const string ADS_Interstitial_CB_NotShownAsNotCached = "Ads.Interstitial.Chartboost.NotShownAsNotCached";

	/// <summary>
	/// The value ends in "NotShownAsThrottled", which is not how the constant's name reads, so any
	/// search by string must use the value.
	/// </summary>
	public const string ADS_Interstitial_CB_NotShownThrottled = "Ads.Interstitial.Chartboost.NotShownAsThrottled";

	public const string ADS_Interstitial_CB_ShowingInterstitial = "Ads.Interstitial.Chartboost.ShowingInterstitial";

	/// <summary>
	/// Every KIIP_ value sits under "Ads.Kiip.", and the ShowRewardInterstitial keys nest one or
	/// two segments deeper than the rest.
	/// </summary>
	public const string KIIP_SessionFailedToStart = "Ads.Kiip.SessionFailedToStart";

	public const string KIIP_SessionStarted = "Ads.Kiip.SessionStarted";

	public const string KIIP_SaveMomentFailed = "Ads.Kiip.SaveMomentFailed";

	public const string KIIP_SaveMomentFinished = "Ads.Kiip.SaveMomentFinished";

	/// <summary>
	/// The value carries a "_UserGivenHints" suffix that the constant's name leaves out.
	/// </summary>
	public const string KIIP_OnContentEvent = "Ads.Kiip.OnContentEvent_UserGivenHints";

	public const string KIIP_ShowRewardInterstitialRequest = "Ads.Kiip.ShowRewardInterstitial.Request";

	public const string KIIP_ShowRewardInterstitialSuccess = "Ads.Kiip.ShowRewardInterstitial.Success";

	public const string KIIP_ShowRewardInterstitialRequestFailed_DidntStart = "Ads.Kiip.ShowRewardInterstitial.Failed.DidntStart";

	public const string KIIP_ShowModal = "Ads.Kiip.ShowModal";

	public const string KIIP_DismissedModal = "Ads.Kiip.DismissedModal";

	public const string KIIP_ShowPoptart = "Ads.Kiip.ShowPoptart";

	public const string KIIP_DismissedPoptart = "Ads.Kiip.DismissedPoptart";

	public const string KIIP_ShowVideo = "Ads.Kiip.ShowVideo";

	public const string KIIP_DismissedVideo = "Ads.Kiip.DismissedVideo";

	/// <summary>
	/// The UNITYADS_ keys also live under "Ads.", and AdNotReady adds a "Failed." segment that its
	/// name leaves out.
	/// </summary>
	public const string UNITYADS_ShowAdRequested = "Ads.UnityAds.ShowAdRequested";

	public const string UNITYADS_AdNotReady = "Ads.UnityAds.Failed.AdNotReady";

	public const string UNITYADS_WatchedVideoSuccessfully = "Ads.UnityAds.WatchedVideoSuccessfully";

	public const string UNITYADS_WatchVideoFailed = "Ads.UnityAds.WatchVideoFailed";

	/// <summary>
	/// The banner keys use the prefix "Ads.Banner.AdMob.", although the constant names say only
	/// ADS_Banner_.
	/// </summary>
	public const string ADS_Banner_AdRequested = "Ads.Banner.AdMob.AdRequested";

	public const string ADS_Banner_ReceivedAd = "Ads.Banner.AdMob.ReceivedAd";

	public const string ADS_Banner_FailedToReceiveAd = "Ads.Banner.AdMob.FailedToReceiveAd";

	public const string ADS_Banner_OnBannerAdOpened = "Ads.Banner.AdMob.OnBannerAdOpened";

	public const string ADS_Banner_OnBannerAdLeftApplication = "Ads.Banner.AdMob.OnBannerAdLeftApplication";

	public const string SHARE_FacebookShare = "Share.Facebook";

	public const string SHARE_TwitterShare = "Share.Twitter";

	public const string ERRORS_FailedToParseDate = "Errors.FailedToParseDate";

	public const string ERRORS_UnknownPurchasableItem = "Errors.UnknownPurchasableItem";

	public const string ERRORS_CantFindHelpPanel2 = "Errors.CantFindHelpPanel2";

	public const string BOOKS_FreeBookForReview = "Books.FreeBookForReview";

	public const string BOOKS_UnlockAllBooksPressed = "Books.UnlockAllBooksPressed";

	public const string BOOKS_FreeBookForShare = "Books.FreeBookForShare";

	public const string BOOKS_ShownUnlockBooksPanel = "Books.ShownUnlockBooksPanel";

	/// <summary>
	/// The value reads "HideUnlockBookPanel" with a singular Book, unlike the constant name and
	/// unlike BOOKS_ShownUnlockBooksPanel.
	/// </summary>
	public const string BOOKS_HideUnlockBooksPanel = "Books.HideUnlockBookPanel";

	public const string BOOKS_Reward_NotGivenAsAllUnlocked = "Books.Reward.NotGivenAsAllUnlocked";

	public const string BOOKS_Reward_NotGivenAsAlreadyBeaten = "Books.Reward.NotGivenAsAlreadyBeaten";

	public const string BOOKS_Reward_Given = "Books.Reward.Given";

	public const string HINTS_GivenFreeHintsForPlaying = "Hints.GivenFreeHintsForPlaying";

	public const string HINTS_Purchase50Pressed = "Hints.Purchase50Pressed";

	public const string HINTS_PurchaseUnlimitedPressed = "Hints.PurchaseUnlimitedPressed";

	/// <summary>
	/// There are three init outcome keys, all under "IAP.Init.": Success, CriticalErrors and
	/// SuccessWithErrors.
	/// </summary>
	public const string IAP_Init_Success = "IAP.Init.Success";

	public const string IAP_Init_CriticalErrors = "IAP.Init.CriticalErrors";

	public const string IAP_Init_SuccessWithErrors = "IAP.Init.SuccessWithErrors";

	public const string IAP_PurchaseCompleted = "IAP.Purchase.Completed";

	public const string IAP_PurchaseFailed = "IAP.Purchase.Failed";

	public const string IAP_PurchaseRefunded = "IAP.Purchase.Refunded";

	public const string IAP_TransactionsRestored = "IAP.TransactionsRestored";

	/// <summary>
	/// All the *_Start keys sit under "IAP.Purchase.", the restore key included, and the 50-hints
	/// value reads "Get50Hints_Start".
	/// </summary>
	public const string IAP_Purchase_RemoveAds_Start = "IAP.Purchase.RemoveAds_Start";

	public const string IAP_Purchase_UnlockAllBooks_Start = "IAP.Purchase.UnlockAllBooks_Start";

	public const string IAP_Purchase_50Hints_Start = "IAP.Purchase.Get50Hints_Start";

	public const string IAP_Purchase_UnlimitedHints_Start = "IAP.Purchase.UnlimitedHints_Start";

	public const string IAP_RestorePurchases_Start = "IAP.Purchase.RestorePurchases_Start";
}
