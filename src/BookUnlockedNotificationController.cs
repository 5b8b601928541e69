/*
 * Shows a pop-up either for one newly unlocked book, with its cover, or for all books being
 * unlocked. While the panel is open, it treats the Escape key, rate-limited by SharedAppData, as a
 * tap to close. The cover sprite comes from a lookup component on the navigation controller's
 * persisting container, found on first need.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class BookUnlockedNotificationController : MonoBehaviour {

	public NavigationController NavController;
	public ScrambleBookDefinition Book;
	
	public GameObject RootPanel;
	public Image BookImage;
	public Text UnlockedAllText;
    public Text UnlockedBookText;

	GameObject BooksSpawnContainer;
	BookFrontsLookupScript BookFrontLookup;
	
	string __popBookImagePath;

	public bool IsHandlingBackButton {
		get;
		private set;
	}
	
	// Use this for initialization
	void Start () {
		IsHandlingBackButton = false;
		RootPanel.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		// IsHandlingBackButton is true only between ShowPanel and HidePanel, so Escape is ignored
		// while the panel is hidden.
		if (IsHandlingBackButton && Input.GetKeyDown(KeyCode.Escape) && SharedAppData.Instance.DoBackButtonAfterThrottling()) {
			HandleBackButton();
		}
	}
	
	void HandleBackButton() {
		TappedToCloseEvent();
	}
	
	public void ShowUnlockedNewBook(ScrambleBookDefinition book) {
		
		Book = book;
		
		UpdateBookImage();
		
		BookImage.gameObject.SetActive(true);
		UnlockedBookText.gameObject.SetActive(true);
        UnlockedAllText.gameObject.SetActive(false);
		
		ShowPanel();
	}
	
	public void ShowAllUnlocked() {

		BookImage.gameObject.SetActive(false);
		UnlockedBookText.gameObject.SetActive(false);
        UnlockedAllText.gameObject.SetActive(true);
		
		ShowPanel();
	}
	
	void ShowPanel() {
		IsHandlingBackButton = true;
		RootPanel.SetActive(true);
	}
	
	void HidePanel() {
		IsHandlingBackButton = false;
		RootPanel.SetActive(false);
	}
	
	/// <summary>
	/// The lookup is retried on each call until a BookFrontsLookupScript is found; once it is set,
	/// it is not looked up again.
	/// </summary>
	void UpdateBookSpawnReference() {
		//don't need to lookup unless not set
		if (BookFrontLookup != null) {
			return;
		}
		
		if (NavController.PersistingContainer != null) {
			var tempBooksSpawn = NavController.PersistingContainer.transform.FindChild("BookSpawnContainer");
			if (tempBooksSpawn != null) {
				BooksSpawnContainer = tempBooksSpawn.gameObject;
			}
			BookFrontLookup = NavController.PersistingContainer.GetComponent<BookFrontsLookupScript>();
		}
	}
	
	void UpdateBookImage() {
		//find the book image
		UpdateBookSpawnReference();
		
		// Without a book or a sprite lookup, the method returns early and leaves whatever sprite
		// BookImage already had.
		if (Book == null || BookFrontLookup == null || BookFrontLookup.BookSprites == null) {
			Debug.LogWarning("BookUnlockedNotificationController.UpdateBookImage() - unable to lookup book imag as book or book sprites was null!");
			return;
		}
		
		__popBookImagePath = BookPathHelper.GetBookImagePathWithoutFolder(Book);
		
		// The cover is chosen by the image path's index in BookSpriteNames and read from
		// BookSprites at that same index; a name not in the list gives a null sprite.
		int spriteIndex = Array.IndexOf(BookFrontLookup.BookSpriteNames, __popBookImagePath);
		var temp = spriteIndex >= 0 ? BookFrontLookup.BookSprites[spriteIndex] : null;
	
		BookImage.sprite = temp;
	}
	
	public void TappedToCloseEvent() {
		HidePanel();
	}
}
