/*
 * Wraps the Unibiller purchase library. Intialize subscribes to its callbacks and starts it, and
 * the ready callback sets IsReadyToUse, which gates the ownership checks and restore. Each
 * purchase outcome is tracked in analytics and raises PurchasesUpdated so listeners can re-query
 * ownership; some outcomes also post a toast through the notification center. Completed
 * consumables additionally raise ConsumablePurchased with the item. Purchase methods only start a
 * transaction; their results arrive later through these handlers.
 */
using UnityEngine;
using System;

public class UnibillManager
{
    public event EventHandler PurchasesUpdated;
    public event EventHandler<ConsumableEventArgs> ConsumablePurchased;

    /// <summary>
    /// Set only by OnBillerReady and false until then, so ownership queries report nothing
    /// purchased before initialization finishes.
    /// </summary>
    public bool IsReadyToUse = false;


    public UnibillManager()
    {

    }


    public AnalyticsManager AnalyticsModel
    {
        get { return SharedAppData.Instance.AnalyticsManager; }
    }

    /// <summary>
    /// Handlers are attached before Initialise so that the ready and transaction callbacks it
    /// raises reach this instance.
    /// </summary>
    public void Intialize()
    {
        Unibiller.onBillerReady += this.OnBillerReady;
        Unibiller.onPurchaseComplete += HandleonPurchaseComplete;
        Unibiller.onPurchaseFailed += HandleonPurchaseFailed;
        Unibiller.onPurchaseRefunded += HandleonPurchaseRefunded;
        Unibiller.onPurchaseDeferred += HandleonPurchaseDeferred;
        Unibiller.onTransactionsRestored += HandleonTransactionsRestored;

        Unibiller.Initialise(null);
    }





    private void OnBillerReady(UnibillState result) // this is the callback for Unibiller initialization
    {
        // Ready for SUCCESS and SUCCESS_WITH_ERRORS; not ready only on CRITICAL_ERROR.
        this.IsReadyToUse = (result != UnibillState.CRITICAL_ERROR);

        // Raised for every result, failure included, so listeners refresh their purchase state
        // once initialization ends.
        FirePurchasesUpdated();

        if (this.AnalyticsModel != null)
        {
            if (result == UnibillState.SUCCESS_WITH_ERRORS)
                this.AnalyticsModel.TrackEvent("IAP", "IAP.Init.SuccessWithErrors", 1);
            else if (result == UnibillState.CRITICAL_ERROR)
                this.AnalyticsModel.TrackEvent("IAP", "IAP.Init.CriticalErrors", 1);
            else if (result == UnibillState.SUCCESS)
                this.AnalyticsModel.TrackEvent("IAP", "IAP.Init.Success", 1);
        }
    }


    private void HandleonPurchaseDeferred(PurchasableItem obj)
    {
        ShowQuickMessage(string.Format("Purchase of {0} is waiting for approval!", obj.localizedTitle));
    }

    private void HandleonPurchaseComplete(PurchasableItem purchasedItem)
    {
        Debug.Log(string.Format("HandleonPurchaseComplete() - {0}, {1}, {2}, {3}", purchasedItem.name, purchasedItem.localizedTitle, purchasedItem.description, purchasedItem.localizedPriceString));
        this.AnalyticsModel.TrackEvent("IAP", "IAP.Purchase.Completed", purchasedItem.Id, 1);
        FirePurchasesUpdated();

        // if consumeable
        if (purchasedItem.PurchaseType == PurchaseType.Consumable)
            FireConsumablePurchased(purchasedItem);

        ShowQuickMessage("Thank you!");
    }

    private void HandleonPurchaseFailed(PurchasableItem obj)
    {
        this.AnalyticsModel.TrackEvent("IAP", "IAP.Purchase.Failed", 1);
        FirePurchasesUpdated();

        ShowQuickMessage("An error occurred, please try again later or contact us at support@example.com.");
    }

    private void HandleonPurchaseRefunded (PurchasableItem obj)
    {
        this.AnalyticsModel.TrackEvent("IAP", "IAP.Purchase.Refunded", 1);
        FirePurchasesUpdated();
    }

    private void HandleonTransactionsRestored(bool success)
    {
        // The success flag is logged in its string form, and a toast appears only when the restore
        // succeeded.
        this.AnalyticsModel.TrackEvent("IAP", "IAP.TransactionsRestored", success.ToString(), 1);
        FirePurchasesUpdated();

        if (success)
            ShowQuickMessage("Purchases restored!");
    }



    /// <summary>
    /// Restore the purchases. 
    /// </summary>
    /// <returns>Success or not.</returns>
    public bool RestorePurchases()
    {
        // The start event is tracked even when not ready. A true result means only that the
        // restore request was issued; its outcome is delivered to HandleonTransactionsRestored.
        this.AnalyticsModel.TrackEvent("IAP", "IAP.Purchase.RestorePurchases_Start", 1);
        if (!this.IsReadyToUse)
            return false;

        Unibiller.restoreTransactions();

        return true;
    }


    /// <summary>
    /// Ownership means a purchase count above zero. All three checks return false while not ready,
    /// which callers cannot tell apart from not owning the item.
    /// </summary>
    public bool HasPurchasedUnlockAllBooks()
    {
        if (!this.IsReadyToUse)
            return false;

        return Unibiller.GetPurchaseCount("com.daltelor.wjlb.unlockallbooks") > 0;
    }


    public bool HasPurchasedRemoveAds()
    {
        if (!this.IsReadyToUse)
            return false;

        return Unibiller.GetPurchaseCount("com.daltelor.wjlb.removeads") > 0;
    }



    public bool HasPurchasedUnlimitedHints()
    {
        if (!this.IsReadyToUse)
            return false;

        return Unibiller.GetPurchaseCount("com.daltelor.wjlb.unlimitedhints") > 0;
    }


    /// <summary>
    /// Returns null when the library has no item with this ID; otherwise returns the store's
    /// localized price text.
    /// </summary>
    public string GetUnlimitedHintsPrice()
    {
        var result = Unibiller.GetPurchasableItemById("com.daltelor.wjlb.unlimitedhints");

        if (result == null)
            return null;
        else
            return result.localizedPriceString;
    }

    /// <summary>
    /// Starts the purchase without checking IsReadyToUse; the result comes back through the
    /// purchase handlers.
    /// </summary>
    public void PurchaseUnlimitedHints()
    {
        this.AnalyticsModel.TrackEvent("IAP", "IAP.Purchase.UnlimitedHints_Start", 1);
        Unibiller.initiatePurchase("com.daltelor.wjlb.unlimitedhints", "");
    }




    public string Get50HintsPrice()
    {
        var result = Unibiller.GetPurchasableItemById("com.daltelor.wjlb.50hints");

        if (result == null)
            return null;
        else
            return result.localizedPriceString;
    }

    public void Purchase50Hints()
    {
        this.AnalyticsModel.TrackEvent("IAP", "IAP.Purchase.Get50Hints_Start", 1);
        Unibiller.initiatePurchase("com.daltelor.wjlb.50hints", "");
    }


    public string GetUnlockAllBooksPrice()
    {
        var result = Unibiller.GetPurchasableItemById("com.daltelor.wjlb.unlockallbooks");

        if (result == null)
            return null;
        else
            return result.localizedPriceString;
    }

    public void PurchaseUnlockAllBooks()
    {
        this.AnalyticsModel.TrackEvent("IAP", "IAP.Purchase.UnlockAllBooks_Start", 1);
        Unibiller.initiatePurchase("com.daltelor.wjlb.unlockallbooks", "");
    }


    public string GetRemoveAdsPrice()
    {
        var result = Unibiller.GetPurchasableItemById("com.daltelor.wjlb.removeads");

        if (result == null)
            return null;
        else
            return result.localizedPriceString;
    }

    public void PurchaseRemoveAds()
    {
        this.AnalyticsModel.TrackEvent("IAP", "IAP.Purchase.RemoveAds_Start", 1);
        Unibiller.initiatePurchase("com.daltelor.wjlb.removeads", "");
    }






    /// <summary>
    /// Posts an OnShowToast notification with SettingsManager as sender and the text wrapped in a
    /// hash table; without SettingsManager the message is only logged.
    /// </summary>
    private void ShowQuickMessage(string text)
    {
        if (SharedAppData.Instance.SettingsManager != null)
            NotificationCenter.DefaultCenter.PostNotification(SharedAppData.Instance.SettingsManager, "OnShowToast", NotificationUtilities.GetSimpleHashTableWrapper(text));
        else
            Debug.LogError("UnibillManager.ShowQuickMessage() - SettingsManager is null - cannot send out toast message!");
    }



    /// <summary>
    /// The null check skips raising the event when nobody is subscribed; the event args passed are
    /// null.
    /// </summary>
    private void FirePurchasesUpdated()
    {
        if (this.PurchasesUpdated != null)
            this.PurchasesUpdated(this, null);
    }

    private void FireConsumablePurchased(PurchasableItem item)
    {
        if (this.ConsumablePurchased != null)
            this.ConsumablePurchased(this, new ConsumableEventArgs() { Item = item });
    }
}




/// <summary>
/// Event data for ConsumablePurchased, carrying the purchased item.
/// </summary>
public class ConsumableEventArgs : EventArgs
{
    public PurchasableItem Item { get; set; }
}
