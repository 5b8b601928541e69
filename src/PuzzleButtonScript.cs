using UnityEngine;
using UnityEngine.UI;

public class PuzzleButtonScript : MonoBehaviour
{
	public Image CheckmarkImage;
	public Image PlayButtonImage;
	public Image ProgressFillImage;
	public Text PuzzleText;

	public NavigationController NavController;

	public ScrambleBookDefinition Book;
	public ScramblePageDefinition Page;
	public ScramblePuzzleDefinition Puzzle;

	/// <summary>
	/// As the page buttons: a checkmark when completed, otherwise the play button and a fill of
	/// percent / 100.
	/// </summary>
	public void UpdateIsCompletedIndicator(float percent, bool completed)
	{
		CheckmarkImage.gameObject.SetActive(completed);
		PlayButtonImage.gameObject.SetActive(!completed);
		ProgressFillImage.fillAmount = completed ? 1f : percent / 100f;
	}

	public void PuzzlePressed()
	{
		NavController.StartPlayingGame(Book, Page, Puzzle.ScramblePuzzleID);
	}
}
