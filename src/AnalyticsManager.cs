/*
 * Forwards page views and event hits to an analytics back end, writing each call to the Unity
 * console first and skipping the send inside the editor. Initialize records a startup event, and
 * the three-argument TrackEvent passes a null label to the four-argument one. Exceptions thrown by
 * the back end are logged, not rethrown.
 */
using System;
using UnityEngine.UI;

public class AnalyticsManager {

	public void Initialize() {
		
		TrackEvent("App", "App.Startup", "English", 1);
	}

	public void TrackPageView(string pageName) {
		UnityEngine.Debug.Log("AnalyticsModel.TrackPageView() - " + pageName);
		
		if (UnityEngine.Application.isEditor) {
			return; // won't work in the editor, avoid console errors
		}
		
		try {
			Analytics.changeScreen(pageName);
		} catch (Exception ex) {
			UnityEngine.Debug.LogException(ex);
		}
	}
	
	public void TrackEvent(string eventCategory, string eventAction, int eventValue) {
		TrackEvent(eventCategory, eventAction, null, eventValue);
	}
	
	public void TrackEvent(string eventCategory, string eventAction, string eventLabel, int eventValue) {
		UnityEngine.Debug.Log(string.Format("AnalyticsModel.TrackEvent() - {0}, {1}, {2}, {3}", eventCategory, eventAction, eventLabel, eventValue));
		
		if (UnityEngine.Application.isEditor) {
			return; // won't work in the editor, avoid console errors
		}
		
		try {
			Analytics.gua.sendEventHit(eventCategory, eventAction, eventLabel, eventValue);
		} catch (Exception ex) {
			UnityEngine.Debug.LogException(ex);
		}
	}

}
