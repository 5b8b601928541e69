/*
 * Runs the panel that offers a locked book. ShowPanel remembers the book, fills the price text and
 * enables the share button by the cooldown, then shows the panel and takes over the back button;
 * HidePanel gives the back button up again. Sharing opens the share link, unlocks the remembered
 * book through SettingsManager and shows the unlocked notice. An OnBooksUnlockedChanged
 * notification closes an open panel once unlock-all has been bought.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Offers a locked book: buy all books, or get this one free for sharing once the share cooldown
/// has passed. The back button closes it only while it is showing.
/// </summary>
public class UnlockBookPanelController : MonoBehaviour
{
	public GameObject RootPanel;
	public Text UnlockAllBooksText;
	public Button FreeBookForSharingButton;
	public BookUnlockedNotificationController BookUnlockedNotificationController;

	/// <summary>
	/// Set by ShowPanel; the share path reads it, so the panel must be shown first.
	/// </summary>
	private ScrambleBookDefinition Book;

	private SettingsManager Settings { get { return SharedAppData.Instance.SettingsManager; } }
	private AnalyticsManager Analytics { get { return SharedAppData.Instance.AnalyticsManager; } }
	private ILicensingModel LicensingManager { get { return SharedAppData.Instance.LicensingManager; } }

	public bool IsHandlingBackButton { get; private set; }

	#region Events
	void Start()
	{
		// A panel shown before Start stays up.
		if (!IsHandlingBackButton)
		{
			RootPanel.SetActive(false);
		}
		NotificationCenter.DefaultCenter.AddObserver(this, "OnBooksUnlockedChanged");
	}

	public void OnBooksUnlockedChanged()
	{
		// Every unlock posts this notification; it acts only while the panel is up and unlock-all
		// has been bought.
		if (IsHandlingBackButton && LicensingManager.HasPurchasedUnlockAllBooks)
		{
			HidePanel();
			BookUnlockedNotificationController.ShowAllUnlocked();
		}
	}

	void Update()
	{
		if (IsHandlingBackButton && Input.GetKeyDown(KeyCode.Escape) && SharedAppData.Instance.DoBackButtonAfterThrottling())
		{
			ClosePressed();
		}
	}
	#endregion

	#region Panel Actions
	public void ShowPanel(ScrambleBookDefinition book)
	{
		Book = book;
		Analytics.TrackEvent(ConstantsAnalytics.CATEGORY_BOOKS, ConstantsAnalytics.BOOKS_ShownUnlockBooksPanel, book.UniqueBookID, 1);

		// A null or empty local price falls back to the text without a price.
		UnlockAllBooksText.text = string.IsNullOrEmpty(LicensingManager.UnlockAllBooksLocalPrice)
			? Constants.STRING_BuyAllBooksText_Unknown
			: string.Format(Constants.STRING_BuyAllBooksText, LicensingManager.UnlockAllBooksLocalPrice);
		FreeBookForSharingButton.interactable = Settings.CanGetFreeBookForSharing();

		IsHandlingBackButton = true;
		RootPanel.SetActive(true);
	}

	private void HidePanel()
	{
		IsHandlingBackButton = false;
		RootPanel.SetActive(false);
	}
	#endregion

	#region Button Events
	public void UnlockAllBooksPressed()
	{
		Analytics.TrackEvent(ConstantsAnalytics.CATEGORY_BOOKS, ConstantsAnalytics.BOOKS_UnlockAllBooksPressed, 1);
		LicensingManager.PurchaseUnlockAllBooks();
	}

	public void FreeBookForSharingPressed()
	{
		// Checked again on press, since the button's state was set when the panel opened.
		if (!Settings.CanGetFreeBookForSharing())
		{
			Debug.Log("UnlockBookPanelController.FreeBookForSharingPressed() - ignored, share cooldown not passed");
			return;
		}

		Application.OpenURL(Constants.FB_SHARE_URL);
		Analytics.TrackEvent(ConstantsAnalytics.CATEGORY_BOOKS, ConstantsAnalytics.BOOKS_FreeBookForShare, Book.UniqueBookID, 1);
		// The book is unlocked right after the share link is opened; the grant does not wait on
		// the share itself.
		Settings.GiveUserBookForSharing(Book);

		HidePanel();
		BookUnlockedNotificationController.ShowUnlockedNewBook(Book);
	}

	public void ClosePressed()
	{
		Analytics.TrackEvent(ConstantsAnalytics.CATEGORY_BOOKS, ConstantsAnalytics.BOOKS_HideUnlockBooksPanel, 1);
		HidePanel();
	}
	#endregion
}
