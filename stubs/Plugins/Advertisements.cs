// Stand-in for Unity Ads (UnityEngine.Advertisements): ready once initialized; a video is "shown" as a log line and finished.
using System;

namespace UnityEngine.Advertisements {

	public enum ShowResult { Failed, Finished }

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {

		public static bool isInitialized { get; private set; }

		static Advertisement() {
			Host.Resetting += () => isInitialized = false;
		}

		public static void Initialize(string gameId, bool testMode) {
			Debug.Log("Advertisement.Initialize() - " + gameId);
			isInitialized = true;
		}

		public static bool IsReady(string placementId) {
			return isInitialized;
		}

		public static void Show(string placementId, ShowOptions options) {
			Debug.Log("Advertisement.Show() - " + placementId + (isInitialized ? ": nothing to show, finished" : ": not initialized"));
			// Reports at once here; Unity Ads calls resultCallback only after the ad has played or
			// failed.
			options?.resultCallback?.Invoke(isInitialized ? ShowResult.Finished : ShowResult.Failed);
		}
	}
}
