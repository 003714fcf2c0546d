/*
 * Represents one store product: it holds the product id for each store and the item flags, and
 * records ownership of non-consumable items in PlayerPrefs. IsPurchased and
 * SetAsBuyedIfNotConsumable share the same skip rule. Consumables, and subscriptions while the
 * player is VIP, are never recorded or reported as owned. Buy reports the view to EventTracker and
 * hands the Google product id to ShopManager.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class BravoShopItem : MonoBehaviour
{
    public enum ShopItemStore
    {
        ITUNES,
        GOOGLE,
        AMAZON
    }

    public delegate void OnStatusChangeHandler(bool _status);

    public event OnStatusChangeHandler OnStatusChangeEvent;

    public string premiumItunesProductId;
    public string premiumAndroidProductId;
    public string premiumAmazonProductId;
    public bool isSubcription = false;
    public string inGameItemName;
    public bool isOffer = false;

    private GladiatorShopWindows shop;
    public bool consumable = true;
    private bool canBePurchased = true;
    public string StoreTitle { get; private set; }
    public string StoreDescription { get; private set; }
    public string Price { get; private set; }
    public long CorrectAndroidPrice { get; private set; }
    public string Currency { get; private set; }
    public string CurrencyCode { get; private set; }
    public string FormattedPrice { get; private set; }
    public bool FirstTimeBuyed { get; set; }
    public int RewardQuantity { get; private set; }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    /// <summary>
    /// Returns null only for an enum value outside the three listed.
    /// </summary>
    public string GetProductId(ShopItemStore _store)
    {
        if(_store == ShopItemStore.ITUNES)
        {
            return premiumItunesProductId;
        }
        else if(_store == ShopItemStore.GOOGLE)
        {
            return premiumAndroidProductId;
        }
        else if(_store == ShopItemStore.AMAZON)
        {
            return premiumAmazonProductId;
        }

        return null;
    }

    public bool IsPurchased()
    {
        // This skip test must stay the same as the one in SetAsBuyedIfNotConsumable, or an item
        // could be recorded but never reported as owned.
        if(consumable || (isSubcription && GameFSM.gameData.GetImVIP()))
        {
            return false;
        }

        // The Google id is the PlayerPrefs key on every platform. Only whether the key exists is
        // tested, never its value.
        string productId = GetProductId(ShopItemStore.GOOGLE);

        return PlayerPrefs.HasKey(productId);
    }

    public bool CanBePurchased()
    {
        return canBePurchased;
    }

    public void SetAsBuyedIfNotConsumable()
    {
        if (consumable || (isSubcription && GameFSM.gameData.GetImVIP()))
        {
            return;
        }
        
        string productId = GetProductId(ShopItemStore.GOOGLE);

        // FirstTimeBuyed is set only when the key is first written. A repeat call finds the key
        // and leaves the flag as it was.
        if (!PlayerPrefs.HasKey(productId))
        {
            FirstTimeBuyed = true;
            PlayerPrefs.SetString(productId, productId);
            PlayerPrefs.Save();
        }
    }

    public void Buy()
    {
        // The Google id is sent whatever the platform, the same id used as the ownership key.
        string productId = GetProductId(ShopItemStore.GOOGLE);
        
        EventTracker.Instance.ProductViewed(this);
        ShopManager.Instance.BuyProduct(productId);
    }
}
