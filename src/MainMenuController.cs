/*
 * Lays out the main menu so every panel stays active but only the home panel is visible (alpha 1),
 * and drives a background image that slides back and forth horizontally. Start must run before the
 * scroller starts, because it assigns AmbientScrollRect, captures the image's position and sets x
 * to SCROLL_MIN. NavigationController starts and stops the scroll coroutine through
 * StartHomeScroller and StopHomeScroller. The x value and direction are kept in fields, so
 * stopping and restarting resumes from the same spot.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MainMenuController : MonoBehaviour
{
    /// <summary>
    /// Units per second; ScrollHomeScroller multiplies this by the frame time.
    /// </summary>
    private const float SCROLL_SPEED = 30f;
    private const float SCROLL_MIN = -640;
    private const float SCROLL_MAX = 640;

    public GameObject HomePanel;
    public GameObject SettingsPanel;
    public GameObject InfoPanel;
    public GameObject BookSelectionPanel;
    public GameObject PageSelectionPanel;
    public GameObject PuzzleSelectionPanel;
    public GameObject PerfPanel;                 //Diagnostic info.
    public NavigationController NavigationController;
    public CanvasGroup HomeCanvasGroup;
    public CanvasGroup SettingsCanvasGroup;
    public CanvasGroup InfoCanvasGroup;
    public CanvasGroup BookCanvasGroup;
    public CanvasGroup PageCanvasGroup;
    public CanvasGroup PuzzleCanvasGroup;

    public RectTransform HomePanelRect;
    public RectTransform SettingsPanelRect;
    public RectTransform InfoPanelRect;
    public RectTransform BookPanelRect;
    public RectTransform PagePanelRect;
    public RectTransform PuzzlePageRect;

    public Image AmbientScrollImage;
    private RectTransform AmbientScrollRect;

    private float _ambientScrollImageX;
    private float _ambientScrollSpeed;
    private Vector3 _ambientScrollPosition;

	// Use this for initialization
	void Start () 
    {
        Debug.Log("MainMenuController.Start()");
        PerfPanel.SetActive(false);

        //Menu Panels are setup as Canvas Groups so they will be initially active - 
        //this stops them from firing awake/disabled messages....
        HomePanel.SetActive(true);
        SettingsPanel.SetActive(true);
        InfoPanel.SetActive(true);
        BookSelectionPanel.SetActive(true);
        PageSelectionPanel.SetActive(true);
        PuzzleSelectionPanel.SetActive(true);

        HomeCanvasGroup.alpha = 1;
        SettingsCanvasGroup.alpha = 0;
        InfoCanvasGroup.alpha = 0;
        BookCanvasGroup.alpha = 0;
        PageCanvasGroup.alpha = 0;
        PuzzleCanvasGroup.alpha = 0;
      
        AmbientScrollRect = AmbientScrollImage.GetComponent<RectTransform>();
        _ambientScrollImageX = SCROLL_MIN;
        _ambientScrollSpeed = SCROLL_SPEED;
        _ambientScrollPosition = AmbientScrollRect.localPosition; 
    }

    // Update is called once per frame
    void Update () 
    {
	}

    public void StartHomeScroller()
    {
        // Started by name so StopHomeScroller can stop it with the same string.
        this.StartCoroutine("ScrollHomeScroller");
    }
    public void StopHomeScroller()
    {
        this.StopCoroutine("ScrollHomeScroller");
    }
    private IEnumerator ScrollHomeScroller()
    {
        while (true)
        {
            // At 60 fps x moves about 0.5 per frame, so crossing from -640 to 640 takes about 1280
            // / 30 ≈ 43 seconds.
            _ambientScrollImageX += _ambientScrollSpeed * Time.smoothDeltaTime;
            // Each check looks at the direction as well as the bound, so the speed flips once per
            // edge; x can pass the bound by at most one frame's step.
            if (_ambientScrollSpeed > 0 && _ambientScrollImageX >= SCROLL_MAX)
            {
                _ambientScrollSpeed = SCROLL_SPEED * -1;
            }
            if (_ambientScrollSpeed < 0 && _ambientScrollImageX <= SCROLL_MIN)
            {
                _ambientScrollSpeed = SCROLL_SPEED;
            }

            // Only x changes; y and z keep the values captured in Start.
            _ambientScrollPosition.x = _ambientScrollImageX;
            AmbientScrollRect.localPosition = _ambientScrollPosition;

            yield return null;
        }
    }
}
