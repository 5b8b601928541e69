/*
 * Drives the puzzle screen through the PlayTest commands and checks the screen text, saved
 * progress, hint counts and analytics hits that result. Most tests mark the help as already seen
 * so the tutorial stays out of the way, then open a puzzle by book, page and puzzle index. "drag
 * row from to" moves a letter between slots of one word row, and "tap Name" presses a named
 * button. Row builds the lines a word row shows, so a whole row can be matched inside Screen, and
 * Hit searches the analytics log for an action.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.UI;
using Xunit;

public class GameplayJobTests : PlayTest
{
	// a word row as the screen lists it: its label, then its letters left to right
	static string Row(int row, string letters)
	{
		// For example, Row(1, "FIT") gives "Row: 1", then "Letter: F", "Letter: I" and "Letter:
		// T", each on its own line.
		return "Row: " + row + "\n" + string.Join("\n", letters.Select(c => "Letter: " + c));
	}

	static bool Hit(string action)
	{
		// Matches by substring, so an action name also matches longer hits that carry extra fields
		// after it.
		return Analytics.Hits.Any(h => h.Contains(action));
	}

	[Fact]
	public void Puzzle_ShowsItsWords_KeepingSolvedOnes()
	{
		Settings.SetAlreadySeenHelp(true);
		Do("tap HomePlayButton", "tap BookItem1", "tap PageItem0");
		// FIT is saved as solved before the puzzle opens, so the asserts below check that saved
		// words come back already solved: row 1 shows RowSolved where the other rows still show
		// their hint buttons.
		App.ProgressManager.SetPuzzleWordsCompleted(App.SelectedBook, App.SelectedPage, App.SelectedPage.Puzzles[0], new List<string> { "FIT" }, true);
		Do("tap PuzzleItem0");

		Assert.Contains("TitleText: Word #1", Screen);
		Assert.Contains(Row(0, "NEP") + "\n[HintButton0]", Screen);
		Assert.Contains(Row(1, "FIT") + "\nRowSolved: Solved", Screen);
		Assert.Contains(Row(2, "DER") + "\n[HintButton2]", Screen);
		// The newlines on both sides make this match only a whole line holding the single letter
		// I.
		Assert.Contains("\nText: I\n", Screen);
	}

	[Fact]
	public void Drag_CountsMoves_AndSolvedWordRollsItsLetterIn()
	{
		Settings.SetAlreadySeenHelp(true);
		OpenPuzzle(1, 0, 0);

		// Row 0 of this puzzle starts as NEP, and moving slot 2 (P) to slot 0 gives PNE; the next
		// drag moves E from slot 2 to slot 1, giving PEN.
		Do("drag 0 2 0");
		Assert.Contains("MovesText: Moves: 1", Screen);
		Assert.Contains(Row(0, "PNE"), Screen);

		Do("drag 0 2 1");
		Assert.Contains("MovesText: Moves: 2", Screen);
		Assert.Contains(Row(0, "PEN") + "\nRowSolved: Solved", Screen);
		Assert.Contains("\nText: P\n", Screen);
	}

	[Fact]
	public void Hint_FixesCorrectLetters_AndUnusedOnesComeBackOnLeaving()
	{
		Settings.SetAlreadySeenHelp(true);
		OpenPuzzle(1, 0, 0);

		Do("tap HintButton0");
		Assert.Contains("HintsText: Hints: 14", Screen);
		// One hint moves the count from 15 to 14 and puts row 0 into hint mode.
		Assert.True(Visible<LetterScrambleController>("WordAreaItem0").HintModeEnabled);
		Assert.Contains("MovesText: Moves: 0", Do("drag 0 1 0")); // the hinted E is locked: no move
		Do("drag 0 2 0"); // the hinted E stays in slot 1, so N goes to the end
		Assert.Contains(Row(0, "PEN") + "\nRowSolved: Solved", Screen);

		// This second hint is never used before leaving, so going back refunds it (13 to 14),
		// while the hint that helped solve row 0 stays spent.
		Do("tap HintButton1");
		Assert.Contains("HintsText: Hints: 13", Screen);
		Do("tap GameplayBackButton");
		Assert.Contains("ToastText: You got 1 hints back", Screen);
		Assert.Equal(14, Settings.HintsRemaining);
	}

	[Fact]
	public void GetHints_GivesFreeHints_OnCooldown_AndRefusesPurchases()
	{
		Settings.SetAlreadySeenHelp(true);
		OpenPuzzle(1, 0, 0);

		Do("tap HintsButton");
		// Free hints add up from 15: the video gives 5 (20) and playing gives 10 (30), after which
		// the play button stays non-interactable while its cooldown runs.
		Assert.Contains("HintsLeftText: 15", Screen);
		Assert.Contains("[HintsForVideoButton] Get 5 free hints", Screen);
		Do("tap HintsForVideoButton");
		Assert.Contains("HintsLeftText: 20", Screen);
		Do("tap HintsForPlayButton");
		Assert.Contains("HintsLeftText: 30", Screen);
		Assert.False(Visible<Button>("HintsForPlayButton").interactable);

		// Purchases end in an error toast and leave both the count and the unlimited flag
		// unchanged.
		Do("tap Buy50HintsButton");
		Assert.Contains("ToastText: An error occurred", Screen);
		Do("tap BuyUnlimitedHintsButton");
		Assert.Contains("ToastText: An error occurred", Screen);
		Assert.Contains("HintsLeftText: 30", Screen);
		Assert.False(Settings.HasUnlimitedHints());
	}

	[Fact]
	public void SolvedPuzzle_SavesProgress_ReturnsToList_WithThrottledInterstitial()
	{
		Settings.SetAlreadySeenHelp(true);
		OpenPuzzle(0, 0, 0); // FANCY: SIRTF, LCSAS, NAPT, RUOTSC, YTR
		// Ten drags solve the five rows; the first two turn SIRTF into FSIRT, then FIRST.
		Do("drag 0 4 0", "drag 0 1 3", "drag 1 1 0", "drag 1 3 2", "drag 2 2 0", "drag 2 2 1", "drag 3 5 0", "drag 3 3 1", "drag 3 2 3", "drag 4 0 2");
		Assert.Contains("[PuzzleCompletedButton]", Screen);

		Do("tap PuzzleCompletedButton");
		// The page is not complete because birds has a second, untouched puzzle: 100% on one
		// puzzle gives 50% for the page, and animals has a second page at 0, so the book reads
		// 25%.
		Assert.DoesNotContain("[PageCompletedButton]", Screen);
		Assert.Contains("[PuzzleItem0] Word #1 Completed", Screen);
		Assert.Equal(100f, App.ProgressManager.GetPuzzleProgressCompleted(App.SelectedBook, App.SelectedPage, App.SelectedPuzzle));
		Assert.Equal(50f, App.ProgressManager.GetPageCompletedPercentage("animals", "birds"));
		Assert.Equal(25f, App.ProgressManager.GetBookCompletedPercentage("animals"));
		Assert.True(Hit("Ads.Interstitial.Chartboost.ShowedAd"));

		// Returning from a second puzzle right after the first ad falls inside the throttle
		// window, so no second interstitial is shown.
		Do("tap PuzzleItem1", "tap GameplayBackButton");
		Assert.True(Hit("Ads.Interstitial.Chartboost.NotShownAsThrottled"));
	}

	[Fact]
	public void LeavingEarly_KeepsSolvedWords()
	{
		Settings.SetAlreadySeenHelp(true);
		OpenPuzzle(1, 0, 0);
		// Only row 1 (FIT) is solved, so after leaving, the puzzle still offers Play and the saved
		// list holds just that word.
		SolveRow(1);
		Do("tap GameplayBackButton");

		Assert.Contains("[PuzzleItem0] Word #1 Play", Screen);
		Assert.Equal(new[] { "FIT" }, App.ProgressManager.GetPuzzleWordsCompleted(App.SelectedBook, App.SelectedPage, App.SelectedPuzzle));
	}

	[Fact]
	public void BeatingABook_UnlocksAndShowsALockedBook_WithRewardMoment()
	{
		Settings.SetAlreadySeenHelp(true);
		OpenPuzzle(1, 0, 0);
		// Solving all three rows of book 1's only remaining puzzle completes the page and then the
		// book, which unlocks travel.
		for (int row = 0; row < 3; row++) SolveRow(row);
		Do("tap PuzzleCompletedButton");
		Assert.Contains("PageCompletedPageTitleText: Cakes", Screen);
		Do("tap PageCompletedButton");
		Assert.Contains("BookCompletedMessage: Book completed!", Screen);
		Do("tap BookCompletedButton");

		Assert.Contains("[GotItButton]", Screen);
		Assert.Contains("travel", Settings.BookIDsUnlocked);
		Assert.False(Hit("book_complete_moment_id")); // the reward moment waits for the new book to be seen
		Do("tap GotItButton");
		Assert.True(Hit("Ads.Kiip.ShowRewardInterstitial.Success, book_complete_moment_id"));
		Do("tap PuzzlesBackButton", "tap PagesBackButton");
		Assert.Contains("[BookItem2] Play", Screen);
	}

	[Fact]
	public void Tutorial_EndsBySkipOrThroughCheckmarks_ThenBannerStarts()
	{
		// The help-seen flag is not set here, so the tutorial shows, and no banner is requested
		// until it ends.
		OpenPuzzle(1, 0, 0);
		Assert.Contains("[HelpSkipButton]", Screen);
		Assert.False(Hit("Ads.Banner.AdMob.AdRequested"));
		Do("tap HelpSkipButton");
		Assert.DoesNotContain("HelpTitle", Screen);
		Assert.True(Settings.HasAlreadySeenHelp);
		Assert.True(Hit("Ads.Banner.AdMob.AdRequested"));

		Settings.SetAlreadySeenHelp(false);
		// Reopening the puzzle with the flag cleared runs the tutorial again; this time each step
		// (a drag, a hint, another drag) is followed by its checkmark until the third one ends it.
		Do("tap GameplayBackButton", "tap PuzzleItem0", "drag 1 2 0", "tap HelpCheckmark1Button", "tap HintButton0", "drag 0 2 0");
		Assert.Contains("[HelpCheckmark2Button]", Screen);
		Do("tap HelpCheckmark2Button", "tap HelpCheckmark3Button");
		Assert.DoesNotContain("HelpTitle", Screen);
		Assert.True(Settings.HasAlreadySeenHelp);
	}

	[Fact]
	public void Banner_ShownInGameplay_HiddenOnLeaving()
	{
		Settings.SetAlreadySeenHelp(true);
		OpenPuzzle(1, 0, 0);
		Assert.True(Hit("Ads.Banner.AdMob.AdRequested"));

		// Logged captures console output, so leaving gameplay must write the ad removal call
		// there.
		Assert.Contains("AmazonAds.removeAds()", Logged("tap GameplayBackButton"));
	}
}
