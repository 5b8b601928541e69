// Stand-in for the Unibill in-app billing plug-in: nothing is ever paid for.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum UnibillState { SUCCESS, SUCCESS_WITH_ERRORS, CRITICAL_ERROR }

public enum PurchaseType { Consumable }

public class PurchasableItem {
	public string Id;
	public string name;
	public string localizedTitle;
	public string description;
	public string localizedPriceString;
	public PurchaseType PurchaseType;
}

#pragma warning disable 0414 // nothing is ever bought, refunded or deferred
public static class Unibiller {

	public static event Action<UnibillState> onBillerReady;
	public static event Action<PurchasableItem> onPurchaseComplete;
	public static event Action<PurchasableItem> onPurchaseFailed;
	public static event Action<PurchasableItem> onPurchaseRefunded;
	public static event Action<PurchasableItem> onPurchaseDeferred;
	public static event Action<bool> onTransactionsRestored;

	static readonly Dictionary<string, int> purchaseCounts = new Dictionary<string, int>();

	static Unibiller() {
		Host.Resetting += () => {
			onBillerReady = null;
			onPurchaseComplete = null;
			onPurchaseFailed = null;
			onPurchaseRefunded = null;
			onPurchaseDeferred = null;
			onTransactionsRestored = null;
			purchaseCounts.Clear();
		};
	}

	public static void Initialise(List<PurchasableItem> runtimeProducts) {
		Debug.Log("Unibiller.Initialise()");
		// Ignores runtimeProducts and reports SUCCESS at once, where Unibill first connects to the
		// platform's billing service.
		onBillerReady?.Invoke(UnibillState.SUCCESS);
	}

	public static int GetPurchaseCount(string id) {
		int count;
		return purchaseCounts.TryGetValue(id, out count) ? count : 0;
	}

	public static void SetPurchaseCountForTests(string id, int count) {
		purchaseCounts[id] = count;
	}

	public static PurchasableItem GetPurchasableItemById(string id) {
		return new PurchasableItem { Id = id, name = id, localizedTitle = id };
	}

	public static void initiatePurchase(string id, string developerPayload) {
		Debug.Log("Unibiller.initiatePurchase() - " + id + " failed, no store");
		// Every purchase fails at once here; Unibill opens the store's purchase flow and reports
		// the outcome later.
		onPurchaseFailed?.Invoke(GetPurchasableItemById(id));
	}

	public static void restoreTransactions() {
		Debug.Log("Unibiller.restoreTransactions() - nothing to restore");
		onTransactionsRestored?.Invoke(true);
	}
}
