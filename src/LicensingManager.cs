/*
 * Mirrors in-app purchase state and local prices from a UnibillManager and passes purchase and
 * restore requests through to it. The constructor subscribes to the manager's update events, so
 * every purchases-updated notification reloads all flags and prices and then raises the books, ads
 * and hints change notifications. A purchased consumable with the 50-hints ID adds hints through
 * settings. Any other consumable ID is logged and reported to analytics as an error.
 */
using System;

public class LicensingManager : ILicensingModel {

	public event EventHandler PurchasedUnlockAllBooksChanged;
	public event EventHandler PurchasedRemoveAdsChanged;

	private AnalyticsManager AnalyticsModel {
		get {
			return SharedAppData.Instance.AnalyticsManager;
		}
	}

	private SettingsManager Settings {
		get {
			return SharedAppData.Instance.SettingsManager;
		}
	}

	private UnibillManager UnibillManager { get; set; }

	/// <summary>
	/// The handlers are attached here, so events raised before Initialize already trigger a reload.
	/// </summary>
	public LicensingManager(UnibillManager unibillManager) {
		this.UnibillManager = unibillManager;
		this.UnibillManager.PurchasesUpdated += HandlePurchasesUpdated;
		this.UnibillManager.ConsumablePurchased += HandleConsumablePurchased;
	}

	private bool _hasPurchasedUnlockAllBooks = false;
	/// <summary>
	/// Set only by LoadValuesFromUnibill, so the flag stays false until the first load.
	/// </summary>
	public bool HasPurchasedUnlockAllBooks {
		get {
			return _hasPurchasedUnlockAllBooks;
		}
		private set {
			_hasPurchasedUnlockAllBooks = value;
		}
	}

	private bool _hasPurchasedRemoveAds = false;
	public bool HasPurchasedRemoveAds {
		get {
			return _hasPurchasedRemoveAds;
		}
		private set {
			_hasPurchasedRemoveAds = value;
		}
	}

	private bool _hasPurchasedUnlimitedHints = false;
	public bool HasPurchasedUnlimitedHints {
		get {
			return _hasPurchasedUnlimitedHints;
		}
		private set {
			_hasPurchasedUnlimitedHints = value;
		}
	}

	/// <summary>
	/// Returns true in the editor and on every other platform.
	/// </summary>
	public bool GetRestorePurchasesEnabled {
		get {
			if (UnityEngine.Application.isEditor) {
				return true;
			}

			return true;
		}
	}

	public string Hints50LocalPrice { get; private set; }
	public string UnlockAllBooksLocalPrice { get; private set; }
	public string RemoveAdsLocalPrice { get; private set; }
	public string UnlimitedHintsLocalPrice { get; private set; }

	private void HandlePurchasesUpdated(object sender, EventArgs e) {
		this.LoadValuesFromUnibill();
	}

	// called when a consumable item is purchased
	private void HandleConsumablePurchased (object sender, ConsumableEventArgs item) {

		// Matching is by exact product ID string, and only this one consumable is recognised.
		if (item.Item.Id == "com.daltelor.wjlb.50hints") {

			Settings.UserPurchased50Hints();

		} else {
			UnityEngine.Debug.LogError("LicensingManager.HandleConsumablePurchased() - unknown purchasable item! " + item.Item.Id);
			AnalyticsModel.TrackEvent("Errors", "Errors.UnknownPurchasableItem", item.Item.Id, 1);
		}
	}

	public void Initialize() {

		this.LoadValuesFromUnibill();
	}

	/// <summary>
	/// Every flag and price is reloaded before any notification fires, so listeners read a
	/// consistent snapshot.
	/// </summary>
	private void LoadValuesFromUnibill() {

		this.HasPurchasedUnlockAllBooks = this.UnibillManager.HasPurchasedUnlockAllBooks();
		this.HasPurchasedRemoveAds = this.UnibillManager.HasPurchasedRemoveAds();
		this.HasPurchasedUnlimitedHints = this.UnibillManager.HasPurchasedUnlimitedHints();
		
		this.Hints50LocalPrice = this.UnibillManager.Get50HintsPrice();
		this.UnlockAllBooksLocalPrice = this.UnibillManager.GetUnlockAllBooksPrice();
		this.RemoveAdsLocalPrice = this.UnibillManager.GetRemoveAdsPrice();
		this.UnlimitedHintsLocalPrice = this.UnibillManager.GetUnlimitedHintsPrice();

		// The book and hint notifications are raised through settings, and the remove-ads
		// notification through this class's own event.
		Settings.FireBooksUnlockedChanged();
		this.FirePurchasedRemoveAdsChanged();
		Settings.FireHintsRemainingChanged();
	}

	public void Purchase50Hints() {
		this.UnibillManager.Purchase50Hints();
	}

	public void PurchaseUnlockAllBooks() {
		this.UnibillManager.PurchaseUnlockAllBooks();
	}

	public void PurchaseRemoveAds() {
		this.UnibillManager.PurchaseRemoveAds();
	}

	public void PurchaseUnlimitedHints() {
		this.UnibillManager.PurchaseUnlimitedHints();
	}

	public void RestorePurchases() {
		this.UnibillManager.RestorePurchases();
	}

	private bool IsIAPSupportedPlatform() {
		return true;
	}

	private void FirePurchasedRemoveAdsChanged() {
		
		// Copying the handler to a local variable keeps a subscriber that detaches between the
		// check and the call from causing a null invocation.
		EventHandler eventHandler = this.PurchasedRemoveAdsChanged;
		
		if (eventHandler != null) {
			// Subscribers receive null event arguments, so they must read HasPurchasedRemoveAds
			// themselves.
			eventHandler(this, null);
		} else {
			UnityEngine.Debug.LogWarning("LicensingManager.FirePurchasedRemoveAdsChanged() - nothing subscribed to consume event.");
		}
	}
}
