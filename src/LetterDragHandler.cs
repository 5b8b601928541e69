using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Draggable tile that only moves horizontally; y and z always keep their current values.
/// LetterIndexPosition is the slot it occupies.
/// </summary>
public class LetterDragHandler : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler {

	private Vector3 DesiredLetterPosition = new Vector3(); // where this letter should be
	private Vector3 CurrentLetterPosition = new Vector3(); // where this letter currently is

	private bool _isDragging = false;

	public bool IsInCorrectPosition { get; private set; }

	public GameplayController GameplayController;

	private LetterScrambleController _scrambleController;
	private CanvasGroup _canvas;
	private Image _image;

	public int DefaultLetterIndexPosition;
	public int LetterIndexPosition;
	private float LastXPosition;
	public char Letter;

	private Transform _thisTransform;
	private int _thisInstanceID;

	private bool __firstPositionUpdateHasOccurred = false;

	private bool __lerpAlreadyRunning = false;
	private float __moveBackLerp = 0.0f;

	private static Color HINT_COLOR_CORRECT = new Color(195.0f / 255.0f, 1.0f, 195.0f / 255.0f);
	private static Color HINT_COLOR_INCORRECT = new Color(1.0f, 160.0f / 255.0f, 160.0f / 255.0f);


	// Use this for initialization
	void Start() {

		_thisTransform = transform;
		_thisInstanceID = GetInstanceID();

		this.IsInCorrectPosition = false;

		// Searching starts at the parent, so a controller on this tile itself is skipped.
		_scrambleController = _thisTransform.parent.GetComponentInParent<LetterScrambleController>();
		if (_scrambleController == null) {
			UnityEngine.Debug.LogError("LetterDragHandler.Start() - Could not get reference to LetterScrambleController!");
		}

		_canvas = _thisTransform.GetComponent<CanvasGroup>();
		if (_canvas == null) {
			UnityEngine.Debug.LogError("LetterDragHandler.Start() - Could not get reference to CanvasGroup! " + this.name);
		}

		_image = _thisTransform.GetComponent<Image>();
		if (_image == null) {
			UnityEngine.Debug.LogError("LetterDragHandler.Start() - Could not get reference to Image! " + this.name);
		}

		// Each tile starts in its default slot; its screen position is resolved once the
		// controller's slots are ready.
		LetterIndexPosition = DefaultLetterIndexPosition;

		StartCoroutine(DoFirstPositionUpdate());
	}

	// Update is called once per frame
	void Update() {
	
	}


	private IEnumerator DoFirstPositionUpdate() {

		// wait a frame for scramble controller to set up slot positions
		yield return null;

		__firstPositionUpdateHasOccurred = false;

		// Polls once per frame until SlotPositionsAreReady, then runs the body a single time.
		while (!__firstPositionUpdateHasOccurred) {

			// wait for setup
			if (_scrambleController.SlotPositionsAreReady) {
				__firstPositionUpdateHasOccurred = true;
				DesiredLetterPosition = _scrambleController.GetPositionForLetterIndex(LetterIndexPosition);

				LastXPosition = DesiredLetterPosition.x;

				CurrentLetterPosition.x = LastXPosition;
				CurrentLetterPosition.y = DesiredLetterPosition.y;
				CurrentLetterPosition.z = DesiredLetterPosition.z;

				// Snap directly to the slot so the first lerp starts at the target instead of
				// sliding in from the prefab position.
				_thisTransform.position = DesiredLetterPosition;

				// lerp to home position
				StartCoroutine(LerpLetterToHomePosition());
			}

			yield return null;
		}
	}

	// use lerp to smoothly shift this letter to its desired position, including other letters around it
	private static int __lerping = 0;
	private IEnumerator LerpLetterToHomePosition() {


		// if we already have an instance of this lerping, stop it and restart
		// this way a lot of lerps could be triggered, but only one will run this portion,
		// and we prevent this from lerping in an infinite loop since it may be triggered multiple times before its current position
		// is adjusted.
		if (__lerpAlreadyRunning) {
			// Resetting the shared progress makes the running lerp restart its easing toward the
			// updated DesiredLetterPosition.
			__moveBackLerp = 0.0f;
			yield break; // kill the rest
		}

		__lerpAlreadyRunning = true;
		__lerping++;

		__moveBackLerp = 0.0f;

		// The exact float compare terminates because Mathf.Lerp clamps t and returns the target at
		// t >= 1. At 60 fps t grows about 0.014 per frame and reaches 1 after about 72 frames.
		while (_thisTransform.position.x != DesiredLetterPosition.x) {

			// While dragging, OnDrag owns the position; the lerp waits without advancing t.
			if (_isDragging) {
				yield return null; // this just prevents infinite loops, we can wait until the drag is completed
			} else {			
				__moveBackLerp += Time.smoothDeltaTime / 1.2f;

				CurrentLetterPosition.x = Mathf.Lerp(CurrentLetterPosition.x, DesiredLetterPosition.x, __moveBackLerp);
				CurrentLetterPosition.y = _thisTransform.position.y;
				CurrentLetterPosition.z = _thisTransform.position.z;
				_thisTransform.position = CurrentLetterPosition;

				if (_thisTransform.position.x == DesiredLetterPosition.x) {
					break;
				}
				yield return null; 
			}
		}

		__lerpAlreadyRunning = false;
		__lerping--;
	}

	public void OnBeginDrag(PointerEventData eventData) {

		if (_scrambleController.ScrambleSolved) {
			return;
		}

		// In hint mode, tiles already in their correct slot are locked in place.
		if (_scrambleController.HintModeEnabled && IsInCorrectPosition) {
			return;
		}

		_isDragging = true;
		_scrambleController.LetterBeingDragged = this.gameObject;
		// Lets pointer raycasts reach whatever is under the dragged tile.
		_canvas.blocksRaycasts = false;
		// Last sibling is drawn on top of the other tiles.
		_thisTransform.SetAsLastSibling();

		this.GameplayController.LastAdjustedWord = (LetterScrambleController)_scrambleController;

		this.GameplayController.RefreshAllRowButtons();
	}
		
	public void OnDrag(PointerEventData eventData) {

		if (_isDragging) {
			LastXPosition = eventData.position.x;
			CurrentLetterPosition.x = LastXPosition;
			__onDragTempVector.x = LastXPosition;
			__onDragTempVector.y = _thisTransform.position.y;
			__onDragTempVector.z = _thisTransform.position.z;
			_thisTransform.position = __onDragTempVector;

			// get slot that this is closest to
			__odClosestSlot = _scrambleController.GetClosestAvailableSlotIndexFromPosition(_thisTransform.position.x);

			// Only a change of nearest free slot reassigns this tile and shifts the others.
			if (__odClosestSlot != LetterIndexPosition) {

				this.GameplayController.HasALetterBeenMoved = true;
				UpdateThisLettersPosition(__odClosestSlot, true);
			}
		}
	}

	public void OnEndDrag(PointerEventData eventData) {

		bool wasDragging = _isDragging;
		_isDragging = false;

		// Once solved, or when the drag never began (a tile locked by a hint), ending a drag
		// neither counts a move nor re-evaluates the word.
		if (wasDragging && !_scrambleController.ScrambleSolved) {

			// we only update the actual things when the thing is not solved
			// this way we can debug when all letters are in right position
			_scrambleController.LetterBeingDragged = null;
			_scrambleController.EvaluateSpelledWord();
			_canvas.blocksRaycasts = true;

			_scrambleController.UpdateRowButtonsVisibility();

			this.GameplayController.IncrementMovesTaken();
		}
			
		// Runs even when solved so the released tile still settles into its slot.
		StartCoroutine(LerpLetterToHomePosition());
	}
		
	private int __odClosestSlot = 0;
	public void UpdateThisLettersPosition(int slotIndex, bool reorganize) {

		LetterIndexPosition = slotIndex;
		DesiredLetterPosition = _scrambleController.GetPositionForLetterIndex(LetterIndexPosition);
		// Keeping y and z means only the horizontal distance is animated.
		DesiredLetterPosition.y = _thisTransform.position.y;
		DesiredLetterPosition.z = _thisTransform.position.z;
		StartCoroutine(LerpLetterToHomePosition());

		// reorganize asks the controller to shift the other tiles around this one.
		if (reorganize) {
			_scrambleController.OrganizeLetterTilesAroundUpdatedLetter(this);
		}
	}

	public void UpdateLetterIsCorrect(bool correct) {
		this.IsInCorrectPosition = correct;
	}

	public void UpdateLetterHintColor(bool letterIsCorrect) {
		if (_scrambleController.ScrambleSolved) {
			// A solved word overrides hint colours with plain white.
			_image.color = Color.white;
		} else {
			_image.color = letterIsCorrect ? HINT_COLOR_CORRECT : HINT_COLOR_INCORRECT;
		}
	}

	// tmp vector for onDrag to save reallocating for every update
	private Vector3 __onDragTempVector = new Vector3();

}
