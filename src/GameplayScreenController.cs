/*
 * Runs the gameplay screen's overlays and exit flow. A white loading overlay fades out at start.
 * When the puzzle is finished, the screen records progress, sends analytics, and shows the puzzle,
 * page and book completion panels in turn, each advanced by a button press. Leaving, whether by
 * the back key or after the last panel, credits back unused hints, picks the highest success
 * reached, may show an interstitial ad, then fades the overlay back in and loads the main menu
 * scene. The selected book, page and puzzle, and the managers used, all come from the shared app
 * data instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI; // this is for capturing button presses

public class GameplayScreenController : MonoBehaviour {

	// Interstitial controller for splash/preview each after n plays
	private InterstitialAdController InterstitialController;

	// = = = = = = = Public variables = = = = = = =	
	// Top
	public GameObject TopCanvas;
	public GameObject LoadingOverlay;
	public GameObject PerfPanel;	
	public Image LoadingFill;
	public Image LoadingImage;

    // mid
    public GameObject HelpOverlayCanvas;
    public GameObject MidCanvas;
    public GameObject PuzzleCompletedPanel;
    public Image PuzzleCompletedFill;
    public Image PuzzleCompletedCheck;
    public Image PuzzleCompletedText;

    public GameObject PageCompletedPanel;
    public Image PageCompletedFill;
    public Image PageCompletedCheck;
    public Image PageCompletedText;
    public Image PageCompletedPageImage;
    public Text PageCompletedPageTitleText;

    public GameObject BookCompletedPanel;
    public Image BookCompletedFill;
    public Image BookCompletedCheck;
    public Image BookCompletedText;
    public Image BookCompletedBookImage;

    // get hints panel
    public GetHintsOverlayController GetHintsDialogPanel;

	// content canvas with controller
	public GameplayController GameplayController;

    // = = = = =  Private variables = = = = =
	private bool StartupLoadingIsVisible;
    /// <summary>
    /// Set true once the puzzle is completed so Escape is ignored while the completion panels run;
    /// only Start sets it back to false.
    /// </summary>
    private bool DontAllowBackButton;

    /// <summary>
    /// These three flags are set in PuzzleCompleted. They decide which completion panels follow one
    /// another and which success value is handed to the main menu.
    /// </summary>
    private bool LeavingWithPuzzleCompleted;
    private bool ShouldShowPageCompleted;
    private bool ShouldShowBookCompleted;

	/// <summary>
	/// Found by name in Start. If no such object exists, BookFrontLookup and InterstitialController
	/// stay null, so no ad is shown and the book image is left unchanged.
	/// </summary>
	private GameObject PersistingContainer;
	private BookFrontsLookupScript BookFrontLookup;

    public BannerAdController BannerAdController;

    /// <summary>
    /// Hold the colour for the current frame of the loading fade-out and fade-in coroutines.
    /// </summary>
    private Color __hideCurrentColor;
    private Color __fadeCurrentColor;

    private AnalyticsManager AnalyticsManager {
		get { return SharedAppData.Instance.AnalyticsManager; }
	}
    private ScrambleBookDefinition SelectedBook {
        get { return SharedAppData.Instance.SelectedBook; }
    }
    private ScramblePageDefinition SelectedPage {
        get { return SharedAppData.Instance.SelectedPage; }
    }
    private ScramblePuzzleDefinition SelectedPuzzle {
        get { return SharedAppData.Instance.SelectedPuzzle; }
    }
    private ProgressManager ProgressManager {
        get { return SharedAppData.Instance.ProgressManager; }
    }
    private SettingsManager Settings {
        get { return SharedAppData.Instance.SettingsManager; }
    }
    private ILicensingModel LicensingManager {
        get { return SharedAppData.Instance.LicensingManager; }
    }

	// Use this for initialization
	void Start ()
    {
        DontAllowBackButton = false;

		PerfPanel.SetActive(false);

		// dependency injection
		PersistingContainer = GameObject.Find("_PersistingContainer");
		// Both lookups read components from the same persisting object, so either both are set
		// here or neither is.
		if( PersistingContainer != null ) {			
			BookFrontLookup = PersistingContainer.GetComponent<BookFrontsLookupScript>();
			// chartboost interstitial
			InterstitialController = PersistingContainer.GetComponent<InterstitialAdController>();
		}

		LeavingWithPuzzleCompleted = false;
        ShouldShowPageCompleted = false;
        ShouldShowBookCompleted = false;

		// do the loading, opaque
		TopCanvas.SetActive(true);
        GetHintsDialogPanel.gameObject.SetActive(true);
		StartupLoadingIsVisible = true;
		StartCoroutine(HideLoadingOverlay());
	}
	
	// Update is called once per frame
	void Update () {
        // The conditions short-circuit, so the shared throttle is only consulted when the hints
        // dialog is not handling back and back has not been locked by completion.
        if (Input.GetKeyDown(KeyCode.Escape) && !GetHintsDialogPanel.IsHandlingBackButton && !DontAllowBackButton &&
            SharedAppData.Instance.DoBackButtonAfterThrottling()) {
            HandleBackButton();
        }
	}

	IEnumerator HideLoadingOverlay() {
		// fade out over 0.3 seconds
		float fadeLerp = 0f;
		// fadeLerp grows by frame time divided by 0.3. At 60 fps (about 0.0167 s per frame) each
		// step adds about 0.056, so the loop ends after about 18 frames; the last step may pass 1,
		// which Color.Lerp clamps.
		while (fadeLerp < 1f) {
			fadeLerp += Time.smoothDeltaTime / 0.3f;
			
			// set background and color
			__hideCurrentColor = Color.Lerp(Color.white, Color.clear, fadeLerp);
			LoadingFill.color = __hideCurrentColor;
			LoadingImage.color = __hideCurrentColor;

			yield return null;
		}

		StartupLoadingIsVisible = false;
		
		// The overlay and its canvas are switched off only after the colour has reached fully
		// clear.
		LoadingOverlay.SetActive(false);
		TopCanvas.SetActive(false);
	}

	/// <summary>
	/// Reverse of the start fade: the overlay goes from transparent white to opaque white in 0.3 s
	/// before the scene changes.
	/// </summary>
	IEnumerator TransitionToHomeMenu(HighestSuccessEnum successEnum) {
		// bring back loading
		TopCanvas.SetActive(true);
		LoadingOverlay.SetActive(true);

		// fade in over 0.3 seconds
		float fadeLerp = 0f;
		Color startColor = new Color(1f, 1f, 1f, 0f);
		Color endColor = new Color(1f, 1f, 1f, 1f);
		while (fadeLerp < 1f) {
			fadeLerp += Time.smoothDeltaTime / 0.3f;
			
			// set background and color
			__fadeCurrentColor = Color.Lerp(startColor, endColor, fadeLerp);
			LoadingFill.color = __fadeCurrentColor;
			LoadingImage.color = __fadeCurrentColor;

			yield return null;
		}

		// record intention to return and success value
		SharedAppData.Instance.PreviousScreen = SharedAppData.ScreenEnum.Gameplay;
		// The previous screen and success value are stored on the shared instance before the scene
		// load.
		SharedAppData.Instance.LastGameSuccess = successEnum;

        // hide ads
        this.BannerAdController.HideAd();

		// show the actual loading screen
		Application.LoadLevel("MainMenuScene");
    }


    /// <summary>
    /// When showing, the coroutine waits about one second (summed deltaTime) before activating the
    /// canvas and panel, then fades them in. When hiding, it fades to clear and deactivates the
    /// panel only afterwards, so the panel stays visible during the fade.
    /// </summary>
    IEnumerator ShowHidePuzzleCompleted(bool show) {
        // NOTE this can't be a self-executing anonymous function as we need to see if we should show the next panel
        if (show) {
            float initialDelay = 0f;
            while (initialDelay < 1f) {
                initialDelay += Time.deltaTime;
                yield return null;
            }

            MidCanvas.SetActive(true);
            PuzzleCompletedPanel.SetActive(true);
        }

        // fade over 0.3 seconds
        float fadeLerp = 0f;
        while (fadeLerp < 1f) {
            fadeLerp += Time.smoothDeltaTime / 0.3f;

            // set background and color
            Color currentColor = Color.Lerp(show ? Color.clear : Color.white, show ? Color.white : Color.clear, fadeLerp);
            PuzzleCompletedFill.color = currentColor;
            PuzzleCompletedCheck.color = currentColor;
            PuzzleCompletedText.color = currentColor;

            yield return null;
        }

        if (!show) {
            PuzzleCompletedPanel.SetActive(false);
        }
    }

	IEnumerator ShowHidePageCompleted(bool show) {
        // MidCanvas is not activated here; in the shown flow this panel only follows the puzzle
        // panel, which has already activated it.
        if (show) {
			// activate and switch title before fade
			PageCompletedPanel.SetActive(true);

            PageCompletedPageTitleText.text = SelectedPage.FriendlyName;
		}

		// fade over 0.3 seconds
		float fadeLerp = 0f;
		while (fadeLerp < 1f) {
			fadeLerp += Time.smoothDeltaTime / 0.3f;

			// set background and color
			Color currentColor = Color.Lerp(show ? Color.clear : Color.white, show ? Color.white : Color.clear, fadeLerp);
			PageCompletedFill.color = currentColor;
			PageCompletedCheck.color = currentColor;
			PageCompletedText.color = currentColor;

			PageCompletedPageImage.color = currentColor;

			yield return null;
		}

		if (!show) {
            PageCompletedPanel.SetActive(false);
        }
	}

	/// <summary>
	/// Activates the panel even when hiding. The sprite is only looked up when showing and when the
	/// lookup component was found.
	/// </summary>
	IEnumerator ShowBookCompleted(bool show) {
		// activate and switch title before fade
		BookCompletedPanel.SetActive(true);

		// update image
		if (show) {
			// The folder-less path is the key compared against BookSpriteNames.
			string spritePath = BookPathHelper.GetBookImagePathWithoutFolder(SelectedBook);
            if (BookFrontLookup != null) {
                // The sprite is found by matching the name in a parallel array; a name that is not
                // in the list gives no sprite.
                int spriteIndex = Array.IndexOf(BookFrontLookup.BookSpriteNames, spritePath);
                Sprite sprite = spriteIndex >= 0 ? BookFrontLookup.BookSprites[spriteIndex] : null;
                BookCompletedBookImage.sprite = sprite;
            }            
		}

		// fade over 0.3 seconds
		float fadeLerp = 0f;
		while (fadeLerp < 1f) {
			fadeLerp += Time.smoothDeltaTime / 0.3f;

			// set background and color
			Color currentColor = Color.Lerp(show ? Color.clear : Color.white, show ? Color.white : Color.clear, fadeLerp);
			BookCompletedFill.color = currentColor;
			BookCompletedCheck.color = currentColor;
			BookCompletedText.color = currentColor;

			BookCompletedBookImage.color = currentColor;

			yield return null;
		}

		if (!show) BookCompletedPanel.SetActive(false);
	}

	public void PuzzleCompleted() {
        // The puzzle is saved as complete before the page and book checks run, so those checks
        // count it as done.
        ProgressManager.SetPuzzleProgressCompleted(SelectedBook, SelectedPage, SelectedPuzzle, 100f, true);
       
        LeavingWithPuzzleCompleted = true;
        ShouldShowPageCompleted = ProgressManager.GetPageIsCompleted(SelectedBook, SelectedPage);
        ShouldShowBookCompleted = ProgressManager.GetBookIsCompleted(SelectedBook);

        // game over event, puzzle complete
        AnalyticsManager.TrackEvent("GameOver", "GameOver.PuzzleCompleted",
                                    string.Format("{0}_{1}_{2}", SelectedBook.UniqueBookID, SelectedPage.UniquePageID,
                                                  SelectedPuzzle.SolutionWord), 1);

        // pages for showing super report
        if (ShouldShowPageCompleted) {
            // The label joins the book and page IDs with an underscore; for example, book 3 page 7
            // gives "3_7".
            AnalyticsManager.TrackEvent("GameOver", "GameOver.PageCompleted",
                                    string.Format("{0}_{1}", SelectedBook.UniqueBookID, SelectedPage.UniquePageID), 1); 
        }

        // book complete for super report
        if (ShouldShowBookCompleted) {
            AnalyticsManager.TrackEvent("GameOver", "GameOver.BookCompleted",
                                    SelectedBook.UniqueBookID, 1);
        }


	    // Back is locked before the panel sequence starts and is not unlocked here, so from now on
	    // the screen is left through the panel buttons.
	    DontAllowBackButton = true;
        StartCoroutine(ShowHidePuzzleCompleted(true));
	}

	public void SaveProgress(List<string> wordsFinished) {
        // if we're saving progress with words completed, pretend we're resetting
        if( wordsFinished.Count > 0 ) {
            ProgressManager.ResetPuzzleProgress(SharedAppData.Instance.SelectedBook, 
                                                SharedAppData.Instance.SelectedPage, 
                                                SharedAppData.Instance.SelectedPuzzle);
        }
        
		ProgressManager.SetPuzzleWordsCompleted(SelectedBook, SelectedPage, SelectedPuzzle, wordsFinished, true);
	}

    public void GoBack(List<string> wordsFinished) {
        // Back navigation never forces the ad off, so an interstitial may appear.
        LeaveGameplayScreenWithInterstitialAd(false);
    }

	public void PuzzleCompleteButtonPress() {
        // The hide fade and the page panel's show fade run as separate coroutines at the same
        // time.
        StartCoroutine(ShowHidePuzzleCompleted(false));
        if (ShouldShowPageCompleted) {
            StartCoroutine(ShowHidePageCompleted(true));
        } else {
			LeaveGameplayScreenWithInterstitialAd(false);
        }
	}
	
	/// <summary>
	/// After the page panel, the ad is always skipped, whether the screen leaves now or after the
	/// book panel.
	/// </summary>
	public void PageCompleteButtonPress() {
		StartCoroutine(ShowHidePageCompleted(false));
		if (ShouldShowBookCompleted) {
			StartCoroutine(ShowBookCompleted(true));
		} else {
			LeaveGameplayScreenWithInterstitialAd(true);
		}
	}

	public void BookCompleteButtonPress() {
		LeaveGameplayScreenWithInterstitialAd(true);
	}

	/// <summary>
	/// The checks run in order and the first failure returns false. The throttled and not-cached
	/// cases are also reported to analytics.
	/// </summary>
	private bool ShouldShowInterstitialAd() {
    	if (this.LicensingManager.HasPurchasedRemoveAds) {
			Debug.Log("GameplayScreenController.ShoudlShowInterstitialAd() - user has purchased remove all ads, returning false");
			return false;
		}

		if (InterstitialController == null) {
			Debug.LogError("GameplayScreenController.ShouldShowInterstitialAd() - InterstitialController is null - ony ok if skipping startup scene.");
			return false;
		}

		if (InterstitialController.ShouldBeThrottled()) {
			AnalyticsManager.TrackEvent("Ads", "Ads.Interstitial.Chartboost.NotShownAsThrottled", 1);
			return false;
		}

		if (!InterstitialController.IsInterstitialReady(true)) {
			AnalyticsManager.TrackEvent("Ads", "Ads.Interstitial.Chartboost.NotShownAsNotCached", 1);
			return false;
		}
		return true;
    }

    private void LeaveGameplayScreenWithInterstitialAd(bool forceAvoidAd) {
        // Unsolved rows with hint mode on are credited back before any leaving path continues.
        GameplayController.CreditBackUnusedHints();

		// event for completed or not
		if (LeavingWithPuzzleCompleted) {
			AnalyticsManager.TrackEvent("GameOver", "GameOver.LeaveGameplay.Solved", 1);
		} else {
			AnalyticsManager.TrackEvent("GameOver", "GameOver.LeaveGameplay.Unsolved", 1);
		}

		// show depending on super success
		HighestSuccessEnum successEnum = HighestSuccessEnum.None;
		// Later checks override earlier ones, so the highest level wins. For example, a completed
		// puzzle and page with an unfinished book give PageBeaten.
		if (LeavingWithPuzzleCompleted) successEnum = HighestSuccessEnum.PuzzleBeaten;
		if (ShouldShowPageCompleted) successEnum = HighestSuccessEnum.PageBeaten;
		if (ShouldShowBookCompleted) successEnum = HighestSuccessEnum.BookBeaten;

		// if we should avoid ad, ignore flag and just straight return
		if ((forceAvoidAd == false) && ShouldShowInterstitialAd()) {
			// The transition starts only when the ad's callback runs, and the completed action is
			// cleared before the transition begins.
			InterstitialController.ShowInterstitial(() => {
				InterstitialController.ClearCompletedAction();
				StartCoroutine(TransitionToHomeMenu(successEnum));
			});
		} else {
			StartCoroutine(TransitionToHomeMenu(successEnum));
		}
	}

    void HandleBackButton() {
        // we just delegate back button to existing method -- it'll check for save and call us after resetting, or call us right away
        GameplayController.BackButtonPressed();
    }

    public void HintsButtonPressed() {
    	// With unlimited hints the get-hints panel is never opened.
    	if (Settings.HasUnlimitedHints()) {
			return;
		}
        GetHintsDialogPanel.ShowPanel();
    }
}
