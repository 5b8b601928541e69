using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// The LoadingScreenController is responsible for fading in the loading splash screen,
/// fetching some basic data, and then fading out to the main menu.
/// 
/// The purpose of this scene with data fetching, is that data fetching takes a random
/// amount of time that will look choppy during the main menu fade-in.  The loading
/// screen scene fixes this
/// </summary>
public class LoadingScreenController : MonoBehaviour
{
    public Image SplashImage;
    public Text SplashText;
    private GameObject PersistingContainer;

    private Color _startingTextColor;

    private SettingsManager SettingsManager;
    public InterstitialAdController InterstitialAdController;

    private Color __fadeImageColor; //cached for gc optimizations
    private Color __fadeTextColor;

	// Use this for initialization
    private void Start()
    {
        // Get access to some essential Objects
        PersistingContainer = GameObject.Find("_PersistingContainer");
        // _PersistingContainer must exist in this scene; Find returns null otherwise, and this
        // line would then throw.
        SettingsManager = PersistingContainer.GetComponent<SettingsManager>();

        //Make sure it's safe to suspend any Scenes
        DontDestroyOnLoad(PersistingContainer);

        //Init fading vars
        _startingTextColor = SplashText.color;
        // Both start fully transparent so the coroutine can fade them up to white and the authored
        // text color.
        SplashImage.color = Color.clear;
        SplashText.color = Color.clear;

        StartCoroutine(FadeInLoadingImage());
    }

    // Update is called once per frame
    void Update () 
    {
    }

    /// <summary>
    /// A.  Fade in Loading Image
    /// </summary>
    /// <returns>none</returns>
    private IEnumerator FadeInLoadingImage()
    {
        float fadeLerp = 0;

        // Fade step 1/0.30 per second gives roughly a 0.3 s fade, about 18 frames at 60 fps.
        // Color.Lerp clamps t, so overshooting 1 on the last frame is harmless.
        while (fadeLerp < 1f)
        {
            fadeLerp += Time.smoothDeltaTime * 1f / .30f;
            __fadeImageColor = Color.Lerp(Color.clear, Color.white, fadeLerp);
            __fadeTextColor = Color.Lerp(Color.clear, _startingTextColor, fadeLerp);

            SplashImage.color = __fadeImageColor;
            SplashText.color = __fadeTextColor;

            yield return null;
        }

        // Loading starts only after the splash is fully opaque, so any hitch it causes is hidden
        // behind it.
        float startLoadTime = Time.time;
        SharedAppData.Instance.LoadRealData(SettingsManager);
        yield return null;

        InterstitialAdController.Startup();

        // Seeds the wait with the measured load time so the total comes to at least 0.75 s. For
        // example, a 0.5 s load waits about 0.25 s more, and a load over 0.75 s waits not at all.
        float startupDelay = Time.time - startLoadTime;
        Debug.Log("Loading elapsed time was " + startupDelay);

        //Pause for a bit to let the Shared Data load.
        while (startupDelay < .75f)
        {
            startupDelay += Time.smoothDeltaTime;
            yield return null;
        }

        // Must be set before the scene change; NavigationController.Start reads it to choose the
        // Loading splash panel and the Home screen.
        SharedAppData.Instance.PreviousScreen = SharedAppData.ScreenEnum.Loading;
        Application.LoadLevel("MainMenuScene");
    }
}
