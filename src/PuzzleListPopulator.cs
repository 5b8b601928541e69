/*
 * Builds the vertically scrolling grid of puzzle buttons for the selected page and sets the panel
 * height to fit. The flow mirrors the page list: an optional "PuzzleSpawnContainer" supplies
 * reusable items, the panel's children are destroyed, and each puzzle gets a reused or new button
 * wired to book, page and puzzle. MovePuzzlesToPuzzleSpawn returns the items to the container and
 * must run before the next population if they are to survive.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class PuzzleListPopulator : MonoBehaviour
{
    public MainMenuController MainMenuControllerRef;
    public GameObject PuzzleButtonPrefab;
    public GameObject PuzzlesPanel;
    public GridLayoutGroup GridLayout;
    public NavigationController NavController;

    public Text HeaderTitleText;

    GameObject PuzzlesSpawnContainer;
    System.Random randNum = new System.Random();

    List<GameObject> _puzzles = new List<GameObject>();

    void Start()
    {
    }

    void Update()
    {

    }


    #region Puzzle Setup

    float __populateStart;

    /// <summary>
    /// Per-call scratch values, reset or overwritten during each population.
    /// </summary>
    int __popIndex;
    float __newPanelHeight;
    bool __popPuzzleIsCompleted;
    float __popPuzzleCompletedPercentage;

    // Populate the listing of puzzles
    public void PopulatePuzzleListing()
    {
        __populateStart = Time.realtimeSinceStartup;

        if (NavController.PersistingContainer != null)
        {
            // PuzzlesSpawnContainer keeps its previous value if this lookup fails.
            Transform spawnTran = NavController.PersistingContainer.transform.FindChild("PuzzleSpawnContainer");
            if (spawnTran != null)
            {
                PuzzlesSpawnContainer = spawnTran.gameObject;
            }
        }

        ClearChildren(PuzzlesPanel);

        HeaderTitleText.text = SharedAppData.Instance.SelectedPage.FriendlyName.ToUpper();

        RectTransform panelRect = PuzzlesPanel.GetComponent<RectTransform>();

        // Runs before the loop so SelectedPage.Puzzles is filled in before it is read.
        SharedAppData.Instance.BookManager.PopulateSelectedPage();

        __popIndex = 0;
        __newPanelHeight = GridLayout.padding.top;
        _puzzles.Clear();

        foreach (ScramblePuzzleDefinition puzzle in SharedAppData.Instance.SelectedPage.Puzzles)
        {
            __popPuzzleCompletedPercentage = SharedAppData.Instance.ProgressManager.GetPuzzleProgressCompleted(SharedAppData.Instance.SelectedBook, SharedAppData.Instance.SelectedPage, puzzle);
            __popPuzzleIsCompleted = __popPuzzleCompletedPercentage >= 100f;

            GameObject clone;
            // Taking GetChild(0) works as a queue: each reparented item leaves the container, and
            // once it is empty the prefab is instantiated.
            if (PuzzlesSpawnContainer != null && PuzzlesSpawnContainer.transform.childCount > 0)
            {
                clone = PuzzlesSpawnContainer.transform.GetChild(0).gameObject;
            }
            else
            {
                clone = Instantiate((GameObject)PuzzleButtonPrefab) as GameObject;
            }

            PuzzleButtonScript puzzleButtonScript = clone.GetComponent<PuzzleButtonScript>();
            puzzleButtonScript.Book = SharedAppData.Instance.SelectedBook;
            puzzleButtonScript.Page = SharedAppData.Instance.SelectedPage;
            puzzleButtonScript.Puzzle = puzzle;
            puzzleButtonScript.NavController = this.NavController;

            // Labels are numbered from one in list order, e.g. the third puzzle reads "Word" and
            // "#3" on two lines.
            puzzleButtonScript.PuzzleText.text = string.Format("Word\r\n#{0}", __popIndex + 1);

            puzzleButtonScript.UpdateIsCompletedIndicator(__popPuzzleCompletedPercentage, __popPuzzleIsCompleted);

            RectTransform puzzleItem = clone.GetComponent<RectTransform>();
            puzzleItem.SetParent(PuzzlesPanel.transform);
            clone.transform.name = "PuzzleItem" + __popIndex;
            clone.transform.position = Vector3.zero;
            clone.transform.localScale = Vector3.one;

            __popIndex++;
            // Height grows by one row (cell height plus spacing) per constraintCount items,
            // treating constraintCount as the number of columns.
            if (__popIndex % GridLayout.constraintCount == 0)
            {
                __newPanelHeight += GridLayout.cellSize.y + GridLayout.spacing.y;
            }

            _puzzles.Add(clone);
        }

        // Example: constraintCount 3, seven puzzles, top padding 10, cell height 100, spacing 10
        // gives 10 + 110 + 110 = 230, +100 for the partial row and +10 = 340.
        if (__popIndex % GridLayout.constraintCount != 0)
        {
            __newPanelHeight += GridLayout.cellSize.y;
        }
        __newPanelHeight += GridLayout.spacing.y;

        // Anchors the panel to its parent's top edge with the computed height.
        panelRect.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, 0f, __newPanelHeight);
    }


    /// <summary>
    /// Reparents every item from the last population into the spawn container so the next
    /// ClearChildren leaves them alone; nothing happens if no container was found.
    /// </summary>
    public void MovePuzzlesToPuzzleSpawn ()
    {
        if (PuzzlesSpawnContainer == null)
        {
            return;
        }

        foreach (GameObject puzzle in _puzzles)
        {
            RectTransform puzzleRT = puzzle.GetComponent<RectTransform>();
            puzzleRT.SetParent(PuzzlesSpawnContainer.transform);
        }
    }

    #endregion

    #region Utility Funcs

    // remove all the child items of this GO
    void ClearChildren(GameObject go)
    {
        // Children are collected before destroying so the transform hierarchy is not modified
        // during enumeration.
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
