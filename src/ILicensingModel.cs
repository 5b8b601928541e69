/*
 * Declares the store contract: ownership flags for three products, a price string for each of four
 * products, one purchase method per product, restore and Initialize calls, and an event named for
 * remove-ads changes. The 50-hints product has a price and a purchase method but no ownership
 * flag.
 */
using System;

public interface ILicensingModel
{
	event EventHandler PurchasedRemoveAdsChanged;

	bool GetRestorePurchasesEnabled
	{
		get;
	}

	bool HasPurchasedUnlockAllBooks
	{
		get;
	}

	bool HasPurchasedRemoveAds
	{
		get;
	}

	bool HasPurchasedUnlimitedHints
	{
		get;
	}

	string Hints50LocalPrice
	{
		get;
	}

	string UnlockAllBooksLocalPrice
	{
		get;
	}

	string RemoveAdsLocalPrice
	{
		get;
	}

	string UnlimitedHintsLocalPrice
	{
		get;
	}

	void Purchase50Hints();

	void PurchaseUnlockAllBooks();

	void PurchaseRemoveAds();

	void PurchaseUnlimitedHints();

	void RestorePurchases();

	void Initialize();
}
