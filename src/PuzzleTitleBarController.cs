using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Gameplay title bar: the puzzle's name as the puzzle list shows it, the moves taken and the hints left.
/// </summary>
public class PuzzleTitleBarController : MonoBehaviour {

	public GameplayController GameplayController;
	public Text TitleText;
	public Text MovesText;
	public Text HintsText;

	public ScramblePuzzleDefinition PuzzleDefinition;

	private SettingsManager Settings { get { return SharedAppData.Instance.SettingsManager; } }

	#region Events
	void Start() {
		NotificationCenter.DefaultCenter.AddObserver(this, "OnHintsRemainingChanged");
	}

	void OnHintsRemainingChanged() {
		UpdateFields();
	}
	#endregion

	public void UpdateFields() {
		// numbered as the puzzle list labels it, 1-based
		TitleText.text = string.Format("Word #{0}", SharedAppData.Instance.SelectedPage.Puzzles.IndexOf(PuzzleDefinition) + 1);
		MovesText.text = string.Format("Moves: {0}", GameplayController.MovesTaken);
		HintsText.text = string.Format("Hints: {0}", Settings.HasUnlimitedHints() ? "∞" : Settings.HintsRemaining.ToString());
	}
}
