/*
 * Registers remove_ads as the one non-consumable product and starts the purchasing service with
 * this object as its listener. When the store answers, a receipt on that product is saved in
 * user_data as ads removed, and a failed start is only logged. Nothing is sold here, and
 * InitializePurchasing must run before either callback can come.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class Purchaser : IStoreListener
{
    public static Purchaser Instance = new Purchaser();

    public const string REMOVE_ADS = "remove_ads";

    public void InitializePurchasing()
    {
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(REMOVE_ADS, ProductType.NonConsumable);
        UnityPurchasing.Initialize(this, builder);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // A receipt for the non-consumable means it was bought, on this device or another.
        Product remove_ads = controller.products.WithID(REMOVE_ADS);
        if (remove_ads != null && remove_ads.hasReceipt)
        {
            user_data.Instance.SetRemovedAds();
        }
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("ERROR Purchaser: init failed: " + error);
    }
}
