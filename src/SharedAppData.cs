/*
 * Holds one process-wide instance, created on first use, through which scenes reach the managers,
 * the loaded books, the current book, page and puzzle selection, and small shared values such as
 * the last full-screen ad time. LoadRealData creates the managers in a fixed order and then sets
 * HasLoaded. DoBackButtonAfterThrottling gives every back-button handler one shared throttle
 * window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// App-wide state shared by every scene: the managers, the loaded books and the current selection.
/// </summary>
public class SharedAppData {

	public enum ScreenEnum { Loading, Menu, Gameplay }

	private static SharedAppData _instance;
	public static SharedAppData Instance {
		get {
			if (_instance == null) {
				_instance = new SharedAppData();
			}
			return _instance;
		}
	}

	#region Managers
	public SettingsManager SettingsManager;
	public AnalyticsManager AnalyticsManager;
	public BookManager BookManager;
	public ProgressManager ProgressManager;
	public ILicensingModel LicensingManager;
	#endregion

	#region Shared State
	public ScreenEnum PreviousScreen;
	public List<ScrambleBookDefinition> Books;
	public bool HasLoaded;

	public ScrambleBookDefinition SelectedBook;
	public ScramblePageDefinition SelectedPage;
	public ScramblePuzzleDefinition SelectedPuzzle;
	public ScrambleBookDefinition LastTouchedLockedBook;
	public HighestSuccessEnum LastGameSuccess;
	public DateTime LastFullScreenAdShownTime;
	#endregion

	// Starts one throttle period back, so the first press is handled at once.
	private float _lastBackButtonTime = -Constants.BACK_BUTTON_THROTTLING;

	#region Loading
	public void LoadRealData(SettingsManager settingsManager) {
		Debug.Log("SharedAppData.LoadRealData() - loading managers and books");

		// Settings come first: licensing fires its changes through them.
		SettingsManager = settingsManager;

		AnalyticsManager = new AnalyticsManager();
		AnalyticsManager.Initialize();

		BookManager = new BookManager();

		ProgressManager = new ProgressManager();
		ProgressManager.Init();

		UnibillManager unibillManager = new UnibillManager();
		unibillManager.Intialize();

		LicensingManager = new LicensingManager(unibillManager);
		LicensingManager.Initialize();

		// Books are read only after every manager has been created.
		Books = BookManager.GetRealBooks();
		HasLoaded = true;
	}
	#endregion

	#region Back Button
	public bool DoBackButtonAfterThrottling() {
		float now = Time.time;

		// Example with T as BACK_BUTTON_THROTTLING: from the start value -T, a press at Time.time
		// 0 gives 0 - (-T) = T, which is not below T, so it is handled; a second press before time
		// T is refused.
		if (now - _lastBackButtonTime < Constants.BACK_BUTTON_THROTTLING) {
			Debug.Log("SharedAppData.DoBackButtonAfterThrottling() - throttled");
			return false;
		}

		_lastBackButtonTime = now;
		return true;
	}
	#endregion
}
