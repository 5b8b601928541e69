using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Settings panel: reset all progress behind a confirm dialog, restore purchases and remove ads.
/// While the dialog is up it handles the back button itself.
/// </summary>
public class SettingsScreenController : MonoBehaviour
{
	public GameObject ResetAllDialog;
	public Button RestorePurchasesButton;

	private SettingsManager Settings { get { return SharedAppData.Instance.SettingsManager; } }
	private AnalyticsManager Analytics { get { return SharedAppData.Instance.AnalyticsManager; } }
	private ILicensingModel LicensingManager { get { return SharedAppData.Instance.LicensingManager; } }

	public bool IsHandlingBackButton { get; private set; }

	#region Events
	void Start()
	{
		// A dialog opened before Start stays open.
		if (!IsHandlingBackButton)
		{
			ResetAllDialog.SetActive(false);
		}
		RestorePurchasesButton.gameObject.SetActive(LicensingManager.GetRestorePurchasesEnabled);
	}

	void Update()
	{
		if (IsHandlingBackButton && Input.GetKeyDown(KeyCode.Escape) && SharedAppData.Instance.DoBackButtonAfterThrottling())
		{
			ResetCancelPressed();
		}
	}
	#endregion

	#region Button Events
	public void ResetProgressPressed()
	{
		Analytics.TrackEvent(ConstantsAnalytics.CATEGORY_SETTINGS, ConstantsAnalytics.SETTINGS_ResetAllDialogShown, 1);
		IsHandlingBackButton = true;
		ResetAllDialog.SetActive(true);
	}

	public void ResetConfirmPressed()
	{
		Debug.Log("SettingsScreenController.ResetConfirmPressed() - resetting all progress");
		SharedAppData.Instance.ProgressManager.ResetAllProgress();
		Analytics.TrackEvent(ConstantsAnalytics.CATEGORY_SETTINGS, ConstantsAnalytics.SETTINGS_ResetAllConfirmed, 1);

		// The shelf and the hint counts read the wiped values again.
		Settings.FireBooksUnlockedChanged();
		Settings.FireHintsRemainingChanged();
		HideResetDialog();
	}

	public void ResetCancelPressed()
	{
		Analytics.TrackEvent(ConstantsAnalytics.CATEGORY_SETTINGS, ConstantsAnalytics.SETTINGS_ResetAllCanceled, 1);
		HideResetDialog();
	}

	public void RestorePurchasesPressed()
	{
		LicensingManager.RestorePurchases();
	}

	public void RemoveAdsPressed()
	{
		LicensingManager.PurchaseRemoveAds();
	}
	#endregion

	private void HideResetDialog()
	{
		IsHandlingBackButton = false;
		ResetAllDialog.SetActive(false);
	}
}
