using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

public class BookButtonScript : MonoBehaviour
{
	public RectTransform WrappingButtonPanelRect;
	//this is the button area - it contains our progress and lock controls

	public GameObject WrappingPanel;

	//controls 
	public Image CheckmarkImage;
	public Image PlayButtonImage;
	public Image LockedButtonImage;
	public Image ProgressBackImage;
	public Image ProgressFillImage;

	private NavigationController NavController;
	//current book (or null if we have no books)
	public ScrambleBookDefinition Book;

	//this is what we load our sprite into
	public Image BookImage; //the actual button image

	private Sprite _bookSprite;
	private float _newButtonAreaSize;

	public RectTransform BookRect;  //the rect of the wrapping sprite

	//pooling data

	private float __progressTemp;
	private bool __isCompleted;
	private bool __isLocked;
	private   System.Random randNum = new System.Random();


	#region MONOBEHAVIOUR FUNCS
	private void Start()
	{
		BookImage = GetComponent<Image>();
		BookRect = GetComponent<RectTransform>();
	}


	private void Update()
	{

	}

	private void OnEnable()
	{
		RefreshFromBook();
	}

	private void OnDisable()
	{

	}

	/// <summary>
	/// Must run before the button can show anything. Until then Book is null and RefreshFromBook
	/// does nothing.
	/// </summary>
	public void SetupBook(ScrambleBookDefinition book, NavigationController navController, Sprite bookSprite, float buttonSize)
	{
		Book = book;
		NavController = navController;
		_bookSprite = bookSprite;		//we dont load our sprites in the start function since they're not present, LoadContentFromBooksDownload sets up the sprites
		_newButtonAreaSize = buttonSize;

		StartCoroutine(SetupBookImage());
	}

	private IEnumerator SetupBookImage()
	{
		// Waits for Start to assign BookImage and for the Image to already hold a sprite. Only
		// then is it replaced.
		while (BookImage == null || BookImage.sprite == null)
		{
			yield return null;
		}

		BookImage.sprite = _bookSprite;
	}


	//gets called everytime we bring the screen back up
	public void RefreshFromBook()
	{
		// Pooled buttons get enabled before SetupBook, so a null Book is expected here.
		if (Book == null)
		{
			Debug.Log("BookButtonScript.RefreshFromBook() - Book is null - cannot refresh (ok on first setup for pooling)!");
			return;
		}

		__progressTemp = SharedAppData.Instance.ProgressManager.GetBookCompletedPercentage(Book.UniqueBookID);
		// Progress is a percentage, 0 to 100.
		__isCompleted = __progressTemp >= 100;

		__isLocked = SharedAppData.Instance.BookManager.IsBookLocked(Book);

		//sort our button sizes
		WrappingButtonPanelRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, _newButtonAreaSize);
		WrappingButtonPanelRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, _newButtonAreaSize);

		//control visibility
		CheckmarkImage.gameObject.SetActive(__isCompleted);
		PlayButtonImage.gameObject.SetActive(!__isCompleted && !__isLocked);
		LockedButtonImage.gameObject.SetActive(__isLocked);
		ProgressBackImage.gameObject.SetActive(true);
		ProgressFillImage.gameObject.SetActive(true);

		//mess with our progress fills - but not if we're locked - keep them at 0
		if (__isLocked)
		{
			ProgressFillImage.fillAmount = 0;
		}
		else if (__isCompleted)
		{
			ProgressFillImage.fillAmount = 1;
		}
		else
		{
			// For example, 45 gives a fill of 0.45.
			ProgressFillImage.fillAmount = __progressTemp / 100;
		}
	}

	public void BookPressed()
	{
		//if this book is locked, show the unlock options, otherwise show the page select screen
		if (SharedAppData.Instance.BookManager.IsBookLocked(Book))
		{
			//keep a ref on the data manager, but also get the unlock screen to open instantly
			SharedAppData.Instance.LastTouchedLockedBook = Book;
			ShowLockedScreen(Book);
		}
		else
		{
			LaunchBook();
		}
	}

	public void LaunchBook()
	{
		SharedAppData.Instance.SelectedBook = Book;
		NavController.GotoPageScreenFromBookScreen();
	}

	private void ShowLockedScreen(ScrambleBookDefinition book)
	{
		NavController.ShowUnlockBookScreen(book);
	}
	#endregion
}
