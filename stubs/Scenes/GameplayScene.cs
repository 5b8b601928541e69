// Stand-in for the Unity GameplayScene and its word-row, slot, letter and answer prefabs, built in code.
using UnityEngine;
using UnityEngine.UI;

public static partial class GameScenes
{
	static void BuildGameplayScene()
	{
		var ads = Child(null, "Ads");
		var banner = ads.gameObject.AddComponent<BannerAdController>();
		Fill(banner); // AmazonAdListener
		var unityAds = ads.gameObject.AddComponent<UnityAdsController>();

		var screenRect = Child(null, "GameplayScreen", W, H);
		var screen = screenRect.gameObject.AddComponent<GameplayScreenController>();
		screen.BannerAdController = banner;

		#region Title bar, answer panel, word stack
		var content = Child(screenRect, "GameplayContent", W, H);
		var title = Add<PuzzleTitleBarController>(content, "TitleBar", W, 100, 0, 518);
		title.TitleText = Label(title.transform, "TitleText", "", 0, 20);
		title.MovesText = Label(title.transform, "MovesText", "", -150, -25);
		title.HintsText = Label(title.transform, "HintsText", "", 150, -25);

		var answer = Add<AnswerPanelController>(content, "AnswerPanel", W, 140, 0, 398);
		answer.SlotPanelGridLayout = Grid(answer.transform, "SlotPanelLayer", W, 100, GridLayoutGroup.Constraint.FixedRowCount, 1, 85, 85, 4);
		answer.SlotPanelLayer = answer.SlotPanelGridLayout.gameObject;
		answer.LetterPanelLayer = Child(answer.transform, "LetterPanelLayer", W, 100).gameObject;
		var particles = answer.AnswerParticlesGenerator = Add<AnswerParticlesGenerator>(answer.transform, "AnswerParticles", W, 140);
		Add<Image>(particles.transform, "ExampleParticle", 8, 8); // the designer's example, removed on Start
		particles.ParticlePrefab = Prefab(Add<Image>(null, "AnswerParticle", 8, 8));
		var answerLetter = Add<Image>(null, "AnswerLetterItem", 80, 80);
		Add<Text>(answerLetter.transform, "Text", 80, 80);
		answer.AnswerLetterItem = Prefab(answerLetter);

		var scroll = Add<ScrollRect>(content, "CenterScrollArea", W, 896, 0, -120);
		scroll.horizontal = false;
		scroll.content = Child(scroll.transform, "WordStackAreaPanel", W, 896);

		var game = content.gameObject.AddComponent<GameplayController>();
		game.ScreenController = screen;
		game.TitleBarController = title;
		game.AnswerPanel = answer;
		game.CenterScrollArea = scroll;
		game.WordStackAreaPanel = scroll.content.gameObject;
		game.BannerAdController = banner;
		screen.GameplayController = title.GameplayController = answer.GameplayController = game;
		Btn(title.transform, "GameplayBackButton", "Back", game.BackButtonPressed, -250, 20);
		Btn(title.transform, "HintsButton", "Get hints", screen.HintsButtonPressed, 250, 20);
		#endregion

		#region Prefabs
		var slot = Add<Image>(null, "LetterSlotItem", 80, 80);
		game.LetterSlotPrefab = Prefab(slot);
		game.KeyCharIndicatorPrefab = Prefab(Add<Image>(null, "KeyCharIndicator", 86, 86));

		var letter = Add<LetterDragHandler>(null, "LetterItem", 80, 80);
		letter.gameObject.AddComponent<CanvasGroup>();
		letter.gameObject.AddComponent<Image>();
		Add<Text>(letter.transform, "Letter", 80, 80);
		game.LetterItemPrefab = Prefab(letter);

		var row = Add<LetterScrambleController>(null, "WordAreaItem", W, GameplayController.WordRowHeight);
		row.CompletedBackground = Add<Image>(row.transform, "CompletedBackground", W, GameplayController.WordRowHeight);
		Label(row.CompletedBackground.transform, "RowSolved", "Solved", 300, 0);
		row.SlotsOwner = Add<LetterSlotsOwner>(row.transform, "LetterSlots", W, 80);
		Add<Image>(row.SlotsOwner.transform, "DesignerSlot", 80, 80).gameObject.AddComponent<LetterSlotHandler>();
		row.LettersHolder = Child(row.transform, "Letters", W, 80).gameObject;
		row.HintButton = Btn(row.transform, "HintButton", "Hint", row.HintButtonPressed, 300, 0);
		row.gameObject.AddComponent<WordRowNames>().RowLabel = Label(row.transform, "Row", "", -320, 0);
		game.WordAreaItemPrefab = Prefab(row);
		#endregion

		#region Overlays: get hints, tutorial, completed panels, loading
		var hints = screen.GetHintsDialogPanel = Add<GetHintsOverlayController>(screenRect, "GetHintsOverlay", W, H);
		hints.UnityAdsController = unityAds;
		var hintsPanel = hints.MainHelpPanel = Add<CanvasGroup>(hints.transform, "GetHintsPanel", W, H);
		hintsPanel.alpha = 0;
		hintsPanel.gameObject.SetActive(false);
		var hintsRect = hintsPanel.transform;
		Label(hintsRect, "GetHintsTitle", "Hints left:", -60, 350);
		hints.HintsLeftText = Add<Text>(hintsRect, "HintsLeftText", 100, 60, 200, 350);
		hints.HintsForVideoButton = Btn(hintsRect, "HintsForVideoButton", null, hints.GetHintsFromWatchingVideoClicked, 0, 200);
		hints.HintsForVideoText = Add<Text>(hints.HintsForVideoButton.transform, "HintsForVideoText");
		hints.VideoFreeHintsCountdownText = Add<Text>(hints.HintsForVideoButton.transform, "VideoFreeHintsCountdownText");
		hints.HintsForPlayButton = Btn(hintsRect, "HintsForPlayButton", null, hints.GetHintsForFrequentPlaying, 0, 100);
		hints.HintsForPlayingText = Add<Text>(hints.HintsForPlayButton.transform, "HintsForPlayingText");
		hints.PlayingFreeHintsCountdownText = Add<Text>(hints.HintsForPlayButton.transform, "PlayingFreeHintsCountdownText");
		hints.Buy50HintsButton = Btn(hintsRect, "Buy50HintsButton", null, hints.Buy50Hints, 0, 0);
		hints.Get50HintsText = Add<Text>(hints.Buy50HintsButton.transform, "Get50HintsText");
		hints.BuyUnlimitedHintsButton = Btn(hintsRect, "BuyUnlimitedHintsButton", null, hints.BuyUnlimitedHints, 0, -100);
		hints.GetUnlimitedText = Add<Text>(hints.BuyUnlimitedHintsButton.transform, "GetUnlimitedText");
		Btn(hintsRect, "GetHintsCloseButton", "Close", hints.BackButtonPressed, 0, -250);

		BuildHelpOverlay(screen, game);

		var mid = Child(screenRect, "MidCanvas", W, H);
		screen.MidCanvas = mid.gameObject;
		screen.PuzzleCompletedPanel = Child(mid, "PuzzleCompletedPanel", W, H).gameObject;
		Fill(screen, screen.PuzzleCompletedPanel.transform, "PuzzleCompleted");
		Label(screen.PuzzleCompletedPanel.transform, "PuzzleCompletedMessage", "Puzzle solved!", 0, 100);
		Btn(screen.PuzzleCompletedPanel.transform, "PuzzleCompletedButton", "Continue", screen.PuzzleCompleteButtonPress, 0, -200);
		screen.PageCompletedPanel = Child(mid, "PageCompletedPanel", W, H).gameObject;
		screen.PageCompletedPageTitleText = Label(screen.PageCompletedPanel.transform, "PageCompletedPageTitleText", "", 0, 200);
		Fill(screen, screen.PageCompletedPanel.transform, "PageCompleted");
		Label(screen.PageCompletedPanel.transform, "PageCompletedMessage", "Page completed!", 0, 100);
		Btn(screen.PageCompletedPanel.transform, "PageCompletedButton", "Continue", screen.PageCompleteButtonPress, 0, -200);
		screen.BookCompletedPanel = Child(mid, "BookCompletedPanel", W, H).gameObject;
		Fill(screen, screen.BookCompletedPanel.transform, "BookCompleted");
		Label(screen.BookCompletedPanel.transform, "BookCompletedMessage", "Book completed!", 0, 100);
		Btn(screen.BookCompletedPanel.transform, "BookCompletedButton", "Continue", screen.BookCompleteButtonPress, 0, -200);
		screen.PuzzleCompletedPanel.SetActive(false);
		screen.PageCompletedPanel.SetActive(false);
		screen.BookCompletedPanel.SetActive(false);

		screen.TopCanvas = Child(screenRect, "TopCanvas", W, H).gameObject;
		screen.LoadingOverlay = Child(screen.TopCanvas.transform, "LoadingOverlay", W, H).gameObject;
		Fill(screen, screen.LoadingOverlay.transform, "Loading");
		Fill(screen); // PerfPanel
		#endregion
	}

	static void BuildHelpOverlay(GameplayScreenController screen, GameplayController game)
	{
		var help = game.HelpController = Add<HelpOverlaysController>(screen.transform, "HelpOverlay", W, H);
		screen.HelpOverlayCanvas = help.gameObject;
		help.GameplayController = game;
		help.ScrollerToDisable = game.CenterScrollArea;
		var all = help.HelpPanelGenericCanvasGroup = Add<CanvasGroup>(help.transform, "HelpPanelGeneric", W, H);
		all.alpha = 0;
		help.HelpPanelTopFill = Add<Image>(all.transform, "HelpPanelTopFill", W, 0).GetComponent<RectTransform>();
		help.HelpPanelBottomFill = Add<Image>(all.transform, "HelpPanelBottomFill", W, H).GetComponent<RectTransform>();
		help.HelpHeaderCanvasGroup = Add<CanvasGroup>(all.transform, "HelpHeader", W, 100, 0, 518);
		Label(help.HelpHeaderCanvasGroup.transform, "HelpTitle", "How to play", 0, 0);
		Btn(help.transform, "HelpSkipButton", "Skip", help.SkipButtonPressed, 250, 440);

		// panel 1: move a letter
		help.HelpPanel1CanvasGroup = Add<CanvasGroup>(all.transform, "HelpPanel1", W, H);
		help.HelpPanel1 = help.HelpPanel1CanvasGroup.gameObject;
		help.HelpPanel1BottomPanel = Child(help.HelpPanel1.transform, "HelpPanel1BottomPanel", W, 300);
		var inner1 = help.HelpPanel1InternalCanvasGroup = Add<CanvasGroup>(help.HelpPanel1BottomPanel, "HelpPanel1Internal", W, 300);
		inner1.gameObject.AddComponent<Image>();
		help.HelpDirectionsText1 = Label(inner1.transform, "HelpDirectionsText1", "Drag a letter left or right to rearrange the word", 0, 60);
		help.HelpCheckmark1Button = Btn(inner1.transform, "HelpCheckmark1Button", "OK", help.UserTappedHelpCheckmark1, 0, 0);
		help.HelpCheckmark1ButtonSubtext = Label(inner1.transform, "HelpCheckmark1ButtonSubtext", "Well done! Tap OK to go on", 0, -60);
		help.HelpCheckmark1Button.gameObject.SetActive(false);
		help.HelpCheckmark1ButtonSubtext.gameObject.SetActive(false);

		// panel 2: use a hint, then solve the word
		help.HelpPanel2CanvasGroup = Add<CanvasGroup>(all.transform, "HelpPanel2", W, H);
		help.HelpPanel2CanvasGroup.alpha = 0;
		help.HelpPanel2 = help.HelpPanel2CanvasGroup.gameObject;
		var panel2 = help.HelpPanel2.transform;
		help.HelpDirectionsText2Top = Label(panel2, "HelpDirectionsText2Top", "Stuck? Tap Hint on a word", 0, 250);
		help.HelpDirectionsText2Top2 = Label(panel2, "HelpDirectionsText2Top2", "Right letters turn green, wrong ones red", 0, 250);
		help.HelpDirectionsText2Top2.gameObject.SetActive(false);
		help.HelpPanel2ArrowImage = Add<Image>(panel2, "HelpPanel2ArrowImage", 60, 60, 250, 200);
		help.HelpPanel2ScrambleBlocker = Child(panel2, "HelpPanel2ScrambleBlocker", W, 120).gameObject;
		help.HelpPanel2BottomPanel = Child(panel2, "HelpPanel2BottomPanel", W, 300);
		var inner2 = help.HelpPanel2InternalCanvasGroup = Add<CanvasGroup>(help.HelpPanel2BottomPanel, "HelpPanel2Internal", W, 300);
		inner2.gameObject.AddComponent<Image>();
		help.HelpDirectionsText2 = Label(inner2.transform, "HelpDirectionsText2", "Use a hint on this word", 0, 60);
		help.HelpCheckmark2Button = Btn(inner2.transform, "HelpCheckmark2Button", "OK", help.UserTappedHelpCheckmark2, 0, 0);
		help.HelpCheckmark2ButtonSubtext = Label(inner2.transform, "HelpCheckmark2ButtonSubtext", "Tap OK to go on", 0, -60);
		help.HelpCheckmark2Button.gameObject.SetActive(false);
		help.HelpCheckmark2ButtonSubtext.gameObject.SetActive(false);

		// panel 3: done
		help.HelpPanel3CanvasGroup = Add<CanvasGroup>(all.transform, "HelpPanel3", W, H);
		help.HelpPanel3CanvasGroup.alpha = 0;
		help.HelpPanel3 = help.HelpPanel3CanvasGroup.gameObject;
		Label(help.HelpPanel3.transform, "HelpDirectionsText3", "Solve every word to spell the master word", 0, 0);
		Btn(help.HelpPanel3.transform, "HelpCheckmark3Button", "OK", help.UserTappedHelpCheckmark3, 0, -100);

		Fill(help); // _cam
		help.gameObject.SetActive(false);
	}
}

/// <summary>
/// Part of the word-row prefab stand-in: labels the row with its number and names its hint button
/// after it ("HintButton0", ...), so a player can tell the rows apart and tap any row's hint.
/// </summary>
public class WordRowNames : MonoBehaviour
{
	public Text RowLabel;

	void Start()
	{
		var row = GetComponent<LetterScrambleController>();
		RowLabel.text = row.PuzzleRowIndex.ToString();
		row.HintButton.name = "HintButton" + row.PuzzleRowIndex;
	}
}
