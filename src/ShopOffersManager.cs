/*
 * Fetches shop and event offers from remote services and turns them into game data. Merchant
 * offers and the attribution gift come from DeltaDNA engagements. GetOfferFromDeltaDna flattens
 * the response parameters to strings, GetOfferFromDictionary reads the limitedOffer keys, and the
 * OfferParse methods expand each reward string into loot-table entries. Event offers come from the
 * online manager, either for the player's tier, read from another engagement, or as the whole
 * eventOffers collection. Results go to shared game data, CurrentEventOffer or TotalOffers, and
 * callers learn success through bool callbacks.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Reborn.Core;
using UnityEngine;
using UnityEngine.UI;
using DeltaDNA;
using GameSparks.Api.Responses;

public class ShopOffersManager : MonoBehaviour
{

    /// <summary>
    /// Decision point names sent as DDNA engagements; each returns its own parameter set, which the
    /// methods below read.
    /// </summary>
    const string MERCHANT_OFFERS_CALL_ID = "OffersRequest";
    const string EVENT_OFFERS_PLAYER_TIER_ID = "TierRequest"; 
    const string ATRIBUTTION_GIFT = "Trophit";

    /// <summary>
    /// Item name given to forge stone entries by OfferParseForgeStone.
    /// </summary>
    const string FORGE_STONE_REWARD_NAME = "ForgeStone Reward";

    /// <summary>
    /// Tier used when the tier engagement returns no usable userTier.
    /// </summary>
    const int DEFAULT_TIER_NUMBER = 1;

    public MerchantRewardGenerator rewardGenerator;
    public ResourceReward hardCoinsResourcesReward;
    public ResourceReward forgeStoneCoinsResourcesReward;
    public ResourceReward consumableReward;
    public string itemsLootTablePath;
    /// <summary>
    /// Indexed by statue rarity, with entries 0 to 3 standing for R2 to R5, so the list needs at
    /// least four items.
    /// </summary>
    public List<StatueSO> statueRewardSo = new List<StatueSO>();
    /// <summary>
    /// Indexed by rarity, with entries 0 to 4 standing for R1 to R5.
    /// </summary>
    public List<ResourceReward> transmutableStoneCoinsResourcesReward = new List<ResourceReward>();

    /// <summary>
    /// Holds the last successful eventOffers collection, with dates configured.
    /// </summary>
    public List<OnlineOfferDefinition> TotalOffers = new List<OnlineOfferDefinition>();
    public OnlineOfferDefinition CurrentEventOffer { get; private set; }

    /// <summary>
    /// Raised after every eventOffers response, including failed ones.
    /// </summary>
    public static event Action OnEventOfferLoaded;

    static ShopOffersManager instance;
    static public ShopOffersManager Instance
    {
        get
        {
            // The lookup is done once and cached. OnDestroy clears the cache, so the next access
            // searches the scene again and yields null if no manager exists.
            if (instance == null)
            {
                instance = FindObjectOfType<ShopOffersManager>();
            }
            return instance;
        }
    }

    void OnDestroy()
    {
        instance = null;
    }

    public void DownloadMerchantOffers(Action<bool> _callback)
    {
        // Stored offers are checked against the current server time before the request is sent.
        GameFSM.gameData.CheckOffers(TimeManager.Instance.GetServerTime());
        GetOfferFromDeltaDna(MERCHANT_OFFERS_CALL_ID, (_shopOffer) => 
            {
                SaveMerchantOffer(_shopOffer);
                // Success means an offer was parsed. A cached or parameter-less reply reports
                // false and saves nothing.
                if (_callback != null)
                    _callback(_shopOffer != null);
            });
    }

    public void GetTierAndDownloadEventOffers(Action<bool> _callback)
    {
        // The tier is used even when its lookup failed, in which case it is the default tier 1.
        // For example, a userTier of 3 requests offers for TierCategory value 3.
        GetUserTierNumber((_success, _tierNumber) =>
        {
            OnlineOfferDefinition.TierCategory category = (OnlineOfferDefinition.TierCategory)_tierNumber;
            FENLAREXOnlineManager.Instance.GetEventOffer(category, (_response, _offer) =>
            {
                // On an error the previous event offer is kept. On success it is replaced,
                // possibly by null, which ThereIsAnActiveEventOffer then reports as no offer.
                if (!_response.HasErrors)
                {
                    CurrentEventOffer = _offer;
                    if (CurrentEventOffer != null)
                        CurrentEventOffer.ConfigureDates();
                }
                if (_callback != null)
                    _callback(!_response.HasErrors);
            });
        });
    }

    /// <summary>
    /// Replaces TotalOffers with the eventOffers collection and configures each offer's dates; on
    /// error the old list stays.
    /// </summary>
    public void GetAllEventsOffers(Action<bool> _callback)
    {
        FENLAREXOnlineManager.Instance.GetCollection<OnlineOfferDefinition>("eventOffers", (_response, _offers) =>
        {
            if (!_response.HasErrors)
            {
                // Replaces what earlier calls loaded, so a refresh holds each offer once.
                TotalOffers.Clear();
                TotalOffers.AddRange(_offers);
                if (TotalOffers.Count > 0)
                {
                    foreach (var offer in TotalOffers)
                    {
                        offer.ConfigureDates();
                    }
                }
            }
            // Listeners are notified even on failure, so they have to read TotalOffers to see what
            // loaded.
            if (OnEventOfferLoaded != null)
                OnEventOfferLoaded();
            if (_callback != null)
                _callback(!_response.HasErrors);
        });
    }

    public void DownloadAtributtionGift(Action<bool> _callback)
    {
        // Once the gift is claimed, no request is made and the callback still reports success.
        if (!GameFSM.gameData.isClaimedAttributionGift)
        {
            GetOfferFromDeltaDna(ATRIBUTTION_GIFT, (_shopOffer) => 
            {
                SaveAtributiongift(_shopOffer);
                if (_callback != null)
                    _callback(_shopOffer!=null);
            });
        }
        else
        {
            if (_callback != null)
                _callback(true);
        }
    }

    /// <summary>
    /// The callback always receives a tier: either the parsed userTier with true, or the default
    /// with false.
    /// </summary>
    public void GetUserTierNumber(Action<bool, int> _callback)
    {
        Engagement gameParameter = new Engagement(EVENT_OFFERS_PLAYER_TIER_ID);
        DDNA.Instance.RequestEngagement(gameParameter, (response) =>
        {
            object responseObject;
            response.TryGetValue("parameters", out responseObject);
            Dictionary<string, object> parameters = (Dictionary<string, object>)responseObject;
            // -1 marks a missing tier. A userTier that is not an integer makes int.Parse throw
            // inside this callback.
            int result = -1;
            if (parameters != null)
            {
                if (parameters.ContainsKey("userTier"))
                    result = int.Parse(parameters["userTier"].ToString());
            }

            bool finalResult = true;

            //In case of failure
            if (result == -1)
            {
                // For example, no userTier gives callback(false, 1) and a userTier of "2" gives
                // callback(true, 2). A returned userTier of -1 is treated like a missing one.
                result = DEFAULT_TIER_NUMBER;
                finalResult = false;
            }

            if (_callback != null)
                _callback(finalResult, result);
        });
    }
    public void SaveMerchantOffer(ShopOffer _offer) 
    {        
        if(_offer != null)
            GameFSM.gameData.SetNewOffer(_offer);
    }

    public void SaveAtributiongift(ShopOffer _offer) 
    {
        if (_offer != null)
        {
            // The chest model path is fixed to Gift_Chest for attribution gifts.
            RewardsRegistry reward = CreateReward(_offer.chestReward, "Gift_Chest");
            reward.isAGift = true;
            // The claimed flag is set here, so DownloadAtributtionGift will not request the gift
            // again.
            GameFSM.gameData.isClaimedAttributionGift = true;
            GameFSM.gameData.StorePendingReward(reward);
        }
    }

    public bool ThereIsAnActiveEventOffer()
    {
        return CurrentEventOffer != null;
    }

    public void GetOfferFromDeltaDna(string _actionPoint, Action<ShopOffer> OnComplete)
    {
        // Declared outside the callback so it stays null unless non-empty parameters are parsed.
        ShopOffer offer = null;
        Engagement gameParameter = new Engagement(_actionPoint);
        DDNA.Instance.RequestEngagement(gameParameter, (response) =>
        {
            object cachedResponse;
            bool isCachedResponse = false;
            response.TryGetValue("isCachedResponse", out cachedResponse);
            if (cachedResponse != null)
                isCachedResponse = (bool)cachedResponse;
            // A cached engagement reply is never turned into an offer; the caller gets null.
            if (!isCachedResponse)
            {
                object responseObject;
                response.TryGetValue("parameters", out responseObject);
                Dictionary<string, object> parameters = (Dictionary<string, object>)responseObject;
                Dictionary<string, string> Offerparameters = new Dictionary<string, string>();
                if (parameters != null)
                {
                    foreach (var pair in parameters)
                    {
                        // Every value is flattened with ToString so the parser works only on
                        // strings.
                        Offerparameters.Add(pair.Key, pair.Value.ToString());
                    }
                    if (Offerparameters.Count > 0)
                    {
                        offer = GetOfferFromDictionary(Offerparameters);
                    }
                }
                // A reply without parameters gives a null offer.
                if (OnComplete != null)
                    OnComplete(offer);
            }
            else
            {
                if (OnComplete != null)
                    OnComplete(null);
            }
        });
    }
    public ShopOffer GetOfferFromDictionary(Dictionary<string, string> _Offerparameters)
    {
        string valueString;
        ShopOffer offer = new ShopOffer();
        // TryGetValue writes null to the out value when a key is missing. In that case inAppId
        // stays null, and hard coins stay 0 because int.TryParse fails.
        _Offerparameters.TryGetValue("limitedOfferPrice", out offer.inAppId);
        _Offerparameters.TryGetValue("limitedOfferHC", out valueString);
        int.TryParse(valueString, out offer.chestReward.hardCoinsContent);
        _Offerparameters.TryGetValue("limitedOfferTime", out valueString);
        // limitedOfferTime is read as hours from now on the server clock, so "24" expires one day
        // later. Unlike the other keys it is required, since double.Parse throws on a missing or
        // non-numeric value.
        offer.expiredDate = TimeManager.Instance.GetServerTime().AddHours(double.Parse(valueString));
        // A missing value gives an empty list for every reward kind.
        _Offerparameters.TryGetValue("limitedOfferStatues", out valueString);
        offer.chestReward.guaranteeStatues = OfferParseStatues(valueString);
        _Offerparameters.TryGetValue("limitedOfferItems", out valueString);
        offer.chestReward.guaranteeEquipable = OfferParseLootTable(valueString);
        _Offerparameters.TryGetValue("limitedOfferForgeStones", out valueString);
        offer.chestReward.guaranteeForgeStone = OfferParseForgeStone(valueString);
        _Offerparameters.TryGetValue("limitedOfferTransmutables", out valueString);
        offer.chestReward.guaranteeTransmutable = OfferParseTransmutable(valueString);
        _Offerparameters.TryGetValue("limitedOfferConsumables", out valueString);
        offer.chestReward.guaranteeConsumables = OfferParseConsumables(valueString);

        return offer;
    }

    /// <summary>
    /// Reads '#'-separated entries of the form count-rarity. For example, "2-R3#1-R5" yields two
    /// rolls of statueRewardSo[1] at R3 and one of statueRewardSo[3] at R5. Entries without '-' are
    /// skipped. An entry with any other rarity code is still added with its count, keeping the item
    /// and rarity the new entry started with.
    /// </summary>
    public List<ChestReward.ItemOrLootTable> OfferParseStatues(string content)
    {
        List<ChestReward.ItemOrLootTable> lootTables = new List<ChestReward.ItemOrLootTable>();
        string[] chestRewardStrings = (content ?? "").Split('#');

        for (int i = 0; i < chestRewardStrings.Length; i++)
        {
            ChestReward.ItemOrLootTable lootTable = new ChestReward.ItemOrLootTable();

            var splittedString = chestRewardStrings[i].Split('-');

            if (splittedString.Length > 1)
            {
                // int.Parse throws on a count that is not an integer.
                lootTable.quantityOrRolls = int.Parse(splittedString[0]);

                switch (splittedString[1])
                {
                    case "R2":
                        lootTable.itemOrPath = statueRewardSo[0].name;
                        lootTable.rarity = Rarity.R2;
                        break;

                    case "R3":
                        lootTable.itemOrPath = statueRewardSo[1].name;
                        lootTable.rarity = Rarity.R3;
                        break;

                    case "R4":
                        lootTable.itemOrPath = statueRewardSo[2].name;
                        lootTable.rarity = Rarity.R4;
                        break;

                    case "R5":
                        lootTable.itemOrPath = statueRewardSo[3].name;
                        lootTable.rarity = Rarity.R5;
                        break;
                }
                lootTables.Add(lootTable);
            }
        }
        return lootTables;
    }

    /// <summary>
    /// Uses the same count-rarity format as statues, but every entry points to itemsLootTablePath
    /// and R1 is accepted. For example, "3-R1" gives three rolls of that table at R1.
    /// </summary>
    public List<ChestReward.ItemOrLootTable> OfferParseLootTable(string content)
    {
        List<ChestReward.ItemOrLootTable> lootTables = new List<ChestReward.ItemOrLootTable>();
        string[] chestRewardStrings = (content ?? "").Split('#');

        for (int i = 0; i < chestRewardStrings.Length; i++)
        {
            ChestReward.ItemOrLootTable lootTable = new ChestReward.ItemOrLootTable();
            lootTable.itemOrPath = itemsLootTablePath;

            var splittedString = chestRewardStrings[i].Split('-');

            if (splittedString.Length > 1)
            {
                lootTable.quantityOrRolls = int.Parse(splittedString[0]);

                switch (splittedString[1])
                {
                    case "R1":
                        lootTable.rarity = Rarity.R1;
                        break;

                    case "R2":
                        lootTable.rarity = Rarity.R2;
                        break;

                    case "R3":
                        lootTable.rarity = Rarity.R3;
                        break;

                    case "R4":
                        lootTable.rarity = Rarity.R4;
                        break;

                    case "R5":
                        lootTable.rarity = Rarity.R5;
                        break;
                }
                lootTables.Add(lootTable);
            }
        }
        return lootTables;
    }

    /// <summary>
    /// Takes a single number, not a list. For example, "5" gives one entry of five stones named by
    /// FORGE_STONE_REWARD_NAME, while a missing, non-numeric or non-positive value gives an empty
    /// list.
    /// </summary>
    public List<ChestReward.ItemOrLootTable> OfferParseForgeStone(string content)
    {
        int stones = 0;
        int.TryParse(content, out stones);

        List<ChestReward.ItemOrLootTable> lootTables = new List<ChestReward.ItemOrLootTable>();

        ChestReward.ItemOrLootTable lootTable = new ChestReward.ItemOrLootTable();
        lootTable.quantityOrRolls = stones;
        lootTable.itemOrPath = FORGE_STONE_REWARD_NAME;
        if (stones > 0)
            lootTables.Add(lootTable);

        return lootTables;
        
    }
    /// <summary>
    /// Count-rarity entries map to transmutableStoneCoinsResourcesReward by rarity, from R1 at
    /// index 0 through R5 at index 4. For example, "4-R2" gives four of entry 1.
    /// </summary>
    public List<ChestReward.ItemOrLootTable> OfferParseTransmutable(string content)
    {
        List<ChestReward.ItemOrLootTable> lootTables = new List<ChestReward.ItemOrLootTable>();
        string[] chestRewardStrings = (content ?? "").Split('#');

        for (int i = 0; i < chestRewardStrings.Length; i++)
        {
            ChestReward.ItemOrLootTable lootTable = new ChestReward.ItemOrLootTable();

            var splittedString = chestRewardStrings[i].Split('-');

            if (splittedString.Length > 1)
            {
                lootTable.quantityOrRolls = int.Parse(splittedString[0]);

                switch (splittedString[1])
                {
                    case "R1":
                        lootTable.itemOrPath = transmutableStoneCoinsResourcesReward[0].name;
                        lootTable.rarity = Rarity.R1;
                        break;

                    case "R2":
                        lootTable.itemOrPath = transmutableStoneCoinsResourcesReward[1].name;
                        lootTable.rarity = Rarity.R2;
                        break;

                    case "R3":
                        lootTable.itemOrPath = transmutableStoneCoinsResourcesReward[2].name;
                        lootTable.rarity = Rarity.R3;
                        break;

                    case "R4":
                        lootTable.itemOrPath = transmutableStoneCoinsResourcesReward[3].name;
                        lootTable.rarity = Rarity.R4;
                        break;

                    case "R5":
                        lootTable.itemOrPath = transmutableStoneCoinsResourcesReward[4].name;
                        lootTable.rarity = Rarity.R5;
                        break;
                }
                lootTables.Add(lootTable);
            }
        }
        return lootTables;
    }
    /// <summary>
    /// Entries are count-name pairs whose second part is used as the item name unchanged, so "3-X"
    /// gives three of X. A null or empty string returns an empty list before any splitting.
    /// </summary>
    public List<ChestReward.ItemOrLootTable> OfferParseConsumables(string content)
    {
        List<ChestReward.ItemOrLootTable> lootTables = new List<ChestReward.ItemOrLootTable>();

        if (!string.IsNullOrEmpty(content))
        {
            string[] chestRewardStrings = content.Split('#');
            for (int i = 0; i < chestRewardStrings.Length; i++)
            {
                ChestReward.ItemOrLootTable lootTable = new ChestReward.ItemOrLootTable();

                var splittedString = chestRewardStrings[i].Split('-');

                if (splittedString.Length > 1)
                {
                    lootTable.quantityOrRolls = int.Parse(splittedString[0]);
                    lootTable.itemOrPath = splittedString[1];
                    lootTables.Add(lootTable);
                }
            }
        }

        return lootTables;
    }
    /// <summary>
    /// Expands chest contents into a concrete reward through rewardGenerator, passing the fighters'
    /// tweaked metalevel from game data.
    /// </summary>
    public RewardsRegistry CreateReward(ChestReward.ChestRewardInfo _chestReward, string _chestModelPath)
    {
        int lootMetalevel = GameFSM.gameData.GetFightersTweakedMetalevel();
        return rewardGenerator.GenerateReward(_chestReward, lootMetalevel, _chestModelPath, false);
    }
}
