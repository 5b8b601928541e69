using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Lays out the book shelf as a horizontally scrolling grid. On each scroll it hides the contents
/// of books outside the visible window, so only on-screen covers draw.
/// </summary>
public class BookListPopulator : MonoBehaviour {
	const float SCALE_RATIO_ButtonAreaToBookHeight = 0.42f;
	const float __scrollMinChange = 0.1f;
	
	public MainMenuController MainMenuControllerRef;
	
	public GameObject BookPrefab;
	public GameObject BooksPanel;
	private RectTransform BooksPanelRect;
	private BookButtonScript[] BookArray;
	
	public GridLayoutGroup GridLayout;
	public NavigationController NavController;
	public ScrollRect BookScroller;

	/// <summary>
	/// Starts at float.MinValue so the first ScrollerPositionChanged call always passes the
	/// threshold and culls.
	/// </summary>
	private float __lastScrollPos = float.MinValue;
	
	private GameObject BooksSpawnContainer;
	private BookFrontsLookupScript BookFrontLookup;
	
	//use fixed cell size
	private Vector2 _originalCellSize;
	private Vector2 _newBookCellSize;
	
	//some buttons scale as well, this is used for those
	private float _newButtonAreaSize;
	
	//temp vars
	private float __populateStart;
	private int __popIndex = 0;
	private float __popNewPanelWidth;
	private string __popBookImagePath;
	
	private bool __scrollShowBook;
	private int __scrollBookIndex;
	private float __halfPanelWidth, __bookOffset;
	private RectTransform __thisRectTransform;
	
	
	// Use this for initialization
	void Start () {	
		BooksPanelRect = BooksPanel.GetComponent<RectTransform>();
		
		//refresh books unlocked when returning to level
		if (NavController.PersistingContainer != null) {
			var tempBooksSpawn = NavController.PersistingContainer.transform.FindChild("BookSpawnContainer");
			if (tempBooksSpawn != null) {
				BooksSpawnContainer = tempBooksSpawn.gameObject;
			}
			BookFrontLookup = NavController.PersistingContainer.GetComponent<BookFrontsLookupScript>();
		}

		// Registered by method name, so renaming OnBooksUnlockedChanged stops the refresh without
		// any error.
		NotificationCenter.DefaultCenter.AddObserver(this, "OnBooksUnlockedChanged");
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void OnBooksUnlockedChanged() {
		RefreshAllBookButtons();
	}
	
	void SetupDynamicCellSize() {
		var tempGrid = BooksPanel.GetComponent<GridLayoutGroup>();
		_originalCellSize = tempGrid.cellSize;
		//in theory this should now work for everything since the size is fixed based on the rect
		float newSizeY = (BooksPanel.GetComponent<RectTransform>().rect.height / 2);
		//round to pixel res.
		_newBookCellSize.y = Mathf.RoundToInt(newSizeY);
		// Each cell is half the panel height (two rows), with width keeping the prefab's aspect
		// ratio. For example, panel height 600 with a 200x300 prefab cell gives 200x300, and the
		// button area becomes 300 * 0.42 = 126.
		_newBookCellSize.x = Mathf.RoundToInt((_originalCellSize.x / _originalCellSize.y) * _newBookCellSize.y);
		
		tempGrid.cellSize = _newBookCellSize;
		
		_newButtonAreaSize = _newBookCellSize.y * SCALE_RATIO_ButtonAreaToBookHeight;
		
	} 
	
	public IEnumerator PopulateBookListing() {
		
		//if there is no data just skip gracefully
		if(!SharedAppData.Instance.HasLoaded) {
			Debug.LogError("BookListPopulator.PopulateBookListing() - no book data has been loaded!");
			yield break;
		}
		
		//one frame wait, but only after we've checked if we have books
		yield return null;
		
		__popIndex = 0;
		__popNewPanelWidth = 0;
			
		__populateStart = Time.realtimeSinceStartup;
				
		//setup cell size before adding books
		SetupDynamicCellSize();
		
		ClearChildren(BooksPanel);
		
		var stackPanelRect = BooksPanel.GetComponent<RectTransform>();
		
		BookArray = new BookButtonScript[SharedAppData.Instance.Books.Count];
		__popNewPanelWidth = GridLayout.padding.left;
		
		//loop through all books
		foreach(ScrambleBookDefinition book in SharedAppData.Instance.Books) {
			
			GameObject newBook;
			
			// Pooled books are reused before instantiating. Taking child 0 each time works because
			// SetParent below moves that child out of the spawn container, exposing the next one.
			if (BooksSpawnContainer != null && BooksSpawnContainer.transform.childCount > 0) {
				newBook = BooksSpawnContainer.transform.GetChild(0).gameObject;
			} else {
				 newBook = Instantiate(BookPrefab) as GameObject;
			}
			
			//find the book image
			__popBookImagePath = BookPathHelper.GetBookImagePathWithoutFolder(book);
			
			var bookScript = newBook.GetComponentInChildren<BookButtonScript>();
			
			if(BookFrontLookup != null) {					
				// The cover is found by the image path's position in BookSpriteNames, and
				// BookSprites is read at that same index; a name not found gives no cover sprite.
				int spriteIndex = Array.IndexOf(BookFrontLookup.BookSpriteNames, __popBookImagePath);
				var newImage = spriteIndex >= 0 ? BookFrontLookup.BookSprites[spriteIndex] : null;
				
				bookScript.SetupBook(book, NavController, newImage, _newButtonAreaSize);
			} else {
				// Without a lookup the book is set up with no cover sprite.
				bookScript.SetupBook(book, NavController, null, _newButtonAreaSize);
			}
			
			bookScript.RefreshFromBook();
			
			//adjust the rect transform
			var rectTrans = newBook.GetComponent<RectTransform>();
			rectTrans.SetParent(BooksPanel.transform);
			
			newBook.transform.name = "BookItem" + __popIndex;
			newBook.transform.position = Vector3.zero;
			
			newBook.transform.localScale = Vector3.one;
			
			BookArray[__popIndex] = bookScript;
			
			__popIndex++;
			
			//at end of row, update width for each
			if (__popIndex % GridLayout.constraintCount == 0) {
				// Width grows by one cell plus spacing only when a line of constraintCount books
				// completes. For example, padding 10, cell 200, spacing 20 and six books with
				// constraintCount 2 give 10 + 3 * 220, plus the extra spacing below, for 690.
				__popNewPanelWidth += ( GridLayout.cellSize.x + GridLayout.spacing.x);
			}
		}
		
		// a last, partly filled line of books needs its width too
		if (__popIndex % GridLayout.constraintCount != 0) {
			__popNewPanelWidth += ( GridLayout.cellSize.x + GridLayout.spacing.x);
		}
		
		//one frame wait
		yield return null;
		
		// Runs after a frame wait so the grid has placed the books before culling reads their
		// local x. The argument is ignored.
		ScrollerPositionChanged(Vector2.one);
		
		//add extra spacing
		__popNewPanelWidth += GridLayout.spacing.x;
		
		//update the width for the panel
		stackPanelRect.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, 0, __popNewPanelWidth);
		
		Debug.LogWarning("BookListPopulator.PopulateBookListing() - time elapsed: " + (Time.realtimeSinceStartup - __populateStart));
		
		// Clearing first stops repeated populates from stacking scroll handlers.
		BookScroller.onValueChanged.RemoveAllListeners();
		
		//also add new values
		BookScroller.onValueChanged.AddListener(
			delegate(Vector2 v) { 
				ScrollerPositionChanged(v);
			}
		);
		
		//now remove the loading panel
		NavController.HideLoading();
		
	}
	
	public void RefreshAllBookButtons() {
		// Unlock notifications can arrive before the listing is populated, while BookArray is
		// still null.
		if (BookArray != null && BookArray.Length > 0) {
			foreach(var b in BookArray) {
				b.RefreshFromBook();
			}
		}
	}
	
	void ScrollerPositionChanged(Vector2 pos) {
		
		//threshold factor - limit updates
		if (Mathf.Abs(BooksPanelRect.localPosition.x - __lastScrollPos) < __scrollMinChange) {
			return;
		}
		
		// Stored negated so it grows as the panel's x goes negative.
		__lastScrollPos = BooksPanelRect.localPosition.x * -1;
		
		//cache rect transform
		if(__thisRectTransform == null) {
			__thisRectTransform = GetComponent<RectTransform>();
		}
		
		//instead of disabling books, disable children in book to reduce bounds array updates
		__scrollBookIndex = 0;
		
		__halfPanelWidth = __thisRectTransform.rect.width / 2;
		
		foreach(var b in BookArray) {
			
			__bookOffset = b.BookRect.localPosition.x;
			
				// A book is shown when its span from offset to offset plus cell width overlaps a
				// window starting half a view width before the scroll position. For example, width
				// 800 at scroll 1000 gives a window from 600 to 1400.
				__scrollShowBook = (__bookOffset + _newBookCellSize.x > __lastScrollPos - __halfPanelWidth) &&
								(__bookOffset < __lastScrollPos - __halfPanelWidth + __thisRectTransform.rect.width);
			
				b.BookImage.enabled = __scrollShowBook;
				b.WrappingPanel.SetActive(__scrollShowBook);
			
			__scrollBookIndex++;
		}
	}
	
	/// <summary>
	/// Reparents every book into the spawn container so a later PopulateBookListing can reuse them
	/// instead of instantiating. Does nothing without a container.
	/// </summary>
	public void MoveBooksToBookSpawn() {
		
		if (BooksSpawnContainer == null) {
			return;
		}
		
		var tempTrans = BooksSpawnContainer.transform;
		
		foreach(var b in BookArray) {
			b.BookRect.SetParent(tempTrans);
		}
	}
	
	private void ClearChildren(GameObject go) {
		//collect the children first
		var children = new List<GameObject>();
		foreach(Transform child in go.transform) {
			children.Add(child.gameObject);
		}

		//then destroy each one
		children.ForEach(child => Destroy(child));
	}
}
