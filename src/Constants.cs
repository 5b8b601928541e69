/// <summary>
/// Because these are const, their values are copied into every call site at compile time, so any
/// assembly that reads them must be rebuilt after a change.
/// </summary>
public static class Constants
{
    // Debug
    public const bool DEBUG_AlwaysShowPageAndBookCompleted = false;
    /// <summary>
    /// A branch on one of these const bool flags is settled at compile time, so the compiler may
    /// flag the untaken branch as unreachable code.
    /// </summary>
    public const bool DEBUG_SendAnalyticsFromEditor = false;
    public const bool DEBUG_ForceUnlimitedHints = false;
    public const bool DEBUG_ForceShowHelp = false;
    public const bool DEBUG_ForceUnlockAllBooks = false;
    public const bool DEBUG_ForceRemoveAds = false;
    public const bool DEBUG_PreventAdThrottling = false;
    public const bool DEBUG_ShowFPS = false;
    public const bool DEBUG_ForceResetUnibillPurchases = false;
    public const bool DEBUG_UseTestAds = false;
    public const bool DEBUG_ShowFakeProgresses = false;

    // App Info
    public const string APPINFO_Version = "v1.00r";

    // Ad Related Consts

    // Unity Ads
    public const bool ADS_UnityAds_UseTestAds = false;
    public const string ADS_UnityAds_GameID = "YOUR_UNITY_ADS_GAME_ID";
    public const string ADS_UnityAds_HintsRewardPlacement = "rewardedVideoZone";

    // Amazon Ads
    public const string ADS_AmazonAds = "YOUR_AMAZON_ADS_APP_KEY";
    public const int ADS_AmazonAds_Timeout = 10000;

    // Kiip
    public const string ADS_Kiip_Moment_CompletedPage = "page_complete_moment_id";
    public const string ADS_Kiip_Moment_CompletedBook = "book_complete_moment_id";
    public const string ADS_Kiip_MomentID = "HINT_ID";

    /// <summary>
    /// 120 seconds means at least two minutes between interstitials.
    /// </summary>
    public const int ADS_Interstitials_MinSecondsBetween = 120;


    // Menu Related Consts
    public const bool MENUS_UseAlphaInsteadOfActive = true;
    
    // Hint Related Consts
    public const bool HINTS_OnlyOnActiveWord = false;
    /// <summary>
    /// Keep the starting count at or below HINTS_HintsMaximum so a new player does not start above
    /// the cap.
    /// </summary>
    public const int HINTS_StartingHintCount = 15;
    public const int HINTS_HintsMaximum = 99;
    public const int HINTS_HintsForWatchVideo = 5;
    public const int HINTS_HintsForFrequentPlaying = 10;
    public const int HINTS_HintsFor50Purchase = 50;
	/// <summary>
	/// The cooldowns use different units: hours here, minutes on the next line and seconds for the
	/// book share. Convert before comparing them, since 2 hours is 7200 seconds.
	/// </summary>
	public const int HINTS_FreeHintsVideoCooldownTime = 2;	//in hours
	public const int HINTS_FreeHintsPlayingCooldownTime = 90;	//in minutes

    // Book Related Const
    public const int BOOKS_FreeBookForShareCooldownTime = 7200; //in seconds, 2 hours

    // URLS
    public const string SPC_WebUrl = "http://www.daltelor.example/?ref=Scramble";
    public const string AD_WSLBUrl = "http://www.wordsearchlittlebooks.example/?ref=Scramble";
    public const string AD_MatchingoUrl = "http://www.matchingo.example/?ref=Scramble";

    // Share
    public const string FB_SHARE_URL = @"http://facebook.com/sharer/sharer.php?u=http%3A%2F%2Fwww.wordscramblelittlebooks.example";

    // Localization
    // ## Replaced Words ##
    // Hints:               {0}     -   Number of free hints
    public const string STRING_Hints_FreeHintsText = @"Get {0} free hints";
    // UIManager:           {0}     -   Hints given
    public const string STRING_Toast_HintsGiven = @"You got {0} more hints!";
    // UIManager:           {0}     -   Hints given beyond the max
    public const string STRING_Toast_HintsGivenBack = @"You got {0} hints back";
    // UIManager:           NONE
    public const string STRING_Toast_UnlimitedHints = @"You now have unlimited hints!";
    // UIManager:           NONE
    public const string STRING_Toast_RemovedAllAds = @"All ads removed!";
    // BookCompleted:       NONE    -   Default share message
    public const string STRING_GenericShareMessage = @"Check out Word Scramble Little Books, it's great and free! http://www.wordscramblelittlebooks.example";
    // BookCompleted:       NONE    -   Facebook share message
    public const string STRING_FacebookShareMessage = @"Check out Word Scramble Little Books, it's great and free! http://www.wordscramblelittlebooks.example";
    // BookCompleted:       NONE    -   Twitter share message
    public const string STRING_TwitterShareMessage = @"Check out Word Scramble Little Books, it's great and free! http://www.wordscramblelittlebooks.example";
    // BookCompleted:       NONE    -   "Thank You!"
    public const string STRING_GenericThankYou = @"Thank you!";
    // UIManager:           NONE
    public const string STRING_PurchasesRestored = @"Purchases restored!";
    // UIManager:           NONE
    public const string STRING_IAPError = @"An error occurred, please try again later or contact us at support@daltelor.example.";
    // UIManager:           {0}     -   Name of item we are trying to buy
    public const string STRING_PurchaseDeferred = @"Purchase of {0} is waiting for approval!";
    // Purchases:           {0}     -   Localized price
    public const string STRING_BuyAllBooksText = @"Unlock all books ({0})";
    // Purchases:           NONE
    public const string STRING_BuyAllBooksText_Unknown = @"Unlock all books";
    // Purchases:           {0}     -   Localized price
    public const string STRING_Get50HintsText = @"Get 50 hints ({0})";
    // Purchases:           NONE
    public const string STRING_Get50HintsText_Unknown = @"Get 50 hints";
    // Purchases:           {0}     -   Localized price
    public const string STRING_GetUnlimitedHintsText = @"Get Unlimited hints ({0})";
    // Purchases:           NONE
    public const string STRING_GetUnlimitedHintsText_Unknown = @"Get Unlimited hints";
    // Help Menu:           NONE    -   The help directions for the actualy scene body
    public const string STRING_HelpDirectionsText2 = @"Rearrange the red letters now";
    // Help Menu:           NONE    -   The help directions for up top
    public const string STRING_HelpDirectionsText2Top2 = @"The highlighted letter in each word helps make up the master word up top.";

    // IAP Consts
    public const string IAP_UNLOCKALLBOOKS = "com.daltelor.wjlb.unlockallbooks";
    public const string IAP_UNLIMITEDHINTS = "com.daltelor.wjlb.unlimitedhints";
    public const string IAP_REMOVEADS = "com.daltelor.wjlb.removeads";
    public const string IAP_50HINTS = "com.daltelor.wjlb.50hints";

    // Game Consts
    public const float MinimumStartupLoadingTime = 0.75f;
    public const float LoadingDelayTime = 0.3f;
    public const float CompletedOverlayFadeInTime = 0.3f;
    public const float HelpLayoverFadeInTime = 0.3f;
    public const float DefaultLayoverFadeInTime = 0.3f;
    /// <summary>
    /// This is slightly longer than MenuTransitionTime (0.25 against 0.24), so one throttled back
    /// press spans a whole menu transition.
    /// </summary>
    public const float BACK_BUTTON_THROTTLING = 0.25f;
    public const float MenuTransitionTime = 0.24f;
    public const float ToastTransitionTime = 0.24f;
    public const float ToastShownTime = 1.5f;
    public const float DelayAfterLoading = 0.4f;
    public const float CompletedIndicatorPreDelay = 1f;
    public const float LetterMoveLerpSpeed = 1.2f;
    public const float DelayBeforeHelpShown = 0.6f;
	public const float DelayBeforeBannerAdLoad = 0.5f;

	public const float DelayBeforeSlideInLetters = 0.5f;
}
