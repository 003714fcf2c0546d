/*
 * Binds one BravoShopItem to a buy button. Initialize, reached through Init or ChangeItem, enables
 * the button from the item's CanBePurchased and subscribes to the item's status event. It then
 * fills the price, name, reward and offer-badge texts from the store product data. While enabled,
 * the button listens to ShopManager's purchase-success event and hides itself when its own item is
 * bought and disabledIfBuyed is set. Buy, CanBePurchased and IsPurchased dereference shopItem, so
 * they expect an item to be assigned.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class BravoShopItemButton : MonoBehaviour
{
    public BravoShopItem shopItem;
    public RebornButton buyButton;
    public bool disabledIfBuyed;
    public bool disabledSubscriptionsInAndroid;
    public Text priceText;
    public Text nameText;
    public Text rewardText;

    [SerializeField]
    protected Image offerSp;

    public virtual void Init()
    {
        Initialize();
    }

    protected virtual void OnEnable()
    {
        // The subscription happens only if ShopManager already exists when the button is enabled;
        // otherwise purchases go unheard until the next enable.
        if(ShopManager.Instance != null)
        {
            ShopManager.Instance.OnGHPurchaseSuccesfull += ItemPurchase;
        }
    }

    void OnDisable()
    {
        if(ShopManager.Instance != null)
        {
            // The item's status event is removed here too, because Initialize adds it.
            ShopManager.Instance.OnGHPurchaseSuccesfull -= ItemPurchase;

            if (shopItem != null)
            {
                shopItem.OnStatusChangeEvent -= ShopItemStatusChange;
            }
        }
    }

    /// <summary>
    /// Replaces the assigned item with the instance ShopManager finds for the same product id on
    /// the current store platform.
    /// </summary>
    void SetShopItem()
    {
        BravoShopItem.ShopItemStore store = ShopManager.Instance.GetStorePlatform();
        string productId = shopItem.GetProductId(ShopManager.Instance.GetStorePlatform());
        shopItem = ShopManager.Instance.SearchItem(productId, store);
    }

    void Initialize()
    {
        // This check runs before the null check, so with no item the object stays active and is
        // left unconfigured.
        if(disabledSubscriptionsInAndroid && shopItem != null && shopItem.isSubcription)
        {
            gameObject.SetActive(false);
            return;
        }

        if (shopItem == null)
        {
            return;
        }

        if (shopItem.CanBePurchased())
        {
            buyButton.enabled = true;
        }
        else
        {
            buyButton.enabled = false;
        }

        // This is unsubscribed in OnDisable, and from the previous item in ChangeItem.
        shopItem.OnStatusChangeEvent += ShopItemStatusChange;

        SetPriceAndText();
    }

    public virtual void Buy()
    {
        if (shopItem.isSubcription)
        {
            GladiatorShopWindows.Instance.OpenSubscriptionInoWindow(shopItem);
        }
        else
        {
            shopItem.Buy();
        }
    }

    /// <summary>
    /// When the status turns false, the button is disabled and the texts keep their old values.
    /// When it turns true, the texts are refreshed.
    /// </summary>
    void ShopItemStatusChange(bool _status)
    {
        buyButton.enabled = _status;

        if(_status)
        {
            SetPriceAndText();
        }
    }

    void ItemPurchase(BravoShopItem _item, bool _isValid, string _receipt, string _signature, string _transactionId)
    {
        // The comparison is by reference, and the receipt, signature, validity and transaction id
        // are ignored.
        if(_item == shopItem)
        {
            if(disabledIfBuyed)
            {
                gameObject.SetActive(false);
            }
        }
    }

    public void ChangeItem(BravoShopItem _item)
    {
        // The handler is removed from the old item first, so that only the new item's status
        // changes reach this button.
        if (shopItem != null)
        {
            shopItem.OnStatusChangeEvent -= ShopItemStatusChange;
        }
        shopItem = _item;
        Initialize();
    }

    public bool CanBePurchased()
    {
        return shopItem.CanBePurchased();
    }

    public bool IsPurchased()
    {
        return shopItem.IsPurchased();
    }

    public void Active()
    {
        // This is the same as !disabledIfBuyed || !IsPurchased(). The method only ever activates;
        // a bought item on a disabledIfBuyed button is left as it is.
        if (!disabledIfBuyed || (disabledIfBuyed && !IsPurchased()))
        {
            gameObject.SetActive(true);
        }
    }

    void SetPriceAndText()
    {
        // Without priceText nothing is updated, even when the name or reward texts are assigned.
        if(priceText != null && shopItem != null)
        {
            string shopItemId = shopItem.GetProductId(ShopManager.Instance.GetStorePlatform());
            Product p = ShopManager.Instance.GetShopInfoProductById(shopItemId);
            // If the store has no product for the id, the price shows "---".
            if (p == null)
                priceText.text = "---";
            else
                priceText.text = p.metadata.localizedPriceString;

            if (shopItem.isSubcription)
            {
                // A subscription's price is followed by " / " and the localized _MONTH text.
                priceText.text = string.Format("{0} / {1}", priceText.text, RebornLocalization.Get("_MONTH"));
            }
        
            if(nameText != null)
            {
                nameText.text = RebornLocalization.Get(shopItem.inGameItemName);
            }

            
            if(rewardText != null && !shopItem.isSubcription)
            {
                // With the table in FENLAREXShopManager, an item named hardCoinPack1 shows 1200.
                rewardText.text = ShopManager.Instance.GetQuantityByID(shopItem.inGameItemName).ToString();
            }

            if (offerSp != null)
            {
                // The badge is hidden first, so a button reused through ChangeItem does not keep
                // the previous item's offer badge.
                offerSp.gameObject.SetActive(false);
                if (shopItem.isOffer)
                {
                    offerSp.gameObject.SetActive(true);
                }
            }


        }
    }
}
