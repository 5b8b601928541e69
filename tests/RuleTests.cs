/*
 * Checks game rules directly against SharedAppData's managers and against single word rows, rather
 * than only through screen text. It covers how progress is averaged from puzzles to pages to
 * books, book locks and unlocks, hint limits, several cooldowns and throttles kept as saved dates
 * or times, and how a word row handles drags and hints. OpenRow opens a puzzle of book 0 page 0
 * with the help marked as seen and returns one row's controller, and Spelled reads that row's
 * letters back as a string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Prefs = PreviewLabs.PlayerPrefs;

public class RuleTests : PlayTest
{
	ProgressManager Progress { get { return App.ProgressManager; } }
	BookManager Books { get { return App.BookManager; } }
	ScrambleBookDefinition Book(int i) { return App.Books[i]; }

	static string Spelled(LetterScrambleController row)
	{
		// Orders the letters by their slot position, not by child order, so the string matches
		// what the row displays.
		return new string(row.GetComponentsInChildren<LetterDragHandler>().OrderBy(l => l.LetterIndexPosition).Select(l => l.Letter).ToArray());
	}

	LetterScrambleController OpenRow(int puzzle, int row)
	{
		Settings.SetAlreadySeenHelp(true);
		OpenPuzzle(0, 0, puzzle);
		return Visible<LetterScrambleController>("WordAreaItem" + row);
	}

	[Fact]
	public void Progress_AveragesPuzzlesIntoPagesAndBooks()
	{
		var animals = Book(0);
		var birds = Books.GetPageDetails(animals, animals.BookPages[0]);
		var cats = Books.GetPageDetails(animals, animals.BookPages[1]);
		var tvShow = birds.Puzzles[1];

		// Three solved words count as 50% of tvShow; birds averages that with its untouched first
		// puzzle to 25%, and animals averages birds with untouched cats to 12.5%.
		Progress.SetPuzzleWordsCompleted(animals, birds, tvShow, new List<string> { "TEST", "VERY", "SHOW" }, true);
		Assert.Equal(50f, Progress.GetPuzzleProgressCompleted(animals, birds, tvShow), 3);
		Assert.Equal(25f, Progress.GetPageCompletedPercentage("animals", "birds"), 3);
		Assert.Equal(12.5f, Progress.GetBookCompletedPercentage("animals"), 3);
		Assert.Equal(3, Progress.GetPuzzleWordsCompleted(animals, birds, tvShow).Count);

		// Marking the puzzle 100% clears its saved word list, as the next check shows.
		Progress.SetPuzzleProgressCompleted(animals, birds, tvShow, 100f, true);
		Progress.SetPuzzleProgressCompleted(animals, birds, birds.Puzzles[0], 100f, true);
		Assert.Empty(Progress.GetPuzzleWordsCompleted(animals, birds, tvShow));
		Assert.True(Progress.GetPageIsCompleted(animals, birds));
		Assert.False(Progress.GetBookIsCompleted(animals));

		Progress.SetPuzzleProgressCompleted(animals, cats, cats.Puzzles[0], 100f, true);
		Assert.True(Progress.GetBookIsCompleted(animals));
		// A book with no saved progress reads 0.
		Assert.Equal(0f, Progress.GetBookCompletedPercentage("food"));
	}

	[Fact]
	public void BookLocks_DefaultSettingsAndUnlockAllPurchase()
	{
		var travel = Book(2);
		Assert.False(Books.IsBookLocked(Book(0)));
		Assert.True(Books.IsBookLocked(travel));
		Assert.False(Books.AreAllBooksUnlocked());
		// Travel is the only locked book, so the random pick must return it, and it returns null
		// once nothing is left locked.
		Assert.Same(travel, Books.GetRandomBookToUnlock());

		Settings.GiveUserBookForBeatingBook(travel);
		Assert.False(Books.IsBookLocked(travel));
		Assert.True(Books.AreAllBooksUnlocked());
		Assert.Null(Books.GetRandomBookToUnlock());

		// Resetting progress relocks a book won by beating another; restoring the unlock-all
		// purchase then unlocks every book.
		Progress.ResetAllProgress();
		Assert.True(Books.IsBookLocked(travel));
		Unibiller.SetPurchaseCountForTests("com.daltelor.wjlb.unlockallbooks", 1);
		App.LicensingManager.RestorePurchases();
		Assert.False(Books.IsBookLocked(travel));
		Assert.True(Books.AreAllBooksUnlocked());
	}

	[Fact]
	public void Hints_StartAt15_CappedAt99_NeverBelowZero()
	{
		Assert.Equal(15, Settings.HintsRemaining);
		// Sixteen decrements from 15 stop at 0, never going below it.
		for (int i = 0; i < 16; i++)
		{
			Settings.DecrementHintCounter();
		}
		Assert.Equal(0, Settings.HintsRemaining);
		Assert.False(Settings.HasAHintToUse());

		// Adding 100 to 0 is capped at 99.
		Settings.IncrementHintCounter(100, false);
		Assert.Equal(99, Settings.HintsRemaining);
		Assert.True(Settings.HasAHintToUse());
	}

	[Fact]
	public void UnreadableCooldownDate_ReadsAsLongAgo_AndIsTracked()
	{
		// A stored date that cannot be parsed reads as DateTime.MinValue, so the cooldown counts
		// as long expired, and the failure is reported as an analytics event.
		Prefs.SetString("LastFreeHintsForPlayingGiven", "garbage");
		Assert.Equal(DateTime.MinValue, Settings.LastFreeHintsForPlayingGiven);
		Assert.Contains("event: Errors, Errors.FailedToParseDate, LastFreeHintsForPlayingGiven, 1", Analytics.Hits);
	}

	[Fact]
	public void BackButton_ThrottledFor025Seconds()
	{
		Assert.True(App.DoBackButtonAfterThrottling());
		// A second press within 0.25 s is refused; after 0.3 s it is accepted again.
		Assert.False(App.DoBackButtonAfterThrottling());
		Host.RunSeconds(0.3f);
		Assert.True(App.DoBackButtonAfterThrottling());
	}

	[Fact]
	public void Interstitial_ThrottledFor120SecondsAfterShowing()
	{
		var ads = Visible<InterstitialAdController>("_PersistingContainer");
		App.LastFullScreenAdShownTime = DateTime.Now;
		Assert.True(ads.ShouldBeThrottled());
		// 121 s ago is past the 120 s window, so ads are no longer throttled.
		App.LastFullScreenAdShownTime = DateTime.Now.AddSeconds(-121);
		Assert.False(ads.ShouldBeThrottled());
	}

	[Fact]
	public void FreeBookForSharing_CooldownOf7200Seconds()
	{
		Assert.True(Settings.CanGetFreeBookForSharing());
		Settings.GiveUserBookForSharing(Book(2));
		Assert.False(Settings.CanGetFreeBookForSharing());

		// Dates are stored in round-trip "o" format; 7100 s ago is still inside the 7200 s
		// cooldown, and 7201 s is past it.
		Prefs.SetString("LastFreeBookForSharingGiven", DateTime.Now.AddSeconds(-7100).ToString("o"));
		Assert.False(Settings.CanGetFreeBookForSharing());
		Prefs.SetString("LastFreeBookForSharingGiven", DateTime.Now.AddSeconds(-7201).ToString("o"));
		Assert.True(Settings.CanGetFreeBookForSharing());
	}

	[Fact]
	public void WordRow_DragShiftsOthers_HintLocksCorrectLetters()
	{
		var row = OpenRow(0, 0);
		Assert.Equal("SIRTF", Spelled(row));
		// Row 0 of puzzle 0 starts as SIRTF; moving F from slot 4 to slot 0 shifts the others
		// right, giving FSIRT.
		Do("drag 0 4 0");
		Assert.Equal("FSIRT", Spelled(row));
		Assert.Equal(4, row.GetClosestAvailableSlotIndexFromPosition(row.GetPositionForLetterIndex(4).x));

		Do("tap HintButton0");
		Assert.True(row.HintModeEnabled);
		// In FSIRT, the hint locks F and T, which are already in place, so a drop at slot 4 goes
		// to the nearest free slot, 3, and a drop at slot 0 goes to 1.
		Assert.Equal(3, row.GetClosestAvailableSlotIndexFromPosition(row.GetPositionForLetterIndex(4).x));
		Assert.Equal(1, row.GetClosestAvailableSlotIndexFromPosition(row.GetPositionForLetterIndex(0).x));

		// Dragging the locked F changes nothing; moving S from slot 1 to slot 3 then gives FIRST.
		Do("drag 0 0 2");
		Assert.Equal("FSIRT", Spelled(row));
		Do("drag 0 1 3");
		Assert.Equal("FIRST", Spelled(row));
		Assert.True(row.ScrambleSolved);
	}

	[Fact]
	public void WordRow_SolvedOnlyWhenSpellingTheSolution()
	{
		var row = OpenRow(1, 5);
		// NEWT is a word but not this row's solution, so the row stays unsolved and its completed
		// background hidden.
		Do("drag 5 2 0", "drag 5 3 1", "drag 5 3 2");
		Assert.Equal("NEWT", Spelled(row));
		Assert.False(row.ScrambleSolved);
		Assert.False(row.CompletedBackground.gameObject.activeSelf);

		Do("drag 5 2 0", "drag 5 2 1");
		Assert.Equal("WENT", Spelled(row));
		Assert.True(row.ScrambleSolved);
		// Five drags have been made; once the row is solved, a further drag neither counts as a
		// move nor changes the letters.
		Assert.Contains("Moves: 5", Do("drag 5 3 0"));
		Assert.Equal("WENT", Spelled(row));
	}

	[Fact]
	public void MasterWord_SolvedLetterSkipsSpaces()
	{
		var row = OpenRow(1, 3);
		// Logged captures the message sent when the solved row hands its letter to the master
		// word; the test expects H to arrive at position 4.
		string log = Logged("drag 3 2 0", "drag 3 3 1", "drag 3 3 2");
		Assert.Equal("WHEN", Spelled(row));
		Assert.Contains("told to roll in letter H at position 4", log);
	}
}
