/*
 * Store front on Unity IAP. Awake registers each shop item as a product under the current
 * platform's id and starts initialization, and the controller and extensions are kept when it
 * succeeds. A processed purchase is matched back to its item and sent to the subscription, offer
 * or regular hook, which subclasses override. The item is then marked bought and
 * OnGHPurchaseSuccesfull is raised. Failures in initialization and in purchases both show the same
 * failure message.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class ShopManager : MonoBehaviour, IStoreListener
{
    const string PURCHASE_FAILED_MESSAGE = "PURCHASE_FAILED_MESSAGE";
    const float MESSAGE_TIME = 2f;

    public static ShopManager Instance { get; private set; }

    public event Action<BravoShopItem, bool, string, string, string> OnGHPurchaseSuccesfull;

    public BravoShopItem[] shopItems;
    public BravoShopMessagePopup messagePopup;
    [SerializeField]
    protected MerchantRewardGenerator rewardGenerator;

    IStoreController controller;
    IExtensionProvider extensions;
    bool isRestoring;

    protected virtual void Awake()
    {
        Instance = this;

        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        for (int i = 0; i < shopItems.Length; i++)
        {
            // The subscription flag outranks the consumable flag, and an item that is neither is
            // registered as non-consumable.
            ProductType type = shopItems[i].isSubcription ? ProductType.Subscription : (shopItems[i].consumable ? ProductType.Consumable : ProductType.NonConsumable);
            builder.AddProduct(shopItems[i].GetProductId(GetStorePlatform()), type);
        }
        UnityPurchasing.Initialize(this, builder);
    }

    public void OnInitialized(IStoreController _controller, IExtensionProvider _extensions)
    {
        controller = _controller;
        extensions = _extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason _error)
    {
        PurchaseFailed();
    }

    protected virtual void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public BravoShopItem.ShopItemStore GetStorePlatform()
    {
        // Only iPhone maps to iTunes; every other platform, editor included, uses the Google ids.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return BravoShopItem.ShopItemStore.ITUNES;
        }

        return BravoShopItem.ShopItemStore.GOOGLE;
    }

    public BravoShopItem SearchItem(string _productId, BravoShopItem.ShopItemStore _store)
    {
        for (int i = 0; i < shopItems.Length; i++)
        {
            if (shopItems[i].GetProductId(_store) == _productId)
            {
                return shopItems[i];
            }
        }

        return null;
    }

    public Product GetShopInfoProductById(string _productId)
    {
        // Null until initialization has succeeded.
        return controller == null ? null : controller.products.WithID(_productId);
    }

    public void BuyProduct(string _productId)
    {
        controller.InitiatePurchase(_productId);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs _args)
    {
        PurchaseCompleted(_args.purchasedProduct, isRestoring);
        // Complete tells the store the purchase is finished, so it is not delivered again later.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product _product, PurchaseFailureReason _reason)
    {
        PurchaseFailed();
    }

    public void RestorePurchases()
    {
        isRestoring = true;
        // isRestoring stays true until Apple reports the restore result, so purchases processed in
        // the meantime are passed on as restored.
        extensions.GetExtension<IAppleExtensions>().RestoreTransactions(_result => isRestoring = false);
    }

    public virtual int GetQuantityByID(string _id)
    {
        return 0;
    }

    public virtual void DoInGamePurchaseActions(BravoShopItem _item, string _verificationMsg)
    {
    }

    public virtual void DoSpecialOfferPurchaseActions(BravoShopItem _item, string _verificationMsg)
    {
    }

    public virtual void DoSuscriptionPurchaseActions(BravoShopItem _item, string _verificationMsg, DateTime _expirationDate, bool _isRestored)
    {
    }

    void PurchaseCompleted(Product _product, bool _isRestored)
    {
        // Looked up with the current platform's ids, the same ones registered in Awake.
        BravoShopItem item = SearchItem(_product.definition.id, GetStorePlatform());

        if (item.isSubcription)
        {
            // The expiry date is read from the product's receipt through SubscriptionManager.
            DoSuscriptionPurchaseActions(item, _product.receipt, new SubscriptionManager(_product, null).getSubscriptionInfo().getExpireDate(), _isRestored);
        }
        else if (item.isOffer)
        {
            DoSpecialOfferPurchaseActions(item, _product.receipt);
        }
        else
        {
            DoInGamePurchaseActions(item, _product.receipt);
        }

        item.SetAsBuyedIfNotConsumable();

        if (OnGHPurchaseSuccesfull != null)
        {
            OnGHPurchaseSuccesfull(item, true, _product.receipt, null, _product.transactionID);
        }
    }

    void PurchaseFailed()
    {
        messagePopup.Close(PURCHASE_FAILED_MESSAGE, MESSAGE_TIME);
    }
}
