/*
 * Declares what a store manager must do with Unity IAP: set up purchasing from a
 * ConfigurationBuilder, take the init result, then buy, process, confirm and restore purchases.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public interface IApp_StoreManager
{
    void InitializePurchasing(ConfigurationBuilder builder);

    void InitializeSuccess(IStoreController controller, IExtensionProvider extensions);
    void InitializeFailed(InitializationFailureReason error);

    void PurchaseProduct(string productId, bool isRealPurchase);
    /// <summary>
    /// The outcome comes back through the two callbacks rather than a return value.
    /// </summary>
    void ProcessPurchase(PurchaseEventArgs args, Action<Product> OnProcessPurchaseSuccess, Action<Product, PurchaseFailureReason> OnProcessPurchaseFailure);
    void PurchaseFailed(Product product, PurchaseFailureReason failureReason);

    void ConfirmPendingPurchase(Product product);

    void RestorePurchases();
    void RestoreSuccess();
    void RestoreFailed();
}
