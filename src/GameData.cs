/*
 * Serializable save state of the player: resources, fighters, purchase counts, consumables,
 * offers, subscription expiry, HQ level and pending rewards. Its methods keep small rules on that
 * state. VIP status compares the subscription expiry with the server time, and the expiry only
 * moves forward. Purchases are counted per item name. An offer stays available until CheckOffers
 * sees its expiry pass.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class GameData
{
    public Dictionary<string, int> resources = new Dictionary<string, int>();
    public object scrambledData;
    public List<FighterData> fighters = new List<FighterData>();
    public Dictionary<string, int> purchases = new Dictionary<string, int>();
    public InventoryConsumable inventoryConsumable = new InventoryConsumable();
    public ClanWarsData previousClanWarsData;
    public DateTime offerExpireDate;
    public bool offerAvailable;
    public bool isClaimedAttributionGift;
    public DateTime subscriptionExpirationDate;
    public int hqLevel = 1;
    public ShopOffer currentOffer;
    public List<RewardsRegistry> pendingRewards = new List<RewardsRegistry>();
    public List<string> equipables = new List<string>();

    public bool GetImVIP()
    {
        return subscriptionExpirationDate > Reborn.Core.TimeManager.Instance.GetServerTime();
    }

    public int GetHqLevel()
    {
        return hqLevel;
    }

    public int GetFightersTweakedMetalevel()
    {
        if (fighters.Count == 0)
        {
            return 0;
        }

        int sum = 0;
        foreach (FighterData fighter in fighters)
        {
            sum += fighter.GetMetaLevel();
        }
        // Integer average, truncated: meta levels 3, 4 and 4 sum to 11 and give 3.
        return sum / fighters.Count;
    }

    public bool UpdateSubscriptionExpirationDate(DateTime _expirationDate)
    {
        // A date equal to or earlier than the stored one is rejected, so an older receipt cannot
        // shorten the subscription. The result tells whether the date changed.
        if (_expirationDate <= subscriptionExpirationDate)
        {
            return false;
        }

        subscriptionExpirationDate = _expirationDate;
        return true;
    }

    public void RegisterPurchase(string _itemName)
    {
        int count;
        // For an unseen name TryGetValue leaves count at 0, so the first purchase stores 1.
        purchases.TryGetValue(_itemName, out count);
        purchases[_itemName] = count + 1;
    }

    public bool IsAPayingUser()
    {
        return purchases.Count > 0;
    }

    public void ClearConsumableRecoverItems()
    {
        inventoryConsumable.recoverItems.Clear();
    }

    public void CheckOffers(DateTime _serverTime)
    {
        // Strict comparison: an offer that expires exactly at the server time stays available.
        if (offerExpireDate < _serverTime)
        {
            offerAvailable = false;
        }
    }

    public void SetNewOffer(ShopOffer _offer)
    {
        currentOffer = _offer;
        offerExpireDate = _offer.expiredDate;
        offerAvailable = true;
    }

    public void StorePendingReward(RewardsRegistry _registry)
    {
        pendingRewards.Add(_registry);
    }
}
