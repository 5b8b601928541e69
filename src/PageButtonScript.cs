/*
 * Holds the UI parts of one page entry; when launched, it records its book and page as the current
 * selection and switches to the puzzle screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class PageButtonScript : MonoBehaviour
{
    public RectTransform WrappingButtonPanelRect;
    public Image CheckmarkImage;
    public Image PlayButtonImage;
    public Image ProgressBackImage;
    public Image ProgressFillImage;
    public Text PageTitleText;
    public RectTransform PageTitleRect;

    public NavigationController NavController;

    /// <summary>
    /// Book and Page are assigned from outside and must be set before LaunchPage runs, because it
    /// copies them without checking.
    /// </summary>
    public ScrambleBookDefinition Book;
    public ScramblePageDefinition Page;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void LaunchPage()
    {
        // The selection is stored before navigating so that the puzzle screen can read it from
        // SharedAppData.
        SharedAppData.Instance.SelectedBook = this.Book;
        SharedAppData.Instance.SelectedPage = this.Page;
        this.NavController.GotoPuzzleScreenFromPageScreen();
    }
}
