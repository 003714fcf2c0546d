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

    public bool GetImVIP()
    {
        throw new NotImplementedException();
    }

    public int GetHqLevel()
    {
        return hqLevel;
    }

    public int GetFightersTweakedMetalevel()
    {
        throw new NotImplementedException();
    }

    public bool UpdateSubscriptionExpirationDate(DateTime _expirationDate)
    {
        throw new NotImplementedException();
    }

    public void RegisterPurchase(string _itemName)
    {
        throw new NotImplementedException();
    }

    public bool IsAPayingUser()
    {
        throw new NotImplementedException();
    }

    public void ClearConsumableRecoverItems()
    {
        inventoryConsumable.recoverItems.Clear();
    }

    public void CheckOffers(DateTime _serverTime)
    {
        throw new NotImplementedException();
    }

    public void SetNewOffer(ShopOffer _offer)
    {
        throw new NotImplementedException();
    }

    public void StorePendingReward(RewardsRegistry _registry)
    {
        pendingRewards.Add(_registry);
    }
}
