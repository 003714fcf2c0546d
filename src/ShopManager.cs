using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class ShopManager : MonoBehaviour
{
    public static ShopManager Instance { get; private set; }

    public event Action<BravoShopItem, bool, string, string, string> OnGHPurchaseSuccesfull;

    public BravoShopItem[] shopItems;
    [SerializeField]
    protected MerchantRewardGenerator rewardGenerator;

    protected virtual void Awake()
    {
        Instance = this;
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
        throw new NotImplementedException();
    }

    public BravoShopItem SearchItem(string _productId, BravoShopItem.ShopItemStore _store)
    {
        throw new NotImplementedException();
    }

    public Product GetShopInfoProductById(string _productId)
    {
        throw new NotImplementedException();
    }

    public void BuyProduct(string _productId)
    {
        throw new NotImplementedException();
    }

    public void RestorePurchases()
    {
        throw new NotImplementedException();
    }

    public virtual int GetQuantityByID(string _id)
    {
        throw new NotImplementedException();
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
}
