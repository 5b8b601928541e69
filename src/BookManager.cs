/*
 * Loads word-scramble book definitions and the puzzles of a single page from JSON text assets
 * under Resources, and works out which books are still locked. Book and page state lives in
 * SharedAppData. PopulateSelectedPage replaces the selected page with its loaded details, and
 * LoadPuzzleDetails then picks a puzzle from that page. Lock checks combine the licensing model's
 * unlock-all purchase, each book's LockedByDefault flag and the book IDs stored in settings.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using Newtonsoft.Json;

public class BookManager {

	public BookManager() {

	}

	/// <summary>
	/// Resolved through SharedAppData on every access, so the manager sees whichever settings
	/// instance is current at call time.
	/// </summary>
	private SettingsManager Settings {
		get {
			return SharedAppData.Instance.SettingsManager;
		}
	}

	private ILicensingModel LicensingModel {
		get {
			return SharedAppData.Instance.LicensingManager;
		}
	}

	private const string PUZZLE_DEFINITIONS_FOLDER = "PuzzleDefinitions";
	private const string BOOK_DEFINITON_FILE = "BookAndPagesDefinition"; // file with all books and pages listed

	/// <summary>
	/// One generator is kept for the instance, so repeated GetRandomBookToUnlock calls draw from a
	/// single sequence.
	/// </summary>
	private System.Random randNum = new System.Random();

	/// <summary>
	/// Builds fixed in-memory books without touching Resources. Only the first page has a filled
	/// puzzle, and most other pages have no puzzle list at all.
	/// </summary>
	public List<ScrambleBookDefinition> GetTestBooks() {

		List<ScrambleBookDefinition> testBooks = new List<ScrambleBookDefinition>() {
			new ScrambleBookDefinition {
				FriendlyName = "AnimalsTest",
				FolderName = "Animals",
				BookPages = new List<ScramblePageDefinition>() {
					new ScramblePageDefinition {
						FriendlyName = "Birds",
						Puzzles = new List<ScramblePuzzleDefinition>() {
							new ScramblePuzzleDefinition {
								ScrambledWords = new List<ScrambledWord>(){new ScrambledWord { ScrambledText = "estt", SolutionText = "test"},
									new ScrambledWord { ScrambledText = "yerv", SolutionText = "very"},
									new ScrambledWord { ScrambledText = "hows", SolutionText = "show"},
									new ScrambledWord { ScrambledText = "newh", SolutionLetterIndex = 1, SolutionText = "when"},
									new ScrambledWord { ScrambledText = "toh", SolutionLetterIndex = 1, SolutionText = "hot"},
									new ScrambledWord { ScrambledText = "twne", SolutionText = "went"}
								},
								ScramblePuzzleID = "puzzleID",
								SolutionWord = "tv show"
							},
							new ScramblePuzzleDefinition(),
							new ScramblePuzzleDefinition(),
							new ScramblePuzzleDefinition(),
							new ScramblePuzzleDefinition(),
							new ScramblePuzzleDefinition(),
							new ScramblePuzzleDefinition()
						}
					},
					new ScramblePageDefinition {
						FriendlyName = "Cat Breeds Test"
					},
					new ScramblePageDefinition {
						FriendlyName = "Dinosaurs"
					},
					new ScramblePageDefinition {
						FriendlyName = "Dog Breeds"
					}
				}
			},
			new ScrambleBookDefinition {
				FriendlyName = "FoodTest",
				FolderName = "Food",
				BookPages = new List<ScramblePageDefinition>() {
					new ScramblePageDefinition {
						FriendlyName = "Cakes"
					},
					new ScramblePageDefinition {
						FriendlyName = "Candies"
					},
					new ScramblePageDefinition {
						FriendlyName = "Condiments"
					}
				}
			}
		};

		return testBooks;
	}

	public List<ScrambleBookDefinition> GetRealBooks() {
		
		string __books_json = string.Empty;
		TextAsset __bookDefinitions = null;

		// The path is held in a shared field that GetPageDetails also overwrites. Resources.Load
		// takes it relative to a Resources folder and without a file extension.
		__fullPath = Path.Combine(PUZZLE_DEFINITIONS_FOLDER, BOOK_DEFINITON_FILE);

		__bookDefinitions = (TextAsset)Resources.Load(__fullPath, typeof(TextAsset));
		StringReader reader = new StringReader(__bookDefinitions.text);
		__books_json = reader.ReadToEnd();
		reader.Close();

		// The whole book list is parsed in one pass from the single definition file.
		List<ScrambleBookDefinition> __books = JsonConvert.DeserializeObject<List<ScrambleBookDefinition>>(__books_json);

		return __books;
	}

	/// <summary>
	/// Relies on SelectedBook and SelectedPage already being set, and must run before
	/// LoadPuzzleDetails so the page has its puzzles.
	/// </summary>
	public void PopulateSelectedPage() {
		ScramblePageDefinition pg = GetPageDetails(SharedAppData.Instance.SelectedBook, SharedAppData.Instance.SelectedPage);
		SharedAppData.Instance.SelectedPage = pg;
	}
	private string __fullPath = null;
	public ScramblePageDefinition GetPageDetails(ScrambleBookDefinition book, ScramblePageDefinition page) {

		// check if the page already has list of puzzles defined, don't need to do anything
		if (page.Puzzles != null && page.Puzzles.Count > 0) {
			Debug.Log("BookManager.PopulateSelectedPage() - puzzles list already populated, returning existing details.");
			return page;
		}

		// The path is built from the PuzzleDefinitions folder, then the book's folder, then the
		// page's file name.
		__fullPath = Path.Combine(PUZZLE_DEFINITIONS_FOLDER, book.FolderName);
		__fullPath = Path.Combine(__fullPath, page.FileNameWithoutExtension());
		
		TextAsset pageDetailsTextArea = (TextAsset)Resources.Load(__fullPath, typeof(TextAsset));
		// On a missing asset the page passed in gets an empty puzzle list, so the early-return
		// check above does not skip it on a later call.
		if (pageDetailsTextArea == null) {
			UnityEngine.Debug.LogError("Unable to load puzzle definition! " + __fullPath);
			page.Puzzles = new List<ScramblePuzzleDefinition>();
			return page;
		}
		StringReader reader = new StringReader(pageDetailsTextArea.text);
		string page_json = reader.ReadToEnd();
		reader.Close();
		
		// The parsed page is a new object, and the page passed in is not modified. Callers must
		// use the returned value, as PopulateSelectedPage does.
		ScramblePageDefinition newPage = JsonConvert.DeserializeObject<ScramblePageDefinition>(page_json);

		return newPage;
	}

	// loads the details for the puzzle with the given id into the shared app data
	public void LoadPuzzleDetails(ScramblePageDefinition page, string puzzleID) {

		// Where is deferred, so Any, Count and FirstOrDefault each rerun the filter; with no match,
		// no puzzle is selected.
		var thisPuzzle = page.Puzzles.Where(p => p.ScramblePuzzleID == puzzleID);
		if (!thisPuzzle.Any()) {
			UnityEngine.Debug.LogError("Unable to find matching puzzle id! " + puzzleID);
		}

		if (thisPuzzle.Count() > 1) {
			UnityEngine.Debug.LogError("Found multiple instances of matching puzzle id, just using the first one. " + puzzleID);
		}

		SharedAppData.Instance.SelectedPuzzle = thisPuzzle.FirstOrDefault();
	}

	/// <summary>
	/// The checks run in order: the unlock-all purchase, then the default flag, then the per-book
	/// unlock list in settings. Any one of them unlocks the book.
	/// </summary>
	public bool IsBookLocked(ScrambleBookDefinition book) {

		// see if they unlocked all the books
		if (LicensingModel.HasPurchasedUnlockAllBooks) {
			return false;
		}

		// check if not locked by default
		if (!book.LockedByDefault) {
			return false;
		}

		// check if the user has selected freeing this up
		if (this.Settings.BookIDsUnlocked.Contains(book.UniqueBookID)) {
			return false;
		}

		// if none of those are true, it should be locked
		return book.LockedByDefault;
	}

	/// <summary>
	/// Returns false when no books are loaded. Otherwise it stops at the first locked book.
	/// </summary>
	public bool AreAllBooksUnlocked() {

		if (SharedAppData.Instance.Books == null) {
			UnityEngine.Debug.LogError("BookManager.AreaAnyBooksLeftToUnlock() - no books loaded yet! returning false");
			return false;
		}

		bool allBooksUnlocked = true;
		foreach (ScrambleBookDefinition book in SharedAppData.Instance.Books) {

			if (IsBookLocked(book)) {
				allBooksUnlocked = false;
				break;
			}
		}

		return allBooksUnlocked;
	}

	public List<ScrambleBookDefinition> GetLockedBooks() {

		if (SharedAppData.Instance.Books == null) {
			return null;
		}
			
		// Each book is checked against the purchase and settings state at the moment of the call.
		List<ScrambleBookDefinition> lockedBooks = SharedAppData.Instance.Books.Where(b => IsBookLocked(b)).ToList();

		return lockedBooks;
	}

	public ScrambleBookDefinition GetRandomBookToUnlock() {
		List<ScrambleBookDefinition> availableBooks = GetLockedBooks();

		// Both the unloaded case and the all-unlocked case yield null.
		if (availableBooks == null || availableBooks.Count == 0) {
			return null;
		}

		// Next(count) returns an index from 0 to count minus 1. For example, with 3 locked books
		// it picks index 0, 1 or 2.
		ScrambleBookDefinition nextBook = availableBooks[randNum.Next(availableBooks.Count)];

		return nextBook;
	}
		
}
