using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class ShopManager : MonoBehaviour
{
    const string PURCHASE_FAILED_MESSAGE = "PURCHASE_FAILED_MESSAGE";
    const float MESSAGE_TIME = 2f;

    public static ShopManager Instance { get; private set; }

    public event Action<BravoShopItem, bool, string, string, string> OnGHPurchaseSuccesfull;

    public BravoShopItem[] shopItems;
    public BravoShopMessagePopup messagePopup;
    [SerializeField]
    protected MerchantRewardGenerator rewardGenerator;

    protected virtual void Awake()
    {
        Instance = this;

        for (int i = 0; i < shopItems.Length; i++)
        {
            ProductType type = shopItems[i].isSubcription ? ProductType.Subscription : (shopItems[i].consumable ? ProductType.Consumable : ProductType.NonConsumable);
            StoreStandIn.Register(shopItems[i].GetProductId(GetStorePlatform()), type);
        }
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
        return StoreStandIn.GetProduct(_productId);
    }

    public void BuyProduct(string _productId)
    {
        StoreStandIn.Purchase(_productId, _product => PurchaseCompleted(_product, false), PurchaseFailed);
    }

    public void RestorePurchases()
    {
        StoreStandIn.Restore(_product => PurchaseCompleted(_product, true));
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
        BravoShopItem item = SearchItem(_product.definition.id, GetStorePlatform());

        if (item.isSubcription)
        {
            DoSuscriptionPurchaseActions(item, _product.receipt, _product.expireDate, _isRestored);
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
