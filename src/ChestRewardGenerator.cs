/*
 * Turns a chest's reward description into a RewardsRegistry. GenerateReward goes through each
 * section of the ChestRewardInfo in a fixed order: hard coins, guaranteed equipables, random
 * rolls, statues, transmutables, forge stones, consumables and resources. It hands each section to
 * a Register helper, and every helper adds entries to the one registry passed down to it.
 * Loot-table sections go through RegisterLootRewards, which rolls the table with a metalevel that
 * rises after empty rolls. If the registry then holds fewer entries than
 * GetNumberOfItemsInRewardChest expects, a default loot table tops it up, and the registry is
 * stored as pending only when asked.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChestRewardGenerator : MonoBehaviour
{
    /// <summary>
    /// Default filler table. It is loaded from Resources the first time a chest comes up short and
    /// is then reused by this component.
    /// </summary>
    private GameObject defaultTable;
    /// <summary>
    /// Upper bound on iterations of the RegisterLootRewards loop, so a table that keeps returning
    /// nothing cannot spin forever; it also caps a single call at 100 rewards.
    /// </summary>
    private const int MAX_LOOPS = 100;
    /// <summary>
    /// RegisterLootRewards stops as soon as its working metalevel reaches this value. That includes
    /// a caller's metalevel that already starts at or above it, which yields no rolls at all.
    /// </summary>
    private const int MAX_BASE_METALEVEL = 60;

    /// <summary>
    /// rewardExist follows the configured quantities, not what was actually registered. A positive
    /// entry whose table or item fails to load still marks the chest as having a reward, while hard
    /// coins and the default-table filler never set it. The registry is returned whether or not
    /// _storeReward is true.
    /// </summary>
    public RewardsRegistry GenerateReward(ChestReward.ChestRewardInfo _chestRewardInfo, int _lootMetalevel, string _chestPath, bool _storeReward)
    {
		//======================create the rewardsRegistry for this chest=============================================
        bool rewardExist = false;
        RewardsRegistry rewardRegistry = new RewardsRegistry();
        rewardRegistry.chestPath = _chestPath;

        RegisterHardCoins(_chestRewardInfo.hardCoinsContent, rewardRegistry);

        //EQUIPABLE GUARANTEE==============================================================================================
        for(int i = 0; i< _chestRewardInfo.guaranteeEquipable.Count; i++)
        {
            if (_chestRewardInfo.guaranteeEquipable[i].quantityOrRolls > 0)
            {
                rewardExist = true;
            }
            // Each guaranteed equipable entry is treated as a loot table path and rolled in
            // guaranteed mode, so an empty roll raises the metalevel instead of using up a roll.
            RegisterLootRewards(_chestRewardInfo.guaranteeEquipable[i].itemOrPath, _chestRewardInfo.guaranteeEquipable[i].quantityOrRolls, true, _lootMetalevel, _chestRewardInfo.guaranteeEquipable[i].rarity, rewardRegistry);
        }//for

        //RANDOM==============================================================================================
        for (int i = 0; i < _chestRewardInfo.ramdomContent.Count; i++)
        {
            if(_chestRewardInfo.ramdomContent[i].quantityOrRolls > 0)
            {
                rewardExist = true;
            }
            // Random content is rolled exactly like the guaranteed equipables; the two sections
            // differ only in the order in which they reach the registry.
            RegisterLootRewards(_chestRewardInfo.ramdomContent[i].itemOrPath, _chestRewardInfo.ramdomContent[i].quantityOrRolls, true, _lootMetalevel, _chestRewardInfo.ramdomContent[i].rarity, rewardRegistry);
        }
        
        //STATUES==============================================================================================
        for (int i = 0; i < _chestRewardInfo.guaranteeStatues.Count; i++)
        {
            if (_chestRewardInfo.guaranteeStatues[i].quantityOrRolls > 0)
            {
                rewardExist = true;
            }
            RegisterStatues(_chestRewardInfo.guaranteeStatues[i].quantityOrRolls, _chestRewardInfo.guaranteeStatues[i].rarity, rewardRegistry);
        }
        
        //MISCELLANEOUS
        RegisterTransmutableAndForgeStonesRewards(_chestRewardInfo.guaranteeTransmutable, rewardRegistry, ref rewardExist);
        RegisterTransmutableAndForgeStonesRewards(_chestRewardInfo.guaranteeForgeStone, rewardRegistry, ref rewardExist);

        //CONSUMABLE
        for (int i = 0; i < _chestRewardInfo.guaranteeConsumables.Count; i++)
        {
            if (_chestRewardInfo.guaranteeConsumables[i].quantityOrRolls > 0)
            {
                rewardExist = true;
            }
            // Each consumable entry adds one registry entry carrying its full quantity. This
            // matches GetNumberOfItemsInRewardChest, which counts consumable entries rather than
            // their quantities.
            RegisterConsumables(_chestRewardInfo.guaranteeConsumables[i].quantityOrRolls, _chestRewardInfo.guaranteeConsumables[i].itemOrPath, rewardRegistry);
        }

        //RESOURCES
        for (int i = 0; i < _chestRewardInfo.guaranteeResources.Count; i++)
        {
            if (_chestRewardInfo.guaranteeResources[i].quantity > 0)
            {
                rewardExist = true;
            }
            RegisterResources(_chestRewardInfo.guaranteeResources[i].reward, _chestRewardInfo.guaranteeResources[i].quantity, _chestRewardInfo.guaranteeResources[i].rarity, rewardRegistry);
        }

		//=========FILL THE REST OF THE ITEMS REMAINING IN THE CHEST WITH THE BASIC LOOT TABLE=======================

        int numberOfItemsInRewardChest = GetNumberOfItemsInRewardChest(_chestRewardInfo);
        // The target excludes statues, resources and hard coins, yet this count is taken over the
        // whole registry, which already holds them.
        int numberOfRewardsInRegistry = rewardRegistry.GetTotalNumberOfRewards(false);
        if (numberOfRewardsInRegistry < numberOfItemsInRewardChest)
        {
            if (defaultTable == null)
            {
                defaultTable = Resources.Load<GameObject>("LootTables/InitialTable/StartTable");
            }
            // Example: a target of 8 with 5 rewards registered rolls the default table 3 times, at
            // the chest's metalevel and with no rarity condition.
            RegisterLootRewards(defaultTable, numberOfItemsInRewardChest - numberOfRewardsInRegistry, true, _lootMetalevel, Rarity.NONE, rewardRegistry);
        }
        //=========================================STORE THE REWARD IF FLAG IS UP=======================================

        if (_storeReward)
        {
            rewardRegistry.StoreInPendingRewards();
        }
        rewardRegistry.rewardExist = rewardExist;
        return rewardRegistry;
    }

    /// <summary>
    /// Target size of the chest: the rolls of random content, guaranteed equipables, transmutables
    /// and forge stones, plus one per consumable entry whatever its quantity. Statues, resources
    /// and hard coins are not counted. Example: random rolls 2, equipable 1, transmutable 3 and two
    /// consumable entries give 2+1+3+2 = 8.
    /// </summary>
    public int GetNumberOfItemsInRewardChest(ChestReward.ChestRewardInfo _chestRewardInfo)
    {
        int sum = 0;
        for(int i = 0; i < _chestRewardInfo.ramdomContent.Count; i++)
        {
            sum += _chestRewardInfo.ramdomContent[i].quantityOrRolls;
        }
        for (int i = 0; i < _chestRewardInfo.guaranteeEquipable.Count; i++)
        {
            sum += _chestRewardInfo.guaranteeEquipable[i].quantityOrRolls;
        }
        for (int i = 0; i < _chestRewardInfo.guaranteeTransmutable.Count; i++)
        {
            sum += _chestRewardInfo.guaranteeTransmutable[i].quantityOrRolls;
        }
        for (int i = 0; i < _chestRewardInfo.guaranteeForgeStone.Count; i++)
        {
            sum += _chestRewardInfo.guaranteeForgeStone[i].quantityOrRolls;
        }
        sum += _chestRewardInfo.guaranteeConsumables.Count;
        return sum;
    }

    /// <summary>
    /// Rolls a loot table _rolls times into _registry. In guaranteed mode a roll counts only when
    /// the table yields a reward; a null result raises the working metalevel by one and retries,
    /// and that raise carries over to later rolls in the same call. Without the guarantee every
    /// iteration counts, whether or not it produced anything. Example: metalevel 58, two guaranteed
    /// rolls, table empty at 58 and 59: the metalevel reaches 60 and the call ends with nothing
    /// registered.
    /// </summary>
    public void RegisterLootRewards(GameObject _lootTableGameObject, int _rolls, bool _warranteed, int _metalevel, Rarity _rarity, RewardsRegistry _registry)
    {
        RandomReward reward = new RandomReward();
        reward.rolls = _rolls;

        // A missing table registers nothing; with the string overload this covers a path that
        // loaded nothing.
        if (_lootTableGameObject == null)
        {
            return;
        }

        // Every branch assigns the same GameObject that was passed in; the chain only checks that
        // it carries one of the listed table components. If none is present, reward.table keeps
        // its default value.
        if (_lootTableGameObject.GetComponent<StaticLootTable>())
        {
            StaticLootTable lootTable = _lootTableGameObject.GetComponent<StaticLootTable>();
            reward.table = lootTable.gameObject;
        }
        else if (_lootTableGameObject.GetComponent<DynamicCurveLootTable>())
        {
            DynamicCurveLootTable lootTable = _lootTableGameObject.GetComponent<DynamicCurveLootTable>();
            reward.table = lootTable.gameObject;
        }
        else if (_lootTableGameObject.GetComponent<FixedLootTable>())
        {
            reward.table = _lootTableGameObject.GetComponent<FixedLootTable>().gameObject;
        }
        else if (_lootTableGameObject.GetComponent<AutoWeaponLootTable>())
        {
            reward.table = _lootTableGameObject.GetComponent<AutoWeaponLootTable>().gameObject;
        }
        else if (_lootTableGameObject.GetComponent<AutoUtilLootTable>())
        {
            reward.table = _lootTableGameObject.GetComponent<AutoUtilLootTable>().gameObject;
        }
        else if (_lootTableGameObject.GetComponent<AutoHelmetLootTable>())
        {
            reward.table = _lootTableGameObject.GetComponent<AutoHelmetLootTable>().gameObject;
        }
        else if (_lootTableGameObject.GetComponent<AutoConsumableLootTable>())
        {
            reward.table = _lootTableGameObject.GetComponent<AutoConsumableLootTable>().gameObject;
        }

        int totalLoop = 0;
        int rewardCount = 0;
        int metalevel = _metalevel;
        RandomItemOptions condition = new RandomItemOptions(_rarity, null);
        // Ends on the first of three limits: enough counted rolls, MAX_LOOPS iterations, or the
        // metalevel reaching MAX_BASE_METALEVEL.
        while (rewardCount < _rolls && (totalLoop < MAX_LOOPS && metalevel < MAX_BASE_METALEVEL))
        {
            totalLoop++;
            RewardCollectionMonobehavior createdReward = reward.GetReward(metalevel, condition);
            if (createdReward != null)
            {
                _registry.RegisterReward(createdReward.reward);
                if (_warranteed)
                {
                    rewardCount++;
                }
            }
            else if (_warranteed)
            {
                metalevel++;
            }
            if (!_warranteed)
            {
                rewardCount++;
            }
        }
    }

    /// <summary>
    /// Loads the table GameObject by Resources path and delegates to the overload above; a path
    /// that loads nothing ends in its null-table early return.
    /// </summary>
    public void RegisterLootRewards(string name, int _rolls, bool _warranteed, int _metalevel, Rarity _rarity, RewardsRegistry _registry)
    {
        GameObject table = Resources.Load<GameObject>(name);
        RegisterLootRewards(table, _rolls, _warranteed, _metalevel, _rarity, _registry);
    }

    /// <summary>
    /// Rolls the given table exactly _rolls times at a fixed metalevel and registers every result
    /// directly. It has none of the retry or metalevel stepping of RegisterLootRewards.
    /// </summary>
    private void RegisterReward(GenericLootTable<GenericLootInfo> _lootTable, int _rolls, int _metalevel, Rarity _rarity, RewardsRegistry _rewardsRegistry)
    {
        RandomReward reward = new RandomReward();
        reward.rolls = _rolls;
        reward.table = _lootTable.gameObject;
        RandomItemOptions condition = new RandomItemOptions(_rarity, null);
        for (int i = 0; i < _rolls; i++)
        {
            RewardCollectionMonobehavior createdReward = reward.GetReward(_metalevel, condition);
            _rewardsRegistry.RegisterReward(createdReward.reward);
        }
    }

    /// <summary>
    /// Each entry's itemOrPath is loaded as a RewardCollectionMonobehavior, and its reward object
    /// is registered quantityOrRolls times. For example, quantity 3 gives three RegisterReward
    /// calls with the same object. A null list, a failed load or a quantity of zero or less
    /// registers nothing and leaves _rewardExist untouched.
    /// </summary>
    private void RegisterTransmutableAndForgeStonesRewards(List<ChestReward.ItemOrLootTable> _list, RewardsRegistry _registry, ref bool _rewardExist)
    {
        if (_list != null)
        {
            for (int i = 0; i < _list.Count; ++i)
            {
                int quantity = _list[i].quantityOrRolls;
                RewardCollectionMonobehavior reward = Resources.Load<RewardCollectionMonobehavior>(_list[i].itemOrPath);
                for (int q = 0; q < quantity; ++q)
                {
                    if (reward != null)
                    {
                        _rewardExist = true;
                        _registry.RegisterReward(reward.reward);
                    }
                }
            }
        }

    }

    /// <summary>
    /// A zero or negative quantity is ignored. The coins go in as a single R5 entry carrying the
    /// full quantity, not one entry per coin.
    /// </summary>
    private void RegisterHardCoins(int _quantity, RewardsRegistry _registry)
    {
        if (_quantity <= 0)
        {
            return;
        }
        RewardCollection hardReward = new RewardCollection();
        hardReward.rewardType = Resources.Load<RewardSO>("Hard Reward");
        hardReward.rarity = Rarity.R5;
        hardReward.quantity = _quantity;
        _registry.RegisterReward(hardReward);
    }

    /// <summary>
    /// Same pattern as RegisterHardCoins, except that the RewardSO path and the rarity come from
    /// the caller.
    /// </summary>
    private void RegisterResources(string _reward, int _quantity, Rarity _rarity, RewardsRegistry _registry)
    {
        if (_quantity <= 0)
        {
            return;
        }
        RewardCollection resourceReward = new RewardCollection();
        resourceReward.rewardType = Resources.Load<RewardSO>(_reward);
        resourceReward.rarity = _rarity;
        resourceReward.quantity = _quantity;
        _registry.RegisterReward(resourceReward);
    }

    private void RegisterStatues(int _quantity, Rarity _rarity, RewardsRegistry _registry)
    {
        if (_quantity <= 0)
        {
            return;
        }
        RewardCollection statue = new RewardCollection();
        // Rarity picks the statue asset: R5 gold, R4 silver, R3 marble, and R2 and below wood. R1
        // is stored as R2 and NONE as R1, so the stored rarity can differ from the requested one.
        // A value outside these cases leaves rewardType unset.
        switch (_rarity)
        {
            case Rarity.R5:
                statue.rewardType = Resources.Load<RewardSO>("Statues/Fighter_Statue_Gold");
                statue.rarity = Rarity.R5;
                break;
            case Rarity.R4:
                statue.rewardType = Resources.Load<RewardSO>("Statues/Fighter_Statue_Silver"); ;
                statue.rarity = Rarity.R4;
                break;
            case Rarity.R3:
                statue.rewardType = Resources.Load<RewardSO>("Statues/Fighter_Statue_Marble"); ;
                statue.rarity = Rarity.R3;
                break;
            case Rarity.R2:
                statue.rewardType = Resources.Load<RewardSO>("Statues/Fighter_Statue_Wood");
                statue.rarity = Rarity.R2;
                break;
            case Rarity.R1:
                statue.rewardType = Resources.Load<RewardSO>("Statues/Fighter_Statue_Wood");
                statue.rarity = Rarity.R2;
                break;
            case Rarity.NONE:
                statue.rewardType = Resources.Load<RewardSO>("Statues/Fighter_Statue_Wood");
                statue.rarity = Rarity.R1;
                break;
        }
        statue.quantity = _quantity;
        _registry.RegisterReward(statue);
    }

    /// <summary>
    /// Looks the item up by name through the consumable item manager; a name it does not return a
    /// prefab for registers nothing. Each successful call creates a new ConsumableReward instance
    /// at runtime, and the rarity comes from the prefab rather than from the chest entry.
    /// </summary>
    public void RegisterConsumables(int _quantity, string _itemName, RewardsRegistry _registry)
    {
        if (_quantity <= 0)
        {
            return;
        }
        
        RewardCollection consumableReward = null;
        
        ConsumableItemPrefab consumablePrefab = FENLAREXConsumableItemManager.Instance.GetItemPrefabObjectData(_itemName);
        if (consumablePrefab != null)
        {
            ConsumableReward consumable = ScriptableObject.CreateInstance<ConsumableReward>();
            consumable.itemPrefab = consumablePrefab;
            consumableReward = new RewardCollection(consumable);
            
            consumableReward.rarity = consumablePrefab.GetRarity();

            consumableReward.quantity = _quantity;
            _registry.RegisterReward(consumableReward);
        }
        
    }
}
