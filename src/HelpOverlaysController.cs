/*
 * Runs a one-time interactive tutorial over the gameplay screen as a single long coroutine with
 * three stages. A top fill and a bottom fill leave a spotlight band. The first stage waits until a
 * letter is moved. The second makes sure a hint is available on the first unanswered scramble and
 * waits for that scramble to be solved. The third shows a closing panel. Each stage fades canvas
 * groups and polls flags set by the checkmark handlers. A skip flag ends every wait and fade. The
 * coroutine then restores scrolling, records that help was seen, starts the banner ad and
 * deactivates its GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class HelpOverlaysController : MonoBehaviour 
{
	public GameplayController GameplayController = null;
	public Camera _cam = null;

	#region Panel Components
	public CanvasGroup HelpPanelGenericCanvasGroup = null;
	public RectTransform HelpPanelTopFill = null;
	public RectTransform HelpPanelBottomFill = null;
	public CanvasGroup HelpHeaderCanvasGroup = null;
	
	public GameObject HelpPanel1 = null;
	public CanvasGroup HelpPanel1CanvasGroup = null;
	public CanvasGroup HelpPanel1InternalCanvasGroup = null;
	public RectTransform HelpPanel1BottomPanel = null;
	public Button HelpCheckmark1Button = null;
	public Text HelpCheckmark1ButtonSubtext = null;
	public Text HelpDirectionsText1 = null;
	
	public GameObject HelpPanel2 = null;
	public CanvasGroup HelpPanel2CanvasGroup = null;
	public CanvasGroup HelpPanel2InternalCanvasGroup = null;
	public RectTransform HelpPanel2BottomPanel = null;
	public Button HelpCheckmark2Button = null;
	public Text HelpCheckmark2ButtonSubtext = null;
	public Text HelpDirectionsText2Top = null;
	public Text HelpDirectionsText2Top2 = null;
	public Text HelpDirectionsText2 = null;
	/// <summary>
	/// Set by PositionHelpPanel2. When it is null, both stage-two waits that test it end at once.
	/// </summary>
	private LetterScrambleController _helpPanel2ToSolve = null;
	public GameObject HelpPanel2ScrambleBlocker = null;
	public Image HelpPanel2ArrowImage = null;

	public ScrollRect ScrollerToDisable = null;
	
	public GameObject HelpPanel3 = null;
	public CanvasGroup HelpPanel3CanvasGroup = null;
	#endregion
	
	/// <summary>
	/// Cleared in Start and set only by the UserTappedHelpCheckmark handlers; the coroutine just
	/// polls them.
	/// </summary>
	private bool UserAcceptedHelp1 = false;
	private bool UserAcceptedHelp2 = false;
	private bool UserAcceptedHelp3 = false;
	
	/// <summary>
	/// Reset at the start of ShowHelpPanels. Once true, every loop condition fails. Because every
	/// later yield sits inside one of those loops, the rest of the coroutine, including the final
	/// cleanup, runs in the same frame.
	/// </summary>
	private bool Skipped = false;
	
	/// <summary>
	/// Shared progress value for all fades and the initial delay; it is reset before each loop.
	/// </summary>
	private float _fadeLerp = 0.0f;

	/// <summary>
	/// Cached by PositionHelpPanel1. PositionHelpPanel2 offsets from __topFill1Height, so it must
	/// run after stage one positioned the fills.
	/// </summary>
	private RectTransform __scrollOuterRect = null;
	private RectTransform __scrollInnerRect = null;
	private float __topFill1Height = 0.0f;
	private float __bottomFill1PosY = 0.0f;

	private SettingsManager Settings { get { return SharedAppData.Instance.SettingsManager; } }
	private AnalyticsManager Analytics { get { return SharedAppData.Instance.AnalyticsManager; } }

	#region Events
	void Start()
	{
		UserAcceptedHelp1 = false;
		UserAcceptedHelp2 = false;
		UserAcceptedHelp3 = false;
		
		HelpPanel1.SetActive(false);
		HelpPanel2.SetActive(false);
		HelpPanel3.SetActive(false);
	}

	void Update()
	{
	}
	#endregion

	#region Panel Management
	public void StartShowingHelpPanels()
	{
		// Activated first because Unity cannot start a coroutine on an inactive GameObject.
		gameObject.SetActive(true);
		StartCoroutine(ShowHelpPanels());
	}
	
	private IEnumerator ShowHelpPanels()
	{
		Skipped = false;
		
		yield return null;
		
		_fadeLerp = 0.0f;
		
		// Wait a bit before showing the help
		while (_fadeLerp < 0.6f && !Skipped)
		{
			// Example: at 60 fps smoothDeltaTime is about 0.0167, so this waits roughly 36 frames,
			// or 0.6 seconds.
			_fadeLerp += Time.smoothDeltaTime;
			yield return null;
		}
		
		// Vertical scrolling is locked so the rows stay under the spotlight computed from their
		// layout.
		ScrollerToDisable.vertical = false;
		// Hides buttons while this happens

		GameplayController.ForceButtonsHidden = true;
		GameplayController.RefreshAllRowButtons();

		HelpPanelGenericCanvasGroup.alpha = 0.0f;
		
		#region Helper Panel 1
		// First panel - move a letter (our job is to get the letter to show on top of the mask
		HelpPanel1.SetActive(true);
		PositionHelpPanel1();
		
		_fadeLerp = 0f;
		
		while (HelpPanelGenericCanvasGroup.alpha < 1.0f && !Skipped)
		{
			// Dividing by 0.3 makes the fade last about 0.3 seconds. Mathf.Lerp clamps its factor,
			// so alpha lands exactly on 1 and the loop exits.
			_fadeLerp += Time.smoothDeltaTime / 0.3f;
			HelpPanelGenericCanvasGroup.alpha = Mathf.Lerp(0.0f, 1.0f, _fadeLerp);
			yield return null;
		}
		
		// Relies on GameplayController setting this flag when the player drags a letter.
		while (!GameplayController.HasALetterBeenMoved && !Skipped)
		{
			yield return null;
		}
		
		// Fade out text section
		_fadeLerp = 0.0f;
		while (HelpPanel1InternalCanvasGroup.alpha > 0.0f && !Skipped)
		{
			_fadeLerp += Time.smoothDeltaTime / 0.3f;
			HelpPanel1InternalCanvasGroup.alpha = Mathf.Lerp(1.0f, 0.0f, _fadeLerp);
			yield return null;
		}
		
		// Update text section
		HelpPanel1InternalCanvasGroup.GetComponent<UnityEngine.UI.Image>().color = Color.clear;
		HelpDirectionsText1.gameObject.SetActive(false);
		HelpCheckmark1Button.gameObject.SetActive(true);
		HelpCheckmark1ButtonSubtext.gameObject.SetActive(true);
		
		// Fade in text section
		_fadeLerp = 0.0f;
		while (HelpPanel1InternalCanvasGroup.alpha < 1.0f && !Skipped)
		{
			_fadeLerp += Time.smoothDeltaTime / 0.3f;
			HelpPanel1InternalCanvasGroup.alpha = Mathf.Lerp(0.0f, 1.0f, _fadeLerp);
			yield return null;
		}
		
		// Input is enabled only after the fade finishes, so the checkmark cannot be tapped while
		// half visible.
		HelpPanelGenericCanvasGroup.blocksRaycasts = true;
		HelpPanelGenericCanvasGroup.interactable = true;
		HelpPanel1CanvasGroup.interactable = true;
		HelpPanel1CanvasGroup.blocksRaycasts = true;
		
		while (!UserAcceptedHelp1 && !Skipped)
		{
			yield return null;
		}

		HelpPanelGenericCanvasGroup.interactable = false;
		HelpPanel1CanvasGroup.interactable = false;
		HelpPanel1CanvasGroup.blocksRaycasts = false;

		_fadeLerp = 0.0f;
		while (HelpPanel1CanvasGroup.alpha > 0.0f && !Skipped)
		{
			_fadeLerp += Time.smoothDeltaTime / 0.3f;
			HelpPanel1CanvasGroup.alpha = Mathf.Lerp(1.0f, 0.0f, _fadeLerp);
			yield return null;
		}
		#endregion

		#region Helper Panel 2
		// Row buttons come back here because the second stage needs the player to use a hint from
		// a row.
		GameplayController.ForceButtonsHidden = false;
		GameplayController.RefreshAllRowButtons();
		
		// Second panel - run the text
		HelpPanel2CanvasGroup.interactable = true;
		HelpPanel2CanvasGroup.blocksRaycasts = true;
		HelpPanelGenericCanvasGroup.blocksRaycasts = true;
		HelpPanel1.SetActive(false);
		HelpPanel2.SetActive(true);
		PositionHelpPanel2();
		
		_fadeLerp = 0f;
		
		while (HelpPanel2CanvasGroup.alpha < 1.0f && !Skipped)
		{
			_fadeLerp += Time.smoothDeltaTime / 0.3f;
			HelpPanel2CanvasGroup.alpha = Mathf.Lerp(0.0f, 1.0f, _fadeLerp);
			yield return null;
		}

		// Force a hint if needed
		// We have to give it to them here, or the spotlight will remove our letter and we won't be able to solve the scramble
		if (!Settings.HasAHintToUse())
		{
			Settings.IncrementHintCounter(1, false);
		}

		// The wait ends when the hint is used, when there is no target scramble, or when the
		// tutorial is skipped.
		while (_helpPanel2ToSolve != null && !GameplayController.HasAHintBeenUsed && !Skipped)
		{
			yield return null;
		}

		// Give them a bit of extra help
		if (!Skipped)
		{
			// This second grant is added after the wait, on top of any hint forced above.
			Settings.IncrementHintCounter(1, false);
		}
		
		HelpPanel2CanvasGroup.interactable = false;
		HelpPanel2CanvasGroup.blocksRaycasts = false;
		HelpPanelGenericCanvasGroup.blocksRaycasts = false;
		
		_fadeLerp = 0.0f;
		while (HelpPanel2CanvasGroup.alpha > 0.0f && !Skipped)
		{
			_fadeLerp += Time.smoothDeltaTime / 0.3f;
			HelpPanel2CanvasGroup.alpha = Mathf.Lerp(1.0f, 0.0f, _fadeLerp);
			yield return null;
		}
		
		#region Switch AROUND Help 2 Internal Parts
		// Change top text
		HelpDirectionsText2.text = "Rearrange the red letters now";
		HelpDirectionsText2Top.gameObject.SetActive(false);
		HelpDirectionsText2Top2.gameObject.SetActive(true);

		// Why do this? To compenstate for the scramble being done, etc
		HelpPanel2ArrowImage.gameObject.SetActive(false);
		// Layout is adjusted while the panel is faded out, so the change is not seen.
		HelpDirectionsText2Top.alignment = TextAnchor.UpperCenter;
		RectTransform tempTextRect = HelpDirectionsText2Top.GetComponent<RectTransform>();
		tempTextRect.sizeDelta = new Vector2(30.0f, tempTextRect.sizeDelta.y);

		_fadeLerp = 0f;
		while (HelpPanel2CanvasGroup.alpha < 1.0f && !Skipped)
		{
			_fadeLerp += Time.smoothDeltaTime / 0.3f;
			HelpPanel2CanvasGroup.alpha = Mathf.Lerp(0.0f, 1.0f, _fadeLerp);
			yield return null;
		}
		#endregion
		
		// Disable the scramble hider
		HelpPanel2ScrambleBlocker.SetActive(false);
		
		// Relies on the scramble controller setting ScrambleSolved when its letters are in order.
		while (_helpPanel2ToSolve != null && !_helpPanel2ToSolve.ScrambleSolved && !Skipped)
		{
			yield return null;
		}
		#endregion

		#region Show Final Help Text
		// Fade out text section
		_fadeLerp = 0.0f;
		while (HelpPanel2InternalCanvasGroup.alpha > 0.0f && !Skipped)
		{
			_fadeLerp += Time.smoothDeltaTime / 0.3f;
			HelpPanel2InternalCanvasGroup.alpha = Mathf.Lerp(1.0f, 0.0f, _fadeLerp);
			yield return null;
		}
		
		HelpDirectionsText2Top2.text = "The highlighted letter in each word helps make up the master word up top.";
		
		// Update text section
		HelpPanel2InternalCanvasGroup.GetComponent<UnityEngine.UI.Image>().color = Color.clear;
		HelpDirectionsText2.gameObject.SetActive(false);
		HelpCheckmark2Button.gameObject.SetActive(true);
		HelpCheckmark2ButtonSubtext.gameObject.SetActive(true);
		HelpPanel2CanvasGroup.interactable = true;
		HelpPanel2CanvasGroup.blocksRaycasts = true;
		HelpPanelGenericCanvasGroup.blocksRaycasts = true;
		HelpPanelGenericCanvasGroup.interactable = true;
		
		// Fade in text section
		_fadeLerp = 0.0f;
		while (HelpPanel2InternalCanvasGroup.alpha < 1.0f && !Skipped)
		{
			_fadeLerp += Time.smoothDeltaTime / 0.3f;
			HelpPanel2InternalCanvasGroup.alpha = Mathf.Lerp(0.0f, 1.0f, _fadeLerp);
			yield return null;
		}
		
		while (!UserAcceptedHelp2 && !Skipped)
		{
			yield return null;
		}
		#endregion
		
		#region Fade out Help Panel 2
		HelpPanel2CanvasGroup.interactable = false;
		HelpPanel2CanvasGroup.blocksRaycasts = false;
		HelpPanelGenericCanvasGroup.blocksRaycasts = false;
		HelpPanelGenericCanvasGroup.interactable = false;
		
		_fadeLerp = 0f;
		while (HelpPanel2CanvasGroup.alpha > 0.0f && !Skipped)
		{
			_fadeLerp += Time.smoothDeltaTime / 0.3f;
			// Doubling the factor halves this fade to about 0.15 seconds, and the header fades out
			// with the panel.
			HelpPanel2CanvasGroup.alpha = Mathf.Lerp(1.0f, 0.0f, _fadeLerp * 2f);
			HelpHeaderCanvasGroup.alpha = Mathf.Lerp(1.0f, 0.0f, _fadeLerp * 2f);
			yield return null;
		}
		#endregion

		#region Help Panel 3
		// Third panel - internal thanks to user
		HelpPanel2.SetActive(false);
		HelpPanel3.SetActive(true);
		PositionHelpPanel3();
		HelpPanelGenericCanvasGroup.interactable = true;
		HelpPanelGenericCanvasGroup.blocksRaycasts = true;
		HelpPanel3CanvasGroup.interactable = true;
		HelpPanel3CanvasGroup.blocksRaycasts = true;
		
		_fadeLerp = 0f;
		
		while (HelpPanel3CanvasGroup.alpha < 1.0f && !Skipped)
		{
			_fadeLerp += Time.smoothDeltaTime / 0.3f;
			HelpPanel3CanvasGroup.alpha = Mathf.Lerp(0.0f, 1.0f, _fadeLerp);
			yield return null;
		}
		
		// A null target in PositionHelpPanel2 has already set this flag, so in that case the wait
		// passes without a tap.
		while (!UserAcceptedHelp3 && !Skipped)
		{
			yield return null;
		}

		_fadeLerp = 0.0f;
		while (HelpPanelGenericCanvasGroup.alpha > 0.0f && !Skipped)
		{
			_fadeLerp += Time.smoothDeltaTime / 0.3f;
			HelpPanelGenericCanvasGroup.alpha = Mathf.Lerp(1.0f, 0.0f, _fadeLerp);
			yield return null;
		}
		#endregion
		
		// Reached after a skip as well, so scrolling is always restored here.
		ScrollerToDisable.vertical = true;
		
		// Save the setting, we've seen the panel
		SharedAppData.Instance.SettingsManager.SetAlreadySeenHelp(true);
		GameplayController.BannerAdController.StartBannerAd();
		
		// GC to manage memory
		System.GC.Collect();

		HelpPanel3.SetActive(false);
		gameObject.SetActive(false);
	}

	private void PositionHelpPanel1()
	{
		// Get the outer and inner answer panels
		__scrollOuterRect = GameplayController.CenterScrollArea.GetComponent<RectTransform>();
		__scrollInnerRect = GameplayController.WordStackAreaPanel.GetComponent<RectTransform>();

		// Example: answer panel height 200 and title bar height 100 give a top fill of 310.
		__topFill1Height = GameplayController.AnswerPanel.GetComponent<RectTransform>().rect.height
			+ GameplayController.TitleBarController.GetComponent<RectTransform>().rect.height
			+ 10f;
		// Example: inner height 800 and outer height 1000 add (1000 - 800) / 2 = 100, so the top
		// fill becomes 410.
		if (__scrollInnerRect.rect.height < __scrollOuterRect.rect.height)
		{
			// Position it farther from the bottom instead, since the scroll panel can't move that far
			__topFill1Height = __topFill1Height + ((__scrollOuterRect.rect.height - __scrollInnerRect.rect.height) / 2.0f);
		}
		// Calculated from the top - more readable
		__bottomFill1PosY = GetBottomFillFromTopHeight(__topFill1Height);
		Debug.LogWarning(string.Format("HelpOverlaysController.ShowHelpPanels() - expected top.height and bottom.posY are {0} and {1}", __topFill1Height, __bottomFill1PosY));
		
		// Measure and set the top and bottom fills as needed
		HelpPanelTopFill.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, 0f, __topFill1Height);
		// The bottom position is negative, so negating it gives a positive inset from the top.
		// Example: top 410 gives -550 and an inset of 550, which leaves a 140-unit uncovered band.
		HelpPanelBottomFill.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, __bottomFill1PosY * -1f, HelpPanelBottomFill.rect.height);
		// A different position and height, but actually starts from the bottom, since the text and button blocker go to the bottom
		HelpPanel1BottomPanel.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, __bottomFill1PosY * -1f, HelpPanel1BottomPanel.rect.height);
	}
	/// <summary>
	/// Returns a negative y equal to the top height plus 140. Example: 310 gives -450.
	/// </summary>
	private float GetBottomFillFromTopHeight(float topHeight) { return topHeight * -1f - 120f - 20f; }

	// Y positioning is easier here - just get the first word not in stacks
	private void PositionHelpPanel2()
	{
		// Find the first unanswered word and set the spotlight panel to there
		_helpPanel2ToSolve = GameplayController.GetFirstUnansweredScramble();

		// With no unanswered scramble every accept flag is set and the null target ends the hint
		// wait, so the remaining waits pass without input.
		if (_helpPanel2ToSolve == null)
		{
			Debug.LogError("HelpOverlaysController.PositionHelpPanel2() - couldn't find an unanswered scramble!");
			Analytics.TrackEvent("Errors", "Errors.CantFindHelpPanel2", 1);
			UserAcceptedHelp1 = true;
			UserAcceptedHelp2 = true;
			UserAcceptedHelp3 = true;
			return;
		}

		RectTransform wordStackRect = _helpPanel2ToSolve.GetComponent<RectTransform>();
		// Example: top fill 310 and word anchored y -150 give 310 + 150 - 20 = 440, so the bottom
		// fill starts at an inset of 580.
		float __topFill2Height = __topFill1Height - wordStackRect.anchoredPosition.y - 20f;
		float __bottomFill2Height = GetBottomFillFromTopHeight(__topFill2Height);
		Debug.LogWarning(string.Format("HelpOverlaysController.PositionHelpPanel2() - expected top.height and bottom.posY are {0} and {1}", __topFill2Height, __bottomFill2Height));

		// Measure and set the top and bottom fills as needed
		HelpPanelTopFill.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, 0f, __topFill2Height);
		HelpPanelBottomFill.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, __bottomFill2Height * -1f, HelpPanelBottomFill.rect.height);
		
		HelpPanel2BottomPanel.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, __bottomFill2Height * -1f, HelpPanel2BottomPanel.rect.height);
	}

	public void PositionHelpPanel3()
	{
		// Top fill covers the title bar, bottom fill starts below the answer panel
		HelpPanelTopFill.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, 0f, GameplayController.TitleBarController.GetComponent<RectTransform>().rect.height);
		// Only the title bar is covered at the top, and the bottom fill starts below the answer
		// panel, so the answer panel is the uncovered band.
		HelpPanelBottomFill.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, (GameplayController.TitleBarController.GetComponent<RectTransform>().rect.height + GameplayController.AnswerPanel.GetComponent<RectTransform>().rect.height), HelpPanelBottomFill.rect.height);
	}

	#endregion

	#region Button Actions
	/// <summary>
	/// The checkmark handlers only set flags; ShowHelpPanels notices them on its next polled frame.
	/// </summary>
	public void UserTappedHelpCheckmark1()
	{
		UserAcceptedHelp1 = true;
	}
	
	public void UserTappedHelpCheckmark2()
	{
		UserAcceptedHelp2 = true;
	}
	
	public void UserTappedHelpCheckmark3()
	{
		UserAcceptedHelp3 = true;
	}

	public void SkipButtonPressed()
	{
		Debug.Log("HelpOverlayController.SkipButtonPressed()");

		// The flag is read only by the running coroutine; before ShowHelpPanels starts, it is
		// reset to false.
		Skipped = true;
	}
	#endregion
}
