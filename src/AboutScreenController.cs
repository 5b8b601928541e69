/*
 * Backs the about screen: on start it writes a fixed version string into VersionText, and each of
 * the three public button handlers logs one analytics event through the shared AnalyticsManager
 * before opening an external web page.
 */
using UnityEngine;
using UnityEngine.UI;

public class AboutScreenController : MonoBehaviour {
	
	public Text VersionText;
	
	/// <summary>
	/// Read through SharedAppData on every access instead of being cached in a field.
	/// </summary>
	AnalyticsManager AnalyticsManager {
		get {
			return SharedAppData.Instance.AnalyticsManager;
		}
	}
	
	
	// Use this for initialization
	void Start () {
		VersionText.text = "v1.00r";
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SPCLogoButtonCLicked() {
		AnalyticsManager.TrackEvent("InternalAds", "InternalAds.WSLBBannerClicked", 1);
		Application.OpenURL("http://www.studio-home.example/?ref=Scramble");
	}
	
	public void WSLBAdButtonClicked() {
		AnalyticsManager.TrackEvent("InternalAds", "InternalAds.WSLBBannerClicked", 1);
		Application.OpenURL("http://www.puzzle-minis.example/?ref=Scramble");
	}
	
	public void MatchingoAdButtonClicked() {
		AnalyticsManager.TrackEvent("InternalAds", "InternalAds.MatchingoBannerClicked", 1);
		Application.OpenURL("http://www.pair-game.example/?ref=Scramble");
	}
}
