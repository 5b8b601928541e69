// Stand-in for the Kiip reward-moment plug-in: the session starts at once, a moment's poptart is "shown" as a log line and dismissed.
using System;
using UnityEngine;

public static class Kiip {

	public static event Action onStartSessionFinished;
	public static event Action<string> onSaveMomentFinished;
	public static event Action onDismissPoptart;

	static Kiip() {
		Host.Resetting += () => {
			onStartSessionFinished = null;
			onSaveMomentFinished = null;
			onDismissPoptart = null;
		};
	}

	public static void startSession() {
		Debug.Log("Kiip.startSession()");
		onStartSessionFinished?.Invoke();
	}

	public static void saveMoment(string momentId) {
		Debug.Log("Kiip.saveMoment() - " + momentId + ": no poptart to show, dismissed");
		onSaveMomentFinished?.Invoke(momentId);
		onDismissPoptart?.Invoke();
	}
}
