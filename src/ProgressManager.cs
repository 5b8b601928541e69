/*
 * Stores completion progress for books, pages and puzzles as floats from 0 to 100 in PlayerPrefs,
 * along with each puzzle's solved-word list as a comma-separated string. Writes enter at the
 * puzzle level: SetPuzzleWordsCompleted derives a puzzle percentage from its word list, and
 * SetPuzzleProgressCompleted stores it. It then recomputes the page as the average of its puzzles
 * and the book as the average of its pages, in that order, since the book reads the freshly stored
 * page values. Private overloads pass saveNow false, so a chain of writes ends in one Flush by the
 * outermost caller.
 */
using System;
using System.Collections.Generic;
using System.Text;
using PreviewLabs;

public class ProgressManager
{
    /// <summary>
    /// Scratch values shared by the calculation methods; each call overwrites them, so they carry
    /// no meaning between calls.
    /// </summary>
    private float __tempFloat1;
    private float __tempFloat2;
    private float __pageTemp1;
    private float __puzzleProgress;
    private int __wordsCompleted;
    private string __joinedWords;
    private string __tempResetString;

    /// <summary>
    /// Each key joins the prefix and the IDs with "_", so the prefix's own trailing underscore is
    /// doubled: book "b1" gives "BP__b1". Changing a prefix or the separator leaves earlier saved
    /// progress unread.
    /// </summary>
    private string BOOK_PROGRESS_PREFIX = "BP_";
    private string PAGE_PROGRESS_PREFIX = "PP_";
    private string PUZZLE_PROGRESS_PREFIX = "PZP_";
    private string PUZZLEWORDS_PROGRESS_PREFIX = "PZW_";


    public ProgressManager()
    {

    }


    private BookManager BookManager
    {
        get { return SharedAppData.Instance.BookManager; }
    }


	public void Init()
	{
        // ping the playerprefs to preload async
        PlayerPrefs.HasKey("test");
	}



    //
    // Book progress stuff
    //
    private string GetBookProgressString(string bookID)
    {
        return string.Format("{0}_{1}", BOOK_PROGRESS_PREFIX, bookID);
    }


	public float GetBookCompletedPercentage(string bookID)
    {
        // A book that has never been written reads as 0.
        float returnValue = PlayerPrefs.GetFloat(GetBookProgressString(bookID), 0);
        return returnValue;
	}


    public bool GetBookIsCompleted(ScrambleBookDefinition book)
    {
        var value = this.GetBookCompletedPercentage(book.UniqueBookID);
        // Completion means any value of 100 or more, the same test used for pages and puzzles.
        return (value >= 100);
    }


	public void SetBookCompletedPercentage(string bookID, float completed)
	{
        this.SetBookCompletedPercentage(bookID, completed, true);
	}


    /// <summary>
    /// With saveNow false the write stays unflushed, for a caller that flushes once after several
    /// writes.
    /// </summary>
    private void SetBookCompletedPercentage(string bookID, float completed, bool saveNow)
    {
        PlayerPrefs.SetFloat(GetBookProgressString(bookID), completed);

        if (saveNow)
        {
            PlayerPrefs.Flush();
        }
    }


    /// <summary>
    /// Recomputes the book value from the stored page values, so those pages must already be
    /// refreshed.
    /// </summary>
    private void RefreshBookProgress(ScrambleBookDefinition book, bool saveNow)
    {
        // now update the page completed percentage
        this.__tempFloat1 = 0;
        this.__tempFloat2 = 0;

        // sum up pages
        foreach (var page in book.BookPages)
        {
            // Pages at 100 and 50 add up to 1.0 + 0.5 = 1.5; dividing by 2 pages and multiplying
            // by 100 stores 75.
            this.__tempFloat1 = this.__tempFloat1 + (this.GetPageCompletedPercentage(book.UniqueBookID, page.UniquePageID) / 100f);
        }

        __tempFloat2 = (this.__tempFloat1 / (book.BookPages.Count * 1.0f)) * 100f;

        SetBookCompletedPercentage(book.UniqueBookID, __tempFloat2, false);

        if (saveNow)
            PlayerPrefs.Flush();
    }



    //
    // Page Progress Stuff
    //
    private string GetPageProgressString(string bookID, string pageID)
    {
        return string.Format("{0}_{1}_{2}", PAGE_PROGRESS_PREFIX, bookID, pageID);
    }


    public float GetPageCompletedPercentage(string bookID, string pageID)
    {
        float returnValue = PlayerPrefs.GetFloat(GetPageProgressString(bookID, pageID), 0);
        return returnValue;
    }


    public bool GetPageIsCompleted(ScrambleBookDefinition book, ScramblePageDefinition page)
    {
        var value = this.GetPageCompletedPercentage(book.UniqueBookID, page.UniquePageID);
        return (value >= 100);
    }


	public void SetPageCompletedPercentage(string bookID, string pageID, float completed)
	{
        this.SetPageCompletedPercentage(bookID, pageID, completed, true);
    }


    private void SetPageCompletedPercentage(string bookID, string pageID, float completed, bool saveNow)
    {
        PlayerPrefs.SetFloat(GetPageProgressString(bookID, pageID), completed);

        if (saveNow)
        {
            PlayerPrefs.Flush();
        }
    }


    /// <summary>
    /// Rebuilds the page value from its stored puzzle values and writes it unflushed.
    /// </summary>
    private void RefreshPageProgress(ScrambleBookDefinition book, ScramblePageDefinition page, bool saveNow)
    {
        // now update the page completed percentage
        this.__pageTemp1 = 0;

        // sum up puzzles
        foreach (var puzzle in page.Puzzles)
        {
            // Puzzles at 100, 0 and 50 give (1 + 0 + 0.5) / 3 * 100 = 50.
            this.__pageTemp1 = this.__pageTemp1 +  (this.GetPuzzleProgressCompleted(book, page, puzzle) / 100f);
        }

        __tempFloat1 = (this.__pageTemp1  / (page.Puzzles.Count * 1.0f)) * 100f;

        SetPageCompletedPercentage(book.UniqueBookID, page.UniquePageID, __tempFloat1, false);

        if (saveNow)
            PlayerPrefs.Flush();
    }




    //
    // Puzzle Progress Stuff
    //



    private string GetPuzzleProgressString(string bookID, string pageID, string puzzleID)
    {
        return string.Format("{0}_{1}_{2}_{3}", this.PUZZLE_PROGRESS_PREFIX, bookID, pageID, puzzleID);
    }


    public bool GetPuzzleIsCompleted(string bookID, string pageID, string puzzleID)
    {
        // A puzzle that was never saved reads as 0 and so counts as incomplete.
        var value = PlayerPrefs.GetFloat(GetPuzzleProgressString(bookID, pageID, puzzleID), 0);
        return (value >= 100);
    }



	/// <summary>
	/// Counts the puzzle's words whose SolutionText appears in completedWords: finding 3 of 4 gives
	/// 3 / 4 * 100 = 75. Each repeat of a word in ScrambledWords is counted, and extra entries in
	/// completedWords are ignored.
	/// </summary>
	private void SetPuzzleProgressCompleted(ScrambleBookDefinition book, ScramblePageDefinition page, ScramblePuzzleDefinition puzzle, List<string> completedWords, bool saveNow)
    {
        __wordsCompleted = 0;

        foreach (var word in puzzle.ScrambledWords)
        {
            if (completedWords.Contains(word.SolutionText))
                __wordsCompleted++;
        }

        
        // now calculate percentage
        this.__puzzleProgress = (float)__wordsCompleted / (float)puzzle.ScrambledWords.Count * 100f;

        SetPuzzleProgressCompleted(book, page, puzzle, __puzzleProgress, false);

        if (saveNow)
            PlayerPrefs.Flush();
    }


	/// <summary>
	/// Stores the puzzle value, then cascades to the page and the book. At 100 or more the
	/// word-list key is removed while the stored percentage stays at 100.
	/// </summary>
	public void SetPuzzleProgressCompleted(ScrambleBookDefinition book, ScramblePageDefinition page, ScramblePuzzleDefinition puzzle, float completedPercentage, bool saveNow)
	{
        PlayerPrefs.SetFloat(GetPuzzleProgressString(book.UniqueBookID, page.UniquePageID, puzzle.ScramblePuzzleID), completedPercentage);

        // recalculate page + book
        this.RefreshPageProgress(book, page, false);
        this.RefreshBookProgress(book, false);
        
        // if the puzzle is complete, then delete the words so it'll reset properly the next time - aka, we're just going to let this code auto reset things if theyre complete
        if (completedPercentage >= 100)
            PlayerPrefs.DeleteKey(GetPuzzleWordsCompletedString(book.UniqueBookID, page.UniquePageID, puzzle.ScramblePuzzleID));

        if (saveNow)
            PlayerPrefs.Flush();
    }


    public float GetPuzzleProgressCompleted(ScrambleBookDefinition book, ScramblePageDefinition page, ScramblePuzzleDefinition puzzle)
    {
        var value = PlayerPrefs.GetFloat(GetPuzzleProgressString(book.UniqueBookID, page.UniquePageID, puzzle.ScramblePuzzleID), 0);
        return value;
    }




    //
    // Puzzle Word Progress Stuff
    //
    private string GetPuzzleWordsCompletedString(string bookID, string pageID, string puzzleID)
    {
        return string.Format("{0}_{1}_{2}_{3}", this.PUZZLEWORDS_PROGRESS_PREFIX, bookID, pageID, puzzleID);
    }


	public void SetPuzzleWordsCompleted(ScrambleBookDefinition book, ScramblePageDefinition page, ScramblePuzzleDefinition puzzle, List<string> completedWords, bool saveNow)
	{
        // The list is joined here with StringArrayHelpers and split again in
        // GetPuzzleWordsCompleted, so both must use the same format.
        __joinedWords = StringArrayHelpers.TurnStringArrayToCommaSeperatedString(completedWords);

        PlayerPrefs.SetString(GetPuzzleWordsCompletedString(book.UniqueBookID, page.UniquePageID, puzzle.ScramblePuzzleID), __joinedWords);

        // Progress is written after the word list, so a puzzle reaching 100 deletes the list and
        // starts fresh next time.
        this.SetPuzzleProgressCompleted(book, page, puzzle, completedWords, false);

        if (saveNow)
            PlayerPrefs.Flush();
    }


    public List<string> GetPuzzleWordsCompleted(ScrambleBookDefinition book, ScramblePageDefinition page,  ScramblePuzzleDefinition puzzle)
    {
        __joinedWords = PlayerPrefs.GetString(GetPuzzleWordsCompletedString(book.UniqueBookID, page.UniquePageID, puzzle.ScramblePuzzleID));
        var results = StringArrayHelpers.TurnCommaSeperatedStringToStringArray(__joinedWords);
        return results;
    }




    //
    // All Progress stuff
    //
    public void ResetPuzzleProgress(ScrambleBookDefinition book, ScramblePageDefinition page, ScramblePuzzleDefinition puzzle)
    {
        // Zeroes the puzzle first, then writes an empty word list. That write recomputes the
        // percentage from zero matches and flushes once at the end.
        SetPuzzleProgressCompleted(book, page, puzzle, 0f, false);
        SetPuzzleWordsCompleted(book, page, puzzle, new List<string>(), true);
    }



    public void ResetAllProgress()
    {
        // Deletes every key in the store, not only the prefixed progress keys.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Flush();
    }
}
