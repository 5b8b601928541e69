// Stand-in for the Google Universal Analytics plug-in (Analytics, Analytics.gua): hits are kept and logged.
using System.Collections.Generic;
using UnityEngine;

public static class Analytics {

	public static readonly GoogleUniversalAnalytics gua = new GoogleUniversalAnalytics();

	public static readonly List<string> Hits = new List<string>();

	static Analytics() {
		Host.Resetting += Hits.Clear;
	}

	public static void changeScreen(string screenName) {
		Record("screen: " + screenName);
	}

	internal static void Record(string hit) {
		// Hits stay in memory and the log here; the plug-in sends them to Google Analytics.
		Hits.Add(hit);
		Debug.Log("Analytics hit - " + hit);
	}
}

public class GoogleUniversalAnalytics {

	public void sendEventHit(string eventCategory, string eventAction, string eventLabel = null, int eventValue = -1) {
		Analytics.Record(string.Format("event: {0}, {1}, {2}, {3}", eventCategory, eventAction, eventLabel, eventValue));
	}
}
