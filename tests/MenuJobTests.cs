/*
 * Checks the menu screens around the puzzles: the loading splash, moving between screens, the book
 * shelf with its locks, covers and scrolling, page and puzzle lists with progress fills, unlocking
 * books, settings, the about screen, toasts, and what survives a restart. Each test starts from
 * the fresh save folder and running game that PlayTest gives it, drives the game with tap, back,
 * scroll, wait and show commands, and reads the results from the screen text or from
 * SharedAppData. Restart begins a new run on the same saves, which is how persistence is checked.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MenuJobTests : PlayTest
{
	const string ErrorToast = "ToastText: An error occurred";

	/// <summary>
	/// Reads the public ProgressFillImage field by reflection from the visible object's T
	/// component, so one helper serves book, page and puzzle buttons.
	/// </summary>
	static float Fill<T>(string name) where T : Component
	{
		var script = Visible<T>(name);
		var image = (UnityEngine.UI.Image)typeof(T).GetField("ProgressFillImage").GetValue(script);
		return image.fillAmount;
	}

	[Fact]
	public void Start_ShowsSplashLoadsDataThenHome()
	{
		// Clears the singleton and resets the host directly, rather than calling Restart, so the
		// run begins at the loading scene and the splash can be observed before the home screen
		// appears.
		typeof(SharedAppData).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Host.Reset(DataPath);
		GameScenes.Register();
		Host.LoadScene("LoadingScene");
		// After 0.5 s only the splash shows; another 2.5 s are enough for loading to finish with
		// three books and the home screen.
		Host.RunSeconds(0.5f);
		Assert.Contains("Word Scramble", Host.Describe());
		Assert.Null(Host.FindVisible("HomePlayButton"));
		Host.RunSeconds(2.5f);
		Assert.True(App.HasLoaded);
		Assert.Equal(3, App.Books.Count);
		Assert.Contains("[HomePlayButton] Play", Host.Describe());
	}

	[Fact]
	public void Navigation_ForwardAndBackOnEveryScreen()
	{
		Assert.Contains("SETTINGS", Do("tap HomeSettingsButton"));
		Assert.Contains("[HomePlayButton]", Do("back"));
		Assert.Contains("ABOUT", Do("tap HomeInfoButton"));
		Assert.Contains("[HomePlayButton]", Do("tap InfoBackButton"));
		Assert.Contains("PageTitle: BIRDS", Do("tap HomePlayButton", "tap BookItem0", "tap PageItem0"));
		Assert.Contains("BookTitle: ANIMALS", Do("back"));
		Assert.Contains("BooksTitle: BOOKS", Do("tap PagesBackButton"));
		Assert.Contains("UnlockBookTitle", Do("tap BookItem2"));
		Assert.DoesNotContain("UnlockBookTitle", Do("back"));
		Assert.Contains("[HomePlayButton]", Do("tap BooksBackButton"));
		Assert.False(Host.QuitRequested);
		// "back" on the home screen requests that the app quit.
		Do("back");
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void BookShelf_CoversLocksProgressAndScrolling()
	{
		// The percentage is saved before Restart, so the shelf has to read it back from storage:
		// 50 gives a fill of 0.5.
		App.ProgressManager.SetBookCompletedPercentage("animals", 50);
		Restart();
		Do("tap HomePlayButton");
		for (int i = 0; i < 3; i++)
		{
			var book = Visible<BookButtonScript>("BookItem" + i);
			Assert.Equal("bookfront_" + book.Book.FolderName, book.BookImage.sprite.name);
		}
		Assert.Contains("[BookItem2] Locked", Screen);
		Assert.Contains("[BookItem1] Play", Screen);
		Assert.Equal(0.5f, Fill<BookButtonScript>("BookItem0"));
		// The expected width works out to 10 + 2 × 220 + 20 = 470.
		Assert.Equal(10 + 2 * (200 + 20) + 20, Visible<RectTransform>("BooksPanel").rect.width); // BookItem2's column counts
		// After scrolling 600, the first two books are out of view and only BookItem2 remains.
		Do("scroll 600");
		Assert.Null(Host.FindVisible("BookItem0"));
		Assert.DoesNotContain("BookItem1", Screen);
		Assert.Contains("[BookItem2]", Screen);

		// a book whose cover is missing shows without one, on the shelf and once unlocked
		GameObject.Find("_PersistingContainer").GetComponent<BookFrontsLookupScript>().BookSpriteNames[2] = "bookfront_missing";
		// The scene is reloaded so the shelf is rebuilt with the changed sprite name; "wait 3"
		// lets it finish before tapping.
		Host.LoadScene("MainMenuScene");
		Do("wait 3", "tap HomePlayButton");
		Assert.Null(Visible<BookButtonScript>("BookItem2").BookImage.sprite);
		Assert.Contains("You unlocked a new book!", Do("tap BookItem2", "tap FreeBookForSharingButton"));
	}

	[Fact]
	public void UnlockedBook_ShowsPagesWithProgress()
	{
		App.ProgressManager.SetPageCompletedPercentage("animals", "cats", 100);
		App.ProgressManager.SetPageCompletedPercentage("animals", "birds", 50);
		Do("tap HomePlayButton", "tap BookItem0");
		Assert.Contains("BookTitle: ANIMALS", Screen);
		Assert.Contains("[PageItem0] Birds Play", Screen);
		Assert.Contains("[PageItem1] Cats Completed", Screen);
		Assert.Equal(0.5f, Fill<PageButtonScript>("PageItem0"));
	}

	[Fact]
	public void LockedBook_BuyRefusedShareUnlocksThenCooldownAndClose()
	{
		// Buying all books fails with an error toast and the book stays locked; sharing then
		// unlocks it, and GotIt closes the dialog.
		Do("tap HomePlayButton", "tap BookItem2", "tap UnlockAllBooksButton");
		Assert.Contains(ErrorToast, Screen);
		Assert.Contains("[BookItem2] Locked", Screen);
		Do("tap FreeBookForSharingButton");
		Assert.Contains("You unlocked a new book!", Screen);
		Assert.Contains("[BookItem2] Play", Do("tap GotItButton"));
		Assert.DoesNotContain("GotItButton", Screen);

		// Removing the saved unlock and firing the change relocks the book, but the sharing
		// cooldown still holds, so the share button shows as disabled.
		PreviewLabs.PlayerPrefs.DeleteKey("BookIDsUnlocked");
		Settings.FireBooksUnlockedChanged();
		Assert.Contains("[FreeBookForSharingButton] Share for a free book (disabled)", Do("tap BookItem2"));
		Assert.DoesNotContain("UnlockBookTitle", Do("tap UnlockCloseButton"));
		Assert.Contains("[BookItem2] Locked", Screen);

		Do("tap BookItem2");
		// Sets up a recorded purchase and restores it while the unlock dialog is open; the next
		// "show" finds the dialog gone and the all-books message shown.
		Unibiller.SetPurchaseCountForTests("com.daltelor.wjlb.unlockallbooks", 1);
		App.LicensingManager.RestorePurchases();
		Assert.DoesNotContain("UnlockBookTitle", Do("show"));
		Assert.Contains("You unlocked all the books!", Screen);
		Assert.DoesNotContain("GotItButton", Do("tap GotItButton"));
	}

	[Fact]
	public void Page_ShowsPuzzlesWithProgress()
	{
		var book = App.Books[0];
		var page = App.BookManager.GetPageDetails(book, book.BookPages[0]);
		// 40% on the first puzzle should give a fill of 0.4, compared to 3 decimals to allow for
		// float rounding.
		App.ProgressManager.SetPuzzleProgressCompleted(book, page, page.Puzzles[0], 40, true);
		App.ProgressManager.SetPuzzleProgressCompleted(book, page, page.Puzzles[1], 100, true);
		Do("tap HomePlayButton", "tap BookItem0", "tap PageItem0");
		Assert.Contains("[PuzzleItem0] Word #1 Play", Screen);
		Assert.Contains("[PuzzleItem1] Word #2 Completed", Screen);
		Assert.Equal(0.4f, Fill<PuzzleButtonScript>("PuzzleItem0"), 3);

		book.BookPages[1].FileName = "missing.txt"; // a page whose data is missing lists no puzzles
		Assert.Contains("PageTitle: CATS", Do("tap PuzzlesBackButton", "tap PageItem1"));
		Assert.DoesNotContain("[PuzzleItem", Screen);
	}

	[Fact]
	public void Settings_ResetCancelOrConfirm_RestoreAndRemoveAds()
	{
		App.ProgressManager.SetBookCompletedPercentage("animals", 50);
		// Cancel keeps the saved 50 and confirm clears it; Restart then shows the reset was saved,
		// not just held in memory.
		Do("tap HomeSettingsButton", "tap ResetProgressButton", "tap ResetCancelButton");
		Assert.DoesNotContain("ResetAllQuestion", Screen);
		Assert.Equal(50, App.ProgressManager.GetBookCompletedPercentage("animals"));
		Do("tap ResetProgressButton", "tap ResetConfirmButton");
		Assert.Equal(0, App.ProgressManager.GetBookCompletedPercentage("animals"));
		Restart();
		Assert.Equal(0, App.ProgressManager.GetBookCompletedPercentage("animals"));

		Assert.Contains("ToastText: Purchases restored!", Do("tap HomeSettingsButton", "tap RestorePurchasesButton"));
		// Removing ads fails with an error toast and leaves the purchase flag false.
		Assert.Contains(ErrorToast, Do("tap RemoveAdsButton"));
		Assert.False(App.LicensingManager.HasPurchasedRemoveAds);
	}

	[Fact]
	public void About_ShowsVersionAndOpensLinks()
	{
		Assert.Contains("VersionText: v1.00r", Do("tap HomeInfoButton"));
		// Each link button logs an OpenURL call carrying the same ref query; Logged collects all
		// three.
		string output = Logged("tap StudioLinkButton", "tap WordSearchAdButton", "tap MatchingAdButton");
		foreach (var url in new[] { "studio-home", "puzzle-minis", "pair-game" })
		{
			Assert.Contains("Application.OpenURL(http://www." + url + ".example/?ref=Scramble)", output);
		}
	}

	[Fact]
	public void Toast_ShownThenGone()
	{
		Assert.Contains("ToastText: Purchases restored!", Do("tap HomeSettingsButton", "tap RestorePurchasesButton"));
		// Three seconds of waiting are enough for the toast to disappear.
		Assert.DoesNotContain("ToastText", Do("wait 3"));
	}

	[Fact]
	public void ProgressHintsAndUnlocks_KeptAcrossRuns()
	{
		// The hint count is read first, so the test holds whatever the starting count is; after
		// Restart the spent hint, the book unlocked by sharing, the book progress and the sharing
		// cooldown are all still in place.
		int hints = Settings.HintsRemaining;
		App.ProgressManager.SetBookCompletedPercentage("animals", 50);
		Settings.DecrementHintCounter();
		Do("tap HomePlayButton", "tap BookItem2", "tap FreeBookForSharingButton");
		Restart();
		Assert.Equal(hints - 1, Settings.HintsRemaining);
		Do("tap HomePlayButton");
		Assert.Contains("[BookItem2] Play", Screen);
		Assert.Equal(0.5f, Fill<BookButtonScript>("BookItem0"));
		Assert.False(Settings.CanGetFreeBookForSharing());
	}
}
