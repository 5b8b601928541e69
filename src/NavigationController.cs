using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Drives menu screen transitions, the startup and return-from-gameplay splash fade-out, post-game
/// rewards and ads, and the back button. CurrentMenuScreen decides what Back does and whether the
/// home scroller runs.
/// </summary>
public class NavigationController : MonoBehaviour
{
    private const string IsVisibleString = "IsVisible";

    public enum MenuScreensEnum : int { Home=0, Settings, Info, Book, Page, Puzzle};
    public MenuScreensEnum CurrentMenuScreen {get; private set;}

    private bool _startupLoadingVisible;
    private bool _exitLoadingVisible;
    public GameObject JALRATOLoadingPanel;
    public Image JALRATOLoadingSplashFill;
    public Image JALRATOLoadingImage;
    public Text JALRATOLoadingText;
    public GameObject LogoLoadingPanel;
    public Image LogoLoadingSplashFill;
    public Image LogoLoadingImage;

    public MainMenuController MainMenuController;
    public GameObject PersistingContainer;
    public BookListPopulator BookPopulator;
    public PageListPopulator PagePopulator;
    public PuzzleListPopulator PuzzlePopulator;
    public SettingsScreenController SettingsScreen;

    public GameObject UnlockBookPanel;
    public UnlockBookPanelController UnlockBookController;

    public BookUnlockedNotificationController BookUnlockedPanel;

    private RewardsAdController RewardsAdController;

    // Use this for initialization
    void Start()
    {
        //See if we have a persisting reference to the RewardsAdController.  It will exist
        //if we're comming back from gameplay scene.
        PersistingContainer = GameObject.Find("_PersistingContainer");
        // The container is null when the menu scene opens without passing through the loading
        // scene; the rewards ads are then skipped.
        if (PersistingContainer != null)
        {
            RewardsAdController = PersistingContainer.GetComponent<RewardsAdController>();
        }

        _startupLoadingVisible = true;
        // At most one splash panel is active: the first after the loading scene, the second after
        // gameplay. From any other previous screen neither is shown.
        JALRATOLoadingPanel.SetActive(SharedAppData.Instance.PreviousScreen == SharedAppData.ScreenEnum.Loading);
        LogoLoadingPanel.SetActive(SharedAppData.Instance.PreviousScreen == SharedAppData.ScreenEnum.Gameplay);

        //Init Main Menu
        if (SharedAppData.Instance.PreviousScreen != SharedAppData.ScreenEnum.Gameplay)
        {
            // Coming back from gameplay restores the page and puzzle view of the last played book
            // rather than Home.
            SetCurrentMenuScreen(MenuScreensEnum.Home);
        }
        else //We're coming back from gameplay, init differently
        {
            Debug.Log("Trying to go back to page selection view");
            PagePopulator.PopulatePageListing();
            GotoPuzzleScreenFromPageScreen();
        }

        StartCoroutine(ForceBookUpdateAndWait());
    }

    private SettingsManager Settings 
    { 
        get { return SharedAppData.Instance.SettingsManager; }
    }

    private AnalyticsManager Analytics 
    { 
        get { return SharedAppData.Instance.AnalyticsManager; }
    }

    private ILicensingModel LicensingManager 
    { 
        get { return SharedAppData.Instance.LicensingManager; }
    }

	
	// Update is called once per frame
	void Update () 
    {
        //Trap Android Back Button
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            //Only do back button handler if we're not already in progress elsewhere
            if (!SettingsScreen.IsHandlingBackButton && !UnlockBookController.IsHandlingBackButton && !BookUnlockedPanel.IsHandlingBackButton && SharedAppData.Instance.DoBackButtonAfterThrottling())
            {
                // Runs only when no popup is already consuming Back and the shared throttle allows
                // it. This stops one press from both closing a popup and navigating.
                HandleBackButton();
                return;
            }
        }
	}

    private IEnumerator ForceBookUpdateAndWait()
    {
        yield return StartCoroutine(BookPopulator.PopulateBookListing());
    }

    /// <summary>
    /// Every screen change must pass through here so the home scroller only runs while Home is
    /// current.
    /// </summary>
    public void SetCurrentMenuScreen(MenuScreensEnum menuScreen)
    {
        CurrentMenuScreen = menuScreen;

        if (CurrentMenuScreen == MenuScreensEnum.Home)
        {
            MainMenuController.StartHomeScroller();
        }
        else
        {
            MainMenuController.StopHomeScroller();
        }
    }

    #region startup loading animations

    private Color __fadeCurrentColor; //cached for gc optimizations

    /// <summary>
    /// After Loading scene is complete, we display the loading panel on the main menu
    /// for a given number of seconds to give time for images to load in.  Then this
    /// subroutine kicks in which fades out the loading splash screen for a few seconds 
    /// and finishes the animationn.
    /// </summary>
    private IEnumerator FadeOutStartupLoading()
    {
        //Take time after being loaded in to let assets such as pages/text/images finish loading
        //before we do the nice callback from the loading screen.
        float elapsedSinceLoading = 0;
        // Holds the opaque splash for 0.4 s so newly loaded images settle before they are
        // revealed.
        while (elapsedSinceLoading < .4f)
        {
            elapsedSinceLoading += Time.smoothDeltaTime;
            yield return null;
        }

        //Fade out Main Menu Loading Screen
        float fadeLerp = 0;

        //Only one of the two loading panels is used per load.
        while (fadeLerp < 1f)
        {
            // About a 0.3 s fade from white to clear; the branch below picks the panel that Start
            // activated.
            fadeLerp += Time.smoothDeltaTime * 1f / .30f;
            __fadeCurrentColor = Color.Lerp(Color.white, Color.clear, fadeLerp);
  
            if (SharedAppData.Instance.PreviousScreen == SharedAppData.ScreenEnum.Loading)
            {
                JALRATOLoadingSplashFill.color = __fadeCurrentColor;
                JALRATOLoadingImage.color = __fadeCurrentColor;
                JALRATOLoadingText.color = __fadeCurrentColor;
            }
            else if (SharedAppData.Instance.PreviousScreen == SharedAppData.ScreenEnum.Gameplay)
            {
                LogoLoadingSplashFill.color = __fadeCurrentColor;
                LogoLoadingImage.color = __fadeCurrentColor;        
            }
            yield return null;
        }

        // Both panels are turned off, since only one was ever on and the other is already
        // inactive.
        JALRATOLoadingPanel.SetActive(false);
        LogoLoadingPanel.SetActive(false);
        _startupLoadingVisible = false;

        //Now, after the loading fading has completed, we can show any "mystery rewards".
        //E.G.: "Congrats, you got a new book since you beat one"
        if (SharedAppData.Instance.PreviousScreen == SharedAppData.ScreenEnum.Gameplay)
        {
            // Rewards wait until the splash is gone so the popup or ad is not hidden behind it.
            StartCoroutine(ShowRewardsAfterGameplayIfApplicable());
        }
    }

    private IEnumerator ShowRewardsAfterGameplayIfApplicable()
    {
        //First, see if the user beat a book and didn't get any rewards yet.
        if (SharedAppData.Instance.LastGameSuccess == HighestSuccessEnum.BookBeaten)
        {
            // The book reward runs to completion before any ad is considered.
            yield return StartCoroutine(ShowUnlockedBookReward());
        }

        //Is user a no ads user?  If so, skip everything below.
        if (LicensingManager.HasPurchasedRemoveAds)
        {
            Debug.Log("RewardsAdController.OnEnable() - ignored, user has purchased remove all ads");
        }
        else if (RewardsAdController != null)
        {
            string rewardID = string.Empty;

            switch (SharedAppData.Instance.LastGameSuccess)
            {
                case HighestSuccessEnum.PageBeaten:
                    rewardID = "page_complete_moment_id";
                    break;
                case HighestSuccessEnum.BookBeaten:
                    rewardID = "book_complete_moment_id";
                    break;
            }

            // Cleared before the ad so a later return to the menu does not repeat this reward.
            // Purchasers skip this whole branch and keep the value.
            SharedAppData.Instance.LastGameSuccess = HighestSuccessEnum.None;

            // Results other than PageBeaten and BookBeaten leave the ID empty, and no ad is shown.
            if (rewardID != string.Empty)
            {
                RewardsAdController.ShowRewardInterstitial(rewardID);
            }
        }

        yield return null;
    }

    /*
     * There are 4 scenarios from beating a book that we handle with regards to showing
     * a Reward for 'User earned a book for beating the last book'
     * 1.  User beat a book, but all of them are unlocked.  Do nothing.  Just track state
     * 2.  User beat a book, but already got a reward for it back then. Do nothing.
     * 3.  User beat a book and had yet to be rewarded, so we show a new book screen.
     * 4.  User collected enough time to unlock a new book and its still locked.  It's also
     *     Locked because we defer unlocking it until we need to show a Reward ("Mystery Gift")
     */
    private IEnumerator ShowUnlockedBookReward()
    {
        //Scenario 1 - Handle
        if (SharedAppData.Instance.BookManager.AreAllBooksUnlocked())
        {
            Debug.Log("NavigationController.ShowUnlockedBookReward() - all books already unlocked - doing nothing.");
            Analytics.TrackEvent("Books", "Books.Reward.NotGivenAsAllUnlocked", 1);
            yield break;
        }

        //Scenario 2 - Handle
        if (Settings.WasAlreadyRewardedForBook(SharedAppData.Instance.SelectedBook))
        {
            Debug.Log("NavigationController.ShowUnlockedBookReward() - already rewarded for this book - doing nothing.");
            Analytics.TrackEvent("Books", "Books.Reward.NotGivenAsAlreadyBeaten", SharedAppData.Instance.SelectedBook.UniqueBookID, 1);
            yield break;
        }

        //Neither scenario 1 or 2, so we need to show a reward on a new book
        //Mark this book with the fact that the user has been rewarded for it,
        //just in case we fail to find a Book to unlock (we hope that doesn't happen)
        Settings.AddAlreadyRewardedBook(SharedAppData.Instance.SelectedBook);
        
        //get random book that is still locked (not regular or 'will appear later')
        ScrambleBookDefinition book = SharedAppData.Instance.BookManager.GetRandomBookToUnlock();
        // Null when no eligible locked book remains; the coroutine ends without showing anything.
        if (book == null)
        {
            Debug.Log("NavigationController.ShowUnlockedBookReward() - unable to find a random book to unlock!");
            yield break; //We're inside a Coroutine!  so break, not return.
        }
        Analytics.TrackEvent("Books", "Books.Reward.Given", book.UniqueBookID, 1);

        //The unlock book panel controller is not used in this particular scenario,
        //so unlock the book manually.
        Settings.GiveUserBookForBeatingBook(book);

        //BoookUnlockedPanel controller will do all the AddBookCode work
        UserAcceptedUnlockedBookReward = false;
        BookUnlockedPanel.ShowUnlockedNewBook(book);

        // Wait until the user dismisses the new book (Got it, or Back) before any ad is considered.
        while (!UserAcceptedUnlockedBookReward && BookUnlockedPanel.IsHandlingBackButton)
        {
            yield return null;
        }
    }

    //This method is called as a listener from the BookUnlockedPanel controller GotIt button
    public void UserTappedUnlockedBookReward()
    {
        UserAcceptedUnlockedBookReward = true;
    }
    
    private bool UserAcceptedUnlockedBookReward;

    #endregion

    //Assuming we have navigated out of launchscene, show the Loading Screen Panel
    //until some initializations take place.  
    public void ForceShowLoading()
    {
        // Forces the splash fully opaque so a later FadeOutStartupLoading fades from a known
        // state.
        JALRATOLoadingSplashFill.color = Color.white;
        JALRATOLoadingImage.color = Color.white;
        JALRATOLoadingText.color = Color.white;
        JALRATOLoadingPanel.SetActive(true);
    }

    //After we have initted - hide the LOading panel and show the home panel.
    public void HideLoading()
    {
        // After gameplay the page and puzzle panels are already set up by Start, so Home is not
        // forced.
        if (SharedAppData.Instance.PreviousScreen != SharedAppData.ScreenEnum.Gameplay)
        {
            DisableAllOtherPanels(MenuScreensEnum.Home);
        }
        StartCoroutine(FadeOutStartupLoading());
    }

    /// <summary>
    /// G.  Menu Navigation.
    /// 
    /// Slide a menu panel from one offset to another.
    /// </summary>
    /// <param name="panelRect">Panel's rect transform for accessing offsets.</param>
    /// <param name="fromPos">Starting offset</param>
    /// <param name="toPos">Ending offset</param>
    /// <returns>nothing</returns>
    private IEnumerator AnimateMenu(RectTransform panelRect, Vector2 fromPos, Vector2 toPos)
    {
        // Both offsets move together so the panel slides at its full size; only x is interpolated,
        // and y stays at fromPos.y.
        panelRect.offsetMin = fromPos;
        panelRect.offsetMax = fromPos;
        float lerp = 0;
        
        Vector2 tempVector = fromPos;

        while (panelRect.offsetMin != toPos && panelRect.offsetMax != toPos)
        {
            // The rate of 1/0.24 per second makes a slide take about 0.24 s. Mathf.Lerp clamps, so
            // the final frame lands exactly on toPos.
            lerp += Time.smoothDeltaTime * (1 / .24f);
            tempVector.x = Mathf.Lerp(fromPos.x, toPos.x, lerp);

            panelRect.offsetMin = tempVector;
            panelRect.offsetMax = tempVector;
            yield return null;
        }

        yield return null;
    }

    private enum Direction { Left, Right };

    /// <summary>
    /// Showing slides from off-screen (±760 in x) to 0; hiding slides from 0 to off-screen.
    /// Direction picks which side.
    /// </summary>
    private TwoVectors GetStartEndPos(bool show, Direction dir)
    {
        Vector2 vectorA;
        Vector2 vectorB;
        if (show)
        {
            vectorA = dir == Direction.Right ? OFF_TO_RIGHT : OFF_TO_LEFT;
            vectorB = Vector2.zero;
        }
        else
        {
            vectorA = Vector2.zero;
            vectorB = dir == Direction.Right ? OFF_TO_RIGHT : OFF_TO_LEFT;
        }
        return new TwoVectors(vectorA, vectorB);
    }

    private static readonly Vector2 OFF_TO_RIGHT = new Vector2(760, 0);
    private static readonly Vector2 OFF_TO_LEFT = new Vector2(-760, 0);
    /// <summary>
    /// Performs common submenu animation tasks depending on if we're
    /// hiding or showing a particular menu
    /// </summary>
    /// <param name="panel">Gameobject of menu</param>
    /// <param name="rectTrans">rectTransform component of menu</param>
    /// <param name="menuBeingShownIfShow">ENum of Current Menu Screen, set if we're showing, not hiding</param>
    /// <param name="show">Show or hide the menu</param>
    /// <param name="dir">Left or right direction</param>
    /// <param name="animate">animate the transition w/ sliding</param>
    /// <returns>none</returns>
    private IEnumerator AnimateAnyMenu(GameObject panel, RectTransform rectTrans, MenuScreensEnum menuBeingShownIfShow, 
        bool show, Direction dir, bool animate)
    {
        TwoVectors startEndPositions = GetStartEndPos(show, dir);

        yield return null;
        yield return StartCoroutine(AnimateMenu(rectTrans, startEndPositions.VectorA, startEndPositions.VectorB));

        // CurrentMenuScreen changes only when the show slide finishes, so Back during a slide
        // still acts on the old screen.
        if (show)
        {
            SetCurrentMenuScreen(menuBeingShownIfShow);
        }
        yield return null;
    }

    private void DisableAllOtherPanels(MenuScreensEnum screenToShow)
    {
        DisableAllOtherPanels(screenToShow, screenToShow);
    }

    /// <summary>
    /// Sets the two screens in a transition to alpha 1 and all others to 0 before sliding. Passing
    /// the same screen twice shows just that one.
    /// </summary>
    private void DisableAllOtherPanels(MenuScreensEnum screenToShow1, MenuScreensEnum screenToShow2)
    {
        MainMenuController.HomeCanvasGroup.alpha = screenToShow1 == MenuScreensEnum.Home || screenToShow2 == MenuScreensEnum.Home ? 1 : 0;
        MainMenuController.InfoCanvasGroup.alpha = screenToShow1 == MenuScreensEnum.Info || screenToShow2 == MenuScreensEnum.Info ? 1 : 0;
        MainMenuController.SettingsCanvasGroup.alpha = screenToShow1 == MenuScreensEnum.Settings || screenToShow2 == MenuScreensEnum.Settings ? 1 : 0;
        MainMenuController.BookCanvasGroup.alpha = screenToShow1 == MenuScreensEnum.Book || screenToShow2 == MenuScreensEnum.Book ? 1 : 0;
        MainMenuController.PageCanvasGroup.alpha = screenToShow1 == MenuScreensEnum.Page || screenToShow2 == MenuScreensEnum.Page ? 1 : 0;
        MainMenuController.PuzzleCanvasGroup.alpha = screenToShow1 == MenuScreensEnum.Puzzle || screenToShow2 == MenuScreensEnum.Puzzle ? 1 : 0;
    }

    private void DisablePanel(MenuScreensEnum screenToHide)
    {
        switch (screenToHide)
        {
            case MenuScreensEnum.Home:
                MainMenuController.HomeCanvasGroup.alpha = 0;
                break;
            case MenuScreensEnum.Info:
                MainMenuController.InfoCanvasGroup.alpha = 0;
                break;
            case MenuScreensEnum.Settings:
                MainMenuController.SettingsCanvasGroup.alpha = 0;
                break;
            case MenuScreensEnum.Book:
                MainMenuController.BookCanvasGroup.alpha = 0;
                break;
            case MenuScreensEnum.Page:
                MainMenuController.PageCanvasGroup.alpha = 0;
                break;
            case MenuScreensEnum.Puzzle:
                MainMenuController.PuzzleCanvasGroup.alpha = 0;
                break;
        }
    }

    private IEnumerator AnimateHomeMenu(bool show, Direction dir, bool animate)
    {
        Debug.Log("NavigationController.AnimateHomeMenu() fired.");

        yield return StartCoroutine(
            AnimateAnyMenu(MainMenuController.HomePanel, MainMenuController.HomePanelRect, 
                MenuScreensEnum.Home, show, dir, animate));

        yield return null; // We need this to end the Enumerator calls
    }

    private IEnumerator AnimateSettingsMenu(bool show, Direction dir, bool animate)
    {
        Debug.Log("NavigationController.AnimateSettingsMenu() fired.");

        yield return StartCoroutine(
            AnimateAnyMenu(MainMenuController.SettingsPanel, MainMenuController.SettingsPanelRect, 
            MenuScreensEnum.Settings, show, dir, animate));

        yield return null; // We need this to end the Enumerator calls
    }

    private IEnumerator AnimateInfoMenu(bool show, Direction dir, bool animate)
    {
        Debug.Log("NavigationController.AnimateInfoMenu() fired.");

        yield return StartCoroutine(
            AnimateAnyMenu(MainMenuController.InfoPanel, MainMenuController.InfoPanelRect, MenuScreensEnum.Info, 
                show, dir, animate));
        yield return null; // We need this to end the Enumerator calls
    }

    private IEnumerator AnimateBookMenu(bool show, Direction dir, bool animate)
    {
        Debug.Log("NavigationController.AnimateBookMenu() fired.");

        yield return StartCoroutine(
            AnimateAnyMenu(MainMenuController.BookSelectionPanel, MainMenuController.BookPanelRect, MenuScreensEnum.Book, 
            show, dir, animate));

        yield return null; // We need this to end the Enumerator calls
    }

    private IEnumerator AnimatePageMenu(bool show, Direction dir, bool animate)
    {
        Debug.Log("NavigationController.AnimatePageMenu() fired.");

        yield return StartCoroutine(
            AnimateAnyMenu(MainMenuController.PageSelectionPanel, MainMenuController.PagePanelRect, MenuScreensEnum.Page, 
            show, dir, animate));

        yield return null; // We need this to end the Enumerator calls
    }

    private IEnumerator AnimatePuzzleMenu(bool show, Direction dir, bool animate)
    {
        Debug.Log("NavigationController.AnimatePuzzleMenu() fired.");
        yield return StartCoroutine(
            AnimateAnyMenu(MainMenuController.PuzzleSelectionPanel, MainMenuController.PuzzlePageRect, MenuScreensEnum.Puzzle, 
                show, dir, animate));

        yield return null; // We need this to end the Enumerator calls
    }

    #region Logic to go between different pages

    public void GotoSettingsFromHome()
    {
        StartCoroutine(GotoSettingsFromHomeAsync());
    }

    private IEnumerator GotoSettingsFromHomeAsync()
    {
        // The incoming panel slides in concurrently, and only the outgoing slide is awaited. Both
        // take the same time, so hiding the old panel afterwards happens once both have finished.
        DisableAllOtherPanels(MenuScreensEnum.Home, MenuScreensEnum.Settings);
        StartCoroutine(AnimateSettingsMenu(true, Direction.Left, true));
        yield return (StartCoroutine(AnimateHomeMenu(false, Direction.Right, true)));

        DisablePanel(MenuScreensEnum.Home);
    }

    public void GotoHomeFromSettings()
    {
        StartCoroutine(GotoHomeFromSettingsAsync());
    }

    private IEnumerator GotoHomeFromSettingsAsync()
    {
        DisableAllOtherPanels(MenuScreensEnum.Home, MenuScreensEnum.Settings);
        StartCoroutine(AnimateHomeMenu(true, Direction.Right, true));
        yield return StartCoroutine(AnimateSettingsMenu(false, Direction.Left, true));

        DisablePanel(MenuScreensEnum.Settings);
    }

    public void GotoInfoFromHome()
    {
        StartCoroutine(GotoInfoFromHomeAsync());
    }

    private IEnumerator GotoInfoFromHomeAsync()
    {
        DisableAllOtherPanels(MenuScreensEnum.Home, MenuScreensEnum.Info);
        StartCoroutine(AnimateInfoMenu(true, Direction.Left, true));
        yield return (StartCoroutine(AnimateHomeMenu(false, Direction.Right, true)));

        DisablePanel(MenuScreensEnum.Home);
    }

    public void GotoHomeFromInfo()
    {
        StartCoroutine(GotoHomeFromInfoAsync());
    }

    private IEnumerator GotoHomeFromInfoAsync()
    {
        DisableAllOtherPanels(MenuScreensEnum.Home, MenuScreensEnum.Info);
        StartCoroutine(AnimateHomeMenu(true, Direction.Right, true));
        yield return (StartCoroutine(AnimateInfoMenu(false, Direction.Left, true)));

        DisablePanel(MenuScreensEnum.Info);
    }

    public void GotoBookScreenFromHome()
    {
        StartCoroutine(GotoBookScreenFromHomeAsync());
    }

    private IEnumerator GotoBookScreenFromHomeAsync()
    {
        DisableAllOtherPanels(MenuScreensEnum.Home, MenuScreensEnum.Book);
        StartCoroutine(AnimateBookMenu(true, Direction.Right, true));
        yield return StartCoroutine(AnimateHomeMenu(false, Direction.Left, true));

        DisablePanel(MenuScreensEnum.Home);
    }

    public void GotoHomeFromBookScreen()
    {
        StartCoroutine(GotoHomeFromBookScreenAsync());
    }

    private IEnumerator GotoHomeFromBookScreenAsync()
    {
        DisableAllOtherPanels(MenuScreensEnum.Home, MenuScreensEnum.Book);
        StartCoroutine(AnimateHomeMenu(true, Direction.Left, true));
        yield return (StartCoroutine(AnimateBookMenu(false, Direction.Right, true)));

        DisablePanel(MenuScreensEnum.Book);
    }

    public void GotoPageScreenFromBookScreen()
    {
        StartCoroutine(GotoPageScreenFromBookScreenAsync());
    }

    private IEnumerator GotoPageScreenFromBookScreenAsync()
    {
        // The listing is filled before the slide so the panel does not appear empty.
        PagePopulator.PopulatePageListing();

        DisableAllOtherPanels(MenuScreensEnum.Book, MenuScreensEnum.Page);
        StartCoroutine(AnimatePageMenu(true, Direction.Right, true));
        yield return (StartCoroutine(AnimateBookMenu(false, Direction.Left, true)));

        DisablePanel(MenuScreensEnum.Book);
    }

    public void GotoBookScreenFromPageScreen()
    {
        StartCoroutine(GotoBookScreenFromPageScreenAsync());
    }

    private IEnumerator GotoBookScreenFromPageScreenAsync()
    {
        DisableAllOtherPanels(MenuScreensEnum.Book, MenuScreensEnum.Page);
        StartCoroutine(AnimateBookMenu(true, Direction.Left, true));
        yield return (StartCoroutine(AnimatePageMenu(false, Direction.Right, true)));

        DisablePanel(MenuScreensEnum.Page);
    }

    public void GotoPuzzleScreenFromPageScreen()
    {
        StartCoroutine(GotoPuzzleScreenFromPageScreenAsync());
    }

    private IEnumerator GotoPuzzleScreenFromPageScreenAsync()
    {
        // The same holds for the puzzle listing, which is also used when returning from gameplay.
        PuzzlePopulator.PopulatePuzzleListing();

        DisableAllOtherPanels(MenuScreensEnum.Page, MenuScreensEnum.Puzzle);
        StartCoroutine(AnimatePuzzleMenu(true, Direction.Right, true));
        yield return (StartCoroutine(AnimatePageMenu(false, Direction.Left, true)));

        DisablePanel(MenuScreensEnum.Page);
    }

    public void GotoPageScreenFromPuzzleScreen()
    {
        StartCoroutine(GotoPageScreenFromPuzzleScreenAsync());
    }

    private IEnumerator GotoPageScreenFromPuzzleScreenAsync()
    {
        DisableAllOtherPanels(MenuScreensEnum.Page, MenuScreensEnum.Puzzle);
        StartCoroutine(AnimatePageMenu(true, Direction.Left, true));
        yield return (StartCoroutine(AnimatePuzzleMenu(false, Direction.Right, true)));

        DisablePanel(MenuScreensEnum.Puzzle);
    }

    public void StartPlayingGame(ScrambleBookDefinition book, ScramblePageDefinition page, string puzzleID)
    {
        // This must be set before loading the gameplay scene; the reward logic on return reads the
        // same book.
        SharedAppData.Instance.SelectedBook = book;  //also used to display last played book
        SharedAppData.Instance.BookManager.LoadPuzzleDetails(page, puzzleID);

        // Listings are moved back to their spawn points before the scene changes.
        BookPopulator.MoveBooksToBookSpawn();
        PagePopulator.MovePagesToPageSpawn();
        PuzzlePopulator.MovePuzzlesToPuzzleSpawn();

        StartCoroutine(TransitionToGameplay());
    }

    private IEnumerator TransitionToGameplay()
    {
        LogoLoadingSplashFill.color = Color.clear;
        LogoLoadingImage.color = Color.clear;
        LogoLoadingPanel.SetActive(true);
        float fadeLerp = 0;
        while (fadeLerp < 1f)
        {
            fadeLerp += Time.smoothDeltaTime * 1f / .30f;
            __fadeCurrentColor = Color.Lerp(Color.clear, Color.white, fadeLerp);

            LogoLoadingSplashFill.color = __fadeCurrentColor;
            LogoLoadingImage.color = __fadeCurrentColor;        

            yield return null;
        }

        // Gameplay is expected to set PreviousScreen to Gameplay on its way back, which this
        // scene's Start relies on.
        SharedAppData.Instance.PreviousScreen = SharedAppData.ScreenEnum.Menu;
        Application.LoadLevel("GameplayScene");
    }

    #endregion

    private void HandleBackButton()
    {
        switch (CurrentMenuScreen)
        {
            case MenuScreensEnum.Home:
                // Back on Home quits the app; every other screen steps back one level, mirroring
                // the forward transitions.
                Application.Quit();
                break;
            case MenuScreensEnum.Info:
                GotoHomeFromInfo();
                break;
            case MenuScreensEnum.Settings:
                GotoHomeFromSettings();
                break;
            case MenuScreensEnum.Book:
                GotoHomeFromBookScreen();
                break;
            case MenuScreensEnum.Page:
                GotoBookScreenFromPageScreen();
                break;
            case MenuScreensEnum.Puzzle:
                GotoPageScreenFromPuzzleScreen();
                break;
            default:
                Debug.LogError("NavigationController.HandleBackButton() - Unknown MenuScreensEnum! " + CurrentMenuScreen);
                break;
        }
    }

    /// <summary>
    /// Shows the unlock book panel for the given book.
    /// </summary>
    public void ShowUnlockBookScreen(ScrambleBookDefinition book)
    {
        UnlockBookController.ShowPanel(book);
    }
}
