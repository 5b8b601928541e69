/*
 * Builds and runs one scrambled word row. Start creates one slot and one letter tile per
 * character, centres the slots, marks the slot whose letter feeds the puzzle's answer, and
 * finishes setup a frame later. The public slot methods find the nearest usable slot for an x
 * position and shift the other tiles around a moved one. EvaluateSpelledWord reads the tiles'
 * slots against the solution. Hint mode colours letters and locks correctly placed ones in their
 * slots.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// One word row: builds its slots and letter tiles, reorders tiles while one is dragged, checks the
/// spelled word and drives the row's hint button.
/// </summary>
public class LetterScrambleController : MonoBehaviour {

	const float SLOT_PITCH = 90.0f;

	public LetterSlotsOwner SlotsOwner;
	public GameObject LettersHolder;
	public Button HintButton;
	public Image CompletedBackground;

	public ScrambledWord WordDefinition;
	public GameplayController GameplayController;
	public int PuzzleRowIndex;
	/// <summary>
	/// Set before Start; a word solved earlier is built already spelled out and starts as solved.
	/// </summary>
	public bool WordAlreadySolved;

	public bool ScrambleSolved;
	public bool HintModeEnabled;
	public bool SlotPositionsAreReady;
	public GameObject LetterBeingDragged;

	private List<GameObject> _slots = new List<GameObject>();
	private List<LetterDragHandler> _letters = new List<LetterDragHandler>();

	private SettingsManager Settings { get { return SharedAppData.Instance.SettingsManager; } }

	#region Setup
	void Start() {
		ScrambleSolved = WordAlreadySolved;
		HintModeEnabled = false;
		SlotPositionsAreReady = false;

		// designer slots go; the word's own slots are built below
		foreach (Transform child in SlotsOwner.transform) {
			Destroy(child.gameObject);
		}

		string word = WordAlreadySolved ? WordDefinition.SolutionText : WordDefinition.ScrambledText;
		for (int i = 0; i < word.Length; i++) {
			GameObject slot = Instantiate(GameplayController.LetterSlotPrefab) as GameObject;
			slot.transform.SetParent(SlotsOwner.transform, false);
			slot.transform.name = "LetterSlotItem" + i;
			// Centres the row on the owner: for a 5-letter word (5 - 1) / 2 = 2, so slot 0 sits at
			// -2 * 90 = -180 and slot 4 at +180.
			slot.transform.localPosition = new Vector3((i - (word.Length - 1) / 2f) * SLOT_PITCH, 0f, 0f);
			_slots.Add(slot);

			if (i == WordDefinition.SolutionLetterIndex) {
				GameObject indicator = Instantiate(GameplayController.KeyCharIndicatorPrefab) as GameObject;
				indicator.transform.SetParent(slot.transform, false);
				indicator.transform.localPosition = Vector3.zero;
			}

			GameObject tile = Instantiate(GameplayController.LetterItemPrefab) as GameObject;
			tile.transform.SetParent(LettersHolder.transform, false);
			tile.transform.name = "LetterItem" + i;
			tile.GetComponentInChildren<Text>().text = word[i].ToString();

			LetterDragHandler letter = tile.GetComponent<LetterDragHandler>();
			letter.Letter = word[i];
			// Both start at the character's place in the built word; LetterIndexPosition is the
			// one this class reads as the tile's current slot.
			letter.DefaultLetterIndexPosition = i;
			letter.LetterIndexPosition = i;
			letter.GameplayController = GameplayController;
			_letters.Add(letter);
		}

		CompletedBackground.gameObject.SetActive(ScrambleSolved);
		UpdateRowButtonsVisibility();

		StartCoroutine(FinishSetupAfterFrame());
	}

	// slots are placed above; a frame lets the tiles and the answer panel's layout start first
	private IEnumerator FinishSetupAfterFrame() {
		yield return null;

		SlotPositionsAreReady = true;
		UpdateRowButtonsVisibility();

		if (WordAlreadySolved) {
			GameplayController.AnswerPanel.NotifyOfNewSolvedLetter(WordDefinition.SolutionText[WordDefinition.SolutionLetterIndex], GetAnswerPosition(), true);
		}
	}

	// where this row's letter stands in the solution word: the PuzzleRowIndex-th non-space character
	private int GetAnswerPosition() {
		string solution = GameplayController.PuzzleDefinition.SolutionWord;
		int letterCount = -1;
		for (int i = 0; i < solution.Length; i++) {
			// Example: for "NEW YORK" and row 3, the non-space letters count 0 to 3 at N, E, W and
			// Y, so it returns 4, the index of Y in the full string including the space.
			if (solution[i] != ' ' && ++letterCount == PuzzleRowIndex) {
				return i;
			}
		}
		Debug.LogError("LetterScrambleController.GetAnswerPosition() - no letter for row " + PuzzleRowIndex + " in " + solution);
		return PuzzleRowIndex;
	}
	#endregion

	#region Slots
	public Vector3 GetPositionForLetterIndex(int index) {
		return _slots[index].transform.position;
	}

	// in hint mode a correct letter (other than the dragged one) locks its slot
	private bool IsLockedByHint(LetterDragHandler letter) {
		return HintModeEnabled && letter.IsInCorrectPosition && letter.gameObject != LetterBeingDragged;
	}

	/// <summary>
	/// Skips slots held by a hint-locked letter and returns -1 when no slot is left; on equal
	/// distances the lower index wins because the comparison is strict.
	/// </summary>
	public int GetClosestAvailableSlotIndexFromPosition(float x) {
		int closest = -1;
		float closestDistance = float.MaxValue;
		for (int i = 0; i < _slots.Count; i++) {
			if (_letters.Exists(l => l.LetterIndexPosition == i && IsLockedByHint(l))) {
				continue;
			}
			float distance = Mathf.Abs(_slots[i].transform.position.x - x);
			if (distance < closestDistance) {
				closestDistance = distance;
				closest = i;
			}
		}
		return closest;
	}

	/// <summary>
	/// Moves every unlocked tile other than moved into the leftover slots, keeping their current
	/// order. Example: tiles in slots 0 to 3, and the tile from slot 0 now at 2: the free slots are
	/// 0, 1 and 3, so the others, sorted as 1, 2, 3, go to 0, 1, 3.
	/// </summary>
	public void OrganizeLetterTilesAroundUpdatedLetter(LetterDragHandler moved) {
		List<int> freeSlots = new List<int>();
		for (int i = 0; i < _slots.Count; i++) {
			// A slot is free unless moved now sits in it or a hint-locked letter holds it.
			if (i != moved.LetterIndexPosition && !_letters.Exists(l => l != moved && l.LetterIndexPosition == i && IsLockedByHint(l))) {
				freeSlots.Add(i);
			}
		}

		List<LetterDragHandler> others = _letters.FindAll(l => l != moved && !IsLockedByHint(l));
		others.Sort((a, b) => a.LetterIndexPosition.CompareTo(b.LetterIndexPosition));

		for (int i = 0; i < others.Count; i++) {
			if (others[i].LetterIndexPosition != freeSlots[i]) {
				others[i].UpdateThisLettersPosition(freeSlots[i], false);
			}
		}
	}
	#endregion

	#region Evaluation
	public void EvaluateSpelledWord() {
		if (ScrambleSolved) {
			return;
		}

		string solution = WordDefinition.SolutionText;
		char[] spelled = new char[_slots.Count];
		foreach (LetterDragHandler letter in _letters) {
			spelled[letter.LetterIndexPosition] = letter.Letter;
			bool correct = letter.Letter == solution[letter.LetterIndexPosition];
			letter.UpdateLetterIsCorrect(correct);
			if (HintModeEnabled) {
				letter.UpdateLetterHintColor(correct);
			}
		}

		if (string.Compare(new string(spelled), solution) != 0) {
			return;
		}

		Debug.Log("LetterScrambleController.EvaluateSpelledWord() - solved " + solution);
		ScrambleSolved = true;
		CompletedBackground.gameObject.SetActive(true);
		// solved letters turn white
		_letters.ForEach(l => l.UpdateLetterHintColor(true));

		// After a solve, the answer panel gets the key letter and its place in the solution first,
		// and then progress is saved, the whole answer is checked and every row's buttons are
		// refreshed.
		GameplayController.AnswerPanel.NotifyOfNewSolvedLetter(solution[WordDefinition.SolutionLetterIndex], GetAnswerPosition(), false);
		GameplayController.SaveProgressIfShould();
		GameplayController.EvaluateIfMasterWordSolved();
		GameplayController.RefreshAllRowButtons();
	}
	#endregion

	#region Hints
	/// <summary>
	/// With no hint left it opens the get-hints screen and spends nothing; otherwise it takes one
	/// hint unless hints are unlimited, turns on hint mode and re-evaluates so the letters get
	/// their hint colours.
	/// </summary>
	public void HintButtonPressed() {
		if (!Settings.HasAHintToUse()) {
			Debug.Log("LetterScrambleController.HintButtonPressed() - no hints left, showing get hints");
			GameplayController.ScreenController.HintsButtonPressed();
			return;
		}

		if (!Settings.HasUnlimitedHints()) {
			Settings.DecrementHintCounter();
		}
		HintModeEnabled = true;
		GameplayController.HasAHintBeenUsed = true;

		EvaluateSpelledWord();
		UpdateRowButtonsVisibility();
	}

	public void UpdateRowButtonsVisibility() {
		bool show = SlotPositionsAreReady && !ScrambleSolved && !HintModeEnabled && !GameplayController.ForceButtonsHidden;
		show = show && (!Constants.HINTS_OnlyOnActiveWord || GameplayController.LastAdjustedWord == this);
		HintButton.gameObject.SetActive(show);
	}
	#endregion
}
