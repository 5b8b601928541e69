/*
 * Builds the row of answer slots for the puzzle's solution word and animates each solved letter
 * into its slot. SetupAnswerSlots must run first: it sizes the grid cells from the word length and
 * creates one slot per character. Each NotifyOfNewSolvedLetter call then spawns a letter tile and
 * looks up its target from slot positions cached on first use. It then starts a coroutine that
 * slides the tile in from one screen width to the left, spinning it upright and emitting particles
 * along the way.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class AnswerPanelController : MonoBehaviour {

	const float LETTER_ANGLE_ROTATION = 150.0f;
	const float LETTER_ROTATION_FACTOR = -320.0f;
	const float ROLL_IN_SPEED = 0.48f;
	
	const int PREFERRED_LETTER_COUNT = 8;
	const float DEFAULT_CELL_SIZE = 85;
	const float DEFAULT_FONT_SIZE = 60;
	const float DEFAULT_CIRCLE_SIZE = 80;
	const float DEFAULT_CIRCLE_INSET = 5;
	const float FONT_SCALE_PER_EXTRA_LETTER = 4;
	
	const float TIGHT_SPACING = 2;
	const float NORMAL_SPACING = 4;
	
	public ScramblePuzzleDefinition PuzzleDefinition;
	public GameplayController GameplayController;
	
	public GameObject AnswerLetterItem;
	
	public GameObject SlotPanelLayer;
	private List<GameObject> _slots = new List<GameObject>();
	
	public GridLayoutGroup SlotPanelGridLayout;
	public GameObject LetterPanelLayer;
	
	public AnswerParticlesGenerator AnswerParticlesGenerator;
	
	//slot information bindings
	bool _slotInfoUpdated = false;
	List<Vector3> _slotPositions = new List<Vector3>();
	
	float _adjustedCellSize;
	float _adjustedFontSize;
	float _adjustedCircleSize;
	bool _adjustedTight = false;
	
	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	int __setupIterator;
	/// <summary>
	/// Spaces in the word still get a slot, with its background made transparent, so slot indices
	/// line up with character positions in SolutionWord.
	/// </summary>
	public void SetupAnswerSlots() {
		
		Debug.Log("Setting up answer slots");
		
		//size the slots for the solution word
		AdjustSlotSizeForSolutionWord();

		
		__setupIterator = 0;
		
		_slots.Clear();
		
		for(__setupIterator = 0; __setupIterator < PuzzleDefinition.SolutionWord.Length; __setupIterator++) {
			Debug.Log("Setting up slot " + __setupIterator);
			GameObject newAnswerSlotItem = Instantiate(GameplayController.LetterSlotPrefab) as GameObject;
			
			RectTransform rectTrans = newAnswerSlotItem.GetComponent<RectTransform>();
			rectTrans.SetParent(SlotPanelLayer.transform);
			
			newAnswerSlotItem.transform.name = "SolutionLetterSlotItem" + __setupIterator;
			newAnswerSlotItem.transform.position = Vector3.zero;
			newAnswerSlotItem.transform.localScale = Vector3.one;
			
			//check for space
			if (PuzzleDefinition.SolutionWord[__setupIterator] == ' ') {
				//hide the background image for spaces
				var tempLetterSlot = newAnswerSlotItem.GetComponent<Image>();
				
				tempLetterSlot.color = Color.clear;
				
			}
			
			_slots.Add(newAnswerSlotItem);
		}
	}
	
	/// <summary>
	/// Words of up to eight letters keep the default sizes; longer words shrink the cells so the
	/// row stays as wide as eight default cells. For example, ten letters give cells of 85 * 8 / 10
	/// = 68, circles of 68 - 5 = 63, a font of 60 - (10 - 8) * 4 = 52, and the tight spacing of 2.
	/// </summary>
	void AdjustSlotSizeForSolutionWord() {
	
		if (PuzzleDefinition.SolutionWord.Length <= PREFERRED_LETTER_COUNT) {
			_adjustedCellSize = DEFAULT_CELL_SIZE;
			_adjustedCircleSize = DEFAULT_CIRCLE_SIZE;
			_adjustedFontSize = DEFAULT_FONT_SIZE;
			_adjustedTight = false;
			
		} else {
			//do the adjusting, try to fit it all on the screen
			_adjustedCellSize = ((DEFAULT_CELL_SIZE * PREFERRED_LETTER_COUNT)) / PuzzleDefinition.SolutionWord.Length;
			_adjustedCircleSize = _adjustedCellSize - DEFAULT_CIRCLE_INSET;
			_adjustedFontSize = DEFAULT_FONT_SIZE - ((PuzzleDefinition.SolutionWord.Length - PREFERRED_LETTER_COUNT) * 4);
			_adjustedTight = true;
		}
		
		
		// Cells are square, and the vertical spacing is always zero; only the horizontal gap
		// depends on the word length.
		SlotPanelGridLayout.cellSize = new Vector2(_adjustedCellSize, _adjustedCellSize);
		SlotPanelGridLayout.spacing = new Vector2(_adjustedTight ? TIGHT_SPACING : NORMAL_SPACING, 0);
	}
	
	public void NotifyOfNewSolvedLetter(char letter, int pos, bool withExtraSlideInDelay) {
		//roll the item in from off screen to the correct position
		Debug.Log(string.Format("AnswerPanelController.NotifyOfNewSolvedLetter() told to roll in letter {0} at position {1}", letter, pos));
		
		GameObject newAnswerLetterItem = Instantiate(AnswerLetterItem) as GameObject;
		RectTransform rectTrans = newAnswerLetterItem.GetComponent<RectTransform>();
		rectTrans.SetParent(LetterPanelLayer.transform);
		
		newAnswerLetterItem.transform.name = "AnswerLetterItem" + __setupIterator;
		newAnswerLetterItem.transform.position = Vector3.zero;
		newAnswerLetterItem.transform.localScale = Vector3.one;
		
		//apply correct letter size and adjust rotation so it spins in from the side
		newAnswerLetterItem.transform.rotation = Quaternion.AngleAxis(LETTER_ANGLE_ROTATION, Vector3.forward);
		
		// The tile takes the circle size, which is smaller than the cell for long words, so it
		// fits inside its slot.
		rectTrans.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, _adjustedCircleSize);
		rectTrans.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, _adjustedCircleSize);
		
		var letterText = newAnswerLetterItem.transform.FindChild("Text");
		
		var letterTextTrans = letterText.GetComponent<Text>();
		letterTextTrans.text = letter.ToString().ToUpper();
		letterTextTrans.fontSize = Mathf.RoundToInt(_adjustedFontSize);
		
		var desiredLetterPosition = GetPositionForLetterIndex(pos);
		
		Debug.Log("AnswerPanelController.NotifyOfNewSolvedLetter() - setting desired position to " + desiredLetterPosition);
		
		//start one screen width to the left of the slot
		Vector3 currentLetterPosition;
		currentLetterPosition = new Vector3();
		// Only x differs from the target, so the slide below moves the tile horizontally.
		currentLetterPosition.x = desiredLetterPosition.x - Screen.width;
		currentLetterPosition.y = desiredLetterPosition.y;
		currentLetterPosition.z = desiredLetterPosition.z;
		
		StartCoroutine(SlideInSolvedLetter(newAnswerLetterItem, currentLetterPosition, desiredLetterPosition, withExtraSlideInDelay));
	}
	
	/// <summary>
	/// Movement eases out: each frame the tile moves a growing fraction, moveBackLerp, of the
	/// remaining distance. Once moveBackLerp reaches 1, Lerp returns the target exactly, which ends
	/// the move by exact equality. At 0.48 per second, that takes at most about two seconds.
	/// </summary>
	IEnumerator SlideInSolvedLetter(GameObject newLetter, Vector3 currentLetterPosition, Vector3 desiredLetterPosition, bool withExtraSlideInDelay) {
		
		//wait at the intro screen for a while if desired
		if(withExtraSlideInDelay) {
			yield return new WaitForSeconds(0.8f);
		}
		
		bool moveDone = false, rotateDone = false;
		
		//move back towards the cell slot
		float moveBackLerp = 0.0f;
		float totalRotated = 0;
		
		// The per-frame spin is fixed from the first frame's delta, so the spin follows frame
		// count rather than time. At 1/60 s it is about -5.3 degrees per frame, and undoing the
		// 150 degree start tilt takes about 29 frames.
		float thisRotate = LETTER_ROTATION_FACTOR * Time.smoothDeltaTime;
		
		//the new onscreen position
		while (!moveDone || !rotateDone) {
			
			//update the movement
			if (!moveDone) {
				
				moveBackLerp += Time.smoothDeltaTime * ROLL_IN_SPEED;
				currentLetterPosition.x = Mathf.Lerp(currentLetterPosition.x, desiredLetterPosition.x, moveBackLerp);
				
				newLetter.transform.position = currentLetterPosition;
				
				AnswerParticlesGenerator.ShowParticleAtPosition(currentLetterPosition);
				
				moveDone = currentLetterPosition.x == desiredLetterPosition.x;
			}
			
			//update the rotation
			if (!rotateDone) {
				// The total runs negative because the spin goes the opposite way to the start
				// tilt; once it passes -150, the rotation is snapped to exactly zero to remove any
				// overshoot.
				if (totalRotated > -LETTER_ANGLE_ROTATION) {
					newLetter.transform.Rotate(0.0f, 0.0f, thisRotate);
	                totalRotated += thisRotate;
				} else {
					rotateDone = true;
					
					//force correct angle
					newLetter.transform.rotation = Quaternion.AngleAxis(0.0f, Vector3.forward);
				}
			}
			
			yield return null;
			
		}
		
		yield break;
	}

	
	//cached slot locations as needed
	Vector3 GetPositionForLetterIndex(int index) {
		//encapsulate recalculating slot position in case damaged
		if (!_slotInfoUpdated) {
			// Positions are read on first need rather than during setup, when each slot was just
			// placed at zero and the grid layout may not yet have moved it; after that, the cached
			// list is reused.
			UpdateSlotInfo();
		}
		
		// Indexes at or beyond the slot count log an error and yield Vector3.zero instead of
		// throwing.
		if (index >= _slotPositions.Count) {
			Debug.LogError(string.Format("AnswerPanelController.GetXPositionForLetterIndex() - Index ({0}) is greater than slot position count ({1})!", index, _slotPositions.Count));
			return Vector3.zero;
		}
		
		
		return _slotPositions[index];
	}
	
	int __slotIterator;
	bool __allAreSame;
	Vector3 __lastVector3;
	
	/// <summary>
	/// Copies every slot's world position into _slotPositions in slot order and marks the cache
	/// filled. At least one slot is needed, since _slots[0] seeds the comparison. If every slot
	/// shares one position, an error is logged, but the positions are still cached.
	/// </summary>
	void UpdateSlotInfo() {
		
		Debug.Log("UpdateSlotInfo()");
		
		_slotInfoUpdated = true;
		
		_slotPositions.Clear();
		
		__slotIterator = 0;
		__allAreSame = true;
		__lastVector3 = _slots[0].transform.position;
		
		for(__slotIterator = 0; __slotIterator < _slots.Count; __slotIterator++) {
			
			var slot = _slots[__slotIterator];
			
			_slotPositions.Add(slot.transform.position);
			
			Debug.Log(string.Format("Adding slot position {0} for slot named {1}", slot.transform.position, slot.name));
			
			//for sanity check
			if(slot.transform.position != __lastVector3) {
				__allAreSame = false;
			}
			
			__lastVector3 = slot.transform.position;
		}
		
		if (__allAreSame) {
			Debug.LogError("UpdateSlotInfO() - all slots were at the same position - this should not happen!");
		}
	}
}
