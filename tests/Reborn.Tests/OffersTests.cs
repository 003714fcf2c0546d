/*
 * Tests ShopOffersManager: limited merchant offers decoded from DeltaDNA engagement parameters,
 * buying one through the shop and the countdown button, tiered event offers fetched over
 * GameSparks, and the attribution gift. Offers() boots without going online, adds the managers the
 * offers need, and fills the manager's statue and transmutable reward lists. Params builds an
 * engagement reply, and Describe flattens a parsed offer into one string so that its whole content
 * can be compared in a single assert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DeltaDNA;
using GameSparks.Core;
using Reborn.Core;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class OffersTests : GameTest
{
    /// <summary>
    /// Turns key/value pairs into the reply's "parameters" map. An odd last item is dropped,
    /// because Length / 2 rounds down, so Params("a", "1", "b") gives only a = "1".
    /// </summary>
    static Dictionary<string, object> Params(params string[] _pairs)
    {
        return new Dictionary<string, object> { { "parameters", Enumerable.Range(0, _pairs.Length / 2).ToDictionary(i => _pairs[2 * i], i => (object)_pairs[2 * i + 1]) } };
    }

    /// <summary>
    /// The format is the in-app id, the hard coins, then five groups in order: statues, equipables,
    /// forge stones, transmutables, consumables. Entries are quantity:item:rarity joined by commas,
    /// and an empty group leaves an empty field, which shows up as a double space.
    /// </summary>
    static string Describe(ShopOffer _offer)
    {
        ChestReward.ChestRewardInfo info = _offer.chestReward;
        return _offer.inAppId + " " + info.hardCoinsContent + " " + string.Join(" ", new[] { info.guaranteeStatues, info.guaranteeEquipable, info.guaranteeForgeStone, info.guaranteeTransmutable, info.guaranteeConsumables }
            .Select(l => string.Join(",", l.Select(e => e.quantityOrRolls + ":" + e.itemOrPath + ":" + e.rarity))));
    }

    static ShopOffersManager Offers()
    {
        // Boots offline, so the first frame does not go online; the offer flow is started by hand
        // in each test.
        GameFSM fsm = Boot(false, typeof(ShopOffersManager), typeof(MerchantRewardGenerator), typeof(EventTracker), typeof(FENLAREXConsumableItemManager), typeof(FighterManager), typeof(FENLAREXResourcesManager));
        ShopOffersManager offers = fsm.GetComponent<ShopOffersManager>();
        offers.rewardGenerator = fsm.GetComponent<MerchantRewardGenerator>();
        offers.itemsLootTablePath = "LootTables/InitialTable/StartTable";
        // Order matters: the parsed statue rarities are expected to pick from this list, with R2
        // giving Wood, R3 Marble and R5 Gold in the asserts.
        foreach (string statue in new[] { "Wood", "Marble", "Silver", "Gold" })
        {
            offers.statueRewardSo.Add(Resources.Load<StatueSO>("Statues/Fighter_Statue_" + statue));
        }
        for (int i = 1; i <= 5; i++)
        {
            // Adds the transmutable stone rewards for R1 to R5 in order, so "3-R1" resolves to the
            // R1 reward.
            offers.transmutableStoneCoinsResourcesReward.Add((ResourceReward)Resources.Load<RewardCollectionMonobehavior>("TransmutableStone R" + i + " Reward").reward.rewardType);
        }
        return offers;
    }

    [Fact]
    public void MerchantOffer_SavesTheOfferAndTheButtonCountsDownOpensAndHidesOnExpiry()
    {
        ShopOffersManager offers = Offers();
        DDNA.Instance.SetEngagementResponse("OffersRequest", Params("limitedOfferPrice", "offer_1", "limitedOfferHC", "300", "limitedOfferTime", "48",
            "limitedOfferStatues", "2-R3#1-R5", "limitedOfferItems", "1-R4", "limitedOfferForgeStones", "5",
            "limitedOfferTransmutables", "3-R1", "limitedOfferConsumables", "2-Items/Consumables/Potion"));
        // Finishing the bootstrap sends the three engagements in the asserted order, stores the
        // offer and marks it available.
        GameFSM.Instance.CompleteInitBoostrap();
        Assert.True(GameFSM.gameData.offerAvailable);
        Assert.Equal(new[] { "OffersRequest", "TierRequest", "Trophit" }, DDNA.Instance.RequestedEngagements.Select(e => e.DecisionPoint));
        Assert.Equal(new[] { "GetPlayerMessages", "GetEventOffer", "GetCollection" }, GS.Requests.Select(r => r.GetString("eventKey")).Where(k => k?.StartsWith("Get") == true));
        // The 48 in limitedOfferTime becomes an expiry 48 hours after the current server time.
        Assert.Equal(48, (GameFSM.gameData.offerExpireDate - TimeManager.Instance.GetServerTime()).TotalHours, 2);
        Assert.Equal("offer_1 300 2:Fighter_Statue_Marble:R3,1:Fighter_Statue_Gold:R5 1:LootTables/InitialTable/StartTable:R4 5:ForgeStone Reward:NONE 3:TransmutableStone R1 Reward:R1 2:Items/Consumables/Potion:NONE", Describe(GameFSM.gameData.currentOffer));

        StandInStore.Prices["offer_1"] = "2,99 €";
        BravoShopItem item = Make<BravoShopItem>(i => { i.premiumAndroidProductId = i.inGameItemName = "offer_1"; i.isOffer = true; });
        // The shop manager's private rewardGenerator is set by reflection to the offers'
        // generator, so buying uses the same generator.
        Make<FENLAREXShopManager>(s => { s.shopItems = new[] { item }; typeof(ShopManager).GetField("rewardGenerator", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(s, offers.rewardGenerator); });
        CityHud hud = Make<CityHud>(h => { h.merchantWindow = Make<MerchantWindow>(w => w.offerColumn = Make<OfferColumn>()); h.pendingGiftsRewardsWindow = Make<PendingGiftsRewardsWindow>(); });
        GameObject badge = new GameObject();
        ShopOffersButton button = Make<ShopOffersButton>(b =>
        {
            b.button = MakeButton();
            b.timer = b.gameObject.AddComponent<Text>();
            b.gameObjetsToDeactivateDurinTutorials.Add(badge);
        });
        Engine.Frame();
        Assert.True(button.gameObject.activeSelf && badge.activeSelf);
        // Moves the clock to 90 s before expiry; after one more second the timer reads 1m 29s.
        TimeManager.Instance.SetServerTime(TimeManager.Instance.GetServerTime().AddHours(47).AddMinutes(58.5));
        // An active tutorial hides the objects listed for tutorials, here the badge.
        GameFSM.Instance.tutorialActive = true;
        Engine.Run(1);
        Assert.Equal("1m 29s", button.timer.text);
        Assert.False(badge.activeSelf);
        Click(button.button);
        Assert.True(hud.merchantWindow.IsOpened);

        StandInStore.PayNextPurchases = true;
        // With the store paying, buying hides the offer button and queues a single pending reward.
        // Closing the gifts window pays it out and empties the queue.
        item.Buy();
        Assert.False(button.gameObject.activeSelf);
        Assert.Single(GameFSM.gameData.pendingRewards);
        hud.pendingGiftsRewardsWindow.Close();
        Assert.Equal(320, GameFSM.gameData.resources["HARD_COIN"]);
        Assert.Equal(3, GameFSM.gameData.fighters.Count);
        Assert.Empty(GameFSM.gameData.pendingRewards);

        button.CheckOfferStatus();
        // A reply with time 0 has already expired, so after it the button is hidden and
        // offerAvailable is cleared.
        DDNA.Instance.SetEngagementResponse("OffersRequest", Params("limitedOfferTime", "0"));
        offers.DownloadMerchantOffers(null);
        Engine.Run(1.1f);
        Assert.False(button.gameObject.activeSelf);
        Assert.False(GameFSM.gameData.offerAvailable);
    }

    [Fact]
    public void MerchantOffer_CachedOrEmptyRepliesSaveNothingAndEntriesParseByTheirRules()
    {
        ShopOffersManager offers = Offers();
        List<bool> results = new List<bool>();
        // No reply, an empty reply and a cached reply each report false and leave currentOffer
        // null.
        offers.DownloadMerchantOffers(results.Add);
        DDNA.Instance.SetEngagementResponse("OffersRequest", new Dictionary<string, object>());
        offers.DownloadMerchantOffers(results.Add);
        var cached = Params("limitedOfferTime", "1");
        cached["isCachedResponse"] = true;
        DDNA.Instance.SetEngagementResponse("OffersRequest", cached);
        offers.DownloadMerchantOffers(results.Add);
        Assert.Equal(new[] { false, false, false }, results);
        Assert.Null(GameFSM.gameData.currentOffer);

        // Parsing rules: a non-numeric hard coin value becomes 0 and a missing price leaves the id
        // empty. A bare "R3" gives a 1::NONE entry, "1-R9" is dropped and "2-R2" gives two Wood
        // statues. The items give a single 1:NONE entry, and missing groups stay empty.
        ShopOffer offer = offers.GetOfferFromDictionary(new Dictionary<string, string>
        {
            { "limitedOfferHC", "lots" }, { "limitedOfferTime", "1" }, { "limitedOfferStatues", "R3#1-R9#2-R2" },
            { "limitedOfferItems", "4#1-R7" }, { "limitedOfferTransmutables", "1-R5" }
        });
        Assert.Equal(" 0 1::NONE,2:Fighter_Statue_Wood:R2 1:LootTables/InitialTable/StartTable:NONE  1:TransmutableStone R5 Reward:R5 ", Describe(offer));
    }

    [Fact]
    public void EventOffersAndGift_TierDefaultsToOneServerOffersAreKeptAndTheGiftIsClaimedOnce()
    {
        ShopOffersManager offers = Offers();
        int loaded = 0;
        Action onLoaded = () => loaded++;
        ShopOffersManager.OnEventOfferLoaded += onLoaded;
        // End times are milliseconds since the Unix epoch, so 86400000 reads as one day after it
        // and 1000 as one second after it.
        GS.Responder = r => GSData.FromJson(r.GetString("eventKey") == "GetEventOffer"
            ? "{\"scriptData\":{\"offer\":{\"endTime\":86400000}}}"
            : "{\"scriptData\":{\"eventOffers\":[{\"endTime\":1000}]}}");
        List<bool> results = new List<bool>();
        // Without a TierRequest reply the tier defaults to 1; once the reply gives 2, later
        // requests use 2, including the one sent while the server answers with an error.
        offers.GetTierAndDownloadEventOffers(results.Add);
        DDNA.Instance.SetEngagementResponse("TierRequest", Params("userTier", "2"));
        offers.GetTierAndDownloadEventOffers(results.Add);
        offers.GetAllEventsOffers(results.Add);
        offers.GetAllEventsOffers(results.Add);
        // From here the server returns errors, so the next two calls report false. The offers
        // already loaded are kept, and TotalOffers still holds a single entry.
        GS.Responder = r => GSData.FromJson("{\"error\":{}}");
        offers.GetAllEventsOffers(results.Add);
        offers.GetTierAndDownloadEventOffers(results.Add);
        ShopOffersManager.OnEventOfferLoaded -= onLoaded;
        Assert.Equal(new object[] { 1, 2, 2 }, GS.Requests.Where(r => r.GetString("eventKey") == "GetEventOffer").Select(r => r.Get("tier")));
        Assert.Equal(new DateTime(1970, 1, 2), offers.CurrentEventOffer.endDate);
        Assert.Equal(3, loaded);
        Assert.Equal(new DateTime(1970, 1, 1, 0, 0, 1), offers.TotalOffers.Single().endDate);

        DDNA.Instance.SetEngagementResponse("Trophit", Params("limitedOfferHC", "300", "limitedOfferTime", "0"));
        // The first call queues one gift of 300 and sets the claimed flag. The second call reports
        // true without sending another Trophit request.
        offers.DownloadAtributtionGift(results.Add);
        offers.DownloadAtributtionGift(results.Add);
        RewardsRegistry gift = GameFSM.gameData.pendingRewards.Single();
        Assert.True(gift.isAGift && GameFSM.gameData.isClaimedAttributionGift);
        Assert.Equal(300, gift.rewards.Single().quantity);
        Assert.Single(DDNA.Instance.RequestedEngagements, e => e.DecisionPoint == "Trophit");
        Assert.Equal(new[] { true, true, true, true, false, false, true, true }, results);
    }
}
