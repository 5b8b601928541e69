using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Xml.Serialization;
using System;
public class GameplayController : MonoBehaviour
{
    // = = = = = = = SetupContentCanvas constants = = = = = = =
    public const int TopPadding = 20;
    public const int BottomPadding = 180; // leftover padding gets added here
    public const int WordRowHeight = 120;
    public const int WordRowSpacing = 10;

    // = = = = = = = Public vars = = = = = = =
    public int MovesTaken;
    public GameObject WordAreaItemPrefab; // row
    public GameObject LetterSlotPrefab; // out-row
    public GameObject LetterItemPrefab; // letter
    public GameObject KeyCharIndicatorPrefab;
    public ScrollRect CenterScrollArea; // scroll
    public GameplayScreenController ScreenController;
    public AnswerPanelController AnswerPanel; // bottom out-row
    public GameObject WordStackAreaPanel; // content

    public PuzzleTitleBarController TitleBarController; // this object's title bar

    public HelpOverlaysController HelpController;

    public BannerAdController BannerAdController;

    public LetterScrambleController LastAdjustedWord;

    public bool ForceButtonsHidden;
    public bool HasALetterBeenMoved;
    public bool HasAHintBeenUsed;

    public ScramblePuzzleDefinition PuzzleDefinition;

    // = = = = = = = Private vars = = = = = = =
    private List<LetterScrambleController> WordScrambles = new List<LetterScrambleController>();

    private int __popIndex;
    private float __popPosY;
    private Vector2 __popVector2;

    private bool __allCompleted;
    private bool _wasPreviouslyCompleted;

    // = = = = = = = = = = = Methods  = = = = = = = = = =

    void Start()
    {
        PuzzleDefinition = SharedAppData.Instance.SelectedPuzzle;

        HasALetterBeenMoved = false;
        ForceButtonsHidden = false;
        HasAHintBeenUsed = false;

        // reset moves
        MovesTaken = 0;

        TitleBarController.PuzzleDefinition = PuzzleDefinition;
        TitleBarController.UpdateFields();

        AnswerPanel.PuzzleDefinition = PuzzleDefinition;
        AnswerPanel.SetupAnswerSlots();
            
        // Populate word stacks, true if help is being shown, meaning banner should not start yet
        bool shouldStartBanner = PopulateWordStackAreaPanel();

        // Row buttons are refreshed one frame later so the rows built above have run their own
        // setup first.
        StartCoroutine(KickOffRefreshAllRowButtons());
                
        // The banner starts only when help is not being shown; otherwise it is left to whatever
        // runs once the help panels are dismissed.
        if (shouldStartBanner == false)
        {
            BannerAdController.StartBannerAd();
        }
    }

    void Update()
    {

    }
    // returns true if help panels are being shown
	private bool PopulateWordStackAreaPanel() {
		// reset counter
		__popIndex = 0;

		// adjust vert
		__popPosY = 0f;

		// reset this
		__popVector2 = Vector2.zero;

		// keep track of already-solved WordScrambles so we can show as complete
		List<string> solvedWords = SharedAppData.Instance.ProgressManager.GetPuzzleWordsCompleted(SharedAppData.Instance.SelectedBook, SharedAppData.Instance.SelectedPage, SharedAppData.Instance.SelectedPuzzle);

		// flush existing contents
		ClearChildren(WordStackAreaPanel);

		// flush scramble list
		WordScrambles.Clear();

		// initial padding
		__popPosY = -TopPadding;

		// Iterate over all this puzzle's definition's word scrambles
        foreach (ScrambledWord wordScramble in PuzzleDefinition.ScrambledWords)
        {
			GameObject newWordArea = Instantiate(WordAreaItemPrefab) as GameObject;
			RectTransform areaTransform = newWordArea.GetComponent<RectTransform>();

			areaTransform.SetParent(WordStackAreaPanel.transform);

			// basic unity stuff
			newWordArea.transform.name = "WordAreaItem" + __popIndex;
			newWordArea.transform.position = Vector3.zero;
			newWordArea.transform.localScale = Vector3.one;

			// position at the bottom
			__popVector2.y = __popPosY;
			areaTransform.offsetMin = Vector2.zero;
			areaTransform.offsetMax = Vector2.zero;
			areaTransform.anchoredPosition = __popVector2;
			areaTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, WordRowHeight);

			// quick check to see if this word has been solved so completed green background shows correctly
			LetterScrambleController scramble = newWordArea.GetComponentInChildren<LetterScrambleController>();
			scramble.WordDefinition = wordScramble;
			scramble.GameplayController = this;
			scramble.PuzzleRowIndex = __popIndex;
			// Solved state is matched by solution text, so two rows with the same solution text
			// both count as solved once that word is saved.
			scramble.WordAlreadySolved = solvedWords.Contains(wordScramble.SolutionText);

			WordScrambles.Add(scramble);

			// advance index and popPosY
			__popIndex++;
			// Each row moves the cursor down by 130 units (120 row plus 10 spacing), so with three
			// words the rows sit at -20, -150 and -280 and the cursor ends at -410.
			__popPosY -= WordRowHeight + WordRowSpacing;
		}

		// account for bottom padding
        __popPosY -= BottomPadding;

		// set outer area's size and position
		RectTransform stackAreaTransform = WordStackAreaPanel.GetComponent<RectTransform>();
		// The content height is the absolute cursor after bottom padding; for three words that is
		// 410 plus 180, giving 590, so the scroll view can reach the last row.
		stackAreaTransform.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Bottom, 0f, Mathf.Abs(__popPosY));

		// adjust scroll area to top
		CenterScrollArea.verticalNormalizedPosition = 1f;

        // Help is shown only on a first visit when the first two words are both unsolved; puzzles
        // with fewer than two words never show it, and the index checks rely on that count test
        // running first.
        if ((SharedAppData.Instance.SettingsManager.HasAlreadySeenHelp == false) &&
			(PuzzleDefinition.ScrambledWords.Count >= 2) &&
		    (solvedWords.Contains(PuzzleDefinition.ScrambledWords[0].SolutionText) == false) &&
		    (solvedWords.Contains(PuzzleDefinition.ScrambledWords[1].SolutionText) == false))
		{
            HelpController.StartShowingHelpPanels();
            return true;
		}
        else
        {
            return false;
        }
    }


	// Utility for nuking all the children of a GameObject
	private void ClearChildren(GameObject go) {
		List<GameObject> children = new List<GameObject>();
		
		foreach (Transform child in go.transform)
			children.Add(child.gameObject);
		
		// Children are collected first and destroyed afterwards so the transform is not changed
		// while it is being enumerated; Destroy takes effect at frame end.
		children.ForEach(child => Destroy(child));
	}

    public void IncrementMovesTaken()
    {
        MovesTaken++;
        TitleBarController.UpdateFields();
    }



    IEnumerator KickOffRefreshAllRowButtons()
    {
        // wait a frame
        yield return null;
        RefreshAllRowButtons();
    }

    public void RefreshAllRowButtons()
    {
        foreach (LetterScrambleController scramble in WordScrambles)
        {
            scramble.UpdateRowButtonsVisibility();
        }
    }

    // just in case, we iterate over our scrambles and evaluate again
    public void EvaluateIfMasterWordSolved()
    {
        // Solved state is read again from every row rather than trusted from the caller; an empty
        // row list counts as all completed.
        __allCompleted = true;
        foreach (LetterScrambleController scramble in WordScrambles)
        {
            if (scramble.ScrambleSolved == false)
            {
                __allCompleted = false;
                break;
            }
        }

        // if anything not complete, just return
        if (__allCompleted == false)
        {
            return;
        }
        else
        {
            CompleteGame();
        }

    }

    private void CompleteGame()
    {
        ScreenController.PuzzleCompleted();
    }


    // returns the first unsolved LetterScrambleController
    public LetterScrambleController GetFirstUnansweredScramble() {
        if (WordScrambles == null || WordScrambles.Count == 0) {
            Debug.LogError("GameplayController.GetFirstUnansweredScramble() - WordScrambles not set!");
            return null;
        }
        foreach (LetterScrambleController scramble in WordScrambles) {
            if (scramble.ScrambleSolved == false) {
                return scramble;
            }
        }

        // Reaching here means every row is solved, and callers get null.
        Debug.LogError("GameplayController.GetPositionOfFirstUnansweredScramble - Couldn't find an unanswered scramble!");
        return null;
    }

    // returns a list of complete words
    List<string> GetFinishedWords() {
        List<string> finishedWords = new List<string>();
        foreach (LetterScrambleController scramble in WordScrambles) {
            if (scramble.ScrambleSolved == true) {
                finishedWords.Add(scramble.WordDefinition.SolutionText);
            }
        }
        return finishedWords;
    }

    public SettingsManager Settings {
		get { return SharedAppData.Instance.SettingsManager; }
	}

	public void CreditBackUnusedHints() {
		// iterate over scrambles checking each one if it wasn't a finished puzzle and if it
		// had hintmode turned on -- 1 hint per such puzzle
		int hintsToCredit = 0;
		foreach (LetterScrambleController scramble in WordScrambles) {
			// One hint comes back per row left unsolved with hint mode on; solved rows keep their
			// spent hint.
			if (!scramble.ScrambleSolved && scramble.HintModeEnabled) hintsToCredit++;
		}

		if (Settings != null) {
			if (hintsToCredit > 0) Settings.IncrementHintCounter(hintsToCredit, true, "You got {0} hints back");
		} else {
			Debug.LogError("GameplayController.CreditBackUnusedHints() - Settings is null, cannot give back hints!");
		}
	}

    public void BackButtonPressed()
    {
        List<string> finishedWords = GetFinishedWords();

        // Progress is saved before leaving so the words solved this session are stored before the
        // scene changes.
        SaveProgressIfShould(finishedWords);

        ScreenController.GoBack(finishedWords);
    }

    private bool ShouldSave(List<string> wordsFinished) {
        // if we were complete, and there's nothing to save, don't save
        _wasPreviouslyCompleted = SharedAppData.Instance.ProgressManager.GetPuzzleIsCompleted(SharedAppData.Instance.SelectedBook.UniqueBookID,
                                                                                              SharedAppData.Instance.SelectedPage.UniquePageID,
                                                                                              SharedAppData.Instance.SelectedPuzzle.ScramblePuzzleID);
        // A puzzle already marked complete is not overwritten by an empty word list, which would
        // otherwise wipe its saved words.
        if( _wasPreviouslyCompleted && (wordsFinished.Count == 0) ) return false;

        return true;
    }

    public void SaveProgressIfShould()
    {
        List<string> finishedWords = GetFinishedWords();
        SaveProgressIfShould(finishedWords);
    }

    private void SaveProgressIfShould(List<string> wordsFinished) {
        if( ShouldSave(wordsFinished) ) {
            SaveProgress(wordsFinished);
        }
    }

    private void SaveProgress(List<string> wordsFinished) {
        ScreenController.SaveProgress(wordsFinished);
    }
}
