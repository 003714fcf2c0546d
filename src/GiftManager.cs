/*
 * Converts gift descriptions into a RewardsRegistry flagged as a gift. Each Gift names a type id.
 * CreateGiftRegistry resolves that id either to the built-in ItemGiftType, which builds an
 * equipment reward from the equipable item manager, or to a GiftType from the inspector array,
 * which loads a RewardSO from its Resources folder. The resulting collections go into the registry
 * in gift order, and a registry holding no rewards comes back as null. A second overload maps
 * resource types to fixed resource gift names and feeds them to the first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GiftManager : MonoBehaviour
{
	/// <summary>
	/// Forced to false in Awake unless this is a debug build or the developer menu is enabled.
	/// </summary>
	public bool showDebugLogs;

    /// <summary>
    /// Inspector-configured gift kind. Its id is matched against Gift.type, and resourcesFolder,
    /// when set, is put in front of the reward id to form the Resources path.
    /// </summary>
    [Serializable]
    public class GiftType
    {
        public string id;
        public string resourcesFolder;

        /// <summary>
        /// Returns null when the RewardSO cannot be loaded. Only the quantity is set, so rarity
        /// keeps its default.
        /// </summary>
        public virtual RewardCollection GenerateRewardCollection(string _rewardId, int _quantity)
        {
            RewardCollection rewardCollection = null;
            RewardSO reward = LoadReward(_rewardId);
            if (reward != null)
            {
                rewardCollection = new RewardCollection(reward);
                rewardCollection.quantity = _quantity;
            }
            return rewardCollection;
        }

        private RewardSO LoadReward(string _rewardId)
        {
            // Example: folder "Gifts" and id "Coin" give "Gifts/Coin"; a null or empty folder uses
            // the id alone.
            string rewardPath = !string.IsNullOrEmpty(resourcesFolder) ? string.Format("{0}/{1}", resourcesFolder, _rewardId) : _rewardId;
            return Resources.Load<RewardSO>(rewardPath);
        }
    }


    /// <summary>
    /// Built in code in Awake rather than listed in giftTypes. CreateGiftRegistry picks it when
    /// Gift.type equals SPECIAL_GIFT_TYPE_FOR_ITEMS.
    /// </summary>
    public class ItemGiftType : GiftType
    {
        /// <summary>
        /// The reward id is an equipable item name looked up in the item manager. The requested
        /// quantity is ignored, and each call creates a new EquipableReward instance with the
        /// item's own rarity. A name the manager does not resolve gives null.
        /// </summary>
        public override RewardCollection GenerateRewardCollection(string _rewardId, int _quantity)
        {
            RewardCollection rewardCollection = null;
            //This is a gift for an item instancing
            EquipableItemPrefab itemPrefab = FENLAREXEquipableItemManager.Instance.GetItemPrefabObjectData(_rewardId);
            if (itemPrefab != null)
            {
                EquipableReward equipmentReward = ScriptableObject.CreateInstance<EquipableReward>();
                equipmentReward.itemPrefab = itemPrefab;
                rewardCollection = new RewardCollection(equipmentReward);
                rewardCollection.rarity = itemPrefab.equipmentInfo.rarity;
                rewardCollection.quantity = 1; //gifts over items always have a quantity of 1.
            }
            return rewardCollection;
        }
    }

    
    public static GiftManager Instance { get; private set; }
    
    public GiftType[] giftTypes;

    public static readonly string SPECIAL_GIFT_TYPE_FOR_ITEMS = "ItemGift";
    private ItemGiftType itemGiftType;

    /// <summary>
    /// Instance and the item gift type exist only after this runs, so gifts of the item type cannot
    /// be resolved before then.
    /// </summary>
    void Awake()
    {
        Instance = this;
        itemGiftType = new ItemGiftType();
        itemGiftType.id = SPECIAL_GIFT_TYPE_FOR_ITEMS;
        
        bool isDebug = Debug.isDebugBuild || DeveloperMenu.DeveloperMenuEnabled;
        if (isDebug == false)
        {
            showDebugLogs = false;
        }
    }

    void OnDestroy()
    {
        Instance = null;
    }

    /// <summary>
    /// Description of one gift: type selects the GiftType, name is the reward id handed to it, and
    /// quantity is passed through.
    /// </summary>
    public class Gift
    {
        public string type;
        public string name;
        public int quantity;
        public string chestPath;
    
        public Gift()
        {
        }

        public Gift(string _type, string _name, int _quantity) 
        {
            this.type = _type;
            this.name = _name;
            this.quantity = _quantity;
        }

        public override string ToString()
        {
            return string.Format("[Gift] Type: {0} Name:{1} Quantity:{2}", type, name, quantity);
        }
    }

    /// <summary>
    /// rewardCollections keeps one slot per gift at the gift's own index. A gift whose type or
    /// reward cannot be resolved leaves its slot null instead of shifting later entries, so three
    /// gifts with an unknown second type give [A, null, C]. If GetTotalNumberOfRewards(true) then
    /// reports zero, the whole call returns null, so callers must handle a null registry.
    /// </summary>
    public RewardsRegistry CreateGiftRegistry(string _msg, params Gift[] _gifts)
    {
        RewardCollection[] rewardCollections = new RewardCollection[_gifts.Length];
        RewardsRegistry registry = new RewardsRegistry();

        for (int i = 0; i < _gifts.Length; i++)
        {
            Gift gift = _gifts[i];

            GiftType giftType = null;
            if (gift.type == SPECIAL_GIFT_TYPE_FOR_ITEMS)
            {
                giftType = itemGiftType;
            }
            else
            {
                giftType = GetGiftType(gift.type);
            }
            if (giftType == null) { continue; }
        
            RewardCollection rewardCollection = giftType.GenerateRewardCollection(gift.name, gift.quantity);
            if (rewardCollection == null) { continue; }
            rewardCollections[i] = rewardCollection; //We add it to an ordered list
        }
        registry.isAGift = true;
        registry.msg = _msg;
        registry.RegisterFixedRewardsHelper(rewardCollections);
        int registryCounter = registry.GetTotalNumberOfRewards(true);
        if (registryCounter == 0)
        {
            return null;
        }
        else
        {
            return registry;
        }
    }


    /// <summary>
    /// Each listed ResourceTypes value becomes a "ResourceGift" carrying the matching reward name,
    /// and any other type is dropped. Those names are resolved under the "ResourceGift" entry of
    /// giftTypes, so without that entry every gift built here is skipped.
    /// </summary>
    public RewardsRegistry CreateGiftRegistry(string _msg, params FENLAREXResourcesCollection[] _fenlarexResources)
    {
        List<Gift> gifts = new List<Gift>();

        for (int i = 0; i < _fenlarexResources.Length; ++i)
        {
            ResourceTypes type = _fenlarexResources[i].type;
            int quantity = _fenlarexResources[i].quantity;
            if (type == ResourceTypes.HARD_COIN)
            {
                Gift gift = new GiftManager.Gift("ResourceGift", "Hard Reward", quantity);
                gifts.Add(gift);
            }
            else if (type == ResourceTypes.TOKEN_CHALLENGE_WOOD)
            {
                Gift gift = new GiftManager.Gift("ResourceGift", "Challenge Wood Token Reward", quantity);
                gifts.Add(gift);
            }
            else if (type == ResourceTypes.TOKEN_CHALLENGE_SILVER)
            {
                Gift gift = new GiftManager.Gift("ResourceGift", "Challenge Silver Token Reward", quantity);
                gifts.Add(gift);
            }
            else if (type == ResourceTypes.TOKEN_CHALLENGE_GOLD)
            {
                Gift gift = new GiftManager.Gift("ResourceGift", "Challenge Gold Token Reward", quantity);
                gifts.Add(gift);
            }
            else if (type == ResourceTypes.TOKEN_MULTIPLAYER_WOOD)
            {
                Gift gift = new GiftManager.Gift("ResourceGift", "Multiplayer Wood Token Reward", quantity);
                gifts.Add(gift);
            }
            else if (type == ResourceTypes.TOKEN_MULTIPLAYER_SILVER)
            {
                Gift gift = new GiftManager.Gift("ResourceGift", "Multiplayer Silver Token Reward", quantity);
                gifts.Add(gift);
            }
            else if (type == ResourceTypes.TOKEN_MULTIPLAYER_GOLD)
            {
                Gift gift = new GiftManager.Gift("ResourceGift", "Multiplayer Gold Token Reward", quantity);
                gifts.Add(gift);
            }
            else if(type == ResourceTypes.HALLOWEEN_SPECIAL_TICKET)
            {
                Gift gift = new GiftManager.Gift("ResourceGift", "Halloween Ticket Reward", quantity);
                gifts.Add(gift);
            }
            else if(type == ResourceTypes.HALLOWEEN_REGULAR_KEY)
            {
                GiftManager.Gift gift = new GiftManager.Gift("ResourceGift", "Halloween Regular Key Reward", quantity);
                gifts.Add(gift);
            }
            else if (type == ResourceTypes.HALLOWEEN_SPECIAL_KEY)
            {
                GiftManager.Gift gift = new GiftManager.Gift("ResourceGift", "Halloween Special Key Reward", quantity);
                gifts.Add(gift);
            }
            else if (type == ResourceTypes.CHRISTMAS_SPECIAL_TICKET)
            {
                GiftManager.Gift gift = new GiftManager.Gift("ResourceGift", "Christmas Ticket Reward", quantity);
                gifts.Add(gift);
            }
            else if (type == ResourceTypes.CHRISTMAS_REGULAR_KEY)
            {
                GiftManager.Gift gift = new GiftManager.Gift("ResourceGift", "Christmas Regular Key Reward", quantity);
                gifts.Add(gift);
            }
            else if (type == ResourceTypes.CHRISTMAS_SPECIAL_KEY)
            {
                GiftManager.Gift gift = new GiftManager.Gift("ResourceGift", "Christmas Special Key Reward", quantity);
                gifts.Add(gift);
            }
        }

        return CreateGiftRegistry(_msg, gifts.ToArray());
    }

    /// <summary>
    /// Linear search that returns the first entry whose id matches, or null when none does.
    /// giftTypes must be assigned, and duplicate ids resolve to the earliest entry.
    /// </summary>
    public GiftType GetGiftType(string _id)
    {
        GiftType type = null;
        for (int i = 0; i < giftTypes.Length; i++)
        {
            if (giftTypes[i].id == _id)
            {
                type = giftTypes[i];
                break;
            }
        }
        return type;
    }
}
