// Stand-in for the Unity MainMenuScene and its book, page and puzzle item prefabs, built in code.
using UnityEngine;
using UnityEngine.UI;

public static partial class GameScenes
{
	static void BuildMainMenuScene()
	{
		// Start order is creation order: the menu controller, then navigation, then the rest
		var menu = Add<MainMenuController>(null, "MainMenu", W, H);
		var navRect = Child(null, "Navigation", W, H);
		var nav = navRect.gameObject.AddComponent<NavigationController>();
		nav.MainMenuController = menu;
		nav.PersistingContainer = GameObject.Find("_PersistingContainer");
		menu.NavigationController = nav;

		#region Home
		menu.HomeCanvasGroup = Panel(menu.transform, "HomePanel", out menu.HomePanelRect);
		menu.HomePanel = menu.HomePanelRect.gameObject;
		var home = menu.HomePanelRect;
		menu.AmbientScrollImage = Add<Image>(home, "AmbientScrollImage", 2 * W, H);
		Label(home, "HomeTitle", "Word Scramble", 0, 300);
		Btn(home, "HomePlayButton", "Play", nav.GotoBookScreenFromHome, 0, 50);
		Btn(home, "HomeSettingsButton", "Settings", nav.GotoSettingsFromHome, 0, -50);
		Btn(home, "HomeInfoButton", "About", nav.GotoInfoFromHome, 0, -150);
		#endregion

		#region Settings
		menu.SettingsCanvasGroup = Panel(menu.transform, "SettingsPanel", out menu.SettingsPanelRect, 0);
		menu.SettingsPanel = menu.SettingsPanelRect.gameObject;
		var settingsRect = menu.SettingsPanelRect;
		var settings = nav.SettingsScreen = menu.SettingsPanel.AddComponent<SettingsScreenController>();
		Label(settingsRect, "SettingsTitle", "SETTINGS", 0, 500);
		Btn(settingsRect, "SettingsBackButton", "Back", nav.GotoHomeFromSettings, -220, 500);
		Btn(settingsRect, "ResetProgressButton", "Reset all progress", settings.ResetProgressPressed, 0, 200);
		settings.RestorePurchasesButton = Btn(settingsRect, "RestorePurchasesButton", "Restore purchases", settings.RestorePurchasesPressed, 0, 100);
		Btn(settingsRect, "RemoveAdsButton", "Remove ads", settings.RemoveAdsPressed, 0, 0);
		var dialog = Child(settingsRect, "ResetAllDialog", 500, 400, 0, -250);
		settings.ResetAllDialog = dialog.gameObject;
		Label(dialog, "ResetAllQuestion", "Reset all progress? This cannot be undone.", 0, 100);
		Btn(dialog, "ResetConfirmButton", "Reset", settings.ResetConfirmPressed, 0, 0);
		Btn(dialog, "ResetCancelButton", "Cancel", settings.ResetCancelPressed, 0, -100);
		#endregion

		#region Info
		menu.InfoCanvasGroup = Panel(menu.transform, "InfoPanel", out menu.InfoPanelRect, 0);
		menu.InfoPanel = menu.InfoPanelRect.gameObject;
		var infoRect = menu.InfoPanelRect;
		var about = menu.InfoPanel.AddComponent<AboutScreenController>();
		Label(infoRect, "AboutTitle", "ABOUT", 0, 500);
		Btn(infoRect, "InfoBackButton", "Back", nav.GotoHomeFromInfo, -220, 500);
		about.VersionText = Label(infoRect, "VersionText", "", 0, 300);
		Btn(infoRect, "StudioLinkButton", "Our studio", about.SPCLogoButtonCLicked, 0, 100);
		Btn(infoRect, "WordSearchAdButton", "Word search game", about.WSLBAdButtonClicked, 0, 0);
		Btn(infoRect, "MatchingAdButton", "Matching game", about.MatchingoAdButtonClicked, 0, -100);
		#endregion

		#region Books
		menu.BookCanvasGroup = Panel(menu.transform, "BookSelectionPanel", out menu.BookPanelRect, 0);
		menu.BookSelectionPanel = menu.BookPanelRect.gameObject;
		var booksRect = menu.BookPanelRect;
		Label(booksRect, "BooksTitle", "BOOKS", 0, 500);
		Btn(booksRect, "BooksBackButton", "Back", nav.GotoHomeFromBookScreen, -220, 500);
		var shelf = Add<ScrollRect>(booksRect, "BookShelf", W, 600);
		shelf.vertical = false;
		var books = nav.BookPopulator = shelf.gameObject.AddComponent<BookListPopulator>();
		books.MainMenuControllerRef = menu;
		books.NavController = nav;
		books.BookScroller = shelf;
		books.GridLayout = Grid(shelf.transform, "BooksPanel", W, 600, GridLayoutGroup.Constraint.FixedRowCount, 2, 200, 300, 20);
		books.BooksPanel = books.GridLayout.gameObject;
		shelf.content = books.BooksPanel.GetComponent<RectTransform>();
		books.BookPrefab = BookPrefab();
		#endregion

		#region Pages
		menu.PageCanvasGroup = Panel(menu.transform, "PageSelectionPanel", out menu.PagePanelRect, 0);
		menu.PageSelectionPanel = menu.PagePanelRect.gameObject;
		var pagesRect = menu.PagePanelRect;
		var pages = nav.PagePopulator = menu.PageSelectionPanel.AddComponent<PageListPopulator>();
		pages.MainMenuControllerRef = menu;
		pages.NavController = nav;
		pages.HeaderTitleText = Label(pagesRect, "BookTitle", "", 0, 500);
		Btn(pagesRect, "PagesBackButton", "Back", nav.GotoBookScreenFromPageScreen, -220, 500);
		var pageShelf = Add<ScrollRect>(pagesRect, "PageShelf", W, 600);
		pageShelf.vertical = false;
		pages.GridLayout = Grid(pageShelf.transform, "PagesPanel", W, 600, GridLayoutGroup.Constraint.FixedRowCount, 2, 200, 300, 20);
		pages.PagesPanel = pages.GridLayout.gameObject;
		pageShelf.content = pages.PagesPanel.GetComponent<RectTransform>();
		pages.PagePrefab = PagePrefab();
		#endregion

		#region Puzzles
		menu.PuzzleCanvasGroup = Panel(menu.transform, "PuzzleSelectionPanel", out menu.PuzzlePageRect, 0);
		menu.PuzzleSelectionPanel = menu.PuzzlePageRect.gameObject;
		var puzzlesRect = menu.PuzzlePageRect;
		var puzzles = nav.PuzzlePopulator = menu.PuzzleSelectionPanel.AddComponent<PuzzleListPopulator>();
		puzzles.MainMenuControllerRef = menu;
		puzzles.NavController = nav;
		puzzles.HeaderTitleText = Label(puzzlesRect, "PageTitle", "", 0, 500);
		Btn(puzzlesRect, "PuzzlesBackButton", "Back", nav.GotoPageScreenFromPuzzleScreen, -220, 500);
		var puzzleScroll = Add<ScrollRect>(puzzlesRect, "PuzzleScroll", W, 900, 0, -68);
		puzzleScroll.horizontal = false;
		puzzles.GridLayout = Grid(puzzleScroll.transform, "PuzzlesPanel", W, 900, GridLayoutGroup.Constraint.FixedColumnCount, 3, 180, 180, 20);
		puzzles.PuzzlesPanel = puzzles.GridLayout.gameObject;
		puzzleScroll.content = puzzles.PuzzlesPanel.GetComponent<RectTransform>();
		puzzles.PuzzleButtonPrefab = PuzzlePrefab();
		#endregion

		Fill(menu); // PerfPanel

		#region Overlays: unlock a book, a book just unlocked, the loading splashes
		var unlockedNotice = nav.BookUnlockedPanel = Add<BookUnlockedNotificationController>(navRect, "BookUnlockedNotification", W, H);
		unlockedNotice.NavController = nav;
		unlockedNotice.RootPanel = Child(unlockedNotice.transform, "BookUnlockedPanel", W, H).gameObject;
		var noticeRoot = unlockedNotice.RootPanel.transform;
		unlockedNotice.BookImage = Add<Image>(noticeRoot, "UnlockedBookImage", 200, 300, 0, 100);
		unlockedNotice.UnlockedBookText = Label(noticeRoot, "UnlockedBookText", "You unlocked a new book!", 0, 300);
		unlockedNotice.UnlockedAllText = Label(noticeRoot, "UnlockedAllText", "You unlocked all the books!", 0, 300);
		var gotIt = Btn(noticeRoot, "GotItButton", "Got it!", unlockedNotice.TappedToCloseEvent, 0, -200);
		gotIt.onClick.AddListener(nav.UserTappedUnlockedBookReward);

		var unlock = nav.UnlockBookController = Add<UnlockBookPanelController>(navRect, "UnlockBook", W, H);
		unlock.BookUnlockedNotificationController = unlockedNotice;
		var unlockRoot = Child(unlock.transform, "UnlockBookPanel", W, H);
		nav.UnlockBookPanel = unlock.RootPanel = unlockRoot.gameObject;
		Label(unlockRoot, "UnlockBookTitle", "This book is locked", 0, 300);
		unlock.UnlockAllBooksText = Btn(unlockRoot, "UnlockAllBooksButton", null, unlock.UnlockAllBooksPressed, 0, 100)
			.gameObject.AddComponent<Text>();
		unlock.FreeBookForSharingButton = Btn(unlockRoot, "FreeBookForSharingButton", "Share for a free book", unlock.FreeBookForSharingPressed, 0, 0);
		Btn(unlockRoot, "UnlockCloseButton", "Close", unlock.ClosePressed, 0, -100);

		nav.JALRATOLoadingPanel = Child(navRect, "StartupLoadingPanel", W, H).gameObject;
		Fill(nav, nav.JALRATOLoadingPanel.transform, "JALRATO");
		nav.JALRATOLoadingText.text = "Loading...";
		nav.LogoLoadingPanel = Child(navRect, "LogoLoadingPanel", W, H).gameObject;
		Fill(nav, nav.LogoLoadingPanel.transform, "LogoLoading");
		#endregion
	}

	#region Prefabs
	static GameObject BookPrefab()
	{
		var root = Child(null, "BookItem", 200, 300);
		var cover = root.gameObject.AddComponent<Image>();
		cover.sprite = new Sprite { name = "bookfront_placeholder" };
		var book = root.gameObject.AddComponent<BookButtonScript>();
		root.gameObject.AddComponent<Button>().onClick.AddListener(book.BookPressed);
		book.BookImage = cover;
		book.BookRect = root;
		book.WrappingPanel = Child(root, "WrappingPanel", 200, 300).gameObject;
		book.WrappingButtonPanelRect = Child(book.WrappingPanel.transform, "ButtonArea", 126, 126, 0, -60);
		Fill(book, book.WrappingButtonPanelRect);
		Marks(book.CheckmarkImage, book.PlayButtonImage, book.LockedButtonImage);
		return Prefab(root);
	}

	static GameObject PagePrefab()
	{
		var root = Child(null, "PageItem", 200, 300);
		root.gameObject.AddComponent<Image>();
		var page = root.gameObject.AddComponent<PageButtonScript>();
		root.gameObject.AddComponent<Button>().onClick.AddListener(page.LaunchPage);
		// the populator titles the first Text below the item
		page.PageTitleText = Add<Text>(root, "PageName", 200, 60, 0, 100);
		page.PageTitleRect = page.PageTitleText.GetComponent<RectTransform>();
		page.WrappingButtonPanelRect = Child(root, "ButtonArea", 126, 126, 0, -60);
		Fill(page, page.WrappingButtonPanelRect);
		Marks(page.CheckmarkImage, page.PlayButtonImage);
		return Prefab(root);
	}

	static GameObject PuzzlePrefab()
	{
		var root = Child(null, "PuzzleItem", 180, 180);
		root.gameObject.AddComponent<Image>();
		var puzzle = root.gameObject.AddComponent<PuzzleButtonScript>();
		root.gameObject.AddComponent<Button>().onClick.AddListener(puzzle.PuzzlePressed);
		puzzle.PuzzleText = Add<Text>(root, "PuzzleName", 180, 80, 0, 40);
		Fill(puzzle);
		Marks(puzzle.CheckmarkImage, puzzle.PlayButtonImage);
		return Prefab(root);
	}
	#endregion
}
