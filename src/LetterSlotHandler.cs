/*
 * On start, finds the LetterScrambleController above its parent and keeps it. A missing controller
 * is logged as information, not as an error.
 */
using UnityEngine;

public class LetterSlotHandler : MonoBehaviour {

	private LetterScrambleController _scrambleController;

	void Start() {
		_scrambleController = transform.parent.GetComponentInParent<LetterScrambleController>();

		if (_scrambleController == null) {
			UnityEngine.Debug.Log("LetterSlotHandler.Start() - Could not get reference to LetterScrambleController. This is okay on startup as designer slots are removed - should not occur after.");
		}
	}

	// Update is called once per frame
	void Update() {
	
	}
}
