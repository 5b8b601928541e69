/*
 * Builds the horizontally scrolling grid of page buttons for the selected book and widens the
 * panel to fit them. PopulatePageListing finds an optional spawn container, rescales cell, button
 * and font sizes from the panel height, and destroys whatever is still parented to the panel. For
 * each page it then reuses an item from that container or instantiates the prefab, fills in title
 * and progress, and reparents it into the panel. MovePagesToPageSpawn must run before the next
 * population if the items are to be reused, because anything left in the panel is destroyed then.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class PageListPopulator : MonoBehaviour
{
    /// <summary>
    /// Cell-relative sizing: the button area is 42% of the cell height, the title font is the cell
    /// width divided by 6.5, and the title's top inset is the cell width divided by 21.
    /// </summary>
    const float SCALE_RATIO_ButtonAreaToPageHeight = 0.42f;
    const float SCALE_RATIO_PageTextTitleToPageWidth = 6.5f;
    const float SCALE_RATIO_PageTextTitleTopOffsetToPageWidth = 21f;

    public MainMenuController MainMenuControllerRef;
    public GameObject PagePrefab;
    public GameObject PagesPanel;
    public GridLayoutGroup GridLayout;
    public NavigationController NavController;

    public Text HeaderTitleText;

    /// <summary>
    /// Found by the name "PageSpawnContainer" under NavController.PersistingContainer; while null,
    /// every item is a fresh Instantiate, and a later failed lookup leaves the previous value in
    /// place.
    /// </summary>
    GameObject PagesSpawnContainer;

    /// <summary>
    /// Items placed in the panel by the last population, kept so MovePagesToPageSpawn can hand them
    /// back to the spawn container.
    /// </summary>
    List<GameObject> _pages = new List<GameObject>();

    /// <summary>
    /// Scratch sizes recomputed by SetupDynamicCellSize on every population and applied to each
    /// page item.
    /// </summary>
    Vector2 _originalCellSize;
    Vector2 _newBookCellSize;
    float _newButtonAreaSize;
    int _newFontSize;
    float _newFontTopPadding;

    System.Random randNum = new System.Random();

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }


    #region Category Setup

    /// <summary>
    /// Scales the cell to half the panel height while keeping the grid's current aspect ratio. For
    /// example, a 600-high panel with 200x300 cells gives 200x300 cells, a 126 button area, font 31
    /// (200/6.5 rounded) and top padding 10 (200/21 rounded).
    /// </summary>
    void SetupDynamicCellSize()
    {
        GridLayoutGroup gridLayout = PagesPanel.GetComponent<GridLayoutGroup>();

        _originalCellSize = gridLayout.cellSize;

        float containerHeight = PagesPanel.GetComponent<RectTransform>().rect.height;

        // Two cells stack vertically in the panel; padding and spacing are not subtracted.
        _newBookCellSize.y = Mathf.RoundToInt(containerHeight / 2);
        _newBookCellSize.x = Mathf.RoundToInt(_originalCellSize.x / _originalCellSize.y * _newBookCellSize.y);

        gridLayout.cellSize = _newBookCellSize;

        // button area
        _newButtonAreaSize = _newBookCellSize.y * SCALE_RATIO_ButtonAreaToPageHeight;
        _newFontSize = Mathf.RoundToInt(_newBookCellSize.x / SCALE_RATIO_PageTextTitleToPageWidth);
        _newFontTopPadding = Mathf.RoundToInt(_newBookCellSize.x / SCALE_RATIO_PageTextTitleTopOffsetToPageWidth);
    }


    /// <summary>
    /// Start time for the elapsed-time warning logged at the end of PopulatePageListing.
    /// </summary>
    float __populateStart;

    // Populate the listing of pages
    public void PopulatePageListing()
    {
        __populateStart = Time.realtimeSinceStartup;

        if (NavController.PersistingContainer != null)
        {
            Transform spawnTran = NavController.PersistingContainer.transform.FindChild("PageSpawnContainer");
            if (spawnTran != null)
            {
                PagesSpawnContainer = spawnTran.gameObject;
            }
        }

        SetupDynamicCellSize();

        // Children not moved back by MovePagesToPageSpawn are destroyed here rather than reused.
        ClearChildren(PagesPanel);

        HeaderTitleText.text = SharedAppData.Instance.SelectedBook.FriendlyName.ToUpper();

        RectTransform panelRect = PagesPanel.GetComponent<RectTransform>();

        // The panel width starts at the left padding and grows by one column per constraintCount
        // items, treating constraintCount as the number of items per column.
        __popNewPanelWidth = GridLayout.padding.left;
        __popIndex = 0;
        _pages.Clear();
        foreach (ScramblePageDefinition page in SharedAppData.Instance.SelectedBook.BookPages)
        {
            GameObject clone;
            // Reparenting an item into the panel removes it from the container, so GetChild(0)
            // yields the next pooled item each pass until the container runs empty and the prefab
            // is instantiated instead.
            if (PagesSpawnContainer != null && PagesSpawnContainer.transform.childCount > 0)
            {
                clone = PagesSpawnContainer.transform.GetChild(0).gameObject;
            }
            else
            {
                clone = Instantiate((GameObject)PagePrefab) as GameObject;
            }

            Text pageTitle = clone.GetComponentInChildren<Text>();
            pageTitle.text = page.FriendlyName;

            PageButtonScript pageButtonScript = clone.GetComponentInChildren<PageButtonScript>();
            pageButtonScript.Book = SharedAppData.Instance.SelectedBook;
            pageButtonScript.Page = page;
            pageButtonScript.NavController = this.NavController;

            // Progress is looked up by book ID and page ID; 100 or more counts as completed.
            __popProgressTemp = SharedAppData.Instance.ProgressManager.GetPageCompletedPercentage(SharedAppData.Instance.SelectedBook.UniqueBookID, page.UniquePageID);
            __popIsCompleted = __popProgressTemp >= 100f;

            pageButtonScript.WrappingButtonPanelRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, _newButtonAreaSize);
            pageButtonScript.WrappingButtonPanelRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, _newButtonAreaSize);

            pageButtonScript.PageTitleText.fontSize = _newFontSize;
            pageButtonScript.PageTitleText.resizeTextMaxSize = _newFontSize;
            pageButtonScript.PageTitleRect.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, _newFontTopPadding, pageButtonScript.PageTitleRect.rect.height);

            // Reused items may still show their previous state, so both progress images and the
            // checkmark/play pair are set explicitly each time.
            pageButtonScript.ProgressBackImage.gameObject.SetActive(true);
            pageButtonScript.ProgressFillImage.gameObject.SetActive(true);
            pageButtonScript.CheckmarkImage.gameObject.SetActive(__popIsCompleted);
            pageButtonScript.PlayButtonImage.gameObject.SetActive(!__popIsCompleted);

            // Completed pages show a full bar; otherwise a progress of 45 gives a fill of 0.45.
            if (__popIsCompleted)
            {
                pageButtonScript.ProgressFillImage.fillAmount = 1f;
            }
            else
            {
                pageButtonScript.ProgressFillImage.fillAmount = __popProgressTemp / 100f;
            }

            RectTransform pageItem = clone.GetComponent<RectTransform>();
            pageItem.SetParent(PagesPanel.transform);
            clone.transform.name = "PageItem" + __popIndex;
            // Position and scale are reset after reparenting; the layout group then places the
            // item in its cell.
            clone.transform.position = Vector3.zero;
            clone.transform.localScale = Vector3.one;

            __popIndex++;

            // Width only grows when a column fills up, so a partial last column is added after the
            // loop.
            if (__popIndex % GridLayout.constraintCount == 0)
            {
                __popNewPanelWidth += GridLayout.cellSize.x + GridLayout.spacing.x;
            }

            _pages.Add(clone);
        }

        // Example: constraintCount 2, five pages, left padding 10, cell width 200, spacing 20
        // gives 10 + 220 + 220 = 450 in the loop, +200 for the partial column and +20 = 670. With
        // no pages the width is just padding plus spacing.
        if (__popIndex % GridLayout.constraintCount != 0)
        {
            __popNewPanelWidth += GridLayout.cellSize.x;
        }
        __popNewPanelWidth += GridLayout.spacing.x;

        // Anchors the panel to its parent's left edge with the computed width so the scroll area
        // matches the content.
        panelRect.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, 0f, __popNewPanelWidth);

        Debug.LogWarning("PageListPopulator.PopulatePageListing() - time elapsed: " + (Time.realtimeSinceStartup - __populateStart));
    }

    /// <summary>
    /// Per-call scratch values, reset at the start of each population.
    /// </summary>
    float __popNewPanelWidth;
    int __popIndex;
    float __popProgressTemp;
    bool __popIsCompleted;

    #endregion



    /// <summary>
    /// Reparents every item from the last population into the spawn container, so the next
    /// ClearChildren does not destroy them; nothing happens if no container was found.
    /// </summary>
    public void MovePagesToPageSpawn ()
    {
        if (PagesSpawnContainer == null)
        {
            return;
        }

        foreach (GameObject page in _pages)
        {
            RectTransform pageRT = page.GetComponent<RectTransform>();
            pageRT.SetParent(PagesSpawnContainer.transform);
        }
    }

    #region Utility Funcs

    // remove all the child items of this GO
    void ClearChildren(GameObject go)
    {
        // Children are gathered first so the hierarchy is not changed while its transforms are
        // being enumerated.
        List<GameObject> destroyer = new List<GameObject>();
        foreach (Transform child in go.transform)
        {
            destroyer.Add(child.gameObject);
        }

        destroyer.ForEach(child =>
        {
            Destroy(child);
        });
    }
    #endregion
}
